// Stand-in for the Unity engine's object model: Object, GameObject, Component, MonoBehaviour, Transform,
// RectTransform. Plain C#; the life cycle they take part in is run by Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags { None, HideAndDontSave }
    public enum Space { World, Self }

    public class Object
    {
        public virtual string name { get; set; }
        public HideFlags hideFlags;

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            if (go == null)
            {
                // A component or other non-GameObject comes back as a shallow copy that still
                // points at the same gameObject and is not in its components list; Unity instead
                // clones the whole GameObject and returns the matching component on the copy.
                return (Object)original.MemberwiseClone();
            }
            GameObject clone = Clone(go);
            clone.name = go.name + "(Clone)";
            Host.Awaken(clone);
            return clone;
        }

        static GameObject Clone(GameObject source)
        {
            Transform st = source.transform;
            GameObject go = new GameObject(source.name, st is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.active = source.active;
            go.transform.localPosition = st.localPosition;
            go.transform.localRotation = st.localRotation;
            go.transform.localScale = st.localScale;
            if (st is RectTransform rect)
            {
                ((RectTransform)go.transform).sizeDelta = rect.sizeDelta;
            }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // This is a shallow copy: fields that point at objects inside the source hierarchy
                // still point at the source, and lists or arrays are shared, whereas Unity's
                // Instantiate copies them and remaps such references to the clones.
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copy.awoken = copy.started = copy.enabledSent = false;
                go.components.Add(copy);
            }
            foreach (Transform child in st.children)
            {
                Clone(child.gameObject).transform.SetParent(go.transform, false);
            }
            return go;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // The cast makes a Component argument throw InvalidCastException here, while Unity
            // accepts a component and keeps its GameObject.
            Host.Root((GameObject)target).persistent = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool persistent;
        internal bool destroyed;
        internal bool asset;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.roots.Add(this);
            foreach (Type t in types)
            {
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
            }
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Host.Awaken(this);
            if (was && !value) Host.Disable(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            // RequireComponent attributes are never read, so the components a type requires are
            // not added with it as Unity would add them.
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (Host.IsLive(this)) Host.Wake(c);
            return c;
        }

        /// <summary>Active objects only, by name.</summary>
        public static GameObject Find(string name)
        {
            // This matches the exact name only; unlike Unity, a name containing '/' is not walked
            // as a path through the hierarchy.
            return Host.Objects().Find(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // An undefined tag just gives null here, whereas Unity throws a UnityException for a
            // tag that is not defined.
            return Host.Objects().Find(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started, enabledSent;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Host.coroutines.Remove(routine); }
        public void StopAllCoroutines() { Host.coroutines.RemoveAll(c => c.owner == this); }
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }
    }

    public class ScriptableObject : Object { }

    public class Transform : Component
    {
        internal Transform mParent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return mParent; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (mParent != null) mParent.children.Remove(this);
            else Host.roots.Remove(gameObject);
            mParent = p;
            if (p != null) p.children.Add(this);
            else Host.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
        }

        /// <summary>Finds a child by name, or by a path of names joined with '/'; inactive children too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 lossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set
            {
                if (mParent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 p = Quaternion.Inverse(mParent.rotation) * (value - mParent.position);
                Vector3 s = mParent.lossyScale;
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// This stub has no anchors or pivot, so this is plain localPosition; in Unity it is
        /// measured from the anchor reference point.
        /// </summary>
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName, int order) { } }
    public class HideInInspector : Attribute { }
    public class CreateAssetMenu : Attribute { public string fileName; public int order; }
}
