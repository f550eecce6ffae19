/*
 * Base for UI elements: caches the RectTransform, finds the page an element belongs to through its
 * parent chain, and runs initialization and the OnFirstSequence hook the first time
 * SetActive(true) is called. Enable and disable events are raised only after that first
 * activation; reset and destroy events are raised whenever they happen.
 */
using UnityEngine.Events;

namespace UI_Script
{
	public abstract class UI_Element : MonoWorker, IDestroy, IElement {
		[UnityEngine.HideInInspector]
		private UnityEngine.RectTransform _UITransform;

		[UnityEngine.SerializeField]
		private E_PageName _IsPageName = E_PageName.None;

		[UnityEngine.SerializeField]
		private UI_Element _IsParent = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.RectTransform UITransform {
			get {
				if(_UITransform == null) {
					_UITransform = GetRectTransform(transform);
				}
				return _UITransform;
			}
			private set { _UITransform = value; }
		}

		[UnityEngine.HideInInspector]
		public E_PageName IsPageName {
			get { return _IsPageName; }
			set { _IsPageName = value; }
		}

		[UnityEngine.HideInInspector]
		public E_PageName GetRootPage {
			get {
				// Walks up to the topmost parent: if A has page X and is the parent of B, which is
				// the parent of C, then C reports X whatever its own page name is.
				return _IsParent != null ? _IsParent.GetRootPage : IsPageName;
			}
		}

		[UnityEngine.HideInInspector]
		public UI_Element IsParent {
			get { return _IsParent; }
			set { _IsParent = value; }
		}

		[UnityEngine.HideInInspector]
		protected bool IsFirstSequenced { get; private set; }

		public ElementHandler OnEnableEvent { get; set; }
		public ElementHandler OnDisableEvent { get; set; }
		public ElementHandler OnResetEvent { get; set; }
		public ElementHandler OnDestroyEvent { get; set; }

		public virtual void SetActive(bool value) {
			if(IsFirstSequenced == false && value) {
				// If initialization fails the object stays inactive, and the first sequence is
				// tried again on the next call.
				if(IsInitComplete == false && StartInit(null) == false) {
					return;
				}
				OnFirstSequence();
				IsFirstSequenced = true;
			}
			gameObject.SetActive(value);
		}

		public virtual void SetReset() {
			if(OnResetEvent != null) {
				OnResetEvent(gameObject);
			}
		}

		public virtual void Destroy() {
			Destroy(gameObject);
		}

		protected virtual void OnFirstSequence() {
			
		}

		protected virtual void OnEnable() {
			if(OnEnableEvent != null && IsFirstSequenced) {
				OnEnableEvent(this);
			}
		}

		protected virtual void OnDisable() {
			if(OnDisableEvent != null && IsFirstSequenced) {
				OnDisableEvent(this);
			}
		}
		protected override void OnDestroy() {
			if(OnDestroyEvent != null) {
				OnDestroyEvent(this);
			}
			base.OnDestroy();
		}
	}
}
