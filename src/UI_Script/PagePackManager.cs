using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI_Script
{
    /// <summary>
    /// Registry of PagePacks keyed by package name, loaded on demand from ResPagePath.
    /// </summary>
    public class PagePackManager : PackageManager<PagePackManager, string, PagePack>
    {
        /// <summary>
        /// Maps a page name to its package name; set by PageManager.RegParent and null while no
        /// parent is registered.
        /// </summary>
        public Func<E_PageName, string> Get_PackageNameEvent;
        public string ResPagePath = string.Empty;

        /// <summary>
        /// OnInit 오버라이딩
        /// </summary>
        /// <param name="Argument"> 변수 </param>
        protected override void OnInit(object Argument)
        {
            //초기화 전에 Comparer 설정
            Comparer = StringComparer.OrdinalIgnoreCase;

            // Comparer is set before base.OnInit so package names are matched case-insensitively.
            base.OnInit(Argument);
        }

        /// <summary>
        /// PagePack에서 Key를 Get
        /// </summary>
        /// <param name="Item"> Element </param>
        /// <param name="Key"> 등록 시켜줄 Key </param>
        /// <returns></returns>
        protected override bool OnGetKey(PagePack Item, out string Key)
        {
            Key = Item.PackageName;

            return !string.IsNullOrEmpty(Key);
        }

        /// <summary>
        /// Key를 비교
        /// </summary>
        /// <param name="TargetKey"> 비교될 Key </param>
        /// <param name="CompareKey"> 비교대상 Key </param>
        /// <returns></returns>
        protected override bool OnCompareKey(string TargetKey, string CompareKey)
        {
            return TargetKey == CompareKey;
        }

        /// <summary>
        /// 포함 여부 호출
        /// </summary>
        /// <param name="ItemName"> 등록된 이름 </param>
        /// <returns></returns>
        public bool ContainsKeyItem(string PackageName, E_PageName ItemName)
        {
            PagePack Pack = Get(PackageName);
            return Pack == null ? false : Pack.ContainsKey(ItemName);
        }

        /// <summary>
        /// 포함 여부 호출
        /// </summary>
        /// <param name="Item"> 등록된 Item </param>
        /// <returns></returns>
        public bool ContainsValueItem(string PackageName, UI_Page Item)
        {
            PagePack Pack = Get(PackageName);
            return Pack == null ? false : Pack.ContainsValue(Item);
        }

        /// <summary>
        /// Instantiate
        /// 자동으로 PackageName을 찾아서 해당 팩에 UI PAGE 이름으로 검색해서 Instantiate 해준다.
        /// </summary>
        /// <param name="ItemName"> 찾는 아이템 이름 </param>
        /// <returns></returns>
        public UI_Page Instantiate(E_PageName ItemName, string SetName = null)
        {
            // Without the package-name mapping a page cannot be located, so null is returned.
            if (Get_PackageNameEvent == null)
            {
                return null;
            }

            string PackageName = Get_PackageNameEvent(ItemName);
            // Path is ResPagePath + PackageName; with the default empty ResPagePath it is just the
            // package name.
            PagePack Pack = Load(PackageName, ResPagePath + PackageName);
            return Pack == null ? null : Pack.Instantiate(ItemName, SetName);
        }

        /// <summary>
        /// Instantiate
        /// PackageName에서 UI PAGE 이름으로 검색해서 Instantiate 해준다.
        /// </summary>
        /// <param name="PackageName"> 팩 이름 </param>
        /// <param name="ItemName"> 찾는 아이템 이름 </param>
        /// <returns></returns>
        public UI_Page Instantiate(string PackageName, E_PageName ItemName, string SetName = null)
        {
            // The caller names the package directly, so this works without Get_PackageNameEvent.
            PagePack Pack = Load(PackageName, ResPagePath + PackageName);
            return Pack == null ? null : Pack.Instantiate(ItemName, SetName);
        }

        /// <summary>
        /// PackageName에서 UI PAGE 이름으로 검색해서 등록 된 모든 객체 Instantiate 해준다.
        /// </summary>
        /// <param name="PackageName"> 팩 이름 </param>
        /// <returns></returns>
        public IList<UI_Page> InstantiateItemList(string PackageName)
        {
            PagePack Pack = Load(PackageName, ResPagePath + PackageName);
            // Returns null when the pack cannot be loaded, but an empty list when the pack has no
            // items.
            return Pack == null ? null : Pack.InstantiateList();
        }

        /// <summary>
        /// Instantiate
        /// 자동으로 PackageName을 찾아서 해당 팩에 UI PAGE 이름으로 검색해서 Instantiate 해준다.
        /// </summary>
        /// <param name="ItemName"> 찾는 아이템 이름 </param>
        /// <returns></returns>
        public UI_Page Instantiate(E_PageName ItemName, RectTransform SetParent, string SetName = null)
        {
            if (Get_PackageNameEvent == null)
            {
                return null;
            }

            string PackageName = Get_PackageNameEvent(ItemName);
            PagePack Pack = Load(PackageName, ResPagePath + PackageName);
            return Pack == null ? null : Pack.Instantiate(ItemName, SetParent, SetName);
        }

        /// <summary>
        /// Instantiate
        /// PackageName에서 UI PAGE 이름으로 검색해서 Instantiate 해준다.
        /// </summary>
        /// <param name="PackageName"> 팩 이름 </param>
        /// <param name="ItemName"> 찾는 아이템 이름 </param>
        /// <returns></returns>
        public UI_Page Instantiate(string PackageName, E_PageName ItemName, RectTransform SetParent, string SetName = null)
        {
            PagePack Pack = Load(PackageName, ResPagePath + PackageName);
            return Pack == null ? null : Pack.Instantiate(ItemName, SetParent, SetName);
        }

        /// <summary>
        /// PackageName에서 UI PAGE 이름으로 검색해서 등록 된 모든 객체 Instantiate 해준다.
        /// </summary>
        /// <param name="PackageName"> 팩 이름 </param>
        /// <returns></returns>
        public IList<UI_Page> InstantiateItemList(string PackageName, RectTransform SetParent)
        {
            PagePack Pack = Load(PackageName, ResPagePath + PackageName);
            return Pack == null ? null : Pack.InstantiateList(SetParent);
        }

        /// <summary>
        /// 아이템을 찾아서 제거
        /// </summary>
        /// <param name="ItemName"></param>
        public void Remove_Item(E_PageName ItemName)
        {
            // Unloads only from a pack that is already registered; it never loads one just to
            // remove an item.
            if (Get_PackageNameEvent == null)
            {
                return;
            }

            string PackageName = Get_PackageNameEvent(ItemName);
            PagePack Pack = Get(PackageName);
            if (Pack == null)
            {
                return;
            }

            Pack.UnloadItem(ItemName);
        }
    }
}
