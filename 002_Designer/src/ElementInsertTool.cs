/*
 * A canvas tool that inserts the element described by its info at a click or drop point.
 * Activating subscribes to the canvas's preview left-button-down and drop events, and deactivating
 * unsubscribes. Each insertion creates the element, pushes an undoable add command and switches
 * back to CanvasInteraction, so the tool acts once per activation.
 */
using System.Windows;
using System.Windows.Input;
using Designer.Core.Entity;

sealed class ElementInsertTool : ToolBase
{
    private IElementInfo elemInfo;
    private int priority;

    public ElementInsertTool(DesignSurface owner, IElementInfo elemInfo, int priority) : base(owner)
    {
        this.elemInfo = elemInfo;
        this.priority = priority;
    }

    public void UpdateInfo(IElementInfo elemInfo, int priority)
    {
        this.elemInfo = elemInfo;
        this.priority = priority;
    }

    protected override void OnActivate()
    {
        Context.Canvas().PreviewMouseLeftButtonDown += OnDesignerCanvasMouseDown;
        Context.Canvas().Drop += DesignerCanvasDrop;
    }

    protected override void OnDeactivate()
    {
        Context.Canvas().PreviewMouseLeftButtonDown -= OnDesignerCanvasMouseDown;
        Context.Canvas().Drop -= DesignerCanvasDrop;
    }

    private void OnDesignerCanvasMouseDown(object o, MouseButtonEventArgs e)
    {
        // Taken before an element's view under the mouse, as CanvasInteraction takes it.
        var p = e.GetPosition(Context.Canvas());
        // Marking the preview event handled stops the bubbling MouseLeftButtonDown from reaching
        // handlers below.
        e.Handled = true;
        AddElementToDocument(p);
    }

    private void DesignerCanvasDrop(object sender, DragEventArgs e)
    {
        var p = e.GetPosition(Context.Canvas());
        AddElementToDocument(p);

        Context.ScrollViewer().Focus();
    }

    private void AddElementToDocument(Point p)
    {
        // With no info the tool still switches back, so the click simply cancels insertion.
        if (elemInfo != null)
        {
            var element = Context.ElementEditor().CreateElement(elemInfo, p.X, p.Y, priority);
            Context.UndoManager().Push(new AddElementCommand(Context.UndoManager(), element));
        }
        Context.SetCurrentTool(new CanvasInteraction(Context));
    }
}
