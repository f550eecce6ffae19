/*
 * Concrete animator that drives the material set in Mat_Anima and passes itself to frame
 * callbacks; its IUI_Animator members forward to the inherited public methods of the same names.
 */
using System;
using UnityEngine;

public class UI_MaterialAnimator : UI_Animator<UI_MaterialAnimator>, IUI_Animator {
	public Material
		Mat_Anima;
	void IUI_Animator.AddEvent(int FrameNumber, Action<IUI_Animator> CallEvent) {
		AddEvent(FrameNumber, CallEvent);
	}

	void IUI_Animator.DeleteEvent(int FrameNumber) {
		DeleteEvent(FrameNumber);
	}

	void IUI_Animator.Play() {
		Play();
	}

	void IUI_Animator.Stop() {
		Stop();
	}

	int IUI_Animator.LastFrameNumber {
		get { return LastFrameNumber; }
	}

	protected override UI_MaterialAnimator Get_Animator {
		get { return this; }
	}

	protected override Material Get_Material {
		get { return Mat_Anima; }
	}
}
