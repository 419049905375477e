/*
 * Tracks which elements are selected and gives each selected element one visual marker. The marker
 * is either a resize adorner on the element's own adorner layer or a dashed outline on the
 * surface's outline layer. Select only records an empty slot; Refresh then picks the marker kind.
 * An element gets an adorner only when it is the sole selection and ElementPredicates says it
 * needs one; otherwise it gets an outline. Each slot releases its old marker before a new one is
 * assigned, so the outline layer is never asked to add a second outline for the same view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Designer.Core.Entity;

internal sealed class SelectionAdornerManager
{
    private DesignSurface pageEditor;

    /// <summary>
    /// One slot per selected element; an element missing from the map has no marker.
    /// </summary>
    private Dictionary<Element, SelectionSlot> selectionSlots = new Dictionary<Element, SelectionSlot>();

    public SelectionAdornerManager(DesignSurface pageEditor)
    {
        this.pageEditor = pageEditor;
    }

    /// <summary>
    /// Does nothing for an element that is not selected.
    /// </summary>
    public void Release(Element element)
    {
        SelectionSlot selectionSlot = null;
        if (selectionSlots.TryGetValue(element, out selectionSlot))
        {
            selectionSlot.Release(pageEditor);
            selectionSlots.Remove(element);
        }
    }

    /// <summary>
    /// A fresh slot starts empty; Refresh gives it a handle. Selecting an already-selected element
    /// releases its old slot first, as Release does.
    /// </summary>
    public void Select(Element element)
    {
        Release(element);
        selectionSlots[element] = new SelectionSlot();
    }

    public void Refresh()
    {
        if (selectionSlots.Count == 1)
        {
            var first = selectionSlots.ElementAt(0);
            SelectionSlot slot = first.Value;
            Element selectedElement = first.Key;
            if (!ElementPredicates.RequiresAdorner(selectedElement))
            {
                // An existing outline is kept; only an adorner or an empty slot is replaced, so
                // repeated refreshes do not rebuild the outline.
                if (slot.IsAdorned() || slot.IsEmpty())
                {
                    slot.Release(pageEditor);
                    slot.Assign(AddOutline(selectedElement), false);
                }
            }
            else
            {
                // An outline or an empty slot is swapped for the adorner; an existing adorner is
                // kept.
                if (!slot.IsAdorned())
                {
                    slot.Release(pageEditor);
                    slot.Assign(AddAdorner(selectedElement), true);
                }
            }
            InvalidateOutlineLayer();
            return;
        }
        // With no element or several elements selected, every slot becomes an outline. An element
        // that had the adorner while selected alone loses it once a second element is selected.
        foreach (KeyValuePair<Element, SelectionSlot> component in selectionSlots)
        {
            SelectionSlot slot = component.Value;
            Element selectedElement = component.Key;
            if (slot.IsAdorned() || slot.IsEmpty())
            {
                slot.Release(pageEditor);
                slot.Assign(AddOutline(selectedElement), false);
            }
        }
        InvalidateOutlineLayer();
    }

    private AdornerSelectionHandle AddAdorner(Element selectedElement)
    {
        UIElement element = pageEditor.ElementEditor().GetView(selectedElement);
        AdornerLayer layer = AdornerLayer.GetAdornerLayer(element);
        Adorner[] adorners = layer.GetAdorners(element);
        // The adorner is added only when the view has no adorners yet, but a handle is returned
        // either way.
        if (adorners == null || adorners.Length == 0)
        {
            layer.Add(new SelectionAdorner2(pageEditor, element, selectedElement, ElementPredicates.GetAdornerOptions(selectedElement)));
        }
        return new AdornerSelectionHandle(element);
    }

    private VisualSelectionHandle AddOutline(Element selectedElement)
    {
        UIElement element = pageEditor.ElementEditor().GetView(selectedElement);
        pageEditor.OutlineLayer().AddChild(element, new ElementOutlineVisual(selectedElement));
        return new VisualSelectionHandle(element);
    }

    private void InvalidateOutlineLayer()
    {
        pageEditor.OutlineLayer().InvalidateVisual();
    }

    /// <summary>
    /// Holds at most one marker handle. The adorned flag tells which kind it is and is reset
    /// together with the handle on release.
    /// </summary>
    private sealed class SelectionSlot
    {
        private ISelectionHandle selectionHandle;

        private bool adorned;

        public SelectionSlot()
        {
        }

        public bool IsEmpty()
        {
            return this.selectionHandle == null;
        }

        public bool IsAdorned()
        {
            return adorned;
        }

        public void Release(DesignSurface pageEditor)
        {
            if (selectionHandle != null)
            {
                selectionHandle.Release(pageEditor);
                selectionHandle = null;
                adorned = false;
            }
        }

        public void Assign(ISelectionHandle selectionHandle, bool adorned)
        {
            this.selectionHandle = selectionHandle;
            this.adorned = adorned;
        }
    }

    private sealed class VisualSelectionHandle : ISelectionHandle
    {
        private UIElement drawingVisualResizer;

        public VisualSelectionHandle(UIElement drawingVisualResizer)
        {
            this.drawingVisualResizer = drawingVisualResizer;
        }

        public void Release(DesignSurface pageEditor)
        {
            pageEditor.OutlineLayer().RemoveChild(drawingVisualResizer);
            drawingVisualResizer = null;
        }
    }

    private sealed class AdornerSelectionHandle : ISelectionHandle
    {
        private UIElement uIElement;

        public AdornerSelectionHandle(UIElement uIElement)
        {
            this.uIElement = uIElement;
        }

        public void Release(DesignSurface pageEditor)
        {
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(uIElement);
            Adorner[] adorns = adornerLayer.GetAdorners(uIElement);
            // Removes every adorner on the view, not only the one this manager added.
            if (adorns != null && adorns.Length != 0)
            {
                foreach (Adorner adorn in adorns)
                {
                    adornerLayer.Remove(adorn);
                }
            }
            uIElement = null;
        }
    }

    /// <summary>
    /// Lets a slot release either marker kind without knowing which one it holds.
    /// </summary>
    private interface ISelectionHandle
    {
        void Release(DesignSurface pageEditor);
    }
}
