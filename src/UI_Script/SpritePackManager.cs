using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI_Script
{
    /// <summary>
    /// Registry of SpritePacks; unlike AudioPackManager, every query loads a missing pack first.
    /// </summary>
    public class SpritePackManager : PackageManager<SpritePackManager, string, SpritePack>
    {
        public string ResPagePath = string.Empty;

        /// <summary>
        /// OnInit 오버라이딩
        /// </summary>
        /// <param name="Argument"> 변수 </param>
        protected override void OnInit(object Argument)
        {
            //초기화 전에 Comparer 설정
            Comparer = StringComparer.OrdinalIgnoreCase;

            // Comparer is set before base.OnInit so package names match case-insensitively.
            base.OnInit(Argument);
        }

        /// <summary>
        /// SpritePack에서 Key를 Get
        /// </summary>
        /// <param name="Item"> Element </param>
        /// <param name="Key"> 등록 시켜줄 Key </param>
        /// <returns></returns>
        protected override bool OnGetKey(SpritePack Item, out string Key)
        {
            Key = Item.PackageName;

            return !string.IsNullOrEmpty(Key);
        }

        protected override bool OnCompareKey(string TargetKey, string CompareKey)
        {
            return TargetKey == CompareKey;
        }

        /// <summary>
        /// 포함 여부 호출
        /// </summary>
        /// <param name="ItemName"> 등록된 이름 </param>
        /// <returns></returns>
        public bool ContainsKeyItem(string PackageName, string ItemName)
        {
            // A lookup for an unregistered pack triggers a resource load from ResPagePath +
            // PackageName.
            SpritePack Pack = Get(PackageName);
            if (Pack == null)
            {
                Pack = Load(PackageName, ResPagePath + PackageName);
            }
            return Pack == null ? false : Pack.ContainsKey(ItemName);
        }

        /// <summary>
        /// 포함 여부 호출
        /// </summary>
        /// <param name="Item"> 등록된 Item </param>
        /// <returns></returns>
        public bool ContainsValueItem(string PackageName, Sprite Item)
        {
            SpritePack Pack = Get(PackageName);
            if (Pack == null)
            {
                Pack = Load(PackageName, ResPagePath + PackageName);
            }
            return Pack == null ? false : Pack.ContainsValue(Item);
        }

        /// <summary>
        /// 이름으로 Item를 리턴해준다.
        /// </summary>
        /// <param name="ItemName"> 이름 </param>
        /// <returns></returns>
        public Sprite Get_Item(string PackageName, string ItemName)
        {
            // A missing pack and a missing sprite both give null.
            SpritePack Pack = Get(PackageName);
            if (Pack == null)
            {
                Pack = Load(PackageName, ResPagePath + PackageName);
            }
            return Pack == null ? null : Pack.Get(ItemName);
        }

        /// <summary>
        /// 리스트를 리턴해준다.
        /// </summary>
        /// <param name="PackageName"></param>
        /// <returns></returns>
        public IList<Sprite> Get_ItemList(string PackageName)
        {
            SpritePack Pack = Get(PackageName);
            if (Pack == null)
            {
                Pack = Load(PackageName, ResPagePath + PackageName);
            }
            // Returns null only when the pack cannot be loaded.
            return Pack == null ? null : Pack.GetList();
        }
    }
}
