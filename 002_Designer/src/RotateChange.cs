/*
 * Undo and redo record for an element's rotation angle, stored by manager id. The angle is read at
 * construction, HandleMessage rotates the element back to it, and GetNextHandler reads the current
 * angle as the opposite record.
 */
using Designer.Core.Entity;

internal sealed class RotateChange : IMessageHandler, IChainedMessageHandler
{
    private int id;
    private double angle;
    public RotateChange(UndoRedoManager manager, Element element)
    {
        id = manager.GetElementId(element);
        angle = element.Angle;
    }

    public RotateChange(UndoRedoManager manager, int elementId)
    {
        id = elementId;
        angle = manager.GetElement(elementId).Angle;
    }

    public void HandleMessage(UndoRedoManager manager)
    {
        manager.GetContext().ElementEditor().RotateElement(manager.GetElement(id), angle);
    }

    public IMessageHandler GetNextHandler(UndoRedoManager manager)
    {
        return new RotateChange(manager, id);
    }

    public bool MatchesAngle(Element element)
    {
        return angle == element.Angle;
    }
}
