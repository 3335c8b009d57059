// Stand-in for VContainer's container and builder (the package is not available here): instance registrations filling [Inject] members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VContainer
{
    public sealed class Container : IContainerBuilder, IObjectResolver
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public void RegisterInstance<T>(T instance)
        {
            _instances[typeof(T)] = instance;
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            if (_instances.TryGetValue(type, out var instance))
                return instance;
            throw new VContainerException(type, $"No such registration of type: {type}");
        }

        public void Inject(object instance)
        {
            var members = new List<MemberInfo>();
            for (var type = instance.GetType(); type != null; type = type.BaseType)
                members.AddRange(type.GetMembers(Members).Where(m => m.IsDefined(typeof(InjectAttribute), true)));
            foreach (var member in members.OrderBy(m => m is MethodInfo))
            {
                if (member is FieldInfo field)
                    field.SetValue(instance, Resolve(field.FieldType));
                else if (member is PropertyInfo property)
                    property.SetValue(instance, Resolve(property.PropertyType));
                else if (member is MethodInfo method)
                    method.Invoke(instance, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray(), null);
            }
        }
    }
}
