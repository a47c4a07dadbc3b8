// Stand-in for the Unity engine: renderers and UI graphics, which only record what they are told.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class CanvasRenderer
    {
        float alpha = 1f;

        public void SetAlpha(float value) { alpha = value; }
        public float GetAlpha() { return alpha; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// Each Graphic makes its own; in Unity, CanvasRenderer is a component on the GameObject.
        /// </summary>
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.Networking
{
    internal class Unused { }
}
