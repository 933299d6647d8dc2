// Stand-in for Unity (UnityEngine) under IL2CPP: only what src/ calls, plus Time.RunFrame for the host.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnhollowerRuntimeLib;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a);

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class Transform
    {
        public Vector3 position;
    }

    public static class Time
    {
        public static float time;

        // The host's frame: time moves on, every live component's Update runs once.
        public static void RunFrame(float seconds)
        {
            time += seconds;
            foreach (var component in MonoBehaviour.Live.ToArray())
            {
                component.Call("Update");
            }
        }
    }

    public class Object
    {
        public static void Destroy(Object obj)
        {
            // Removal happens at once, not after the frame as in Unity. Passing a component
            // instead of its GameObject removes nothing here, while Unity would destroy that
            // component.
            MonoBehaviour.Live.RemoveAll(component => component.gameObject == obj);
            GameObject.Scene.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> Scene = new();
        public GameObject(string name) => Scene.Add(this);
        public Transform transform { get; } = new Transform();

        public T AddComponent<T>() where T : MonoBehaviour
        {
            if (!ClassInjector.Injected.Contains(typeof(T)))
            {
                throw new InvalidOperationException($"{typeof(T)} is not registered in IL2CPP");
            }
            var component = (T)Activator.CreateInstance(typeof(T), IntPtr.Zero);
            component.gameObject = this;
            MonoBehaviour.Live.Add(component);
            component.Call("Awake");
            return component;
        }
    }

    public class MonoBehaviour : Object
    {
        public static readonly List<MonoBehaviour> Live = new();
        public MonoBehaviour(IntPtr pointer) { }
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal void Call(string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}
