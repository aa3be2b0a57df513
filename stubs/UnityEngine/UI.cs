// Stand-in for Unity's uGUI buttons and events: not uGUI.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        // the listeners as they were when the call began, in the order they were added
        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        // host: a finger presses it; a button that is off or not interactable does nothing
        public void Press()
        {
            if (interactable && gameObject.activeInHierarchy)
                onClick.Invoke();
        }
    }
}
