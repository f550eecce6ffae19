using System;
using UnityEngine;

namespace UI_Script
{
    /// <summary>
    /// Sprite cache keyed by each sprite's asset name.
    /// </summary>
    public class SpritePack : Package<string, Sprite>
    {
        /// <summary>
		/// OnInit 오버라이딩
		/// </summary>
		/// <param name="Argument"> 변수 </param>
        protected override void OnInit(object Argument)
        {
            //초기화 전에 Comparer 설정
            Comparer = StringComparer.OrdinalIgnoreCase;

            // Comparer must be set before base.OnInit so sprite names match case-insensitively.
            base.OnInit(Argument);
        }

        /// <summary>
        /// Sprite에서 Key를 Get
        /// </summary>
        /// <param name="Item"> Element </param>
        /// <param name="Key"> 등록 시켜줄 Key </param>
        /// <returns></returns>
        protected override bool OnGetKey(Sprite Item, out string Key)
        {
            Key = Item.name;

            // Sprites with an empty name are rejected because they cannot be looked up by key.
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
        /// Removing this pack does not unregister it from SpritePackManager.
        /// </summary>
        protected override void OnRemoveRegister()
        {
        }
    }
}
