// Stand-in for UnityEngine.InputSystem.InputAction (the Input System package is not available
// here): the device's part is Press and Release; an enabled action sends started, performed and
// canceled to its listeners.
using System;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private object _value;

        public string name { get; }
        public bool enabled { get; private set; }
        public bool IsPressed { get; private set; }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name = null)
        {
            this.name = name;
        }

        public void Enable()
        {
            enabled = true;
        }

        public void Disable()
        {
            if (enabled && IsPressed)
                Release();
            enabled = false;
        }

        public void Press(object value = null)
        {
            if (!enabled)
                return;
            _value = value ?? 1f;
            if (!IsPressed)
            {
                IsPressed = true;
                started?.Invoke(new CallbackContext(InputActionPhase.Started, _value));
            }
            performed?.Invoke(new CallbackContext(InputActionPhase.Performed, _value));
        }

        public void Release()
        {
            if (!enabled || !IsPressed)
                return;
            IsPressed = false;
            _value = null;
            canceled?.Invoke(new CallbackContext(InputActionPhase.Canceled, null));
        }

        /// <summary>
        /// A stored value of another type gives default here, whereas the Input System throws
        /// InvalidOperationException.
        /// </summary>
        public T ReadValue<T>() where T : struct
        {
            return _value is T value ? value : default;
        }

        public struct CallbackContext
        {
            private readonly object _value;

            public InputActionPhase phase { get; }
            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;

            internal CallbackContext(InputActionPhase phase, object value)
            {
                this.phase = phase;
                _value = value;
            }

            /// <summary>
            /// As with the action's own ReadValue, a type mismatch gives default here instead of
            /// throwing.
            /// </summary>
            public T ReadValue<T>() where T : struct
            {
                return _value is T value ? value : default;
            }
        }
    }
}
