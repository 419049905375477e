using Designer.Core.Entity;

/// <summary>
/// Clipboard converter for copies within one project: the elements go to the clipboard as copies
/// and come back as they are, since their pictures are already in the project's image store.
/// </summary>
internal sealed class SameProjectPasteStrategy : IElementConverter
{
    public SameProjectPasteStrategy(DesignSurface surface)
    {
    }

    /// <summary>
    /// A copy, so a move or edit made after Copy does not reach what is pasted later.
    /// </summary>
    public object FromElement(Element element)
    {
        return element.Clone();
    }

    /// <summary>
    /// A picture copied with its data is already in the store, so only its element is taken.
    /// </summary>
    public Element ToElement(object value)
    {
        Designer.Core.Clipboard.ImageWithData withData = value as Designer.Core.Clipboard.ImageWithData;
        return withData != null ? withData.Image : value as Element;
    }

    public bool HasMissingImage()
    {
        return false;
    }
}
