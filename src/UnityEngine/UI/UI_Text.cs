/*
 * Text component that renders at the Quality font size and reaches its displayed size by scaling
 * its transform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI {
    [AddComponentMenu("UI/UI_Text", 13)]
    public class UI_Text : Text {

	public int CustomSize = 30;
	[Range(10, 300)]
	[SerializeField]int Quality = 72;

	public int _CustomSize {
	    get { return CustomSize; }
	    set {
		fontSize = Quality;
		CustomSize = value;
		var scale = rectTransform.localScale;
		// With Quality 72 and a value of 36, the x and y scale become 0.5 and z is untouched.
		// Writing CustomSize directly skips this scaling.
		scale.x = (float)CustomSize / (float)fontSize;
		scale.y = (float)CustomSize / (float)fontSize;
		rectTransform.localScale = scale;
	    }
	}
    }
}
