/*
 * Draws a dashed selection outline around one element's rotated rectangle. Refresh redraws the
 * geometry only when the visual is new or the element's width, height or angle has changed. A pure
 * move is shown by translating the last drawing by the distance from the position it was drawn at.
 * The pen and fill are static and frozen, so every instance shares them.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Designer.Core.Entity;

internal sealed class ElementOutlineVisual : DrawingVisual, IDisposable
{
    private Element element;

    /// <summary>
    /// Starts true so the first Refresh always draws.
    /// </summary>
    private bool isDirty = true;

    private Rect previousRect;

    private double previousAngle;

    private static Pen pen;
    private static SolidColorBrush backgroundBrush;

    private Point[] points;

    public ElementOutlineVisual(Element element)
    {
        this.element = element;
    }

    static ElementOutlineVisual()
    {
        // Blue at alpha 208, one unit wide, dashed four on and four off.
        pen = new Pen(new SolidColorBrush(new Color() { R = 0, G = 0, B = 255, A = 208 }), 1);
        pen.DashStyle = new DashStyle(new double[] { 4, 4 }, 0);
        pen.Freeze();
        backgroundBrush = new System.Windows.Media.SolidColorBrush(new Color() { R = 230, G = 223, B = 255, A = 80 });
        backgroundBrush.Freeze();
    }

    public void Refresh()
    {
        if (isDirty || previousRect.Width != element.Width || previousRect.Height != element.Height || previousAngle != element.Angle)
        {
            previousRect.X = element.X;
            previousRect.Y = element.Y;
            previousRect.Width = element.Width;
            previousRect.Height = element.Height;
            previousAngle = element.Angle;
            points = element.Rotated();
            isDirty = false;
            DrawingContext drawingContext = RenderOpen();
            DrawOutline(drawingContext);
            drawingContext.Close();
            Transform = null;
        }
        else
        {
            // Example: a drawing made at X=10, Y=20 with the element now at X=25, Y=20 gives an
            // offset of (15, 0). The cached rect keeps the drawn position, so each offset is
            // measured from it.
            Transform = new TranslateTransform(element.X - previousRect.X, element.Y - previousRect.Y);
        }
    }

    private void DrawOutline(DrawingContext drawingContext)
    {
        const double offset = 0.5;
        GuidelineSet guidelines = new GuidelineSet();
        // Half-unit guidelines on the corners points[0] and points[3] align the one-unit pen with
        // device pixels, which keeps the dashed line sharp.
        guidelines.GuidelinesX.Add(points[0].X + offset);
        guidelines.GuidelinesY.Add(points[0].Y + offset);
        guidelines.GuidelinesX.Add(points[3].X + offset);
        guidelines.GuidelinesY.Add(points[3].Y + offset);
        drawingContext.PushGuidelineSet(guidelines);
        StreamGeometry streamGeometry = new StreamGeometry();
        using (StreamGeometryContext streamingGeometryContext = streamGeometry.Open())
        {
            streamingGeometryContext.BeginFigure(points[0], true, true);
            streamingGeometryContext.LineTo(points[1], true, false);
            streamingGeometryContext.LineTo(points[2], true, false);
            streamingGeometryContext.LineTo(points[3], true, false);
        }
        streamGeometry.Freeze();
        drawingContext.DrawGeometry(backgroundBrush, pen, streamGeometry);
        drawingContext.Pop();
    }

    public void Dispose()
    {
        element = null;
    }
}
