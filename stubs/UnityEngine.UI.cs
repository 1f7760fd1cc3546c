// Stand-in for the Unity engine's UI (UnityEngine.UI): nothing is drawn; the program reads the
// texts and images and clicks the buttons and toggles.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color;
        public RectTransform rectTransform = new RectTransform();
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool value;

        /// <summary>
        /// Setting a new value raises onValueChanged.
        /// </summary>
        public bool isOn
        {
            get { return value; }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
