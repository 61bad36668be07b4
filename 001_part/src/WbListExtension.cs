/*
 * Small helpers for lists and arrays.
 */
using System.Collections.Generic;

public static class WbListExtension
{
    /// <returns>
    /// returns true if item was added. False otherwise
    /// </returns>
    public static bool AddIfNotContained<T>(this List<T> list, T item)
    {
        // Contains scans the list with default equality, so each call takes time in proportion to
        // the list's length.
        if (list.Contains(item))
            return false;

        list.Add(item);
        return true;
    }

    /// <summary>
    /// Fills the array in place and returns the same array, so calls can be chained.
    /// </summary>
    public static T[] SetAllValues<T> (this T[] array, T value) where T : struct
    {
        for(int i = 0, count = array.Length; i < count; i++)
            array[i] = value;
        return array;
    }
}
