// Stand-in for UnityEngine.InputSystem.InputActionMap (the Input System package is not available
// here): a named set of actions enabled and disabled together.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputActionMap
    {
        private readonly List<InputAction> _actions = new List<InputAction>();

        public string name { get; }
        public bool enabled { get; private set; }
        public IReadOnlyList<InputAction> actions => _actions;

        public InputActionMap(string name = null)
        {
            this.name = name;
        }

        public InputAction AddAction(string actionName)
        {
            var action = new InputAction(actionName);
            _actions.Add(action);
            // Adding to an enabled map enables the new action here, whereas the Input System
            // throws InvalidOperationException when adding to an enabled map.
            if (enabled)
                action.Enable();
            return action;
        }

        public void Enable()
        {
            enabled = true;
            foreach (var action in _actions)
                action.Enable();
        }

        public void Disable()
        {
            enabled = false;
            foreach (var action in _actions)
                action.Disable();
        }
    }
}
