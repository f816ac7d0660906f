// Stand-in for Unity's UI components (UnityEngine.UI): state only, no renderer or layout engine.
using System;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    /// <summary>Sizes without a renderer: the longest line's characters times half the font
    /// size wide, the lines times the font size high.</summary>
    public class Text : Graphic
    {
        string value = "";
        public int fontSize = 14;
        public TextAnchor alignment;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;

        /// <summary>As in the engine, a Text given null holds "".</summary>
        public string text { get => value; set => this.value = value ?? ""; }

        public float preferredWidth => new TextGenerator().GetPreferredWidth(text, GetGenerationSettings(default));
        public float preferredHeight => text.Split('\n').Length * fontSize;

        public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings { fontSize = fontSize };
    }

    [Serializable]
    public struct SpriteState
    {
        public Sprite highlightedSprite, disabledSprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;
        public Image image => GetComponent<Image>();

        public virtual void Select() => EventSystem.selected = gameObject;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string value = "";

        public string text
        {
            get => value;
            set
            {
                if (this.value == (value ?? "")) return;
                this.value = value ?? "";
                onValueChanged.Invoke(this.value);
            }
        }

        public bool isFocused => EventSystem.selected == gameObject;

        /// <summary>
        /// This does nothing here; Unity moves the caret to the end, selecting up to it when shift
        /// is true.
        /// </summary>
        public void MoveTextEnd(bool shift) { }
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition = 1;
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class LayoutElement : MonoBehaviour
    {
        public bool ignoreLayout;
    }

    public class ContentSizeFitter : MonoBehaviour { }

    [Serializable]
    public class RectOffset
    {
        public int left;
    }

    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// This does nothing, where Unity recalculates the layout under layoutRoot at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
