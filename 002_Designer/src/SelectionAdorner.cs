using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

#region
using Designer.Core.Entity;
using Designer.Core.Collection;
#endregion

/// <summary>
/// Resize adorner.
/// </summary>
public sealed class SelectionAdorner : System.Windows.Documents.Adorner
{
    #region PUBLIC CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="SelectionAdorner"/> class.
    /// </summary>
    /// <param name="adornedElement">The adorned element.</param>
    public SelectionAdorner(UIElement adornedElement)
        : base(adornedElement)
    {
    }
    #endregion
    #region PUBLIC METHODS
    /// <summary>
    /// Participates in rendering operations that are directed by the layout system.
    /// The rendering instructions for this element are not used directly when this 
    /// method is invoked, and are instead preserved for later asynchronous use by
    /// layout and drawing. Child Geometrys are not included in the visual output.
    /// </summary>
    /// <param name="drawingContext">The drawing instructions for a specific element. This context is provided to the layout system.</param>
    protected override void OnRender(DrawingContext drawingContext) 
    {
        // Uses the measured DesiredSize at the adorner's origin, so handles follow the last
        // measure rather than the arranged size.
        Rect adornedElementRect = new Rect(this.AdornedElement.DesiredSize);
        SolidColorBrush renderBrush = new SolidColorBrush(Colors.Green);
        renderBrush.Opacity = 0.2;
        Pen renderPen = new Pen(new SolidColorBrush(Colors.Navy), 1.5);
        // DrawEllipse takes radii, so each corner handle is 10 units across and centred on its
        // corner.
        double diameter = 5;

        drawingContext.DrawEllipse(renderBrush, renderPen, adornedElementRect.TopLeft, diameter, diameter);
        drawingContext.DrawEllipse(renderBrush, renderPen, adornedElementRect.TopRight, diameter, diameter);
        drawingContext.DrawEllipse(renderBrush, renderPen, adornedElementRect.BottomLeft, diameter, diameter);
        drawingContext.DrawEllipse(renderBrush, renderPen, adornedElementRect.BottomRight, diameter, diameter);
    }
    #endregion
}
