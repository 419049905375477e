/*
 * Lays out children at fixed positions and sizes given when each is added through PlaceElement,
 * which records the bounds in a private list and also adds the element to Children. That list, in
 * placement order, is what the panel reports as its visual children and what it walks in measure
 * and arrange. A child added to Children any other way is neither counted, measured nor arranged
 * by these overrides.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

internal sealed class AbsolutePanel : Panel
{
    private List<ElementBounds> list = new List<ElementBounds>();
    public AbsolutePanel()
    {
    }

    protected override int VisualChildrenCount
    {
        get
        {
            return list.Count;
        }
    }

    protected override Visual GetVisualChild(int index)
    {
        return list[index].Element();
    }

    public void PlaceElement(UIElement element, double left, double top, double width, double height)
    {
        list.Add(new ElementBounds(element, left, top, width, height));
        base.Children.Add(element);
    }

    protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
    {
        // The desired size is the panel's own Width and Height, whatever the children need.
        System.Windows.Size result = new System.Windows.Size(Width, Height);
        foreach (ElementBounds item in list)
        {
            item.Element().Measure(availableSize);
        }
        return result;
    }

    protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
    {
        foreach (ElementBounds item in list)
        {
            item.Element().Arrange(new Rect(new Point(item.Left(), item.Top()), new System.Windows.Size(item.Width(), item.Height())));
        }
        return finalSize;
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
    }
}
