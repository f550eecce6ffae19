// Stand-in for UnityEngine.EventSystems.UIBehaviour: the base of the UI components; adds nothing to MonoBehaviour
// but the RectTransform every UI component lives on (Unity's RequireComponent), added when first needed.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour() { }

        internal RectTransform RequireRectTransform()
        {
            var rect = transform as RectTransform;
            return (rect != null) ? rect : gameObject.AddComponent<RectTransform>();
        }
    }
}
