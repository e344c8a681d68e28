// Stand-in for Unity's UI and event system (UnityEngine.UI Image and Button, UnityEngine.Events,
// UnityEngine.EventSystems): selection with select and deselect events, Up/Down navigation between
// sibling buttons, and Enter to submit the selected button. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }
    }

    public class Button : Behaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public bool interactable
        {
            get => m_Interactable;
            set => m_Interactable = value;
        }

        public ButtonClickedEvent onClick => m_OnClick;

        /// <summary>
        /// Throws when EventSystem.current is null in this stub, whereas Unity's Selectable.Select
        /// returns without selecting anything.
        /// </summary>
        public void Select() => EventSystems.EventSystem.current.SetSelectedGameObject(gameObject);

        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() => current = this;

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject)
            {
                return;
            }
            var data = new BaseEventData();
            if (currentSelectedGameObject)
            {
                foreach (var handler in currentSelectedGameObject.GetComponents<IDeselectHandler>())
                {
                    handler.OnDeselect(data);
                }
            }
            currentSelectedGameObject = selected;
            if (selected)
            {
                foreach (var handler in selected.GetComponents<ISelectHandler>())
                {
                    handler.OnSelect(data);
                }
            }
        }

        void Update()
        {
            var selected = currentSelectedGameObject;
            if (!selected)
            {
                return;
            }
            // Arrow and Enter keys are read with GetKey and acted on in every frame they are held,
            // and Up/Down move only among sibling buttons in child order, unlike Unity's input
            // module, which fires on key-down with a repeat delay and follows each Selectable's
            // navigation settings.
            if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow))
            {
                Navigate(selected.transform, Input.GetKey(KeyCode.UpArrow) ? -1 : 1);
            }
            var button = selected.GetComponent<Button>();
            if (Input.GetKey(KeyCode.Return) && button != null && button.interactable && button.isActiveAndEnabled)
            {
                button.onClick.Invoke();
            }
        }

        /// <summary>Moves to the previous or next interactable, active button among the siblings.</summary>
        void Navigate(Transform from, int step)
        {
            var parent = from.parent;
            for (var i = parent == null ? -1 : parent.children.IndexOf(from) + step; i >= 0 && i < parent.childCount; i += step)
            {
                var button = parent.GetChild(i).GetComponent<Button>();
                if (button != null && button.interactable && button.isActiveAndEnabled)
                {
                    SetSelectedGameObject(button.gameObject);
                    return;
                }
            }
        }
    }
}
