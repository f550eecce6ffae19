using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI_Script
{
    /// <summary>
    /// 페이지 관리자
    /// </summary>
    public class PageManager : MonoSingleton<PageManager>, IPageManager
    {
        /// <summary>
        /// 참조 위치
        /// </summary>
        private UI_ParentRegister _RegParent;

        /// <summary>
        /// Parent 참조 대입 전 체크용
        /// </summary>
        private bool IsRegParentUpdate;

        /// <summary>
        /// RegParent 대입을 완료 후 이벤트
        /// </summary>
        private Action _Set_ParentInfoReady;

        /// <summary>
        /// 등록된 페이지 목록
        /// </summary>
        private SortedList<E_PageName, UI_Page> DicPage = new SortedList<E_PageName, UI_Page>();

        /// <summary>
        /// 페이지 컨트롤
        /// </summary>
        public static IPageManager Manager
        {
            // Exposes the singleton through IPageManager so callers depend only on the interface.
            get { return MonoSingleton<PageManager>.instance; }
        }

        /// <summary>
        /// 페이지 부모 위치정보
        /// </summary>
        public UI_ParentRegister RegParent
        {
            get { return _RegParent; }
            set
            {
                // Assigning a parent also rewires how PagePackManager finds the package for each
                // page; null disconnects it so automatic instantiation returns null.
                _RegParent = value;
                if (_RegParent == null)
                {
                    MonoSingleton<PagePackManager>.instance.Get_PackageNameEvent = null;
                }
                else
                {
                    MonoSingleton<PagePackManager>.instance.Get_PackageNameEvent = _RegParent.Get_PackageName;
                }

                // If nobody is listening yet, the ready event is deferred and fired once when a
                // handler is assigned.
                if (Set_ParentInfoReady != null)
                {
                    Set_ParentInfoReady();
                }
                else
                {
                    IsRegParentUpdate = true;
                }
            }
        }

        public Action Set_ParentInfoReady
        {
            get { return _Set_ParentInfoReady; }
            set
            {
                _Set_ParentInfoReady = value;
                // Fires the deferred ready event exactly once, then clears the pending flag.
                if (IsRegParentUpdate && _Set_ParentInfoReady != null)
                {
                    IsRegParentUpdate = false;
                    _Set_ParentInfoReady();
                }
            }
        }

        /// <summary>
        /// 기본 Page 참조를 가져온다.
        /// </summary>
        public RectTransform DefaultParent
        {
            get { return RegParent == null ? null : RegParent.DefaultParent; }
        }
        #region ■ 메소드 ▧ 페이지 이미 존재하거나 등록 여부를 판단해주는 메소드 [BePaged]
        /// <summary>
        /// 페이지 관리자에 해당 페이지가 있는지 체크하고 없다면 인스턴스까지 해준다.
        /// </summary>
        /// <param name="PageName"></param>
        /// <returns></returns>
        private bool BePaged(E_PageName PageName)
        {
            // Pages already registered are reused; otherwise one is instantiated from its pack and
            // registered.
            if (DicPage.ContainsKey(PageName))
            {
                return true;
            }

            UI_Page NewPage = MonoSingleton<PagePackManager>.instance.Instantiate(PageName);
            if (NewPage != null)
            {
                Add_Page(PageName, NewPage);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 해당 이름의 페이지를 보유하고 있는지 체크
        /// </summary>
        /// <param name="PageName"></param>
        /// <returns></returns>
        private bool ContainsPage(E_PageName PageName)
        {
            return DicPage.ContainsKey(PageName);
        }
        #endregion

        #region ■ 메소드 ▧ 페이지 관리자에 페이지를 준비 시키는 메소드 [SetReady_Page]
        /// <summary>
        /// 페이지 이름으로 페이지를 확인해서 등록되지 않았다면 등록을 해준다.
        /// "PageName_[프리팹 명]으로 프리팹을 생성한다.
        /// </summary>
        /// <param name="PageName"></param>
        public void SetReady_Page(E_PageName PageName)
        {
            BePaged(PageName);
        }

        /// <summary>
        /// 페이지 이름으로 페이지를 확인해서 등록되지 않았다면 등록을 해준다.
        /// </summary>
        /// <param name="PageName"></param>
        public void SetReady_Page(params E_PageName[] PageName)
        {
            for (int i = 0; i < PageName.Length; i++)
            {
                BePaged(PageName[i]);
            }
        }
        #endregion ■ 메소드 ▧ 페이지 관리자에 페이지를 준비 시키는 메소드 [SetReady_Page]

        #region ■ 메소드 ▧ 페이지 등록 및 초기화, 대입하는 메소드 [Add_Page, AddChange_Page, Remove_Page, Remove_All]
        /// <summary>
        /// 페이지 추가. 만약 숨겨져 있는 상태라면 꺼내준다. 또, 아직까지 페이지 리스트에 추가 되지 않았다면 추가 해준다.
        /// </summary>
        /// <param name="PageName">페이지 이름</param>
        /// <param name="Page">페이지</param>
        public void Add_Page(E_PageName PageName, UI_Page Page)
        {
            // None is never registered, so pages returned for it are ignored.
            if (PageName == E_PageName.None)
            {
                return;
            }

            if (!DicPage.ContainsKey(PageName))
            {
                // New pages start hidden; a page whose name is already registered is left
                // untouched and not re-initialized.
                Page.SetActive(false);
                Page.IsAdded = true;
                DicPage.Add(PageName, Page);

                //부모 위치 대입
                Transform Trans_Page = RegParent.Get_Parent(PageName);
                if (Page.transform.parent != Trans_Page)
                {
                    Page.transform.SetParent(Trans_Page);
                }

                //위치 초기화
                Page.UITransform.anchoredPosition = Vector3.zero;

                //객체가 Anchor All시 Size 초기화
                F_Strectch Stretch = Get_Strectch(Page.UITransform);
                if (Stretch != F_Strectch.None)
                {
                    Vector2 Size = Page.UITransform.sizeDelta;

                    if (G_Common.HasFlag(Stretch, F_Strectch.Horizental))
                    {
                        Size.x = 0;
                    }

                    if (G_Common.HasFlag(Stretch, F_Strectch.Vertical))
                    {
                        Size.y = 0;
                    }

                    Page.UITransform.sizeDelta = Size;
                }

                //Scale 초기화
                Page.transform.localScale = Vector3.one;

                //페이지 초기화 호출
                Page.StartInit();
            }
        }

        /// <summary>
        /// 등록을 시도하는 페이지를 파괴하고 지운 이후 사용하려는 페이지로 다시 새로 등록해준다.
        /// </summary>
        /// <param name="PageName">페이지 이름</param>
        /// <param name="Page">페이지</param>
        public void AddChange_Page(E_PageName PageName, UI_Page Page)
        {
            // Destroys the old page instance and drops its entry, so Add_Page registers the new one.
            UI_Page PastPage = this.GetData_NE(DicPage, PageName);
            if (PastPage != null)
            {
                PastPage.Destroy();
            }
            DicPage.Remove(PageName);

            Add_Page(PageName, Page);
        }

        /// <summary>
        /// 페이지 삭제
        /// </summary>
        /// <param name="PageName">페이지 이름</param>
        public void Remove_Page(E_PageName PageName)
        {
            UI_Page Page = Get_Page(PageName);
            if (Page != null)
            {
                Page.SetActive(false);
                Page.IsAdded = false;
                Page.Destroy();
            }
            // Removes the entry even when no page was found, then unloads the prefab from its
            // pack.
            DicPage.Remove(PageName);

            MonoSingleton<PagePackManager>.instance.Remove_Item(PageName);
        }

        /// <summary>
        /// 페이지 삭제
        /// </summary>
        /// <param name="PageName">페이지 이름</param>
        public void Remove_Page(params E_PageName[] PageName)
        {
            for (int i = 0; i < PageName.Length; i++)
            {
                Remove_Page(PageName[i]);
            }
        }

        /// <summary>
        /// 페이지에서 등록된 페이지를 모두 삭제
        /// </summary>
        public void Remove_All()
        {
            // Destroys every registered page, then drops the parent, which also clears the
            // package-name lookup in PagePackManager.
            for (int i = 0; i < DicPage.Count; i++)
            {
                UI_Page page = DicPage.Values[i];

                if (page == null)
                {
                    continue;
                }

                page.IsAdded = false;
                page.Destroy();
            }
            RegParent = null; //부모 정보 초기화 

            DicPage.Clear();
        }
        #endregion ■ 메소드 ▧ 페이지 등록 및 초기화, 대입하는 메소드 [Add_Page, AddChange_Page, Remove_Page, Remove_All]

        #region ■ 메소드 ▧ 페이지를 가져오는 메소드 [forPage, Set_PageSibling]
        /// <summary>
        /// 페이지 이름으로 페이지를 호출해낸다.
        /// </summary>
        /// <param name="PageName">페이지 이름</param>
        /// <returns></returns>
        public UI_Page Get_Page(E_PageName PageName)
        {
            // Get_Page loads and registers the page on demand, so a plain lookup can instantiate a
            // prefab.
            return BePaged(PageName) ? DicPage[PageName] : null;
        }

        /// <summary>
        /// 페이지 이름으로 페이지를 호출해낸다.
        /// </summary>
        /// <typeparam name="TValue"> 페이지 컴포넌트 </typeparam>
        /// <param name="PageName">페이지 이름</param>
        /// <returns></returns>
        public TValue Get_Page<TValue>(E_PageName PageName) where TValue : UI_Page
        {
            return BePaged(PageName) ? this.GetClass<TValue>(this.GetData(DicPage, PageName)) : null;
        }

        /// <summary>
        /// 페이지의 Sibling 순서 변경
        /// </summary>
        /// <param name="PageName"> 원하는 페이지 </param>
        /// <param name="IsLast"> Last면 맨 뒤로 False면 제일 앞으로 </param>
        public void Set_PageSibling(E_PageName PageName, bool IsLast = true)
        {
            UI_Page Target = Get_Page(PageName);
            if (Target == null)
            {
                return;
            }

            if (IsLast)
            {
                Target.transform.SetAsLastSibling();
            }
            else
            {
                Target.transform.SetAsFirstSibling();
            }
        }

        /// <summary>
        /// 페이지의 Sibling 순서 변경
        /// </summary>
        /// <param name="PageName"> 원하는 페이지 </param>
        /// <param name="Index"> 값 번호 </param>
        public void Set_PageSibling(E_PageName PageName, int Index)
        {
            UI_Page Target = Get_Page(PageName);
            if (Target == null)
            {
                return;
            }

            Target.transform.SetSiblingIndex(Index);
        }
        #endregion ■ 메소드 ▧ 페이지를 가져오는 메소드 [forPage, Set_PageSibling]

        #region ■ 메소드 ▧ 페이지 활성 상태를 관리하는 메소드 [SetActive_Page, SetReActive_Page, Set_UnActiveAll]
        /// <summary>
        /// 페이지 활성 상태
        /// </summary>
        /// <param name="IsActive"> 활성 상태 </param>
        /// <param name="PageName"> 페이지 이름 </param>
        public void SetActive_Page(bool IsActive, E_PageName PageName)
        {
            // Hiding never instantiates; showing loads the page if needed and brings it to the
            // front.
            if (!IsActive)
            {
                if (DicPage.ContainsKey(PageName))
                {
                    DicPage[PageName].SetActive(false);
                }
            }
            else if (BePaged(PageName))
            {
                UI_Page Page = DicPage[PageName];
                Page.SetActive(true);
                Page.UITransform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// 페이지 활성 상태
        /// </summary>
        /// <param name="IsActive"> 활성 상태 </param>
        /// <param name="PageName"> 페이지 이름 </param>
        public void SetActive_Page(bool isActive, params E_PageName[] PageName)
        {
            for (int i = 0; i < PageName.Length; i++)
            {
                SetActive_Page(isActive, PageName[i]);
            }
        }

        /// <summary>
        /// 페이지 비활성 후 다시 활성 상태
        /// </summary>
        /// <param name="PageName"></param>
        public void SetReActive_Page(E_PageName PageName)
        {
            // Hide then show, which replays activation callbacks and moves the page to the front.
            SetActive_Page(false, PageName);
            SetActive_Page(true, PageName);
        }

        /// <summary>
        /// 페이지 비활성 후 다시 활성 상태
        /// </summary>
        /// <param name="PageName"></param>
        public void SetReActive_Page(params E_PageName[] PageName)
        {
            for (int i = 0; i < PageName.Length; i++)
            {
                SetReActive_Page(PageName[i]);
            }
        }

        /// <summary>
        /// 이름 체크 하여 다른 페이지 비활성 상태
        /// </summary>
        /// <param name="PageName"> 페이지 이름들 </param>
        public void SetActive_PageOtherOff(params E_PageName[] PageName)
        {
            // Hides every registered page, then shows the listed ones in order, so the last name
            // ends up on top.
            for (int i = 0; i < DicPage.Count; i++)
            {
                UI_Page page = DicPage.Values[i];

                if (page == null)
                {
                    continue;
                }

                page.SetActive(false);
            }

            for (int i = 0; i < PageName.Length; i++)
            {
                SetActive_Page(true, PageName[i]);
            }
        }

        /// <summary>
        /// 페이지 활성 상태 호출
        /// </summary>
        /// <param name="PageName"> 페이지 이름 </param>
        /// <returns></returns>
        public bool GetActive_Page(E_PageName PageName)
        {
            // Unregistered pages count as inactive and are not loaded.
            return DicPage.ContainsKey(PageName) ? DicPage[PageName].gameObject.activeSelf : false;
        }

        /// <summary>
        /// 페이지에 등록되어 있는 모든 페이지를 비활성화 후 비활성화가 되어 있었던 페이지 이름을 리턴한다.
        /// </summary>
        public List<E_PageName> Set_UnActiveAll()
        {
            List<E_PageName> ResultList = new List<E_PageName>();
            for (int i = 0; i < DicPage.Count; i++)
            {
                UI_Page page = DicPage.Values[i];

                if (page == null)
                {
                    continue;
                }

                // Only pages that were visible are returned, so the caller can restore them later
                // with SetActive_Page.
                if (page.gameObject.activeSelf)
                {
                    ResultList.Add(page.IsPageName);
                    page.SetActive(false);
                }
                else
                {
                    page.SetActive(false);
                }
            }

            return ResultList;
        }
        #endregion ■ 메소드 ▧ 페이지 활성 상태를 관리하는 메소드 [SetActive_Page, SetReActive_Page, Set_UnActiveAll]
    }
}
