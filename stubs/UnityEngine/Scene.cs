// A plain stand-in for the Unity engine: its input and the frame loop, and the host's side of them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<int> held = new HashSet<int>(), pressed = new HashSet<int>();
        internal static readonly HashSet<string> keys = new HashSet<string>();

        public static bool GetMouseButtonDown(int button) => pressed.Contains(button);
        public static bool GetMouseButton(int button) => held.Contains(button);
        public static bool GetKeyDown(string name) => keys.Contains(name);
    }

    /// <summary>
    /// Not Unity API: what the host does. It empties the scene, takes a prefab out of it, feeds the
    /// pointer, the mouse buttons and the keys, and runs frames.
    /// </summary>
    public static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        static Vector3 pointer;

        public static void Clear()
        {
            objects.Clear();
            destroyed.Clear();
            Input.held.Clear();
            pointer = default;
        }

        // A prefab is an asset, not a scene object: it gets no messages and is not found.
        public static void Prefab(GameObject original) => objects.Remove(original);

        public static void MovePointer(float x, float y) => pointer = new Vector3(x, y, 0);

        public static void MouseDown(int button)
        {
            Input.held.Add(button);
            Input.pressed.Add(button);
        }

        public static void MouseUp(int button) => Input.held.Remove(button);

        public static void KeyDown(string name) => Input.keys.Add(name);

        public static void Frame()
        {
            List<Component> waiting;
            while ((waiting = Scripts().Where(s => !s.started).ToList()).Count > 0)
                foreach (var script in waiting)
                {
                    script.started = true;
                    script.Send("Start");
                }

            var entered = new List<GameObject>();
            foreach (var o in objects.Where(o => o.GetComponent<BoxCollider2D>() != null).ToList())
            {
                var over = System.Math.Abs(o.transform.position.x - pointer.x) < 0.5f && System.Math.Abs(o.transform.position.y - pointer.y) < 0.5f;
                if (o.pointerOver && !over)
                    Send(o, "OnMouseExit");
                if (!o.pointerOver && over)
                    entered.Add(o);
                o.pointerOver = over;
            }
            foreach (var o in entered)
                Send(o, "OnMouseEnter");

            foreach (var script in Scripts().ToList())
                script.Send("Update");

            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            Input.pressed.Clear();
            Input.keys.Clear();
        }

        static IEnumerable<Component> Scripts() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>();

        static void Send(GameObject o, string message)
        {
            foreach (var script in o.components.OfType<MonoBehaviour>().ToList())
                script.Send(message);
        }
    }
}
