// Stand-in for UnityEngine.UI and UnityEngine.Events (uGUI): Text, InputField, Toggle and Button keep their
// values; UnityEvent runs its listeners on Invoke. UnityEngine.SocialPlatforms only needs to exist.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> m_listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction a in m_listeners.ToArray()) a();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Only here so that `using UnityEngine.SocialPlatforms;` compiles; nothing of it is used.</summary>
    public interface ISocialPlatform { }
}
