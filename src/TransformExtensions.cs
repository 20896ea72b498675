using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Child lookups on a hierarchy.
/// </summary>
public static class TransformExtensions
{
    public static List<Transform> GetChildren(this GameObject gameObject)
    {
        var children = new List<Transform>();
        foreach (Transform child in gameObject.transform)
            children.Add(child);
        return children;
    }

    /// <summary>
    /// Depth-first search below the transform for a child with this name; null when there is none.
    /// </summary>
    public static Transform GetChildRecursive(this Transform transform, string name)
    {
        foreach (Transform child in transform)
        {
            if (child.name == name)
                return child;
            var found = child.GetChildRecursive(name);
            if (found != null)
                return found;
        }
        return null;
    }

    public static Transform GetChildRecursive(this GameObject gameObject, string name) => gameObject.transform.GetChildRecursive(name);
}
