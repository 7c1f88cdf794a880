// Stand-in for UnityEngine.UI's Graphic, Image, Text, Shadow and Outline (not Unity's code): nothing is drawn; they hold
// the values the scripts set and read (colour, sprite, fill amount, text, outline colour).
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public virtual bool raycastTarget { get; set; } = true;

        /// <summary>The art is blank, so there is no native size to take: the size is left as it is.</summary>
        public virtual void SetNativeSize()
        {
        }
    }

    public class Image : Graphic
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = System.Math.Max(0f, System.Math.Min(1f, value)); }
        }
    }

    public class Text : Graphic
    {
        string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow
    {
    }
}
