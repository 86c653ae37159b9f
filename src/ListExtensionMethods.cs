using System.Collections.Generic;

public static class ListExtensionMethods {

    /// A random element of a list that is not empty
    public static T RandomItem<T>(this List<T> list) {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
