/*
 * Builds lookup tables at Awake from inspector lists: transform name to parent RectTransform, page
 * to parent, and page to package name, then registers itself with PageManager as RegParent. The
 * Get methods answer from those tables and fall back to DefaultParent or DefaultPackageName for
 * anything not listed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace UI_Script
{
	// 부모 연결하기

	[Serializable]
	public class ParentInfo {

		[SerializeField]
		private string ParentName;

		public RectTransform TargetParent;

		public List<E_PageName> ListPages;
	}

	// 정돈 폴더 연결하기

	[Serializable]
	public class PackageInfo {
		public string PackageName;
		public List<E_PageName> ListPages;
	}
	public class UI_ParentRegister : MonoWorker
	{
		public RectTransform DefaultParent;
		public string DefaultPackageName;

		[SerializeField]
		private List<ParentInfo> ListParentInfo;

		[SerializeField]
		private List<PackageInfo> ListPackageInfo;

		public bool UseOrdinalIgnore = true;

		private SortedList<string, RectTransform> DicParents = new SortedList<string, RectTransform>();
		private SortedList<E_PageName, RectTransform> DicPageParents = new SortedList<E_PageName, RectTransform>();
		private SortedList<E_PageName, string> DicPagePackages = new SortedList<E_PageName, string>();

		void Awake()
		{
			// The table is recreated before filling so its case rule follows UseOrdinalIgnore as
			// set at Awake; changing the flag later does not affect lookups.
			DicParents = UseOrdinalIgnore ? new SortedList<string, RectTransform>(StringComparer.OrdinalIgnoreCase) : new SortedList<string, RectTransform>();

			// 부모 정리 하기.
			if(this.ICollectionCheck(ListParentInfo)) {
				for(int loop = 0; loop < ListParentInfo.Count; loop++) {
					var parent = ListParentInfo[loop];
					if(parent == null) {
						continue;
					}
					if(parent.TargetParent == null) {
						continue;
					}
					// Keyed by the transform's name: an entry whose transform reuses a name
					// already taken is skipped with all its pages, which then fall back to
					// DefaultParent unless listed elsewhere.
					if(DicParents.ContainsKey(parent.TargetParent.name)) {
						continue;
					}
					DicParents.Add(parent.TargetParent.name, parent.TargetParent);

					if(this.ICollectionCheck(parent.ListPages) == false) {
						continue;
					}
					for(int idx = 0; idx < parent.ListPages.Count; idx++) {
						var page = parent.ListPages[idx];
						if(page == E_PageName.None) {
							continue;
						}
						// A page listed under two parents stays with the first.
						if(DicPageParents.ContainsKey(page)) {
							continue;
						}
						DicPageParents.Add(page, parent.TargetParent);
					}
				}
			}

			// 정돈 폴더 정리하기.
			if(this.ICollectionCheck(ListPackageInfo)) {
				for(int loop = 0; loop < ListPackageInfo.Count; loop++) {
					var package = ListPackageInfo[loop];
					if(package == null) {
						continue;
					}
					if(string.IsNullOrEmpty(package.PackageName)) {
						continue;
					}
					if(this.ICollectionCheck(package.ListPages) == false) {
						continue;
					}
					for(int idx = 0; idx < package.ListPages.Count; idx++) {
						var page = package.ListPages[idx];
						if(page == E_PageName.None) {
							continue;
						}
						// Likewise the first package that lists a page wins, and None is never
						// mapped.
						if(DicPagePackages.ContainsKey(page)) {
							continue;
						}
						DicPagePackages.Add(page, package.PackageName);
					}
				}
			}
			// Registration comes last, so PageManager only sees this register once all tables are
			// filled.
			MonoSingleton<PageManager>.instance.RegParent = this;
		}

		public RectTransform Get_Parent(string Key) {
			return DicParents.ContainsKey(Key) ? DicParents[Key] : DefaultParent;
		}

		public RectTransform Get_Parent(E_PageName PageName) {
			return DicPageParents.ContainsKey(PageName) ? DicPageParents[PageName] : DefaultParent;
		}

		public string Get_PackageName(E_PageName PageName) {
			return DicPagePackages.ContainsKey(PageName) ? DicPagePackages[PageName] : DefaultPackageName;
		}
	}
}
