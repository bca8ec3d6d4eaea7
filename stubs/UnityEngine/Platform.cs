// Stand-ins for outside platform code that compiles here but has no device behind it: the Android
// Java bridge (the Player refuses the Android platform), the Android runtime-permission helper, and
// the UnityEngine.Profiling and UnityEngine.Windows namespaces that scripts import without calling.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException("Android only");
        public T GetStatic<T>(string fieldName) => throw new PlatformNotSupportedException("Android only");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler { }
}

namespace UnityEngine.Windows
{
    public static class Directory { }
}

/// <summary>Android runtime permissions: no permission is held here, and a request grants none.</summary>
public static class RuntimePermissionHelper
{
    public static bool HasPermission(string permission) => false;
    public static void RequestPermission(string[] permissions) { }
}
