/*
 * Draws guide lines as separate DrawingVisual children of a UIElement, all with one frozen 1-pixel
 * pen. The layer reports those visuals as its children, and Clear removes them all.
 */
using System.Windows;
using System.Windows.Media;

using Designer;
using Designer.Core.Entity;



internal sealed class GuideLinesLayer : System.Windows.UIElement
{
    private System.Windows.Media.VisualCollection visuals;
    private System.Windows.Media.Pen pen;

    public GuideLinesLayer()
    {
        this.visuals = new System.Windows.Media.VisualCollection(this);
        this.pen = new Pen(new SolidColorBrush(new Color() { A = 255, R = 255, G = 100, B = 100 }), 1.0);
        // Freezing the pen makes it read-only and lets every line share it.
        this.pen.Freeze();
    }

    protected override int VisualChildrenCount
    {
        get
        {
            return this.visuals.Count;
        }
    }
    /// <summary>
    /// Throws for any index outside the visual collection rather than returning null.
    /// </summary>
    protected override Visual GetVisualChild(int index)
    {
        if ((index < 0) || (index >= this.visuals.Count))
        {
            throw new System.ArgumentOutOfRangeException();
        }
        return this.visuals[index];
    }

    public void Clear()
    {
        this.visuals.Clear();
    }

    /// <summary>
    /// Each end coordinate gets a guideline half a pixel over, so a 1-pixel line snaps to a single
    /// row or column of pixels; for example x = 10 gives a guideline at 10.5.
    /// </summary>
    public void AddLine(double x1, double y1, double x2, double y2)
    {
        DrawingVisual visual = new DrawingVisual();
        DrawingContext context = visual.RenderOpen();
        GuidelineSet set = new GuidelineSet();
        set.GuidelinesX.Add(x1 + 0.5);
        set.GuidelinesX.Add(x2 + 0.5);
        set.GuidelinesY.Add(y1 + 0.5);
        set.GuidelinesY.Add(y2 + 0.5);
        context.PushGuidelineSet(set);
        context.DrawLine(this.pen, new Point(x1, y1), new Point(x2, y2));
        context.Pop();
        context.Close();
        this.visuals.Add(visual);
    }
}
