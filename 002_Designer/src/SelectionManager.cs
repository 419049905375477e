/*
 * Keeps the list of selected elements on a design surface, mirrors it in SelectionAdornerManager,
 * and runs the editing operations that act on the selection. Mouse and rectangle input changes the
 * list only through helpers that also select or release adorners. Each public change ends in
 * UpdateSelectionState, which refreshes the adorners and raises three handlers when the any,
 * more-than-one and more-than-two conditions flip. The editing operations push undo entries to the
 * surface's undo manager; move commands are created before any element moves and are pushed only
 * if something moved. The layout service is read from the surface once, at construction, so the
 * manager works with the document loaded at that moment.
 */
using Designer.Controls;
using Designer.Core.Clipboard;
using Designer.Core.Collection;
using Designer.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

/// <summary>
/// Dispose clears the selection, which releases every adorner and raises the handlers for the
/// emptied state.
/// </summary>
internal sealed class SelectionManager : IDisposable
{
    private DesignSurface surface;

    private LayoutService layoutService;

    /// <summary>
    /// Kept in insertion order. SetSelection replaces this instance, while every other path changes
    /// it in place, so a list obtained earlier from GetSelectedElements goes stale after
    /// ReplaceSelection or a group click.
    /// </summary>
    private ListE<Designer.Core.Entity.Element> selectedElements;

    private bool hasHitElement;

    /// <summary>
    /// Refreshed on every mouse down; HandleMouseUp uses it to finish a deferred single selection.
    /// </summary>
    private Designer.Core.Entity.Element hitElement;

    private SelectionAdornerManager adornerManager;

    /// <summary>
    /// These three flags hold the last values reported to the handlers. UpdateSelectionState
    /// compares against them, so a handler fires only when its condition changes. All three start
    /// false, so the first selection reports true.
    /// </summary>
    private bool anySelected;

    private bool multipleSelected;

    private bool manySelected;

    private SelectionChangedHandler selectionChanged;

    private SelectionChangedHandler multiSelectionChanged;

    private SelectionChangedHandler manySelectionChanged;

    /// <summary>
    /// Clicking an element that is already selected, without modifiers, waits until mouse up at the
    /// same point before collapsing the selection to that element, so dragging the whole selection
    /// keeps it intact.
    /// </summary>
    private bool pendingSingleSelection;

    private Point mouseDownPoint;

    public SelectionManager(DesignSurface surface)
    {
        this.selectedElements = new ListE<Designer.Core.Entity.Element>();
        this.surface = surface;
        this.layoutService = surface.LayoutService();
        this.adornerManager = new SelectionAdornerManager(surface);
    }

    /// <summary>
    /// Adds the handler with a compare-and-swap loop that retries if another thread changed the
    /// field between the read and the swap. The other five Add and Remove methods follow the same
    /// pattern.
    /// </summary>
    public void AddSelectionChanged(SelectionChangedHandler handler)
    {
        SelectionChangedHandler current = this.selectionChanged;
        SelectionChangedHandler previous;
        do
        {
            previous = current;
            SelectionChangedHandler combined = (SelectionChangedHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<SelectionChangedHandler>(ref this.selectionChanged, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Delegate.Remove leaves the chain unchanged when the handler is not in it.
    /// </summary>
    public void RemoveSelectionChanged(SelectionChangedHandler handler)
    {
        SelectionChangedHandler current = this.selectionChanged;
        SelectionChangedHandler previous;
        do
        {
            previous = current;
            SelectionChangedHandler combined = (SelectionChangedHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<SelectionChangedHandler>(ref this.selectionChanged, combined, previous);
        }
        while (current != previous);
    }

    public void AddMultiSelectionChanged(SelectionChangedHandler handler)
    {
        SelectionChangedHandler current = this.multiSelectionChanged;
        SelectionChangedHandler previous;
        do
        {
            previous = current;
            SelectionChangedHandler combined = (SelectionChangedHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<SelectionChangedHandler>(ref this.multiSelectionChanged, combined, previous);
        }
        while (current != previous);
    }

    public void RemoveMultiSelectionChanged(SelectionChangedHandler handler)
    {
        SelectionChangedHandler current = this.multiSelectionChanged;
        SelectionChangedHandler previous;
        do
        {
            previous = current;
            SelectionChangedHandler combined = (SelectionChangedHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<SelectionChangedHandler>(ref this.multiSelectionChanged, combined, previous);
        }
        while (current != previous);
    }

    public void AddManySelectionChanged(SelectionChangedHandler handler)
    {
        SelectionChangedHandler current = this.manySelectionChanged;
        SelectionChangedHandler previous;
        do
        {
            previous = current;
            SelectionChangedHandler combined = (SelectionChangedHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<SelectionChangedHandler>(ref this.manySelectionChanged, combined, previous);
        }
        while (current != previous);
    }

    public void RemoveManySelectionChanged(SelectionChangedHandler handler)
    {
        SelectionChangedHandler current = this.manySelectionChanged;
        SelectionChangedHandler previous;
        do
        {
            previous = current;
            SelectionChangedHandler combined = (SelectionChangedHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<SelectionChangedHandler>(ref this.manySelectionChanged, combined, previous);
        }
        while (current != previous);
    }

    public bool HasHitElement()
    {
        return this.hasHitElement;
    }

    public Designer.Core.Entity.Element GetHitElement()
    {
        return this.hitElement;
    }

    public bool HasAnySelected()
    {
        return this.selectedElements.Count != 0;
    }

    public bool HasMultipleSelected()
    {
        return this.selectedElements.Count > 1;
    }

    public ICountedCollection<Designer.Core.Entity.Element> GetSelectedElements()
    {
        return this.selectedElements;
    }

    /// <summary>
    /// The cases are: Ctrl-click on a selected element removes it; a plain click on a selected
    /// element defers to mouse up; Shift-click on a selected element changes nothing; a plain click
    /// on an unselected element selects its whole group, or the element alone; Shift or Ctrl on an
    /// unselected element adds it. A click that hits no element leaves the selection as it is.
    /// </summary>
    public void HandleMouseDown(Point point)
    {
        this.hasHitElement = false;
        this.hitElement = this.surface.ElementEditor().HitTest(point);
        this.hasHitElement = (this.hitElement != null);
        this.pendingSingleSelection = false;
        this.mouseDownPoint = point;
        if (this.hasHitElement)
        {
            bool isShift = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
            bool isCtrl = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            if (this.selectedElements.Contains(this.hitElement))
            {
                if (isCtrl)
                {
                    this.RemoveFromSelection(this.hitElement);
                    this.UpdateSelectionState();
                    return;
                }
                // Returns without UpdateSelectionState, since nothing has changed yet.
                if (!isShift)
                {
                    this.pendingSingleSelection = true;
                    return;
                }
            }
            else
            {
                if (!isShift && !isCtrl)
                {
                    // A grouped element is never selected alone by a plain click; its group's
                    // items replace the selection.
                    Group group = this.layoutService.GetGroup(this.hitElement);
                    if (group != null)
                    {
                        this.SetSelection(group.Items);
                    }
                    else
                    {
                        this.SelectSingle(this.hitElement);
                    }
                }
                else
                {
                    this.AddToSelection(this.hitElement);
                }
                this.UpdateSelectionState();
            }
        }
    }

    private void RemoveFromSelection(Designer.Core.Entity.Element element)
    {
        this.selectedElements.Remove(element);
        this.adornerManager.Release(element);
    }

    /// <summary>
    /// Duplicates are ignored, so an element never gets a second adorner.
    /// </summary>
    private void AddToSelection(Designer.Core.Entity.Element element)
    {
        if (!this.selectedElements.Contains(element))
        {
            this.selectedElements.Add(element);
            this.adornerManager.Select(element);
        }
    }

    private void AddRangeToSelection(IEnumerable<Designer.Core.Entity.Element> elements)
    {
        foreach (Designer.Core.Entity.Element element in elements)
        {
            this.AddToSelection(element);
        }
    }

    /// <summary>
    /// Releases the adorners of every other element, but leaves the adorner of an element that was
    /// already selected alone rather than releasing and selecting it again.
    /// </summary>
    private void SelectSingle(Designer.Core.Entity.Element element)
    {
        bool wasSelected = false;
        foreach (Designer.Core.Entity.Element current in this.selectedElements)
        {
            if (current == element)
            {
                wasSelected = true;
            }
            else
            {
                this.adornerManager.Release(current);
            }
        }
        this.selectedElements.Clear();
        this.selectedElements.Add(element);
        if (!wasSelected)
        {
            this.adornerManager.Select(element);
        }
    }

    /// <summary>
    /// Works on the difference between the old and new sets. For example, with {A, B} selected and
    /// {B, C} requested, A is released, B is left alone and C is selected. The list then becomes a
    /// new copy in the order of the given elements.
    /// </summary>
    private void SetSelection(ICountedCollection<Designer.Core.Entity.Element> elements)
    {
        HashSet<Designer.Core.Entity.Element> toSelect = new HashSet<Designer.Core.Entity.Element>(elements);
        foreach (Designer.Core.Entity.Element current in this.selectedElements)
        {
            if (!toSelect.Contains(current))
            {
                this.adornerManager.Release(current);
            }
            else
            {
                toSelect.Remove(current);
            }
        }
        foreach (Designer.Core.Entity.Element element in toSelect)
        {
            this.adornerManager.Select(element);
        }
        this.selectedElements = new ListE<Designer.Core.Entity.Element>(elements);
    }

    /// <summary>
    /// Example: going from one selected element to three fires the more-than-one and more-than-two
    /// handlers with true, but not selectionChanged, because some element was selected before and
    /// still is.
    /// </summary>
    private void UpdateSelectionState()
    {
        this.adornerManager.Refresh();
        if (this.anySelected != this.HasAnySelected())
        {
            this.anySelected = this.HasAnySelected();
            if (this.selectionChanged != null)
            {
                this.selectionChanged(this.anySelected);
            }
        }
        if (this.multipleSelected != this.HasMultipleSelected())
        {
            this.multipleSelected = this.HasMultipleSelected();
            if (this.multiSelectionChanged != null)
            {
                this.multiSelectionChanged(this.multipleSelected);
            }
        }
        if (this.manySelected != (this.selectedElements.Count > 2))
        {
            this.manySelected = (this.selectedElements.Count > 2);
            if (this.manySelectionChanged != null)
            {
                this.manySelectionChanged(this.manySelected);
            }
        }
    }

    public void HandleMouseUp(Point point)
    {
        // Compares points exactly, so even a fractional movement between press and release cancels
        // the deferred selection.
        if (this.pendingSingleSelection && point == this.mouseDownPoint)
        {
            this.SelectSingle(this.hitElement);
            this.UpdateSelectionState();
        }
    }

    public void ReplaceSelection(ICountedCollection<Designer.Core.Entity.Element> elements)
    {
        this.SetSelection(elements);
        this.UpdateSelectionState();
    }

    public void ClearSelection()
    {
        foreach (Designer.Core.Entity.Element current in this.selectedElements)
        {
            this.adornerManager.Release(current);
        }
        this.selectedElements.Clear();
        this.UpdateSelectionState();
    }

    public void Dispose()
    {
        this.ClearSelection();
    }

    /// <summary>
    /// Adds every element to the current selection and skips ones already selected; groups are not
    /// consulted, because every element is included anyway.
    /// </summary>
    public void SelectAll()
    {
        foreach (Designer.Core.Entity.Element element in this.surface.ElementEditor().GetElements())
        {
            this.AddToSelection(element);
        }
        this.UpdateSelectionState();
    }

    /// <summary>
    /// Only the top-left corner of each element's ExternalRect is tested, with inclusive bounds.
    /// For example, with a rectangle of x 0, y 0, width 100 and height 100, an element at (100, 50)
    /// that is 200 wide is included. Already-selected elements are skipped, the hits go through
    /// GetGroupedElements, and whatever that returns is added; nothing is ever removed.
    /// </summary>
    public void SelectElementsInRect(double x, double y, double width, double height)
    {
        ListE<Designer.Core.Entity.Element> list = new ListE<Designer.Core.Entity.Element>();
        foreach (Designer.Core.Entity.Element current in this.surface.ElementEditor().GetElements())
        {
            if (!this.selectedElements.Contains(current))
            {
                Rect externalRect = current.ExternalRect;
                if (x <= externalRect.X && x + width >= externalRect.X && y <= externalRect.Y && y + height >= externalRect.Y)
                {
                    list.Add(current);
                }
            }
        }
        IEnumerable<Designer.Core.Entity.Element> elements = this.layoutService.GetGroupedElements(list);
        this.AddRangeToSelection(elements);
        this.UpdateSelectionState();
    }

    /// <summary>
    /// Uses the same corner test as SelectElementsInRect, but flips each hit in or out of the
    /// selection and ignores groups.
    /// </summary>
    public void ToggleElementsInRect(double x, double y, double width, double height)
    {
        foreach (Designer.Core.Entity.Element current in this.surface.ElementEditor().GetElements())
        {
            Rect externalRect = current.ExternalRect;
            if (x <= externalRect.X && x + width >= externalRect.X && y <= externalRect.Y && y + height >= externalRect.Y)
            {
                if (!this.selectedElements.Contains(current))
                {
                    this.AddToSelection(current);
                }
                else
                {
                    this.RemoveFromSelection(current);
                }
            }
        }
        this.UpdateSelectionState();
    }

    public void DeleteSelection()
    {
        if (this.selectedElements.Count > 0)
        {
            // The undo entry is created and pushed before any view is removed, while the selected
            // elements are still on the surface.
            this.surface.UndoManager().Push(new MultiElementChange(this.surface.UndoManager(), this.selectedElements));
            foreach (Designer.Core.Entity.Element current in this.selectedElements)
            {
                this.adornerManager.Release(current);
                this.surface.ElementEditor().RemoveElement(current);
            }
            this.selectedElements.Clear();
        }
        // Runs even when nothing was selected, so the adorners are refreshed either way.
        this.UpdateSelectionState();
    }

    public void CopySelection(bool deep)
    {
        // The clipboard is cleared first, so copying with nothing selected leaves the clipboard
        // empty.
        System.Windows.Clipboard.Clear();
        if (this.selectedElements.Count > 0)
        {
            DesignerClipboardData clipboardData = new DesignerClipboardData();
            clipboardData.CopyType = (deep ? ClipboardCopyType.Deep : ClipboardCopyType.Shallow);
            clipboardData.ProjectGUID = this.surface.ProjectGuid();
            IElementConverter converter;
            // Plain and deep copies use different converters; only the deep copy embeds picture data.
            if (!deep)
            {
                converter = new SameProjectPasteStrategy(this.surface);
            }
            else
            {
                converter = new ImageClipboardConverter(this.surface);
            }
            foreach (Designer.Core.Entity.Element element in this.selectedElements)
            {
                object item = converter.FromElement(element);
                clipboardData.Add(item);
            }
            // The format name comes from StringTable; the false argument turns off automatic
            // conversion to other formats. Items are added in selection order.
            System.Windows.IDataObject data = new System.Windows.DataObject(StringTable.ResolveString(-1319277769), clipboardData, false);
            System.Windows.Clipboard.SetDataObject(data);
        }
    }

    public void CutToClipboard()
    {
        // A cut is always a plain copy, so package pictures are not embedded as data.
        this.CopySelection(false);
        this.DeleteSelection();
    }

    /// <summary>
    /// If any selected element is already at position 0 in the z-order, the whole operation is
    /// skipped, so the selected elements keep their order relative to each other.
    /// </summary>
    public void SendBackward()
    {
        foreach (Designer.Core.Entity.Element current in this.selectedElements)
        {
            if (this.surface.ElementEditor().GetZIndexIndex(current) == 0)
            {
                return;
            }
        }
        Dictionary<Designer.Core.Entity.Element, int> listDepth = this.surface.ElementEditor().SendBackward(this.selectedElements);
        this.surface.UndoManager().Push(new ZOrderSnapshot(this.surface.UndoManager(), listDepth));
    }

    /// <summary>
    /// Does nothing when any selected element is already topmost, as SendBackward at the bottom.
    /// </summary>
    public void BringForward()
    {
        foreach (Designer.Core.Entity.Element current in this.selectedElements)
        {
            // Topmost means one below NextZIndex; for example, with NextZIndex 5, an element with
            // ZIndex 4 blocks the move.
            if (current.ZIndex == this.surface.ElementEditor().NextZIndex() - 1)
            {
                return;
            }
        }
        Dictionary<Designer.Core.Entity.Element, int> listDepth = this.surface.ElementEditor().BringForward(this.selectedElements);
        this.surface.UndoManager().Push(new ZOrderSnapshot(this.surface.UndoManager(), listDepth));
    }

    /// <summary>
    /// The bounds are computed once, before anything moves, so every element aligns to the extent
    /// the selection had at the start. The command is pushed only if at least one element reported
    /// a move.
    /// </summary>
    private void AlignElements(Func<Designer.Core.Entity.Element, SelectionBounds, bool> align)
    {
        MoveElementsCommand command = new MoveElementsCommand(this.surface.UndoManager(), this.selectedElements);
        SelectionBounds bounds = new SelectionBounds();
        bounds.ComputeBounds(this.selectedElements);
        bool changed = false;
        foreach (Designer.Core.Entity.Element element in this.selectedElements)
        {
            bool moved = align(element, bounds);
            changed = changed || moved;
        }
        if (changed)
        {
            this.surface.UndoManager().Push(command);
        }
    }

    public void AlignLeft()
    {
        this.AlignElements(this.AlignElementLeft);
    }

    public void AlignRight()
    {
        this.AlignElements(delegate(Designer.Core.Entity.Element element, SelectionBounds bounds)
        {
            Rect externalRect = element.ExternalRect;
            double target = bounds.GetMaxPoint().X - externalRect.Width;
            bool moved = target != externalRect.X;
            // ExternalRect can differ from the element's own X, so the offset between them is
            // kept. Example: maximum X 300, ExternalRect X 100 with width 50, element X 105: the
            // target is 250 and the new X is 250 - 100 + 105 = 255.
            this.surface.ElementEditor().SetElementX(element, target - externalRect.X + element.X);
            return moved;
        });
    }

    public void AlignTop()
    {
        this.AlignElements(this.AlignElementTop);
    }

    public void AlignBottom()
    {
        this.AlignElements(delegate(Designer.Core.Entity.Element element, SelectionBounds bounds)
        {
            Rect externalRect = element.ExternalRect;
            double target = bounds.GetMaxPoint().Y - externalRect.Height;
            bool moved = target != externalRect.Y;
            this.surface.ElementEditor().SetElementY(element, target - externalRect.Y + element.Y);
            return moved;
        });
    }

    /// <summary>
    /// Moves the element so that its ExternalRect left edge meets the selection's minimum X,
    /// keeping the offset between ExternalRect and X as AlignRight does.
    /// </summary>
    private bool AlignElementLeft(Designer.Core.Entity.Element element, SelectionBounds bounds)
    {
        Rect externalRect = element.ExternalRect;
        bool moved = externalRect.X != bounds.GetMinPoint().X;
        this.surface.ElementEditor().SetElementX(element, bounds.GetMinPoint().X - externalRect.X + element.X);
        return moved;
    }

    private bool AlignElementTop(Designer.Core.Entity.Element element, SelectionBounds bounds)
    {
        Rect externalRect = element.ExternalRect;
        bool moved = externalRect.Y != bounds.GetMinPoint().Y;
        this.surface.ElementEditor().SetElementY(element, bounds.GetMinPoint().Y - externalRect.Y + element.Y);
        return moved;
    }

    /// <summary>
    /// The largest element sets the common center, and the first one wins a tie because the
    /// comparison is strict. Example: width 100 at X 0 and width 40 at X 200 give a center of 50,
    /// so the second element moves to 30. The command is pushed only if some position changed.
    /// </summary>
    private void CenterElements(Func<Designer.Core.Entity.Element, double> size, Func<Designer.Core.Entity.Element, double> position, Action<Designer.Core.Entity.Element, double> setPosition)
    {
        MoveElementsCommand command = new MoveElementsCommand(this.surface.UndoManager(), this.selectedElements);
        double largestSize = double.MinValue;
        double largestPosition = 0.0;
        foreach (Designer.Core.Entity.Element current in this.selectedElements)
        {
            double elementSize = size(current);
            if (elementSize > largestSize)
            {
                largestSize = elementSize;
                largestPosition = position(current);
            }
        }
        bool moved = false;
        double center = largestPosition + largestSize / 2.0;
        foreach (Designer.Core.Entity.Element element in this.selectedElements)
        {
            double target = center - size(element) / 2.0;
            moved = (moved || position(element) != target);
            setPosition(element, target);
        }
        if (moved)
        {
            this.surface.UndoManager().Push(command);
        }
    }

    public void AlignHorizontalCenters()
    {
        this.CenterElements(delegate(Designer.Core.Entity.Element element)
        {
            Rect externalRect = element.ExternalRect;
            return externalRect.Width;
        }, delegate(Designer.Core.Entity.Element element)
        {
            Rect externalRect = element.ExternalRect;
            return externalRect.X;
        }, delegate (Designer.Core.Entity.Element element, double value)
        {
            this.surface.ElementEditor().SetElementX(element, value - element.ExternalRect.X + element.X);
        });
    }

    public void AlignVerticalCenters()
    {
        this.CenterElements(delegate(Designer.Core.Entity.Element element)
        {
            Rect externalRect = element.ExternalRect;
            return externalRect.Height;
        }, delegate(Designer.Core.Entity.Element element)
        {
            Rect externalRect = element.ExternalRect;
            return externalRect.Y;
        }, delegate (Designer.Core.Entity.Element element, double value)
        {
            this.surface.ElementEditor().SetElementY(element, value - element.ExternalRect.Y + element.Y);
        });
    }

    /// <summary>
    /// The undo entry is pushed before the layout changes, and it is pushed every time, even when
    /// the selection is empty. Ungroup works the same way.
    /// </summary>
    public void Group()
    {
        this.surface.UndoManager().Push(new ElementGroupsMessage(this.surface.UndoManager(), this.selectedElements));
        this.layoutService.AddToNewGroup(this.selectedElements);
    }

    public void Ungroup()
    {
        this.surface.UndoManager().Push(new ElementGroupsMessage(this.surface.UndoManager(), this.selectedElements));
        this.layoutService.Ungroup(this.selectedElements);
    }

    public void DistributeHorizontally()
    {
        this.DistributeElements(delegate(Designer.Core.Entity.Element element)
        {
            Rect externalRect = element.ExternalRect;
            return externalRect.X;
        }, delegate(Designer.Core.Entity.Element element)
        {
            Rect externalRect = element.ExternalRect;
            return externalRect.Width;
        }, delegate (Designer.Core.Entity.Element element, double value)
        {
            this.surface.ElementEditor().SetElementX(element, value - element.ExternalRect.X + element.X);
        });
    }

    public void DistributeVertically()
    {
        this.DistributeElements(delegate(Designer.Core.Entity.Element element)
        {
            Rect externalRect = element.ExternalRect;
            return externalRect.Y;
        }, delegate(Designer.Core.Entity.Element element)
        {
            Rect externalRect = element.ExternalRect;
            return externalRect.Height;
        }, delegate (Designer.Core.Entity.Element element, double value)
        {
            this.surface.ElementEditor().SetElementY(element, value - element.ExternalRect.Y + element.Y);
        });
    }

    /// <summary>
    /// Sorts by position, keeps the outer edges fixed, and spaces the elements evenly. Example:
    /// three elements of width 10 at X 0, 15 and 90 give start 0, end 100, total size 30 and gap
    /// (100 - 0 - 30) / 2 = 35, so they end up at 0, 45 and 90. Overlapping elements give a
    /// negative gap.
    /// </summary>
    private void DistributeElements(Func<Designer.Core.Entity.Element, double> position, Func<Designer.Core.Entity.Element, double> size, Action<Designer.Core.Entity.Element, double> setPosition)
    {
        MoveElementsCommand command = new MoveElementsCommand(this.surface.UndoManager(), this.selectedElements);
        List<Designer.Core.Entity.Element> sorted = new List<Designer.Core.Entity.Element>(this.selectedElements);
        sorted.Sort((Designer.Core.Entity.Element first, Designer.Core.Entity.Element second) => position(first).CompareTo(position(second)));
        double totalSize = 0.0;
        double start = double.MaxValue;
        double end = double.MinValue;
        foreach (Designer.Core.Entity.Element current in sorted)
        {
            double elementSize = size(current);
            double elementPosition = position(current);
            totalSize += elementSize;
            start = Math.Min(start, elementPosition);
            end = Math.Max(end, elementPosition + elementSize);
        }
        // With a single element this is 0/0, which gives NaN, but it is only added to start after
        // that element has been placed at its own position.
        double gap = (end - start - totalSize) / (sorted.Count - 1);
        bool moved = false;
        foreach (Designer.Core.Entity.Element element in sorted)
        {
            // The check uses the position from before this element is set, so the undo entry is
            // pushed only when some element really moves.
            if (position(element) != start)
            {
                moved = true;
            }
            setPosition(element, start);
            start += size(element) + gap;
        }
        if (moved)
        {
            this.surface.UndoManager().Push(command);
        }
    }

    /// <summary>
    /// Only elements whose state actually changes are recorded, so undo restores just those; the
    /// undo entry holds the opposite state. The adorners follow at once: a locked element has its
    /// outline only, no resize thumbs.
    /// </summary>
    private void SetLocked(bool locked)
    {
        ListE<Designer.Core.Entity.Element> list = new ListE<Designer.Core.Entity.Element>();
        foreach (Designer.Core.Entity.Element current in this.selectedElements)
        {
            if (current.IsLocked != locked)
            {
                list.Add(current);
                current.IsLocked = locked;
            }
        }
        this.adornerManager.Refresh();
        if (list.Count > 0)
        {
            this.surface.UndoManager().Push(new LockElementsOperation(this.surface.UndoManager(), list, !locked));
        }
    }

    public void Lock()
    {
        this.SetLocked(true);
    }

    public void Unlock()
    {
        this.SetLocked(false);
    }

    /// <summary>
    /// Receives the new value of the condition that just changed.
    /// </summary>
    public delegate void SelectionChangedHandler(bool value);
}
