// Stand-in for the Unity engine: the UI, event, input and TextMesh Pro types that src/ uses,
// written for this project from what src/ calls. Not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        // Kept within 0 to 1; a change is announced.
        public float value
        {
            get => current;
            set
            {
                // The range is fixed at 0 to 1 here; Unity clamps to minValue and maxValue, which
                // only default to 0 and 1.
                value = Math.Clamp(value, 0f, 1f);
                if (value == current)
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : MonoBehaviour
    {
        string current = "";
        public Graphic placeholder;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get => current;
            set
            {
                if (value == current)
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData(string text, Sprite image)
            {
                this.text = text;
                this.image = image;
            }
        }

        int current;
        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get => current;
            set
            {
                // No clamping here; Unity clamps a set value to the option indexes and ignores it
                // while there are no options.
                if (value == current)
                    return;
                current = value;
                RefreshShownValue();
                onValueChanged.Invoke(value);
            }
        }

        public void RefreshShownValue()
        {
            if (captionText != null && current < options.Count)
                captionText.text = options[current].text;
        }

        // The open list is the dropdown's third child: list, viewport, content, an inactive template
        // item, then one item per option, each with a label and an image.
        public void Show()
        {
            if (transform.childCount > 2)
                return;
            Transform content = Child("Content", Child("Viewport", Child("Dropdown List", transform)));
            Item("Item", null, content).gameObject.SetActive(false);
            for (int i = 0; i < options.Count; i++)
                Item("Item " + i, options[i], content);
        }

        public void Hide()
        {
            if (transform.childCount > 2)
                Destroy(transform.GetChild(2).gameObject);
        }

        static Transform Item(string name, OptionData option, Transform parent)
        {
            Transform item = Child(name, parent);
            Child("Item Label", item).gameObject.AddComponent<Text>().text = option?.text ?? "";
            Child("Item Image", item).gameObject.AddComponent<Image>().sprite = option?.image;
            return item;
        }

        static Transform Child(string name, Transform parent)
        {
            var made = new GameObject(name, typeof(RectTransform));
            made.transform.SetParent(parent);
            return made.transform;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData { }
}

namespace UnityEngine.InputSystem
{
    public class InputValue { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
        public float fontSize = 36f;
    }
}
