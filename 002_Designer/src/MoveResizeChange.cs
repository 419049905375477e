using Designer.Core.Entity;
using System.Windows;

/// <summary>
/// Undo record for an element's position and size, found by id so it still works after the element
/// object is replaced.
/// </summary>
internal sealed class MoveResizeChange : IMessageHandler, IChainedMessageHandler
{
    private int id;
    private Point point;
    private double width;
    private double height;
    public MoveResizeChange(UndoRedoManager entity, Element a)
    {
        id = entity.GetElementId(a);
        SaveState(entity, a);
    }

    /// <summary>
    /// Takes the current state of the element with this id; used to build the inverse before this
    /// change is applied.
    /// </summary>
    public MoveResizeChange(UndoRedoManager entity, int a)
    {
        id = a;
        Element element = entity.GetElement(a);
        SaveState(entity, element);
    }
    private void SaveState(UndoRedoManager entity, Element a)
    {
        point = new Point(a.X, a.Y);
        width = a.Width;
        height = a.Height;
    }

    public void HandleMessage(UndoRedoManager entity)
    {
        Element element = entity.GetElement(id);
        // Applies the move before the width and height, in that order, on the same element.
        entity.GetContext().ElementEditor().MoveElement(element, point.X, point.Y);
        entity.GetContext().ElementEditor().SetElementWidth(element, width);
        entity.GetContext().ElementEditor().SetElementHeight(element, height);
    }

    public IMessageHandler GetNextHandler(UndoRedoManager entity)
    {
        // The undo command captures the live state before this change is applied, so calling them
        // in that order swaps the two states.
        return new MoveResizeChange(entity, id);
    }

    public bool MatchesState(UndoRedoManager entity, Element a)
    {
        // Exact double equality is used, so any tiny difference counts as a change.
        return a.X == point.X && a.Y == point.Y && a.Width == width && a.Height == height;
    }
}
