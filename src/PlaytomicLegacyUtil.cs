/*
 * Converts a Hashtable into a typed Dictionary by casting every key and value; any mismatched
 * entry throws.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public static class PlaytomicLegacyUtil
{
    public static Dictionary<K, V> HashtableToDictionary<K, V>(Hashtable table)
    {
        return table
          .Cast<DictionaryEntry>()
          .ToDictionary(kvp => (K)kvp.Key, kvp => (V)kvp.Value);
    }
}
