using System.Collections.Generic;

/// <summary>
/// Multi key dictionary. This class allows the use of two keys and stores a value based on it like a <see cref="System.Collections.Generic.Dictionary"/>.
/// </summary>
/// <typeparam name="T1">Key1 type.</typeparam>
/// <typeparam name="T2">Key2 type.</typeparam>
/// <typeparam name="T3">The value type.</typeparam>
public class MultiKeyDictionary<T1, T2, T3> :
                   Dictionary<T1, Dictionary<T2, T3>>
{

    /// <summary>
    /// Hides the base indexer: reading an absent first key adds an empty inner dictionary instead
    /// of throwing, so a plain lookup can raise Count.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!this.ContainsKey(key))
            {
                // the inner dictionary is null
                // => create new dictionary for second key
                this.Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> value;
            this.TryGetValue(key, out value);
            return value;
        }
    }

    /// <summary>
    /// Determines whether this multi key dictionary contains the specified keys.
    /// </summary>
    /// <returns><c>true</c>, if key was containsed, <c>false</c> otherwise.</returns>
    /// <param name="key1">The 1st key.</param>
    /// <param name="key2">The 2nd key.</param>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> value;
        // TryGetValue leaves value null when key1 is absent, so this check never adds an entry,
        // unlike the indexer.
        this.TryGetValue(key1, out value);
        if (value == null)
        {
            return false;
        }
        return value.ContainsKey(key2);
    }
}
