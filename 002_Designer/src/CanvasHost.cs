using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Wraps the page's Canvas: the element views it holds, their position and z-index, the page size
/// and the look-up of the styles merged into its resources.
/// </summary>
internal sealed class CanvasHost
{
    private Canvas canvas;

    /// <summary>
    /// The views added through the host; Clear removes only these, so other children of the canvas
    /// (such as the rubber band frame of the current tool) stay.
    /// </summary>
    private List<UIElement> children = new List<UIElement>();

    public CanvasHost(Canvas canvas)
    {
        this.canvas = canvas;
    }

    public void AddChild(UIElement child)
    {
        children.Add(child);
        canvas.Children.Add(child);
    }

    public void AddChildAt(UIElement child, double x, double y)
    {
        AddChild(child);
        SetPosition(child, x, y);
    }

    public void RemoveChild(UIElement child)
    {
        children.Remove(child);
        canvas.Children.Remove(child);
    }

    public void Clear()
    {
        foreach (UIElement child in children)
        {
            canvas.Children.Remove(child);
        }
        children.Clear();
    }

    public void SetPosition(UIElement child, double x, double y)
    {
        Canvas.SetLeft(child, x);
        Canvas.SetTop(child, y);
    }

    public void SetLeft(UIElement child, double x)
    {
        Canvas.SetLeft(child, x);
    }

    public void SetTop(UIElement child, double y)
    {
        Canvas.SetTop(child, y);
    }

    public void SetZIndex(UIElement child, int zIndex)
    {
        Panel.SetZIndex(child, zIndex);
    }

    public double GetWidth()
    {
        return canvas.Width;
    }

    public double GetHeight()
    {
        return canvas.Height;
    }

    public void SetWidth(double width)
    {
        canvas.Width = width;
    }

    public void SetHeight(double height)
    {
        canvas.Height = height;
    }

    public Style FindStyle(string name)
    {
        return (Style)canvas.FindResource(name);
    }
}
