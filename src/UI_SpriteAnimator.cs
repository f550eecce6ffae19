/*
 * Binds the generic animator to an Image by handing it that Image's material, and forwards the
 * IUI_Animator interface members to the base methods.
 */
using System;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_SpriteAnimator : UI_Animator<UI_SpriteAnimator>, IUI_Animator {
    public Image Img_Anima;

    private void Awake() {
	if(Img_Anima == null) { return; }
	if(Img_Anima.material == null) { return; }
	// Clones the material so animating this Image does not alter the shared material that other
	// Images use.
	Img_Anima.material = new UnityEngine.Material(Img_Anima.material);
    }

    protected override UI_SpriteAnimator Get_Animator { get { return this; } }
    protected override UnityEngine.Material Get_Material { get { return Img_Anima == null ? null : Img_Anima.material; } }

    void IUI_Animator.AddEvent(int FrameNumber, Action<IUI_Animator> CallEvent) { AddEvent(FrameNumber, CallEvent); }
    void IUI_Animator.DeleteEvent(int FrameNumber) { DeleteEvent(FrameNumber); }
    void IUI_Animator.Play() { Play(); }
    void IUI_Animator.Stop() { Stop(); }

    int IUI_Animator.LastFrameNumber { get { return LastFrameNumber; } }

}
