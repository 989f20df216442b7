using System.Collections.Generic;

/// <summary>
/// Take-out helpers for lists used as pools: the element is removed from the list and handed back.
/// </summary>
public static class ListExtensions
{
    /// <summary>
    /// Removes and returns the last element, so the newest entry comes out first.
    /// </summary>
    public static T Pop<T>(this List<T> list)
    {
        int last = list.Count - 1;
        T item = list[last];
        list.RemoveAt(last);
        return item;
    }

    /// <summary>
    /// Removes and returns an element picked with UnityEngine.Random; every index is equally likely.
    /// </summary>
    public static T PopRandom<T>(this List<T> list)
    {
        int index = UnityEngine.Random.Range(0, list.Count);
        T item = list[index];
        list.RemoveAt(index);
        return item;
    }
}
