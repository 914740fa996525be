// Stand-in for Unity's Input System (UnityEngine.InputSystem): named actions whose events the host
// fires for keys and the mouse wheel. Not its code.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
        public Dictionary<string, InputAction> actions = new Dictionary<string, InputAction>();
    }

    public class InputAction
    {
        public event Action<CallbackContext> started, performed, canceled;

        public struct CallbackContext
        {
            internal object value;
            public T ReadValue<T>() where T : struct => value is T v ? v : default;
        }

        /// <summary>
        /// The host's press: started, then performed, with the control's value.
        /// </summary>
        public void Press(object value)
        {
            var context = new CallbackContext { value = value };
            started?.Invoke(context);
            performed?.Invoke(context);
        }

        public void Release() => canceled?.Invoke(default);
    }
}
