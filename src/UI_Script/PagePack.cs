using System.Collections.Generic;
using UnityEngine;

namespace UI_Script
{
    /// <summary>
    /// Page prefab cache keyed by E_PageName.
    /// </summary>
    public class PagePack : Package<E_PageName, UI_Page>
    {
        /// <summary>
		/// 변수가 넘어와서 Item 초기화된 직후에 모두 비활성화 시킨다.
		/// </summary>
		/// <param name="Item"> 변수 </param>
        protected override void OnCheckInitItem(List<UI_Page> Item)
        {
            // Loaded prefabs are deactivated right away so instances created from them start
            // hidden.
            for (int i = 0; i < Item.Count; i++)
            {
                Item[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// UI_Page에서 Key를 Get
        /// </summary>
        /// <param name="Item"> Element </param>
        /// <param name="Key"> 등록 시켜줄 Key </param>
        /// <returns></returns>
        protected override bool OnGetKey(UI_Page Item, out E_PageName Key)
        {
            Key = Item.IsPageName;

            // Prefabs whose page name is None are not registered.
            return Key == E_PageName.None ? false : true;
        }

        /// <summary>
        /// E_PageName를 비교
        /// </summary>
        /// <param name="TargetKey"> 비교될 Key </param>
        /// <param name="CompareKey"> 비교대상 Key </param>
        /// <returns></returns>
        protected override bool OnCompareKey(E_PageName TargetKey, E_PageName CompareKey)
        {
            return TargetKey == CompareKey;
        }

        /// <summary>
        /// Page 삭제 처리
        /// </summary>
        protected override void OnRemoveRegister()
        {
            // Checks BeInstanced first to avoid creating the manager while tearing down.
            if (MonoSingleton<PagePackManager>.BeInstanced)
            {
                MonoSingleton<PagePackManager>.instance.Remove(PackageName);
            }
        }

        /// <summary>
        /// 생성 호출[페이지] - 라이브러리에서 호출
        /// </summary>
        /// <param name="Key">E_PageName</param> 
        /// <param name="SetName">프리팹 명</param> 
        /// <returns></returns>
        public UI_Page Instantiate(E_PageName Key, string SetName = null)
        {
            // Prefab path is ResDefaultPath + "Page_" + the enum name, e.g. key Lobby gives
            // "Page_Lobby".
            UI_Page Prefab = Load(Key, ResDefaultPath + "Page_" + Key);
            if (Prefab == null)
            {
                return null;
            }

            return InstantiateComponent<UI_Page>(Prefab, SetName);
        }

        /// <summary>
        /// 생성 호출[페이지 + 리스트]
        /// </summary>
        /// <returns></returns>
        public IList<UI_Page> InstantiateList()
        {
            // Null entries are skipped, so the result can be shorter than the pack list; a pack
            // without a list gives an empty list, not null.
            List<UI_Page> Pages = new List<UI_Page>();

            IList<UI_Page> List = GetList();
            if (List == null)
            {
                return Pages;
            }

            for (int i = 0; i < List.Count; i++)
            {
                if (List[i] == null)
                {
                    continue;
                }

                Pages.Add(InstantiateComponent(List[i]));
            }

            return Pages;
        }


        /// <summary>
        /// 생성 호출[페이지] - 라이브러리에서 호출
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="SetParent"></param>
        /// <param name="SetName"></param>
        /// <returns></returns>
        public UI_Page Instantiate(E_PageName Key, RectTransform SetParent, string SetName = null)
        {
            // Same prefab path rule as the other Instantiate, but the instance is created under
            // SetParent.
            UI_Page Prefab = Load(Key, ResDefaultPath + "Page_" + Key);
            if (Prefab == null)
            {
                return null;
            }

            return InstantiateComponent(Prefab, SetParent, SetName);
        }

        /// <summary>
        /// 생성 호출[페이지 + 리스트]
        /// </summary>
        /// <param name="SetParent"></param>
        /// <returns></returns>
        public IList<UI_Page> InstantiateList(RectTransform SetParent)
        {
            List<UI_Page> Pages = new List<UI_Page>();

            IList<UI_Page> List = GetList();
            if (List == null)
            {
                return Pages;
            }

            for (int i = 0; i < List.Count; i++)
            {
                if (List[i] == null)
                {
                    continue;
                }

                Pages.Add(InstantiateComponent(List[i], SetParent));
            }

            return Pages;
        }
    }
}
