/*
 * Computes new bounds for an element being resized on the design surface, within a minimum size of
 * 10 and the canvas size. Each of the four bound methods keeps one edge fixed and moves the other.
 * Arrange clamps an element's current size in place.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Designer.Core.Entity;

internal sealed class ElementResizer : IElementBounds
{
    private DesignSurface pageEditor;
    private ResizeBounds checker;

    public ElementResizer(DesignSurface pageEditor)
    {
        this.pageEditor = pageEditor;
        this.checker = new ResizeBounds(pageEditor.Canvas());
    }

    /// <summary>
    /// Keeps X and Y and replaces only the width, clamped by the canvas.
    /// </summary>
    public Rect GetLeftBounds(Element element, double width)
    {
        return new Rect(element.X, element.Y, checker.ClampWidth(element, width), element.Height);
    }

    public Rect GetRightBounds(Element element, double width)
    {
        // The right edge stays fixed and X moves. Example: X=50, Width=30 puts the edge at 80;
        // asking for width 100 would put X at -20, so X becomes 0 and the width becomes 80.
        double x = element.X + element.Width;
        width = checker.EnforceMinWidth(width);
        double checkedX = x - width;
        if (checkedX < 0)
        {
            checkedX = 0;
            width = x;
        }
        return new Rect(checkedX, element.Y, width, element.Height);
    }

    public Rect GetTopBounds(Element element, double height)
    {
        height = checker.EnforceMinHeight(height);
        // Works like GetRightBounds, but vertically: the bottom edge stays fixed and Y moves,
        // stopping at 0.
        double y = element.Y + element.Height;
        double checkedY = y - height;
        if (checkedY < 0)
        {
            height = y;
            checkedY = 0;
        }
        return new Rect(element.X, checkedY, element.Width, height);
    }

    public Rect GetBottomBounds(Element element, double height)
    {
        return new Rect(element.X, element.Y, element.Width, checker.ClampHeight(element, height));
    }

    public void Arrange(Element element)
    {
        element.Width = checker.ClampWidth(element, element.Width);
        element.Height = checker.ClampHeight(element, element.Height);
    }

    private sealed class ResizeBounds
    {
        private Canvas canvas;

        public ResizeBounds(Canvas canvas)
        {
            this.canvas = canvas;
        }

        public double ClampWidth(Element element, double width)
        {
            return CheckWidthCoordinates(element.X, width);
        }

        private double CheckWidthCoordinates(double x, double width)
        {
            if (width > canvas.Width)
            {
                width = canvas.Width;
            }
            // Example: with canvas width 800, x=750 and width 100, the result is min(100, 50) =
            // 50. The space left to the canvas edge wins over the minimum of 10, so an element
            // close to the edge can end up narrower than 10.
            return Math.Min(EnforceMinWidth(width), canvas.Width - x);
        }

        public double ClampHeight(Element element, double height)
        {
            return CheckHeightCoordinates(element.Y, height);
        }

        private double CheckHeightCoordinates(double y, double height)
        {
            if (height > canvas.Height)
            {
                height = canvas.Height;
            }
            return Math.Min(EnforceMinHeight(height), canvas.Height - y);
        }

        public double EnforceMinWidth(double width)
        {
            return Math.Max(10, width);
        }

        public double EnforceMinHeight(double height)
        {
            return Math.Max(10, height);
        }
    }
}
