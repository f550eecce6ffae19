// Stand-in for the art assets UnityEngine.Sprite, Texture, Texture2D and Material: blank placeholders; a Material
// keeps its texture offset and scale. Nothing is loaded or drawn.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
    }

    public class Texture : Object
    {
        public Texture() { }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
    }

    public class Material : Object
    {
        public Material() { }

        /// <summary>A copy of source, as Unity's copy constructor.</summary>
        public Material(Material source)
        {
            if (source == null)
                throw new System.ArgumentNullException(nameof(source));
            name = source.name;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
        }

        public Vector2 mainTextureOffset { get; set; } = Vector2.zero;
        public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
    }
}
