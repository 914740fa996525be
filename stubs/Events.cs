// Stand-in for UnityEngine.Events (UnityEvent), UnityEngine.UI (Image, Button) and
// UnityEngine.EventSystems (pointer clicks), as the game's scripts and the host use them. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList()) call();
        }

        /// <summary>
        /// For a copied hierarchy: a listener on an object inside it, or a closure over one, calls the copy.
        /// </summary>
        internal UnityEvent Copy(Dictionary<object, object> map)
        {
            var copy = new UnityEvent();
            foreach (UnityAction call in calls)
            {
                object target = call.Target;
                if (target is Object) target = map.GetValueOrDefault(target, target);
                else if (target != null)
                    target = Object.Remap(typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null), map);
                copy.calls.Add(target == call.Target ? call : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method));
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour { }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;
    }
}
