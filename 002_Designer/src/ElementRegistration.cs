using System;
using System.Collections.Generic;

/// <summary>
/// One style package of the ControlCatalog: its id, its name, and the style name of each element type.
/// </summary>
internal sealed class ElementRegistration
{
    private readonly Dictionary<Type, string> names = new Dictionary<Type, string>();

    public ElementRegistration(int id, string name)
    {
        Id = id;
        Name = name;
    }

    public int Id { get; private set; }
    public string Name { get; private set; }

    public void Add(Type type, string name)
    {
        names.Add(type, name);
    }

    /// <summary>
    /// The style name of the type, or null when the package has none for it.
    /// </summary>
    public string GetName(Type type)
    {
        string name;
        return names.TryGetValue(type, out name) ? name : null;
    }
}
