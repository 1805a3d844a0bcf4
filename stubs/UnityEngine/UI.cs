// Stand-in of the Unity engine's UI, events, animation, physics and material types: plain state, nothing drawn.
namespace UnityEngine
{
    public class Animator : Behaviour { }

    public class Rigidbody : Component { }

    public class Material : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void RemoveAllListeners() => calls = null;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
