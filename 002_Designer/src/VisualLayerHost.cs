/*
 * Hosts outline visuals as direct visual children of a UIElement, each tied to the view of the
 * element it outlines. Adding registers the visual in a list, the visual collection and a
 * view-to-visual map. Removing undoes all three and disposes the visual. After every layout pass
 * each visual is refreshed, so outlines follow their elements.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

internal sealed class VisualLayerHost : UIElement
{
    private VisualCollection visualCollection;
    private List<ElementOutlineVisual> drawingVisualResizers = new List<ElementOutlineVisual>();
    private Dictionary<UIElement, ElementOutlineVisual> drawingVisualResizerForElement = new Dictionary<UIElement, ElementOutlineVisual>();

    public VisualLayerHost()
    {
        this.visualCollection = new VisualCollection(this);
        LayoutUpdated += new EventHandler((x, y) => Layout_Updated(x, y));
    }

    private void Layout_Updated(object sender, EventArgs e)
    {
        // Each visual is taken out, refreshed and appended again, so after the loop the collection
        // holds the visuals in list order.
        foreach (ElementOutlineVisual drawingVisualResizer in drawingVisualResizers)
        {
            visualCollection.Remove(drawingVisualResizer);
            drawingVisualResizer.Refresh();
            visualCollection.Add(drawingVisualResizer);
        }
    }

    /// <summary>
    /// Adding the same element twice throws before the visual is added anywhere.
    /// </summary>
    public void AddChild(UIElement uIElement, ElementOutlineVisual drawingVisualResizer)
    {
        if (drawingVisualResizerForElement.ContainsKey(uIElement))
        {
            throw new Exception("ERROR_That_can_not_be_here");
        }
        drawingVisualResizers.Add(drawingVisualResizer);
        visualCollection.Add(drawingVisualResizer);
        drawingVisualResizerForElement[uIElement] = drawingVisualResizer;
    }

    public void RemoveChild(UIElement uIElement)
    {
        ElementOutlineVisual drawingVisualResizer = null;
        if (drawingVisualResizerForElement.TryGetValue(uIElement, out drawingVisualResizer))
        {
            drawingVisualResizers.Remove(drawingVisualResizer);
            visualCollection.Remove(drawingVisualResizer);
            drawingVisualResizerForElement.Remove(uIElement);
            drawingVisualResizer.Dispose();
        }
    }

    /// <summary>
    /// Together with VisualChildrenCount, this exposes the collection to WPF, which is what makes
    /// the visuals render.
    /// </summary>
    protected override Visual GetVisualChild(int index)
    {
        return visualCollection[index];
    }

    protected override void ArrangeCore(Rect finalRect)
    {
    }

    /// <summary>
    /// Reports zero size and arranges nothing, so the host takes no layout space and the visuals
    /// draw at their own coordinates.
    /// </summary>
    protected override Size MeasureCore(Size availableSize)
    {
        return new Size();
    }

    protected override int VisualChildrenCount
    {
        get { return visualCollection.Count; }
    }
}
