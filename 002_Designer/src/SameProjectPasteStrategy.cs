using Designer.Core.Entity;

/// <summary>
/// Clipboard converter for copies within one project: the elements go to the clipboard as copies
/// and come back as copies, since their pictures are already in the project's image store.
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
    /// A copy, so pasting the same clipboard data twice never puts one element on the page twice.
    /// A picture copied with its data is already in the store, so only its element is taken.
    /// </summary>
    public Element ToElement(object value)
    {
        Designer.Core.Clipboard.ImageWithData withData = value as Designer.Core.Clipboard.ImageWithData;
        Element element = withData != null ? withData.Image : value as Element;
        return element != null ? element.Clone() : null;
    }

    public bool IsConvertible()
    {
        return false;
    }
}
