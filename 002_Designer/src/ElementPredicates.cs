using Designer.Core.Entity;

/// <summary>
/// Which sides of an element its resize adorner offers.
/// </summary>
[System.Flags]
internal enum AdornerOptions
{
    Horizontal = 1,
    Vertical = 2,
    Both = Horizontal | Vertical
}

/// <summary>
/// What the selection may do with an element: a locked or rotated element keeps its size and is
/// shown with an outline; any other gets the resize adorner.
/// </summary>
internal static class ElementPredicates
{
    public static bool IsResizable(Element element)
    {
        return !element.IsLocked && element.Angle == 0.0;
    }

    public static bool RequiresAdorner(Element element)
    {
        return IsResizable(element);
    }

    /// <summary>
    /// Lines are resized along their length only.
    /// </summary>
    public static AdornerOptions GetAdornerOptions(Element element)
    {
        if (element is LineHorizontal)
        {
            return AdornerOptions.Horizontal;
        }
        if (element is LineVertical)
        {
            return AdornerOptions.Vertical;
        }
        return AdornerOptions.Both;
    }
}
