// A plain stand-in for the Unity engine: its objects, components and scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Unlike Unity, which applies the rotation and accepts any Object, this stub ignores the
        /// rotation argument and works only on a GameObject original; for any other original,
        /// source is null.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)");
            copy.components.Clear();
            foreach (var component in source.components)
                copy.components.Add(component.CopyTo(copy));
            copy.transform.position = position;
            foreach (var script in copy.components.OfType<MonoBehaviour>())
                script.Send("Awake");
            return copy as T;
        }

        /// <summary>
        /// Unity also accepts components here; this stub casts to GameObject, and the object stays
        /// in the scene until the end of the current Scene.Frame.
        /// </summary>
        public static void Destroy(Object obj) => Scene.destroyed.Add((GameObject)obj);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Scene.objects.SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool pointerOver;
        public string tag;
        public Transform transform => GetComponent<Transform>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Scene.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (Scene.objects.Contains(this))
                component.Send("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => Scene.objects.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        // Unity calls the messages of a script by name, private methods included.
        internal void Send(string message) =>
            GetType().GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
    }

    public class Transform : Component
    {
        public Vector3 position;

        // Only the editor's hierarchy shows a parent.
        public void SetParent(Transform parent) { }
    }

    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { }
    public class Camera : Behaviour { }
    public class BoxCollider2D : Component { }
    public class Sprite : Object { }
    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) => this.text = text;
    }
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color;
    }
    public class TextMesh : Component
    {
        public string text;
    }

    public struct Color { }

    public struct Quaternion
    {
        public Quaternion(float x, float y, float z, float w) { }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }
}
