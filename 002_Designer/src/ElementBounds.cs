using System.Windows;

/// <summary>
/// Holds a UI element together with the left, top, width and height it was given; the values are
/// stored as passed and never recomputed.
/// </summary>
internal sealed class ElementBounds
{
    private double left;
    private double top;
    private double wide;
    private double height;
    private UIElement element;
    public ElementBounds(UIElement uIElement, double num, double num2, double num3, double num4)
    {
        this.left = num;
        this.top = num2;
        this.wide = num3;
        this.height = num4;
        this.element = uIElement;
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
