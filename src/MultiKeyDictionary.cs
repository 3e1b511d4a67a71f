/*
 * Two-level map where an outer key leads to an inner dictionary, so a value is found by a pair of
 * keys.
 */
using System.Collections.Generic;
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            // Reading a missing outer key through this indexer adds an empty inner dictionary.
            if (!ContainsKey(key))
                Add(key, new Dictionary<T2, T3>());
            Dictionary<T2, T3> result;
            TryGetValue(key, out result);
            return result;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> dictionary;
        TryGetValue(key1, out dictionary);
        if (dictionary == null)
            return false;
        return dictionary.ContainsKey(key2);
    }
}
