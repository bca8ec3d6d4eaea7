// The Player's scene list: a scene builder is a static method marked [Scene("NAME")] that creates
// the scene's objects, as Unity would load them from the scene file.
using System;
using System.Linq;
using System.Reflection;

namespace Player
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SceneAttribute : Attribute
    {
        public string Name { get; }
        public SceneAttribute(string name) { Name = name; }
    }

    public static class Scenes
    {
        public static bool Build(string name)
        {
            var builder = typeof(Scenes).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .FirstOrDefault(m => m.GetCustomAttribute<SceneAttribute>()?.Name == name);
            if (builder == null)
            {
                Console.WriteLine("[Player] scene '" + name + "' is not built yet");
                return false;
            }
            builder.Invoke(null, null);
            return true;
        }
    }
}
