/*
 * Plays a sprite-sheet animation on a UI material by stepping its main texture scale and offset
 * through a grid of cells, one cell per FrameSec, and fires callbacks registered for given frame
 * numbers. Play, or OnEnable when IsAuto is set, starts CO_ANI, which runs one-time setup, sets
 * the tiling and then runs MoveOffset once per pass, endlessly with IsLoop or LoopCount times
 * otherwise. Subclasses supply the material and the object handed to callbacks. OnDisable and
 * OnDestroy both call Stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IUI_Animator {
	int LastFrameNumber { get; }

	void AddEvent(int FrameNumber, Action<IUI_Animator> CallEvent);
	void DeleteEvent(int FrameNumber);
	void Play();
	void Stop();
}

public abstract class UI_Animator<T>: MonoWorker where T :class , IUI_Animator {

	[HideInInspector]
	protected abstract T Get_Animator { get; }
	[HideInInspector]
	protected abstract Material Get_Material { get; }

	[SerializeField]
	private int LoopCount = 1;

	[SerializeField]
	private bool IsAuto , IsLoop , IsEndOff = true;

	[SerializeField]
	private int TotalCount , HorizontalCount , VertialCount;

	[SerializeField]
	private float FrameSec = 0.033333f;

	[HideInInspector]
	private bool BeInit = false;

	[HideInInspector]
	private WaitForSeconds Interval;

	[HideInInspector]
	private SortedList<int, Action<IUI_Animator>> DicEvents = new SortedList<int, Action<IUI_Animator>>();

	[HideInInspector]
	private IEnumerator ANI;

	[HideInInspector]
	private IEnumerator ANI_Inside;

	private Vector2 
		_tiling = Vector2.zero,
		_offset = Vector2.zero;

	public int LastFrameNumber {
		get {
			// Frames are zero-based, so with TotalCount 8 the last is 7; before the first run
			// TotalCount is not yet clamped to the grid size.
			return TotalCount - 1;
		}
	}

	public void AddEvent(int FrameNumber, Action<IUI_Animator> CallEvent) {
		if(FrameNumber < 0) {
			return;
		}
		if(TotalCount <= FrameNumber) {
			return;
		}
		if(CallEvent == null) {
			return;
		}
		// One callback per frame: a second AddEvent for the same frame is ignored rather than
		// replacing the first.
		if(DicEvents.ContainsKey(FrameNumber) == false) {
			DicEvents.Add(FrameNumber , CallEvent);
		}
	}
	public void DeleteEvent(int FrameNumber) {
		DicEvents.Remove(FrameNumber);
	}
	public void Play() {
		gameObject.SetActive(true);
		StartCoroutine(ref ANI, CO_ANI(), false);
	}
	public void Stop() {
		StopCoroutine(ref ANI);
		if(IsEndOff) {
			gameObject.SetActive(false);
		}
	}
	private void OnEnable() {
		if(IsAuto) {
			StartCoroutine(ref ANI, CO_ANI(), false);
		}
	}
	private void OnDisable() {
		Stop();
	}
	protected override void OnDestroy() {
		Stop();
		base.OnDestroy();
	}
	private IEnumerator CO_ANI() {
		if(Get_Material == null) {
			yield break;
		}
		// Setup runs once per component, so the interval and the TotalCount clamp are fixed on the
		// first run and later changes to FrameSec are not picked up.
		if(BeInit == false) {
			if(Interval == null) {
				Interval = new WaitForSeconds(FrameSec);
			}
			if(HorizontalCount * VertialCount < TotalCount) {
				TotalCount = HorizontalCount * VertialCount;
			}
			if(TotalCount < 0) {
				TotalCount = 0;
			}
			BeInit = true;
		}
		_tiling.x = 1f / HorizontalCount;
		_tiling.y = 1f / VertialCount;
		if(Get_Material == null) {
			yield break;
		}
		Get_Material.mainTextureScale = _tiling;
		// With IsLoop set this loop never ends, so LoopCount and the IsEndOff deactivation below
		// are reached only when not looping.
		if(IsLoop) {
			while(true) {
				YieldCoroutine(ref ANI_Inside, MoveOffset(_tiling) , false);
				yield return ANI_Inside;
			}
		}
		if(LoopCount < 1) {
			LoopCount = 1;
		}
		for(int loop = 0; loop < LoopCount; loop++) {
			YieldCoroutine(ref ANI_Inside, MoveOffset(_tiling), false);
			yield return ANI_Inside;
		}
		if(IsEndOff) {
			gameObject.SetActive(false);
		}
		yield break;
	}
	private IEnumerator MoveOffset(Vector2 Vec2_Til) {
		int frame = 0;
		for(int v = 1; v <= VertialCount; v++) {
			// Texture offsets start at the bottom-left, so rows are read top-down: with
			// VertialCount 2 the tiling y is 0.5, row 1 sits at offset y 0.5 and row 2 at 0.
			float _vertical = 1 - (Vec2_Til.y * v);
			for(int h = 0; h < HorizontalCount; h++) {
				if(Get_Material == null) {
					yield break;
				}
				_offset.x = Vec2_Til.x * h;
				_offset.y = _vertical;
				Get_Material.mainTextureOffset = _offset;
				// The callback runs as the cell is set, before the wait for that frame.
				if(DicEvents.ContainsKey(frame) && DicEvents != null) {
					DicEvents[frame].Invoke(Get_Animator);
				}
				frame++;
				yield return Interval;
				// Checked after the wait, so the last cell stays shown for a full interval; with a
				// 4x2 grid and TotalCount 6 a pass shows cells 0 to 5 and stops partway through
				// row 2.
				if(TotalCount <= frame) {
					break;
				}
			}
			if(TotalCount <= frame) {
				break;
			}
		}
	}
}
