// A stand-in for the Unity engine, which is a whole engine and is not rebuilt: objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Gone => destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Gone;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o)
        {
            // The object is marked gone and leaves the scene at once, unlike Unity, which delays
            // the destruction until the end of the current frame.
            if (o is GameObject go) Engine.Remove(go);
            else if (!ReferenceEquals(o, null)) o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).persistent = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects.SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => c != null);

        public static T Instantiate<T>(T original) where T : Object
        {
            var source = (original as Component)?.gameObject ?? (GameObject)(Object)original;
            var copy = Engine.Copy(source, null);
            foreach (var b in copy.GetComponentsInChildren<MonoBehaviour>()) Engine.Awake(b);
            return original is Component c ? (T)(Object)copy.components[source.components.IndexOf(c)] : (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            var t = (copy as Component)?.transform ?? ((GameObject)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true, persistent;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b) Engine.Awake(b);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => c != null).OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeSelf) return new T[0];
            return components.Where(c => c != null).OfType<T>()
                .Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Gone => destroyed || gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain world position: moving a parent does not move its children here, unlike Unity,
        /// where a child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Transform parent;
        internal List<Transform> children = new List<Transform>();
        float z;

        static float Turn(float angle) => (angle % 360 + 360) % 360;
        float parentZ => parent == null ? 0 : parent.worldZ;
        float worldZ => Turn(z + parentZ);

        public Quaternion localRotation { get => Quaternion.Euler(0, 0, z); set => z = Turn(value.z); }
        public Quaternion rotation { get => Quaternion.Euler(0, 0, worldZ); set => z = Turn(value.z - parentZ); }
        public Vector3 localEulerAngles => new Vector3(0, 0, z);

        /// <summary>
        /// Only the z angle turns and x and y are ignored, unlike Unity's Rotate, which turns about
        /// all three axes.
        /// </summary>
        public void Rotate(float x, float y, float angle) => z = Turn(z + angle);

        public void Translate(Vector3 v)
        {
            double a = worldZ * System.Math.PI / 180;
            position += new Vector3((float)(v.x * System.Math.Cos(a) - v.y * System.Math.Sin(a)), (float)(v.x * System.Math.Sin(a) + v.y * System.Math.Cos(a)), v.z);
        }

        public void SetParent(Transform p)
        {
            var world = worldZ;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            rotation = Quaternion.Euler(0, 0, world);
        }

        internal Transform CopyInto(GameObject go, Transform p)
        {
            var t = (Transform)Clone();
            t.gameObject = go;
            t.children = new List<Transform>();
            t.parent = p;
            p?.children.Add(t);
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
