// Stands in for UnityEngine.AndroidJavaClass: a Java class seen through the Android Java bridge.
namespace UnityEngine
{
    // A Java class seen through the bridge; its static fields are stand-in Java objects of that name (e.g.
    // UnityPlayer.currentActivity).
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName);
            return default(T);
        }
    }
}
