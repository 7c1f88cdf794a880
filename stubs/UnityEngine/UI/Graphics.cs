// Stand-in for UnityEngine.UI's Graphic, Image, Text, Shadow and Outline (not Unity's code): nothing is drawn; they hold
// the values the scripts set and read (colour, sprite, fill amount, text, outline colour).
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        Color m_Color = new Color(1f, 1f, 1f, 1f);
        bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        /// <summary>The art is blank, so there is no native size to take: the size is left as it is.</summary>
        public virtual void SetNativeSize()
        {
        }
    }

    public class Image : Graphic
    {
        Sprite m_Sprite;
        float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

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
        Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor
        {
            get { return m_EffectColor; }
            set { m_EffectColor = value; }
        }
    }

    public class Outline : Shadow
    {
    }
}
