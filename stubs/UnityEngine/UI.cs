// A stand-in for the Unity engine: the UI holders (UnityEngine.UI) and the pointer event interfaces (UnityEngine.EventSystems).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable { public bool isOn; }

    public class Slider : Selectable
    {
        /// <summary>
        /// Unity clamps to minValue..maxValue; this stub has neither and always keeps 0..1.
        /// </summary>
        float v;
        /// <summary>Kept within 0..1.</summary>
        public float value { get => v; set => v = Mathf.Clamp01(value); }
    }

    public class InputField : Selectable
    {
        public string text = "";
        public int caretPosition;
        /// <summary>
        /// Does nothing here; in Unity it focuses the field for typing.
        /// </summary>
        public void ActivateInputField() { }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public GameObject pointerEnter, pointerPress;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}
