// The Unity engine's stand-in: the UI components (UnityEngine.UI) that the game's scripts use; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Image : Behaviour
    {
        public Transform rectTransform { get { return transform; } }
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}
