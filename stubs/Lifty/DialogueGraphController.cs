// Stand-in for Lifty's DialogueGraphController (package not available here): the dialogue variables.
using System.Collections.Generic;
using UnityEngine;

namespace Lifty.DialogueSystem
{
    public class DialogueGraphController : MonoBehaviour
    {
        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>();

        static DialogueGraphController()
        {
            Engine.Resetting += () => Instance = null;
        }

        public static DialogueGraphController Instance { get; private set; }

        public void SetVariableValue(string name, object value) => _variables[name] = value;

        public object GetVariableValue(string name) => _variables.TryGetValue(name, out var value) ? value : null;

        private void Awake()
        {
            Instance = this;
        }
    }
}
