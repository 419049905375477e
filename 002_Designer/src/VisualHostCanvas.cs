using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

/// <summary>
/// A <see cref="Canvas"/> with the implementation of the necessary methods 
/// to be able manage  its children as <see cref="Visual"/>S
/// <seealso cref="DrawingVisual"/>
/// </summary>
internal sealed class VisualHostCanvas : Canvas
{
    /// <summary>
    /// Only visuals added through AddVisual are reported as children, for both rendering and hit
    /// testing.
    /// </summary>
    private List<Visual> visuals = new List<Visual>();

    public VisualHostCanvas()
    {
    }

    protected override int VisualChildrenCount
    {
        get
        {
            return this.visuals.Count;
        }
    }

    protected override Visual GetVisualChild(int index)
    {
        return this.visuals[index];
    }

    /// <summary>
    /// Both visual and logical parents are set; RemoveVisual has to undo both.
    /// </summary>
    public void AddVisual(Visual visual)
    {
        this.visuals.Add(visual);
        this.AddVisualChild(visual);
        this.AddLogicalChild(visual);
    }

    public void RemoveVisual(Visual visual)
    {
        this.visuals.Remove(visual);
        this.RemoveVisualChild(visual);
        this.RemoveLogicalChild(visual);
    }
}
