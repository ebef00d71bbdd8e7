// Unity's stand-in: the UI components, the event system and the events that the scripts use.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class Selectable : MonoBehaviour {
        public virtual void OnSelect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData) {
            // Fires even when the button is inactive or not interactable; Unity's Button skips
            // both cases.
            onClick.Invoke();
        }
    }

    public class InputField : Selectable, IPointerClickHandler {
        string value = "";

        public int characterLimit;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        /// <summary>
        /// Nothing in this stub invokes onEndEdit, which Unity raises when editing ends.
        /// </summary>
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();

        public string text {
            get { return value; }
            set {
                string limited = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value;
                if (limited == this.value)
                    return;
                this.value = limited;
                onValueChanged.Invoke(limited);
            }
        }

        public void OnPointerClick(PointerEventData eventData) {
            EventSystem.current.SetSelectedGameObject(gameObject, eventData);
        }
    }

    public class Text : Component {
        public string text;
        public int fontSize;
    }

    public class Image : Component {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem : MonoBehaviour {
        public static EventSystem current;

        public GameObject currentSelectedGameObject { get; private set; }

        public EventSystem() {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) {
            // Only stores the object; Unity also sends deselect and select events to the objects
            // involved.
            currentSelectedGameObject = selected;
        }
    }

    public class BaseEventData {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) {
            listeners.Add(call);
        }

        public void Invoke() {
            foreach (UnityAction listener in listeners.ToList())
                listener();
        }
    }

    public class UnityEvent<T0> {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0) {
            foreach (UnityAction<T0> listener in listeners.ToList())
                listener(arg0);
        }
    }
}
