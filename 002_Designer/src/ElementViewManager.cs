/*
 * Keeps the model elements in an ElementCollection in step with their WPF views on a CanvasHost,
 * using two dictionaries that map each way. Adding an element goes from collection to factory-made
 * control to canvas to registration; removal undoes each step. Position, size, angle and data
 * setters write the model first and then the view. Z-order moves swap an element with its
 * neighbour in the collection, copy both new z-indexes to their views, and collect the changed
 * elements in _changedZIndexes, which the move methods return.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using Designer.Core.Entity;
using Designer.Core.Dynamic;
using Designer.Core.Collection;

sealed class ElementViewManager
{
    ElementCollection _elements;
    Dictionary<Element, UIElement> _views;
    Dictionary<UIElement, Element> _entities;
    CanvasHost _canvas;
    ElementControlFactory _controlFactory;
    /// <summary>
    /// The first time an element takes part in a swap, this records the z-index its partner then
    /// holds; cleared at the start of each SendBackward or BringForward.
    /// </summary>
    Dictionary<Element, int> _changedZIndexes = new Dictionary<Element, int>();

    public ElementViewManager(CanvasHost canvas, ElementControlFactory controlFactory, ElementCollection elements)
    {
        _canvas = canvas;
        _controlFactory = controlFactory;
        _elements = elements;
        _views = new Dictionary<Element, UIElement>();
        _entities = new Dictionary<UIElement, Element>();
    }

    public List<Element> GetElements()
    {
        return _elements.GetElements();
    }

    /// <summary>
    /// The new element goes on top of the z-order, then AddElementView places it.
    /// </summary>
    public Element CreateElement(IElementInfo elementInfo, double x, double y, int stylePackageId)
    {
        var element = _controlFactory.CreateEntity(elementInfo);
        element.ZIndex = NextZIndex();
        element.StylePackageId = stylePackageId;
        AddElementView(element, x, y);
        return element;
    }

    /// <summary>
    /// The view has to be on the canvas before FitToCanvas measures it. The position applied is the
    /// fitted element X and Y, which can differ from the x and y passed in.
    /// </summary>
    public UIElement AddElementView(Element element, double x, double y)
    {
        _elements.Add(element);
        var view = _controlFactory.CreateControl(element);
        _canvas.AddChild(view);
        FitToCanvas(element, (FrameworkElement)view, x, y);
        _canvas.SetPosition(view, element.X, element.Y);
        Register(element, view);
        return view;
    }

    /// <summary>
    /// Keeps the stored position and size without fitting; only a z-index already in use moves the
    /// element to the top.
    /// </summary>
    public UIElement RestoreElement(Element element)
    {
        if (_elements.ContainsZIndex(element.ZIndex))
        {
            element.ZIndex = _elements.GetNextZIndex();
        }
        _elements.Add(element);
        var view = _controlFactory.CreateControl(element);
        _canvas.AddChildAt(view, element.X, element.Y);
        Register(element, view);
        return view;
    }

    void Register(Element element, UIElement view)
    {
        _entities[view] = element;
        _views[element] = view;
    }

    /// <summary>
    /// Measures with unlimited space to get the view's natural size, clamps it to the canvas, then
    /// shifts the position so the view fits, never below 0. On an 800x600 canvas a 200x100 view
    /// dropped at (700, 550) moves to (600, 500); a view 1000 wide becomes 800 wide at x 0.
    /// </summary>
    void FitToCanvas(Element element, FrameworkElement view, double x, double y)
    {
        view.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

        double width = view.DesiredSize.Width;
        double height = view.DesiredSize.Height;

        if (width > _canvas.GetWidth())
        {
            width = _canvas.GetWidth();
        }
        if (height > _canvas.GetHeight())
        {
            height = _canvas.GetHeight();
        }
        if (x + width > _canvas.GetWidth())
        {
            x = Math.Max(_canvas.GetWidth() - width, 0d);
        }
        if (y + height > _canvas.GetHeight())
        {
            y = Math.Max(_canvas.GetHeight() - height, 0d);
        }

        element.X = x;
        element.Y = y;
        element.Width = width;
        element.Height = height;
        view.Width = width;
        view.Height = height;
    }

    public void Clear()
    {
        _elements.Clear();
        _changedZIndexes.Clear();
        _views.Clear();
        _entities.Clear();
        _canvas.Clear();
    }

    void RemoveView(UIElement view)
    {
        // The dictionary lookup throws KeyNotFoundException for a view that was never registered.
        var element = _entities[view];
        _elements.Remove(element);
        _changedZIndexes.Remove(element);
        _entities.Remove(view);
        _views.Remove(element);
        _canvas.RemoveChild(view);
    }

    public void RemoveElement(Element element)
    {
        RemoveView(_views[element]);
    }

    public Dictionary<Element, int> SendBackward(ICountedCollection<Element> elements)
    {
        // The dictionary returned is the shared field, emptied by the next move, Clear or removal,
        // so a caller that keeps it must copy it.
        _changedZIndexes.Clear();
        // The lowest element moves first, so neighbouring elements each go one step down and keep
        // their order.
        foreach (var element in OrderedByZIndex(elements))
        {
            MoveBackward(element);
        }
        return _changedZIndexes;
    }

    public Dictionary<Element, int> BringForward(ICountedCollection<Element> elements)
    {
        _changedZIndexes.Clear();
        // The highest element moves first, so neighbouring elements each go one step up and keep
        // their order.
        var ordered = OrderedByZIndex(elements);
        ordered.Reverse();
        foreach (var element in ordered)
        {
            MoveForward(element);
        }
        return _changedZIndexes;
    }

    static List<Element> OrderedByZIndex(ICountedCollection<Element> elements)
    {
        // Sorts a copy, so the caller's collection keeps its order.
        var ordered = new List<Element>(elements);
        ordered.Sort((first, second) => first.ZIndex.CompareTo(second.ZIndex));
        return ordered;
    }

    public int NextZIndex()
    {
        return _elements.GetNextZIndex();
    }

    public int GetZIndexIndex(Element element)
    {
        return _elements.GetZOrderIndex(element);
    }

    public void ApplyZIndexes(Dictionary<Element, int> zIndexes)
    {
        foreach (var pair in zIndexes)
        {
            int zIndex = pair.Value;
            var element = pair.Key;
            _elements.SetZIndex(element, zIndex);
            _canvas.SetZIndex(_views[element], zIndex);
        }
    }

    public Element HitTest(Point point)
    {
        return _elements.GetElementAt(point);
    }

    void MoveBackward(Element element)
    {
        int index = GetZIndexIndex(element);
        // Index 0 is the bottom of the z-order, where nothing moves.
        if (index > 0)
        {
            SwapZIndex(element, index, -1);
        }
    }

    void MoveForward(Element element)
    {
        int index = GetZIndexIndex(element);
        // An index of -1 (element not in the collection) or the top position leaves the element
        // where it is.
        if (index > -1 && index < _elements.Count() - 1)
        {
            SwapZIndex(element, index, 1);
        }
    }

    /// <summary>
    /// Swaps z-indexes with the neighbour one step in the given direction and applies both new
    /// values to their views.
    /// </summary>
    void SwapZIndex(Element element, int index, int direction)
    {
        var neighbour = _elements.SwapZIndex(element, index, direction);

        var view = _views[element];
        _canvas.SetZIndex(view, element.ZIndex);
        var neighbourView = _views[neighbour];
        _canvas.SetZIndex(neighbourView, neighbour.ZIndex);

        if (!_changedZIndexes.ContainsKey(element))
        {
            _changedZIndexes[element] = neighbour.ZIndex;
        }
        if (!_changedZIndexes.ContainsKey(neighbour))
        {
            _changedZIndexes[neighbour] = element.ZIndex;
        }
    }

    public void MoveElement(Element element, double x, double y)
    {
        element.X = x;
        element.Y = y;
        var view = _views[element];
        _canvas.SetPosition(view, x, y);
    }

    public void RotateElement(Element element, double angle)
    {
        element.Angle = angle;
        var view = _views[element];
        // The first rotation puts a RotateTransform about the view's centre in place of any other
        // render transform; later rotations only change its angle.
        var rotateTransform = view.RenderTransform as RotateTransform;
        if (rotateTransform == null)
        {
            view.RenderTransformOrigin = new Point(0.5, 0.5);
            rotateTransform = new RotateTransform(element.AngleDegree);
            view.RenderTransform = rotateTransform;
            return;
        }
        rotateTransform.Angle = element.AngleDegree;
    }

    public void SetElementX(Element element, double x)
    {
        element.X = x;
        var view = (FrameworkElement)_views[element];
        _canvas.SetLeft(view, x);
    }

    public void SetElementY(Element element, double y)
    {
        element.Y = y;
        var view = (FrameworkElement)_views[element];
        _canvas.SetTop(view, y);
    }

    public void SetElementWidth(Element element, double width)
    {
        element.Width = width;
        var view = (FrameworkElement)_views[element];
        view.Width = width;
    }

    public void SetElementHeight(Element element, double height)
    {
        element.Height = height;
        var view = (FrameworkElement)_views[element];
        view.Height = height;
    }

    public UIElement GetView(Element element)
    {
        return _views[element];
    }

    public ListE<UIElement> GetViews(ListE<Element> elements)
    {
        var views = new ListE<UIElement>();
        foreach (var element in elements)
        {
            views.Add(_views[element]);
        }
        return views;
    }

    public void UpdateElementData(Element element, DynamicObject data)
    {
        _elements.SetProperties(element, data);
        var view = _views[element];
        _controlFactory.UpdateControl(view, element);
    }

    /// <summary>
    /// Creates and registers a fresh view for every element at its stored position, replacing any
    /// existing dictionary entries for it.
    /// </summary>
    public void RefreshViews()
    {
        foreach (var element in _elements.GetElements())
        {
            var view = _controlFactory.CreateControl(element);
            _canvas.AddChildAt(view, element.X, element.Y);
            Register(element, view);
        }
    }
}
