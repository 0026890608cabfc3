// Stand-in for the Unity engine's UI (UnityEngine.Events, UnityEngine.UI, UnityEngine.EventSystems):
// events, images, texts, buttons, sliders, pointer enter / exit handlers and the EventSystem's raycast
// over the active UI objects whose rects hold a screen point. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new List<Action>();
        public void AddListener(Action call) => calls.Add(call);
        public void Invoke() { foreach (var c in calls.ToList()) c(); }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> calls = new List<Action<T>>();
        public void AddListener(Action<T> call) => calls.Add(call);
        public void Invoke(T value) { foreach (var c in calls.ToList()) c(value); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start() { }
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    /// <summary>The scene's pointer enter / exit bindings, as an inspector sets them up.</summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public Action onEnter, onExit;
        public void OnPointerEnter(PointerEventData eventData) => onEnter?.Invoke();
        public void OnPointerExit(PointerEventData eventData) => onExit?.Invoke();
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }

        void Awake() => current = this;

        /// <summary>Every active UI object whose rect holds the point, the last made (the topmost) first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var g in Enumerable.Reverse(GameObject.all))
                if (g.activeInHierarchy && g.transform is RectTransform r && r.Contains(eventData.position))
                    raycastResults.Add(new RaycastResult { gameObject = g });
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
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

    public class Selectable : UIBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float> { }
        float val;

        public float minValue = 0f, maxValue = 1f;
        public bool wholeNumbers;
        public SliderEvent onValueChanged { get; } = new SliderEvent();

        /// <summary>A change of value fires onValueChanged, as in Unity.</summary>
        public float value
        {
            get => val;
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? MathF.Round(value) : value, minValue, maxValue);
                if (v == val) return;
                val = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
