using System.Collections.Generic;

/// <summary>
/// Represents a collection which knows the number of its items.
/// </summary>
internal interface ICountedCollection<T> : IEnumerable<T>, System.Collections.IEnumerable
{
    /// <summary>
    /// Lets callers read the item count without enumerating the collection.
    /// </summary>
    int Count { get; }
}
