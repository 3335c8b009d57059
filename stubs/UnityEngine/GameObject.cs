// Stand-in for UnityEngine.GameObject (Unity's engine is not available here): a named object in the
// scene holding components, active or not, on a layer, with a tag.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        private bool _active = true;

        public Transform transform { get; private set; }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponentQuiet(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            Engine.Register(this);
            foreach (var type in components)
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = AddComponentQuiet(type);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                Engine.AwakeIfLoaded(behaviour);
            return component;
        }

        internal Component AddComponentQuiet(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Components.Add(component);
            Serialization.FillEmpty(component);
            if (component is MonoBehaviour behaviour)
                Engine.Register(behaviour);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._destroyed);
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault(c => !((Object)(object)c)._destroyed);
        }

        public T[] GetComponents<T>()
        {
            return Components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(GetComponents<T>());
                foreach (var child in transform.Children)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        public bool CompareTag(string otherTag)
        {
            return tag == otherTag;
        }

        /// <summary>
        /// Switching active state sends neither OnEnable nor OnDisable, unlike Unity. Turning an
        /// object on only awakes behaviours not yet awoken, and only once the engine is loaded.
        /// </summary>
        public void SetActive(bool value)
        {
            SetActiveQuiet(value);
            if (value && activeInHierarchy)
                Engine.AwakeHierarchy(this);
        }

        internal void SetActiveQuiet(bool value)
        {
            _active = value;
        }
    }
}
