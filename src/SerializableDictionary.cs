using System;
using System.Collections.Generic;

/// <summary>
/// A dictionary that can be kept as a field of a component or config; JSON reads and writes it as
/// a plain dictionary.
/// </summary>
[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
}
