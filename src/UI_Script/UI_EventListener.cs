/*
 * Attaches pointer callbacks to a UI object through an EventTrigger added on first use, and tracks
 * whether a drag is in progress. Each Add method appends trigger entries that call the latest
 * stored callback of its kind; clicks are skipped while dragging, the press pair starts and stops
 * the PressWork coroutine, and AddScrollRectEvent relays drag and scroll events to a ScrollRect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI_Script{
	public class UI_EventListener : MonoWorker {
		[HideInInspector]
		private RectTransform _UITransform;

		public Selectable SelectableWorker;

		private EventTrigger _Trigger;

		private UnityAction<BaseEventData>
			_PressDownWork,
			_PressUpWork,
			_ClickWork,
			_BeginDragWork,
			_DragWork,
			_EndDragWork;

		private IEnumerator 
			PressWorkTemp;

		[HideInInspector]
		public RectTransform UITransform {
			get {
				if(_UITransform == null) {
					_UITransform = GetRectTransform(transform);
				}
				return _UITransform;
			}
			private set { _UITransform = value; }
		}

		private EventTrigger Trigger {
			get {
				if(_Trigger == null) {
					// Reading Trigger, even to clear it, adds an EventTrigger component when none
					// is cached.
					_Trigger = this.AddComponent<EventTrigger>();
					if(_Trigger.triggers == null) {
						_Trigger.triggers = new List<EventTrigger.Entry>();
					}
				}
				return _Trigger;
			}
		}

		public bool IsDraging { get; private set;}
		public IEnumerator PressWork {get; set;}

		private void OnDisable() {
			StopCoroutine(ref PressWorkTemp);
		}

		public void AddTriggerEvent(EventTriggerType TriggerType, UnityAction<BaseEventData> CallBack) {
			if(CallBack == null) {
				return;
			}
			EventTrigger.Entry newEvent = new EventTrigger.Entry();
			newEvent.eventID = TriggerType;
			newEvent.callback.AddListener(CallBack);
			Trigger.triggers.Add(newEvent);
		}

		public void AddClickEvent(UnityAction<BaseEventData> ClickWork) {
			if(ClickWork == null) {
				return;
			}

			// Entries are not replaced: calling AddClickEvent twice adds two entries that both
			// call the last stored _ClickWork, so one click runs it twice.
			_ClickWork = ClickWork;

			AddTriggerEvent(EventTriggerType.PointerClick,
				value => {
					if(IsDraging) {
						return;
					}
					_ClickWork(value);
				}
			);
		}

		public void AddPressEvent(UnityAction<BaseEventData> PressDownWork, UnityAction<BaseEventData> PressUpWork) {
			// Both callbacks are required; PressWork is read at press time, so it can be set
			// before or after this call.
			if(PressDownWork == null || PressUpWork == null) {
				return;
			}
			_PressDownWork = PressDownWork;
			_PressUpWork = PressUpWork;

			AddTriggerEvent(EventTriggerType.PointerDown,
				value => {
					if(_PressDownWork != null) {
						_PressDownWork(value);
					}
					if(PressWork != null) {
						StartCoroutine(ref PressWorkTemp, PressWork, false);
					}
				}
			);

			AddTriggerEvent(EventTriggerType.PointerUp,
				value => {
					StopCoroutine(ref PressWorkTemp);
					if(_PressUpWork != null) {
						_PressUpWork(value);
					}
				}
			);
		}

		public void AddDragEvent(UnityAction<BaseEventData> BeginDragWork, UnityAction<BaseEventData> DragWork, UnityAction<BaseEventData> EndDragWork) {
			// Returns only when both begin and end are null; either may be null alone, and
			// DragWork is optional and registered only when given.
			if(BeginDragWork == null && EndDragWork == null) {
				return;
			}

			_BeginDragWork = BeginDragWork;
			_EndDragWork = EndDragWork;

			AddTriggerEvent(EventTriggerType.BeginDrag,
				value => {
					// IsDraging is set before the begin callback and cleared after the end
					// callback, so both see it as true.
					IsDraging = true;
					if(_BeginDragWork != null) {
						_BeginDragWork(value);
					}
				}
			);

			AddTriggerEvent(EventTriggerType.EndDrag,
				value => {
					if(_EndDragWork != null) {
						_EndDragWork(value);
					}
					IsDraging = false;
				}
			);

			if(DragWork != null) {
				_DragWork = DragWork;
				AddTriggerEvent(EventTriggerType.Drag,
					value => {
						if(_DragWork != null) {
							_DragWork(value);
						}
					}
				);
			}
		}

		public void AddScrollRectEvent(ScrollRect TargetScrollRect) {
			// EventTrigger takes drag and scroll events itself, so without this relay they would
			// not reach the given ScrollRect when dragging on this object.
			AddTriggerEvent(EventTriggerType.InitializePotentialDrag, value => { TargetScrollRect.OnInitializePotentialDrag(value as PointerEventData); });
			AddTriggerEvent(EventTriggerType.BeginDrag, value => { IsDraging = true; TargetScrollRect.OnBeginDrag(value as PointerEventData); } );
			AddTriggerEvent(EventTriggerType.Drag, value => { TargetScrollRect.OnDrag(value as PointerEventData);});
			AddTriggerEvent(EventTriggerType.EndDrag, value => { TargetScrollRect.OnEndDrag(value as PointerEventData); IsDraging = false; });
			AddTriggerEvent(EventTriggerType.Scroll, value => { TargetScrollRect.OnScroll(value as PointerEventData); });
		}

		/// <summary>
		/// Only the trigger entries go; the stored callbacks and IsDraging keep their values.
		/// </summary>
		public void ClearAllTrigger() {
			Trigger.triggers.Clear();
		}

		public void ClearTrigger(EventTriggerType TriggerType) {
			List<EventTrigger.Entry> 
				work = new List<EventTrigger.Entry>();
			// Matching entries are gathered first and removed afterwards, so the list is not
			// changed while it is being walked.
			for(int loop = 0; loop < Trigger.triggers.Count; loop++) {
				if(Trigger.triggers[loop].eventID == TriggerType) {
					work.Add(Trigger.triggers[loop]);
				}
			}
			for(int loop = 0; loop < work.Count; loop++) {
				Trigger.triggers.Remove(work[loop]);
			}
			work.Clear();
			work = null;
		}
	}
}
