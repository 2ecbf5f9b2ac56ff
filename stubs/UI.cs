// Stands in for Unity's UI components: Text, Image and RawImage.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class RawImage : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
