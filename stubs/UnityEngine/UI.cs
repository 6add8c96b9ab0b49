// Stand-in for Unity's UI components (UnityEngine.UI: Graphic, MaskableGraphic, Image, RawImage, Text,
// Selectable, Button, Scrollbar; UnityEngine.Canvas); own code, written from the game scripts' calls.
// Nothing is drawn: the components keep the values the scripts set (colour, sprite, material, text,
// fill, scroll value) with Unity's clamps. A UI component turns its object's Transform into a
// RectTransform, as in Unity. The host clicks a Button with button.onClick.Invoke().
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>Root of a UI tree; the scripts only switch it on and off (enabled).</summary>
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        /// <summary>The material set on this graphic, or the shared default UI material when none is.</summary>
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
            set { m_Material = value; }
        }

        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        static Material s_Default;
        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_Default == null) s_Default = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
                return s_Default;
            }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        /// <summary>Filled part, kept within 0..1 as Unity does.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : MaskableGraphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] bool m_RichText = true;

        /// <summary>Shown text; null is stored as "".</summary>
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public bool supportRichText { get { return m_RichText; } set { m_RichText = value; } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;

        /// <summary>Handle position, kept within 0..1 as Unity does.</summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }
}
