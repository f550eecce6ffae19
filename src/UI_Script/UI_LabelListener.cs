/*
 * Base for text labels whose content comes from the LabelManager singleton by label number. A
 * label registers under its hash code in Awake and unregisters on destroy; a refresh happens at
 * once when the object is active, or is deferred through IsUpdate until the next OnEnable.
 * Subclasses supply the text property and the auto-size step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI_Script {
	public abstract class UI_LabelListener : MonoWorker {
		[SerializeField]
		private int _Label_Number = 0;

		[SerializeField]
		private bool 
			_UseLocalText = false, 
			_IsGlobal = false;

		public bool IsUpdate = true;

		private bool IsAdded = false;

		public E_ResizeMode UseAutoSize = E_ResizeMode.None;

		public abstract string text { get; set; }

		private Func<int, string, string> _Set_CustomText = null;

		public Action Set_UpdateFinish = null;

		public abstract void SetAutoSize();

		[HideInInspector]
		public int Label_Number {
			get { return _Label_Number; }
			set {
				if(_Label_Number == value) {
					return;
				}
				_Label_Number = value;
				Set_Update();
			}
		}

		public bool UseLocalText {
			get { return _UseLocalText; }
		}

		public bool IsGlobal {
			get { return _IsGlobal; }
		}

		[HideInInspector]
		public int HashCode { get; private set; }

		public Func<int, string, string> Set_CustomText {
			get { return _Set_CustomText; }
			set {
				if(_Set_CustomText == value) {
					return;
				}
				_Set_CustomText = value;
				Set_Update();
			}
		}

		protected void Awake() {
			HashCode = GetHashCode();
			IsAdded = MonoSingleton<LabelManager>.instance.Add_Label(HashCode, this);
		}

		private void OnEnable() {
			if(IsUpdate) {
				Get_Text();
			}
		}

		protected override void OnDestroy() {
			// At quit the manager may be gone already, and its tables with it.
			if(IsAdded && MonoSingleton<LabelManager>.BeInstanced) {
				MonoSingleton<LabelManager>.instance.Remove_Label(HashCode, IsGlobal);
			}
			base.OnDestroy();
		}

		public void Set_Update() {
			// Unity reports a destroyed component as null, so calls arriving after destruction do
			// nothing.
			if(this == null) {
				return;
			}
			if(gameObject.activeInHierarchy) {
				Get_Text();
			} else {
				IsUpdate = true;
			}
		}

		/// <summary>
		/// Unlike the Label_Number setter, this refreshes even when the number is unchanged.
		/// </summary>
		public void Set_Update(int LabelNumber) {
			_Label_Number = LabelNumber;
			Set_Update();
		}

		private void Get_Text() {
			// Numbers of 0 or below leave the text as it is, but auto-size, the flag reset and the
			// finish callback still run; a custom formatter gets the number and the fetched text
			// and returns the text to show.
			if(0 < _Label_Number) {
				if(UseLocalText) {
					text = Set_CustomText == null ? MonoSingleton<LabelManager>.instance.Get_LocalText(Label_Number) : Set_CustomText(Label_Number, MonoSingleton<LabelManager>.instance.Get_LocalText(Label_Number));
				} else {
					text = Set_CustomText == null ? MonoSingleton<LabelManager>.instance.Get_Text(Label_Number) : Set_CustomText(Label_Number, MonoSingleton<LabelManager>.instance.Get_Text(Label_Number));
				}
			}
			SetAutoSize();
			IsUpdate = false;
			if(Set_UpdateFinish != null) {
				Set_UpdateFinish();
			}
		}
	}
}
