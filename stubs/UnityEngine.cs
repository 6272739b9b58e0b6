// Stand-in for the Unity engine: only what the scripts call, so they run without the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static readonly List<GameObject> porDestruir = new List<GameObject>();

        /// <summary>Clones the component onto a new GameObject under parent, with the components of its own GameObject that it references.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            // Unlike Unity, which copies the whole GameObject with all its components and
            // children, this makes shallow copies of only this component and of the components
            // that its public fields reference on its own GameObject.
            var go = new GameObject();
            go.transform.SetParent(parent);
            var copia = go.Agregar((T)original.MemberwiseClone());
            foreach (var campo in typeof(T).GetFields())
                if (campo.GetValue(copia) is Component c && c.gameObject == original.gameObject)
                    campo.SetValue(copia, go.Agregar((Component)c.MemberwiseClone()));
            return copia;
        }

        /// <summary>As in Unity, the object goes at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => porDestruir.Add(obj);

        public static void EndFrame()
        {
            // Unlike Unity, a destroyed object is only detached from its parent here and stays
            // usable.
            foreach (var go in porDestruir) go.transform.SetParent(null);
            porDestruir.Clear();
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> componentes = new List<Component>();
        public Transform transform { get; }

        public GameObject() => transform = AddComponent<Transform>();

        public T AddComponent<T>() where T : Component, new() => Agregar(new T());

        internal T Agregar<T>(T c) where T : Component
        {
            c.gameObject = this;
            componentes.Add(c);
            // Unlike Unity, which calls Awake and Start too, only OnEnable is called here, right
            // away.
            c.GetType().GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
            return c;
        }

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> hijos = new List<Transform>();
        Transform padre;
        public int childCount => hijos.Count;
        public Transform GetChild(int index) => hijos[index];

        public void SetParent(Transform parent)
        {
            padre?.hijos.Remove(this);
            padre = parent;
            parent?.hijos.Add(this);
        }
    }

    public class MonoBehaviour : Component { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public struct Color { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute { }
    public class Space : Attribute { }

    public class Header : Attribute
    {
        public Header(string header) { }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour { }
}
