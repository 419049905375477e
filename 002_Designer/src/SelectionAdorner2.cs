using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Designer.Core.Entity;

/// <summary>
/// Resize adorner of a single selected element: a thumb on the middle of each side it may be
/// resized on. Dragging a thumb resizes the element through the ElementResizer; each drag is one
/// undo step.
/// </summary>
internal sealed class SelectionAdorner2 : Adorner
{
    private const double ThumbSize = 7.0;

    private DesignSurface surface;
    private Element element;
    private VisualCollection visuals;
    private Thumb left, right, top, bottom;
    private MoveResizeChange change;
    private ElementResizer resizer;

    public SelectionAdorner2(DesignSurface surface, UIElement adornedElement, Element element, AdornerOptions options)
        : base(adornedElement)
    {
        this.surface = surface;
        this.element = element;
        this.visuals = new VisualCollection(this);
        this.resizer = new StoreProvider(surface).GetStore(element);
        if ((options & AdornerOptions.Horizontal) != 0)
        {
            left = AddThumb(Cursors.SizeWE, (resizer, e) => resizer.GetRightBounds(element, element.Width - e.HorizontalChange));
            right = AddThumb(Cursors.SizeWE, (resizer, e) => resizer.GetLeftBounds(element, element.Width + e.HorizontalChange));
        }
        if ((options & AdornerOptions.Vertical) != 0)
        {
            top = AddThumb(Cursors.SizeNS, (resizer, e) => resizer.GetTopBounds(element, element.Height - e.VerticalChange));
            bottom = AddThumb(Cursors.SizeNS, (resizer, e) => resizer.GetBottomBounds(element, element.Height + e.VerticalChange));
        }
    }

    private Thumb AddThumb(Cursor cursor, Func<ElementResizer, DragDeltaEventArgs, Rect> bounds)
    {
        Thumb thumb = new Thumb();
        thumb.Width = ThumbSize;
        thumb.Height = ThumbSize;
        thumb.Cursor = cursor;
        thumb.DragStarted += delegate
        {
            change = new MoveResizeChange(surface.UndoManager(), element);
        };
        thumb.DragDelta += delegate(object sender, DragDeltaEventArgs e)
        {
            Rect rect = bounds(resizer, e);
            surface.ElementEditor().MoveElement(element, rect.X, rect.Y);
            surface.ElementEditor().SetElementWidth(element, rect.Width);
            surface.ElementEditor().SetElementHeight(element, rect.Height);
            InvalidateArrange();
        };
        thumb.DragCompleted += delegate
        {
            if (change != null && !change.MatchesState(surface.UndoManager(), element))
            {
                surface.UndoManager().Push(change);
            }
            change = null;
        };
        visuals.Add(thumb);
        return thumb;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        double width = element.Width;
        double height = element.Height;
        double half = ThumbSize / 2.0;
        ArrangeThumb(left, -half, height / 2.0 - half);
        ArrangeThumb(right, width - half, height / 2.0 - half);
        ArrangeThumb(top, width / 2.0 - half, -half);
        ArrangeThumb(bottom, width / 2.0 - half, height - half);
        return finalSize;
    }

    private static void ArrangeThumb(Thumb thumb, double x, double y)
    {
        if (thumb != null)
        {
            thumb.Arrange(new Rect(x, y, ThumbSize, ThumbSize));
        }
    }

    protected override int VisualChildrenCount
    {
        get { return visuals.Count; }
    }

    protected override Visual GetVisualChild(int index)
    {
        return visuals[index];
    }
}
