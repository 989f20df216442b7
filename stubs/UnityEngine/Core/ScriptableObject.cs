// Stand-in for Unity's UnityEngine.ScriptableObject: a data asset (Resources.Load reads it from json).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)System.Activator.CreateInstance(typeof(T), true);
        }
    }
}
