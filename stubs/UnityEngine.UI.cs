// Stand-in for Unity's UI module (UnityEngine.UI): not Unity, plain components that hold what the
// scripts set on them. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Button : Component
    {
    }

    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public Sprite sprite;

        // Sizes are not kept here, so there is nothing to fit.
        public void SetNativeSize() { }
    }
}
