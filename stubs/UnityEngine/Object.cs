// Stand-in for UnityEngine.Object (Unity's engine is not available here): a destroyed object
// compares equal to null; Instantiate clones a GameObject with its children, Destroy removes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, Destroy acts at once instead of at the end of the frame, and ToString gives
    /// only the name. Instantiate accepts only a GameObject or a Component, where Unity clones any
    /// object. A clone shares arrays and nested serializable objects with its original, where Unity
    /// gives it its own copies. Of a RectTransform's layout, only the anchored position is carried
    /// over.
    /// </summary>
    public class Object
    {
        internal bool _destroyed;
        internal bool _keepOnLoad;

        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            var aNull = a is null || a._destroyed;
            var bNull = b is null || b._destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !(obj is null) && !obj._destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object obj && this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var sourceObject = original is Component component ? component.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var clone = CloneObject(sourceObject, parent, map);
            foreach (var pair in map)
                if (pair.Key is Component source)
                    CopySerializedFields(source, pair.Value, map);
            Engine.AwakeHierarchy(clone);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static void Destroy(Object obj)
        {
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject gameObject)
                Engine.DestroyGameObject(gameObject, true);
            else if (obj is Component component)
                Engine.DestroyComponent(component, true);
            else
                obj._destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var gameObject = target is Component component ? component.gameObject : target as GameObject;
            if (gameObject != null)
                gameObject.transform.root.gameObject._keepOnLoad = true;
        }

        private static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name + "(Clone)", source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            clone.SetActiveQuiet(source.activeSelf);
            clone.layer = source.layer;
            clone.tag = source.tag;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.SetParent(parent, false);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (var component in source.Components)
            {
                if (component is Transform)
                    continue;
                map[component] = clone.AddComponentQuiet(component.GetType());
            }
            foreach (var child in source.transform.Children)
                CloneObject(child.gameObject, clone.transform, map);
            return clone;
        }

        private static void CopySerializedFields(Component source, Object target, Dictionary<Object, Object> map)
        {
            if (source is Transform)
            {
                if (source is RectTransform rect)
                    ((RectTransform)target).anchoredPosition = rect.anchoredPosition;
                return;
            }
            foreach (var field in Serialization.SerializedFields(source.GetType()))
                field.SetValue(target, Remap(field.GetValue(source), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return !(obj is null) && map.TryGetValue(obj, out var mapped) ? mapped : value;
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
