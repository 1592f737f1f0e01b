// Stand-in for UnityEngine (not Unity): Debug writes to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("[warn] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[error] " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("[exception] " + exception); }
    }
}
