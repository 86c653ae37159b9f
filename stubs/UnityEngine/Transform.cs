// Stand-in for the Unity engine: plain replacement of UnityEngine's Transform hierarchy, not Unity's code.
using System.Collections.Generic;

namespace UnityEngine;

public enum Space { World, Self }

public class Transform : Component
{
    internal Transform() { }

    Transform m_Parent;
    internal readonly List<Transform> children = new();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;

    public Transform parent { get => m_Parent; set => SetParent(value, true); }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public Vector3 position
    {
        get => m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition);
        set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
        set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 up => rotation * Vector3.up;
    public Vector3 right => rotation * Vector3.right;

    /// <summary>
    /// No scale is applied here or in InverseTransformPoint, whereas Unity's versions also apply
    /// localScale.
    /// </summary>
    public Vector3 TransformPoint(Vector3 p)
    {
        Vector3 r = localPosition + localRotation * p;
        return m_Parent == null ? r : m_Parent.TransformPoint(r);
    }

    public Vector3 InverseTransformPoint(Vector3 p)
    {
        if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
        return Quaternion.Inverse(localRotation) * (p - localPosition);
    }

    public void SetParent(Transform p, bool worldPositionStays = true)
    {
        Vector3 pos = position;
        Quaternion rot = rotation;
        Link(p);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
        }
        Engine.AwakeTree(gameObject);
    }

    internal void Link(Transform p)
    {
        m_Parent?.children.Remove(this);
        m_Parent = p;
        p?.children.Add(this);
    }

    internal virtual void CopyFrom(Transform t)
    {
        localPosition = t.localPosition;
        localRotation = t.localRotation;
    }

    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => Turn(Quaternion.Euler(eulers), relativeTo);
    public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) => Turn(Quaternion.AngleAxis(angle, axis), relativeTo);

    void Turn(Quaternion q, Space relativeTo)
    {
        if (relativeTo == Space.Self) localRotation = localRotation * q;
        else rotation = q * rotation;
    }

    public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
        position += relativeTo == Space.Self ? rotation * translation : translation;
    public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
}

public class RectTransform : Transform
{
    internal RectTransform() { }

    public Vector2 anchoredPosition { get; set; }
    public Vector2 sizeDelta { get; set; }

    // Anchors and pivot sit in the middle, so the offsets are the corners around anchoredPosition.
    public Vector2 offsetMin
    {
        get => anchoredPosition - sizeDelta * 0.5f;
        set { Vector2 max = offsetMax; sizeDelta = max - value; anchoredPosition = (value + max) * 0.5f; }
    }

    public Vector2 offsetMax
    {
        get => anchoredPosition + sizeDelta * 0.5f;
        set { Vector2 min = offsetMin; sizeDelta = value - min; anchoredPosition = (min + value) * 0.5f; }
    }

    internal override void CopyFrom(Transform t)
    {
        base.CopyFrom(t);
        var r = (RectTransform)t;
        anchoredPosition = r.anchoredPosition;
        sizeDelta = r.sizeDelta;
    }
}
