using System;
using System.Collections.Generic;

/// <summary>
/// Holds information about two class elements in an easily accessible way.
/// </summary>
public class Pair<T, Y> 
{
    public T first;
    public Y second;

    public Pair(T first, Y second)
    {
        this.first = first;
        this.second = second;
    }

    /// <summary>
    /// The default comparers let Equals handle null elements.
    /// </summary>
    private static readonly IEqualityComparer<T> Item1Comparer = EqualityComparer<T>.Default;
    private static readonly IEqualityComparer<Y> Item2Comparer = EqualityComparer<Y>.Default;

    /// <summary>
    /// ToString override
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return string.Format("<{0}, {1}>", first, second);
    }

    /// <summary>
    /// GethashCode override
    /// </summary>
    public override int GetHashCode()
    {
        // Example: element hashes 1 and 2 give (17*21+1)*21+2 = 7520.
        int hash = 17;
        hash = hash * 21 + first.GetHashCode();
        hash = hash * 21 + second.GetHashCode();
        return hash;
    }

    /// <summary>
    /// Equals override
    /// </summary>
    public override bool Equals(object obj)
    {
        // The `as` cast yields null for other types, including Pairs with different type
        // arguments, so those compare unequal.
        Pair<T, Y> other = obj as Pair<T, Y>;

        if (object.ReferenceEquals(other, null)) return false;

        return (Item1Comparer.Equals(first, other.first) &&
                Item2Comparer.Equals(second, other.second));
    }

    /// <summary>
    /// Helper method for the == operator
    /// </summary>
    private static bool IsNull(object obj)
    {
        return object.ReferenceEquals(obj, null);
    }

    /// <summary>
    /// Equality operator
    /// </summary>
    public static bool operator ==(Pair<T, Y> a, Pair<T, Y> b)
    {
        // ReferenceEquals is used because == here would call this operator again.
        if (IsNull(a) && !IsNull(b)) return false;
        if (!IsNull(a) && IsNull(b)) return false;
        if (IsNull(a) && IsNull(b)) return true;

        return (a.first.Equals(b.first) &&
                a.second.Equals(b.second));
    }

    /// <summary>
    /// Inequality operator
    /// </summary>
    public static bool operator !=(Pair<T, Y> a, Pair<T, Y> b)
    {
        return !(a == b);
    }
}
