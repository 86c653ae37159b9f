// Stand-in for the Unity engine: plain replacement of UnityEngine's Object, GameObject and component base classes, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

public class Object
{
    static int lastId;
    int m_InstanceID = ++lastId;
    string m_Name;
    internal bool destroyed;

    public virtual string name { get => m_Name; set => m_Name = value; }
    public int GetInstanceID() => m_InstanceID;
    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
    public override int GetHashCode() => m_InstanceID;

    // A destroyed object compares equal to null.
    static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
    public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);

    public static void Destroy(Object obj) => Destroy(obj, 0);
    public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }

    public static Object Instantiate(Object original) => Clone(original, null, null);
    public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

    internal virtual void OnCloned() { }

    static Object Clone(Object original, Vector3? position, Quaternion? rotation)
    {
        if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject src = original as GameObject ?? (original as Component)?.gameObject;
        if (src == null)
        {
            var copy = (Object)original.MemberwiseClone();
            copy.m_InstanceID = ++lastId;
            copy.name = original.name + "(Clone)";
            return copy;
        }
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        GameObject root = CloneTree(src, map);
        root.name = src.name + "(Clone)";
        root.transform.position = position ?? src.transform.position;
        root.transform.rotation = rotation ?? src.transform.rotation;
        foreach (var pair in map.ToArray())
            if (pair.Key is Component c && !(c is Transform))
                CopyFields(c, (Component)pair.Value, map);
        Engine.AwakeTree(root);
        return map[original];
    }

    static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
    {
        var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
        go.tag = src.tag;
        go.layer = src.layer;
        go.m_Active = src.m_Active;
        go.transform.CopyFrom(src.transform);
        map[src] = go;
        map[src.transform] = go.transform;
        foreach (var c in src.components.Where(c => !(c is Transform)))
            go.components.Add((Component)(map[c] = GameObject.Create(c.GetType(), go)));
        foreach (var child in src.transform.children)
            CloneTree(child.gameObject, map).transform.Link(go.transform);
        return go;
    }

    // Copies every field, pointing references into the cloned hierarchy at their clones.
    static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
    {
        for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
        {
            if (t == typeof(MonoBehaviour)) continue;
            // Every instance field declared on each type is copied, public or private, serialized
            // or not; Unity's Instantiate carries over only serialized fields.
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                object v = f.GetValue(from);
                if (v is Object o && map.TryGetValue(o, out var m)) v = m;
                else if (v is UnityEvent e) v = e.Copy();
                f.SetValue(to, v);
            }
        }
        to.OnCloned();
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool m_Active = true, live;
    /// <summary>
    /// A plain field that takes any string here, unlike Unity, which throws when the tag is not
    /// defined in the project.
    /// </summary>
    public string tag = "Untagged";
    public int layer;
    public Transform transform { get; }

    public GameObject(string name) : this(name, Type.EmptyTypes) { }
    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        transform = Array.Exists(components, t => typeof(RectTransform).IsAssignableFrom(t)) ? new RectTransform() : new Transform();
        transform.m_GameObject = this;
        this.components.Add(transform);
        Engine.Register(this);
        foreach (var t in components) AddComponent(t);
    }

    public bool activeSelf => m_Active;
    public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) { m_Active = value; if (value) Engine.AwakeTree(this); }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(transform) ? transform : null;
        var c = Create(type, this);
        components.Add(c);
        if (c is MonoBehaviour mb) Engine.Awake(mb);
        return c;
    }

    internal static Component Create(Type type, GameObject owner)
    {
        var c = (Component)Activator.CreateInstance(type, true);
        c.m_GameObject = owner;
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public T GetComponentInChildren<T>(bool includeInactive = false) => InChildren<T>(includeInactive).FirstOrDefault();

    IEnumerable<T> InChildren<T>(bool includeInactive)
    {
        if (!includeInactive && !activeInHierarchy) yield break;
        foreach (var c in components.ToArray()) if (c is T t) yield return t;
        foreach (var child in transform.children.ToArray())
            foreach (var t in child.gameObject.InChildren<T>(includeInactive)) yield return t;
    }

    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    /// <summary>
    /// An undefined tag just gives an empty array here, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) =>
        Engine.live.Where(g => g.tag == tag && !g.destroyed && g.activeInHierarchy).ToArray();
}

public class Component : Object
{
    internal GameObject m_GameObject;
    public GameObject gameObject => m_GameObject;
    public Transform transform => m_GameObject?.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }
    public override string name { get => m_GameObject?.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
}

public class Behaviour : Component
{
    public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
    public static void print(object message) => Debug.Log(message);
}

[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
