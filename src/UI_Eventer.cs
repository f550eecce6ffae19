/*
 * Invisible UI Graphic: it clears its mesh, so nothing is drawn, yet it can still catch raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Eventer: Graphic {
    protected override void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
}
