// Stand-in for loading a Unity scene's data (Unity's engine is not available here): Set writes one
// serialized field as the scene would, and returns the target.
namespace UnityEngine
{
    public static class SceneBuilding
    {
        public static T Set<T>(this T target, string field, object value) where T : class
        {
            var info = Serialization.FindField(target.GetType(), field);
            info.SetValue(target, Serialization.Convert(value, info.FieldType));
            return target;
        }
    }
}
