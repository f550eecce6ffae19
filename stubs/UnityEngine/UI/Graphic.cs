// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic and VertexHelper: keep color and material; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private static Material s_DefaultUI;

        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;

        /// <summary>The shared material a graphic uses while none is set, as Unity's "Default UI Material".</summary>
        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultUI == null)
                    s_DefaultUI = new Material() { name = "Default UI Material" };
                return s_DefaultUI;
            }
        }

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        /// <summary>Never null: falls back to the default material, as in Unity.</summary>
        public virtual Material material
        {
            get { return (m_Material != null) ? m_Material : defaultGraphicMaterial; }
            set { m_Material = value; }
        }

        public virtual Material materialForRendering { get { return material; } }

        /// <summary>UI components live on a RectTransform (Unity's RequireComponent); one is added if missing.</summary>
        public RectTransform rectTransform { get { return RequireRectTransform(); } }

        public virtual void SetNativeSize() { }

        /// <summary>Unity fills the mesh with the rect's quad in the graphic's color; nothing is drawn here.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    /// <summary>The mesh a graphic fills (Unity's VertexHelper); it holds nothing here.</summary>
    public class VertexHelper
    {
        public void Clear() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
