// Stand-in for the Unity engine's UI: UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems and TMPro.
// Only the members that the game's scripts and the player call; nothing is drawn. EngineHost delivers the clicks.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 theArgument);

    public class UnityEvent
    {
        private readonly List<UnityAction> itsListeners = new List<UnityAction>();

        public void AddListener(UnityAction theListener)
        {
            itsListeners.Add(theListener);
        }
        public void Invoke()
        {
            itsListeners.ForEach(l => l());
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> itsListeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> theListener)
        {
            itsListeners.Add(theListener);
        }
        public void Invoke(T0 theArgument)
        {
            itsListeners.ForEach(l => l(theArgument));
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite selectedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }

        // a left click that the EventSystem hands on
        internal virtual void Press() { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        internal override void Press()
        {
            // Unity ignores a click on a Button that is not interactable; this Press does not
            // check interactable, so that is left to the caller.
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        private bool isOnValue;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue != value)
                {
                    isOnValue = value;
                    onValueChanged.Invoke(isOnValue);
                }
            }
        }

        public void SetIsOnWithoutNotify(bool theValue)
        {
            isOnValue = theValue;
        }

        internal override void Press()
        {
            isOn = !isOn;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem theEventSystem) { }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    // the host names the object under the pointer; only an active one can be hit
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public void RaycastAll(PointerEventData theEventData, List<RaycastResult> theResults)
        {
            // The pointer position is ignored and at most one result is added; Unity raycasts at
            // the position and can return every hit.
            GameObject theObject = EngineHost.pointerObject;
            if (theObject && theObject.activeInHierarchy)
            {
                theResults.Add(new RaycastResult { gameObject = theObject });
            }
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; } = "";
    }
}
