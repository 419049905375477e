using Designer.Core.Entity;

/// <summary>
/// Clipboard converter for copies within one project: the elements go to the clipboard as they are
/// and come back as they are, since their pictures are already in the project's image store.
/// </summary>
internal sealed class SameProjectPasteStrategy : IElementConverter
{
    public SameProjectPasteStrategy(DesignSurface surface)
    {
    }

    public object FromElement(Element element)
    {
        return element;
    }

    public Element ToElement(object value)
    {
        return value as Element;
    }

    public bool IsConvertible()
    {
        return false;
    }
}
