/*
 * Records a UI element together with the left, top, width and height passed to the constructor.
 * Nothing is measured or checked, so any values, including negative ones, come back unchanged from
 * the getters.
 */
using System.Windows;

internal sealed class ElementBounds
{
    private double left;
    private double top;
    private double wide;
    private double height;
    private UIElement element;
    public ElementBounds(UIElement element, double left, double top, double width, double height)
    {
        this.left = left;
        this.top = top;
        this.wide = width;
        this.height = height;
        this.element = element;
    }
    public double Left()
    {
        return this.left;
    }
    public double Top()
    {
        return this.top;
    }
    public double Width()
    {
        return this.wide;
    }
    public double Height()
    {
        return this.height;
    }
    public UIElement Element()
    {
        return this.element;
    }
}
