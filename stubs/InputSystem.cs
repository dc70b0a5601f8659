// A stand-in for Unity's Input System (UnityEngine.InputSystem), not Unity itself: actions bound to
// one gamepad, whose controls the host presses and releases.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private static readonly List<InputAction> Enabled = new();
        private static readonly HashSet<string> Held = new();
        private readonly string _binding;

        public readonly struct CallbackContext
        {
            private readonly object _value;

            internal CallbackContext(object value) => _value = value;

            public T ReadValue<T>() => _value is T value ? value : default;
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        /// <summary>
        /// binding is the gamepad control's path, such as "&lt;Gamepad&gt;/buttonSouth".
        /// </summary>
        public InputAction(string binding) => _binding = binding;

        public void Enable()
        {
            if (!Enabled.Contains(this)) Enabled.Add(this);
        }

        /// <summary>
        /// Disabling an action whose control is held cancels it.
        /// </summary>
        public void Disable()
        {
            if (Enabled.Remove(this) && Held.Contains(_binding)) canceled?.Invoke(default);
        }

        /// <summary>
        /// A press (value not null) starts and performs, a release cancels, every action that is
        /// enabled and bound to the control.
        /// </summary>
        internal static void Trigger(string control, object value)
        {
            if (value == null) Held.Remove(control);
            else Held.Add(control);
            foreach (var action in Enabled.Where(a => a._binding == control).ToList())
            {
                if (!Enabled.Contains(action)) continue;
                if (value == null)
                {
                    action.canceled?.Invoke(default);
                    continue;
                }
                action.started?.Invoke(new CallbackContext(value));
                action.performed?.Invoke(new CallbackContext(value));
            }
        }
    }

    /// <summary>
    /// The one gamepad, for the host.
    /// </summary>
    public static class Gamepad
    {
        public static void Press(string control, object value) => InputAction.Trigger(control, value);

        public static void Release(string control) => InputAction.Trigger(control, null);
    }
}
