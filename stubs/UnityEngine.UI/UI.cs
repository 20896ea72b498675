// Stand-in for UnityEngine.UI widgets: they hold their state and fire their events as the engine would.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public bool raycastTarget { get; set; } = true;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        private float _fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => _fill; set => _fill = Math.Clamp(value, 0f, 1f); }
    }

    public class RawImage : MaskableGraphic { }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool _isOn;
        public bool isOn { get => _isOn; set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); } }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        private float _min, _max = 1f, _value;
        public float maxValue { get => _max; set { _max = value; Set(_value); } }
        public virtual float value { get => _value; set => Set(value); }

        private void Set(float input)
        {
            float v = _min <= _max ? Math.Clamp(input, _min, _max) : Math.Clamp(input, _max, _min);
            if (_value == v) return;
            _value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        private string _text = "";
        public string text { get => _text; set { value ??= ""; if (_text == value) return; _text = value; onValueChanged.Invoke(value); } }
    }

    public class ScrollRect : UIBehaviour
    {
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
    }

    public abstract class LayoutGroup : UIBehaviour { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
    }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);

        // Scale with screen size, matching the width: the canvas scales by the screen's width over the reference width.
        private void Update()
        {
            // This stub always scales by screen width over reference width, while Unity's
            // CanvasScaler starts in constant-pixel-size mode and uses this ratio only in
            // scale-with-screen-size mode matching width.
            if (GetComponent<Canvas>() is Canvas canvas) canvas.scaleFactor = Screen.width / referenceResolution.x;
        }
    }
}
