/*
 * Undo and redo record for one element's position and size, kept by manager id. Each instance
 * captures X, Y, Width and Height when it is constructed, and HandleMessage puts them back through
 * the element editor. GetNextHandler captures the element's geometry at that moment as the
 * opposite record. MatchesState tells whether an element already has the saved geometry.
 */
using Designer.Core.Entity;
using System.Windows;

internal sealed class MoveResizeChange : IMessageHandler, IChainedMessageHandler
{
    private int id;
    private Point point;
    private double width;
    private double height;
    public MoveResizeChange(UndoRedoManager manager, Element element)
    {
        id = manager.GetElementId(element);
        SaveState(manager, element);
    }

    public MoveResizeChange(UndoRedoManager manager, int elementId)
    {
        id = elementId;
        Element element = manager.GetElement(elementId);
        SaveState(manager, element);
    }
    private void SaveState(UndoRedoManager manager, Element element)
    {
        point = new Point(element.X, element.Y);
        width = element.Width;
        height = element.Height;
    }

    public void HandleMessage(UndoRedoManager manager)
    {
        Element element = manager.GetElement(id);
        manager.GetContext().ElementEditor().MoveElement(element, point.X, point.Y);
        manager.GetContext().ElementEditor().SetElementWidth(element, width);
        manager.GetContext().ElementEditor().SetElementHeight(element, height);
    }

    public IMessageHandler GetNextHandler(UndoRedoManager manager)
    {
        return new MoveResizeChange(manager, id);
    }

    public bool MatchesState(UndoRedoManager manager, Element element)
    {
        // Exact comparison of doubles, with no tolerance.
        return element.X == point.X && element.Y == point.Y && element.Width == width && element.Height == height;
    }
}
