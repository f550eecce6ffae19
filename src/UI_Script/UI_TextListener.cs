/*
 * Label listener backed by a Unity Text; while no Text is set, reads return empty and writes are
 * dropped.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI_Script {
    public class UI_TextListener : UI_LabelListener {

	[SerializeField]Text Label_text;

	[HideInInspector]
	public Text Label { get { return Label_text; } }
	public override string text {
	    get { return Label_text == null ? string.Empty : Label_text.text; }
	    set { if(Label_text != null) { Label_text.text = value; } }
	}

	public override void SetAutoSize() {
	    SetAutoSize(Label, UseAutoSize);
	}

	protected new void Awake() {
	    // When no Text was assigned, looks one up on the same GameObject before base Awake runs.
	    if(Label_text == null) { Label_text = gameObject.GetComponent<Text>(); }
	    base.Awake();
	}
    }
}
