/*
 * Turns mouse and keyboard input on the design canvas into selection, rubber-band and drag actions
 * by forwarding each event to one current IInputHandler. That handler is swapped as a press begins
 * and reset to a selection tool when the button is released. All handlers share one
 * SelectionManager, whose notifications keep the copy, delete, align, group, distribute and lock
 * commands current while the tool is active. A double-click on an element instead opens a
 * properties editor and deactivates the tool; when the editor reports changes, the element is
 * updated from its view, an undo record is pushed and the tool is rebuilt and activated again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Designer.Core.Entity;
using Designer.Core.Collection;
using Designer.Core.Dynamic;

internal sealed class CanvasInteraction : ToolBase
{
    /// <summary>
    /// Rubber-band handler, made once per initialization and reused for each press on empty canvas.
    /// </summary>
    private RubberBandTool abstractSelectionRectangle;
    /// <summary>
    /// Receives mouse moves, key presses and the button release; it is set in the constructor and
    /// only ever replaced with another handler.
    /// </summary>
    private IInputHandler state;
    private SelectionManager selectionManager;
    /// <summary>
    /// Copy of the element taken at double-click, the before state that ApplyStateChanges diffs
    /// against.
    /// </summary>
    private Element beforeChange;
    /// <summary>
    /// Position and size of the double-clicked element as they were before editing, pushed as an
    /// undo record only if editing changed them.
    /// </summary>
    private MoveResizeChange mockupChangeSize;
    /// <summary>
    /// The canvas text font: the system message font.
    /// </summary>
    public static string FontFamilyName = SystemFonts.MessageFontFamily.Source;
    public CanvasInteraction(DesignSurface surface)
        : base(surface)
    {
        InitializeFromSelector();
    }
    private static System.Windows.Controls.Primitives.Popup popup = new System.Windows.Controls.Primitives.Popup();

    /// <summary>
    /// Creates a new SelectionManager and handlers bound to it; ApplyStateChanges calls this again
    /// before Activate, so the command subscriptions attach to the new manager.
    /// </summary>
    private void InitializeFromSelector()
    {
        selectionManager = new SelectionManager(Context);
        abstractSelectionRectangle = new RubberBandTool(Context, selectionManager);
        ChangeState(new SelectionTool(Context, selectionManager));
    }

    /// <summary>
    /// The outgoing handler gets OnMouseLeave before it is replaced, so it can end whatever it was
    /// tracking; the first call, from the constructor, has no outgoing handler.
    /// </summary>
    private void ChangeState(IInputHandler handler)
    {
        if (state != null)
        {
            state.OnMouseLeave();
        }
        state = handler;
    }

    protected override void OnActivate()
    {
        // Presses use the Preview event, so the canvas sees them before the element views under
        // the pointer; keys are taken from the scroll viewer.
        Context.Canvas().PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
        Context.Canvas().MouseLeftButtonUp += OnMouseLeftButtonUp;
        Context.Canvas().MouseMove += OnMouseMove;
        Context.ScrollViewer().PreviewKeyDown += OnPreviewKeyDown;
        // Commands that act on a selection listen through AddSelectionChanged, alignment and
        // grouping through AddMultiSelectionChanged, and distribution through
        // AddManySelectionChanged. Each Remove call in OnDeactivate has to use the same kind of
        // notification as its Add here.
        selectionManager.AddSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().CopyCommand().OnSelectionChanged));
        selectionManager.AddSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().CopyDeepCommand().OnSelectionChanged));
        selectionManager.AddSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().CutCommand().OnSelectionChanged));
        selectionManager.AddSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().DeleteCommand().OnSelectionChanged));
        selectionManager.AddSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().SendBackwardCommand().OnSelectionChanged));
        selectionManager.AddSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().BringForwardCommand().OnSelectionChanged));
        selectionManager.AddSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().LockCommand().OnSelectionChanged));
        selectionManager.AddSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().UnlockCommand().OnSelectionChanged));
        selectionManager.AddMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignLeftCommand().OnSelectionChanged));
        selectionManager.AddMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignRightCommand().OnSelectionChanged));
        selectionManager.AddMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignTopCommand().OnSelectionChanged));
        selectionManager.AddMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignBottomCommand().OnSelectionChanged));
        selectionManager.AddMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignHorizontalCentersCommand().OnSelectionChanged));
        selectionManager.AddMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignVerticalCentersCommand().OnSelectionChanged));
        selectionManager.AddMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().GroupCommand().OnSelectionChanged));
        selectionManager.AddSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().UngroupCommand().OnSelectionChanged));
        selectionManager.AddManySelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().DistributeHorizontallyCommand().OnSelectionChanged));
        selectionManager.AddManySelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().DistributeVerticallyCommand().OnSelectionChanged));
    }

    protected override void OnDeactivate()
    {
        abstractSelectionRectangle.Dispose();
        selectionManager.Dispose();
        state.OnMouseLeave();
        Context.Canvas().PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
        Context.Canvas().MouseLeftButtonUp -= OnMouseLeftButtonUp;
        Context.Canvas().MouseMove -= OnMouseMove;
        Context.ScrollViewer().PreviewKeyDown -= OnPreviewKeyDown;
        selectionManager.RemoveSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().CopyCommand().OnSelectionChanged));
        selectionManager.RemoveSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().CopyDeepCommand().OnSelectionChanged));
        selectionManager.RemoveSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().CutCommand().OnSelectionChanged));
        selectionManager.RemoveSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().DeleteCommand().OnSelectionChanged));
        selectionManager.RemoveSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().SendBackwardCommand().OnSelectionChanged));
        selectionManager.RemoveSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().BringForwardCommand().OnSelectionChanged));
        selectionManager.RemoveSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().LockCommand().OnSelectionChanged));
        selectionManager.RemoveSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().UnlockCommand().OnSelectionChanged));
        selectionManager.RemoveMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignLeftCommand().OnSelectionChanged));
        selectionManager.RemoveMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignRightCommand().OnSelectionChanged));
        selectionManager.RemoveMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignTopCommand().OnSelectionChanged));
        selectionManager.RemoveMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignBottomCommand().OnSelectionChanged));
        selectionManager.RemoveMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignHorizontalCentersCommand().OnSelectionChanged));
        selectionManager.RemoveMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().AlignVerticalCentersCommand().OnSelectionChanged));
        selectionManager.RemoveMultiSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().GroupCommand().OnSelectionChanged));
        selectionManager.RemoveSelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().UngroupCommand().OnSelectionChanged));
        selectionManager.RemoveManySelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().DistributeHorizontallyCommand().OnSelectionChanged));
        selectionManager.RemoveManySelectionChanged(new SelectionManager.SelectionChangedHandler(Context.Services().DistributeVerticallyCommand().OnSelectionChanged));
    }

    private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // A double-click on an element opens its properties editor instead of starting a selection
        // or drag.
        if (e.ClickCount == 2 && selectionManager.HasHitElement())
        {
            // Like every press on the canvas, this one is kept from the element's view.
            e.Handled = true;
            Element element = selectionManager.GetHitElement();
            // The clone and the MoveResizeChange are both taken before the editor opens, so they
            // hold the state that undo must return to.
            beforeChange = element.Clone();
            mockupChangeSize = new MoveResizeChange(Context.UndoManager(), element);
            FrameworkElement selectedUIElement = (FrameworkElement)Context.ElementEditor().GetView(element);
            PropertiesEditor entityViewLib = Context.PageHost().OpenEditor(selectedUIElement);
            // With no editor for this view nothing is edited: the saved state is dropped and the
            // tool stays active.
            if (entityViewLib == null)
            {
                beforeChange = null;
                mockupChangeSize = null;
                return;
            }
            // ApplyStateChanges runs when the editor reports a change and ends by activating the
            // tool that is deactivated below.
            entityViewLib.PropertiesChanged += delegate
            {
                ApplyStateChanges(element, selectedUIElement);
            };
            Deactivate();
            return;
        }
        // Coordinates are rounded down to whole units, so 12.7, 40.2 becomes 12, 40, and every
        // handler sees the same grid positions.
        Point position = e.GetPosition(Context.Canvas());
        position.X = Math.Floor(position.X);
        position.Y = Math.Floor(position.Y);
        // Capturing the mouse keeps moves and the release coming to the canvas even when the
        // pointer leaves it mid-drag.
        Context.Canvas().CaptureMouse();
        selectionManager.HandleMouseDown(position);
        e.Handled = true;
        // A press on empty canvas starts a rubber band. A press on an element starts a drag only
        // when something is selected after HandleMouseDown; otherwise the current handler stays.
        if (!selectionManager.HasHitElement())
        {
            abstractSelectionRectangle.OnMouseDown(position);
            ChangeState(abstractSelectionRectangle);
        }
        else if (selectionManager.HasAnySelected())
        {
            ChangeState(new DragTool(Context, selectionManager));
            state.OnMouseDown(position);
        }
    }
    /// <summary>
    /// Перенос состояния из свойств. <paramref name="element"/>
    /// </summary>
    /// <param name="element">
    /// Изменяемый элемент.
    /// </param>
    /// <param name="visual">
    /// Представление элемента.
    /// </param>
    private void ApplyStateChanges(Element element, FrameworkElement visual)
    {
        // The element is rebuilt from the edited view at its current position, arranged by its
        // store and kept in its group; it serves as the source of the values written back below.
        Context.PageHost().CloseEditor();
        Element created = Context.ControlFactory().CreateElementFromControl(visual, new Point(element.X, element.Y));
        StoreProvider storeProvider = new StoreProvider(Context);
        storeProvider.GetStore(created).Arrange(created);
        created.GroupId = element.GroupId;
        // Geometry goes through the element editor, while the remaining properties are copied by
        // SetDynamicProperties.
        Context.ElementEditor().SetElementX(element, created.X);
        Context.ElementEditor().SetElementY(element, created.Y);
        Context.ElementEditor().SetElementWidth(element, created.Width);
        Context.ElementEditor().SetElementHeight(element, created.Height);
        element.SetDynamicProperties(created);
        // CreateIfChanged returns null when beforeChange and created do not differ.
        ElementDiffChange mockupPropertyChanged = ElementDiffChange.CreateIfChanged(Context.UndoManager(), element, beforeChange, created);
        // If the geometry after the edit equals the one saved at double-click, the size record is
        // dropped so no empty step is pushed.
        if (mockupChangeSize.MatchesState(Context.UndoManager(), created))
        {
            mockupChangeSize = null;
        }
        // Both changes go into one CompositeCommand so a single undo reverts the whole edit; with
        // neither change, nothing is pushed.
        if (mockupPropertyChanged != null && mockupChangeSize != null)
        {
            CompositeCommand mockupCommandFunction = new CompositeCommand();
            mockupCommandFunction.Add(mockupPropertyChanged);
            mockupCommandFunction.Add(mockupChangeSize);
            Context.UndoManager().Push(mockupCommandFunction);
        }
        else if (mockupPropertyChanged != null)
        {
            Context.UndoManager().Push(mockupPropertyChanged);
        }
        else if (mockupChangeSize != null)
        {
            Context.UndoManager().Push(mockupChangeSize);
        }
        // A fresh selection manager and handlers are built before Activate runs.
        InitializeFromSelector();
        Activate();
    }

    private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        // The release ends the gesture: capture is freed, the current handler finishes with
        // OnMouseUp, and the selection tool takes over before the selection manager sees the
        // release position.
        Context.Canvas().ReleaseMouseCapture();
        state.OnMouseUp();
        ChangeState(new SelectionTool(Context, selectionManager));
        selectionManager.HandleMouseUp(e.GetPosition(Context.Canvas()));
        e.Handled = true;
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        // Moves are floored the same way as presses, so drag and rubber band get matching
        // coordinates.
        Point position = e.GetPosition(Context.Canvas());
        position.X = Math.Floor(position.X);
        position.Y = Math.Floor(position.Y);
        state.OnMouseMove(position, e);
        e.Handled = true;
    }

    private void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Only the Control bit is tested, so Ctrl+Shift+A also selects all. Every other key goes
        // to the current handler, and this method itself does not mark the event handled.
        if (e.Key == Key.A && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
        {
            selectionManager.SelectAll();
        }
        else
        {
            state.OnKeyDown(e);
        }
    }

    /// <summary>
    /// The public methods from here on forward straight to the selection manager, with no check of
    /// the selection in this class.
    /// </summary>
    public void SelectElements(ICountedCollection<Element> elements)
    {
        selectionManager.ReplaceSelection(elements);
    }

    public void SelectAll()
    {
        selectionManager.SelectAll();
    }

    public void DeselectAll()
    {
        selectionManager.ClearSelection();
    }

    /// <summary>
    /// The flag passed to CopySelection is the only difference between Copy and CopyDeep.
    /// </summary>
    public void Copy()
    {
        selectionManager.CopySelection(false);
    }

    public void CopyDeep()
    {
        selectionManager.CopySelection(true);
    }

    public void Cut()
    {
        selectionManager.CutToClipboard();
    }

    public void Delete()
    {
        selectionManager.DeleteSelection();
    }

    public void SendBackward()
    {
        selectionManager.SendBackward();
    }

    public void BringForward()
    {
        selectionManager.BringForward();
    }

    public void AlignLeft()
    {
        selectionManager.AlignLeft();
    }

    public void AlignRight()
    {
        selectionManager.AlignRight();
    }

    public void AlignTop()
    {
        selectionManager.AlignTop();
    }

    public void AlignBottom()
    {
        selectionManager.AlignBottom();
    }

    public void AlignHorizontalCenters()
    {
        selectionManager.AlignHorizontalCenters();
    }

    public void AlignVerticalCenters()
    {
        selectionManager.AlignVerticalCenters();
    }

    public void Group()
    {
        selectionManager.Group();
    }

    public void Ungroup()
    {
        selectionManager.Ungroup();
    }

    public void DistributeHorizontally()
    {
        selectionManager.DistributeHorizontally();
    }

    public void DistributeVertically()
    {
        selectionManager.DistributeVertically();
    }

    public void Lock()
    {
        selectionManager.Lock();
    }

    public void Unlock()
    {
        selectionManager.Unlock();
    }
}
