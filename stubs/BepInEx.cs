// Stand-in for the BepInEx IL2CPP loader (BepInEx, BepInEx.IL2CPP, BepInEx.Logging, UnhollowerRuntimeLib): only what src/ calls.
using System;
using System.Collections.Generic;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        /// <summary>
        /// The arguments are dropped here, whereas the BepInEx attribute keeps them.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version) { }
    }
}

namespace BepInEx.IL2CPP
{
    public abstract class BasePlugin
    {
        public abstract void Load();
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string m_name;
        public ManualLogSource(string name) => m_name = name;
        public void LogMessage(object data) => Log("Message", data);
        public void LogDebug(object data) => Log("Debug", data);
        public void LogError(object data) => Log("Error", data);
        private void Log(string level, object data) => Console.WriteLine($"[{level}:{m_name}] {data}");
    }

    public static class Logger
    {
        public static readonly List<ManualLogSource> Sources = new List<ManualLogSource>();
    }
}

namespace UnhollowerRuntimeLib
{
    public static class ClassInjector
    {
        public static readonly HashSet<Type> Injected = new HashSet<Type>();
        /// <summary>
        /// This only records the type for AddComponent's check, instead of building an IL2CPP
        /// class.
        /// </summary>
        public static void RegisterTypeInIl2Cpp<T>() => Injected.Add(typeof(T));
    }

    public class Il2CppObjectBase
    {
        public T TryCast<T>() where T : Il2CppObjectBase => this as T;
    }
}
