using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

#region
using Designer.Core.Entity;
using Designer.Core.Collection;
#endregion

#region INTERNAL CLASS SELECTIONBOUNDS
/// <summary>
/// Computes the bounding area of elements.
/// </summary>
internal sealed class SelectionBounds
{
    private Point topLeft;
    private Point bottomRight;

    /// <summary>
    /// Gets the top left.
    /// </summary>
    /// <returns> the top left of area </returns>
    public Point GetMinPoint()
    {
        return topLeft;
    }

    /// <summary>
    /// Gets the bottom right.
    /// </summary>
    /// <returns> the bottom right of area </returns>
    public Point GetMaxPoint()
    {
        return bottomRight;
    }

    /// <summary>
    /// Extremes start at MaxValue and MinValue so any element replaces them, and negative
    /// coordinates are kept. An empty collection leaves the min point at MaxValue and the max point
    /// at MinValue, which callers must check.
    /// </summary>
    public void ComputeBounds(ICountedCollection<Element> elements)
    {
        topLeft = new Point(double.MaxValue, double.MaxValue);
        bottomRight = new Point(double.MinValue, double.MinValue);
        foreach (Element orderProbe in elements) {
            Rect position = orderProbe.ExternalRect;
            if (position.X < topLeft.X) {
                topLeft.X = position.X;
            }
            double distance = position.X + position.Width;
            if (distance > bottomRight.X) {
                bottomRight.X = distance;
            }
            if (position.Y < topLeft.Y) {
                topLeft.Y = position.Y;
            }
            double y = position.Y + position.Height;
            if (y > this.bottomRight.Y) {
                this.bottomRight.Y = y;
            }
        }
    }
}
#endregion
