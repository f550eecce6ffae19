/*
 * Loads and instantiates Page_Characters prefabs through the Package base, keyed by each item's
 * object name. Every loader builds its resource path as ResDefaultPath plus the key. The
 * synchronous overloads return null when the load fails, and the async ones pass null to their
 * callback.
 */
using UnityEngine;
namespace UI_Script
{
	public class CharacterPack : Package<string, Page_Characters>
	{
		protected override bool OnGetKey(Page_Characters Item, out string Key)
		{
			// Items are keyed by asset name; an item with a null or empty name is rejected.
			Key = Item.name;
			return string.IsNullOrEmpty(Key) == false;
		}
		protected override bool OnCompareKey(string TargetKey, string CompareKey)
		{
			// Ordinal, case-sensitive equality.
			return TargetKey == CompareKey;
		}
		protected override void OnRemoveRegister()
		{
		}
		public Page_Characters Instantiate(string Key, string SetName = null)
		{
			// Loads from ResDefaultPath plus the key, as every overload does.
			Page_Characters Source = Load(Key, ResDefaultPath + Key);
			if (Source == null)
			{
				return null;
			}
			return InstantiateComponent<Page_Characters>(Source, SetName);
		}
		/// <summary>
		/// Same as the overload above, but the instance is placed under SetParent.
		/// </summary>
		public Page_Characters Instantiate(string Key, RectTransform SetParent, string SetName = null)
		{
			Page_Characters Source = Load(Key, ResDefaultPath + Key);
			if (Source == null)
			{
				return null;
			}
			return InstantiateComponent<Page_Characters>(Source, SetParent, SetName);
		}
		public void Instantiate_Async(string Key, UnityEngine.Events.UnityAction<Page_Characters> LoadResult, string SetName = null)
		{
			// A null callback skips the load entirely, because the result would have nowhere to
			// go.
			if (LoadResult == null)
			{
				return;
			}
			Load_Async(Key, ResDefaultPath + Key, (Item) =>
			{
				// A failed load still reports null, so the caller always gets an answer.
				if (Item == null)
				{
					LoadResult(null);
				}
				else
				{
					LoadResult(InstantiateComponent<Page_Characters>(Item, SetName));
				}
			});
		}
		public void Instantiate_Async(string Key, UnityEngine.Events.UnityAction<Page_Characters> LoadResult, RectTransform SetParent, string SetName = null)
		{
			if (LoadResult == null)
			{
				return;
			}
			Load_Async(Key, ResDefaultPath + Key, (Item) =>
			{
				if (Item == null)
				{
					LoadResult(null);
				}
				else
				{
					LoadResult(InstantiateComponent<Page_Characters>(Item, SetParent, SetName));
				}
			});
		}
		public bool Exists(string Key)
		{
			// Checks the same key and path the loaders use, without instantiating anything.
			return Exists(Key, ResDefaultPath + Key);
		}
	}
}
