// Stand-in for the Unity engine (not Unity): the UI Image and UnityEvent that the scripts call.
using System.Collections.Generic;

namespace UnityEngine.UI {
    public class Image : Behaviour {
        private float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private readonly List<UnityAction> calls = new();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }
}
