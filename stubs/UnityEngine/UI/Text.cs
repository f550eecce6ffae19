// Stand-in for UnityEngine.UI.Text and ILayoutElement: keeps its text and font size; nothing is drawn. The
// preferred size is a rough estimate from the characters and the font size.
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        float preferredWidth { get; }
        float preferredHeight { get; }
    }

    public class Text : MaskableGraphic, ILayoutElement
    {
        private static readonly Regex s_RichTag = new Regex("<[^<>]+>");

        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private int m_FontSize = 14;

        protected Text() { }

        /// <summary>Null is stored as the empty string, as in Unity.</summary>
        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }

        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }

        /// <summary>The widest line: about half the font size per narrow character, the full size per wide (CJK) one.</summary>
        public virtual float preferredWidth
        {
            get
            {
                float widest = 0.0f;
                foreach (var line in Lines())
                {
                    float width = 0.0f;
                    foreach (char c in line)
                        width += (c >= '\u1100') ? 1.0f : 0.55f;
                    if (widest < width)
                        widest = width;
                }
                return widest * m_FontSize;
            }
        }

        /// <summary>The line count times the line height (1.15 font sizes).</summary>
        public virtual float preferredHeight { get { return Lines().Length * m_FontSize * 1.15f; } }

        private string[] Lines() { return s_RichTag.Replace(m_Text ?? string.Empty, string.Empty).Split('\n'); }
    }
}
