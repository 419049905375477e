using Designer.Core.Entity;

/// <summary>
/// Undo record for an element's rotation angle, kept by id in the same way as MoveResizeChange.
/// </summary>
internal sealed class RotateChange : IMessageHandler, IChainedMessageHandler
{
    private int id;
    private double angle;
    public RotateChange(UndoRedoManager entity, Element a)
    {
        id = entity.GetElementId(a);
        angle = a.Angle;
    }

    public RotateChange(UndoRedoManager entity, int a)
    {
        id = a;
        angle = entity.GetElement(a).Angle;
    }

    public void HandleMessage(UndoRedoManager entity)
    {
        entity.GetContext().ElementEditor().RotateElement(entity.GetElement(id), angle);
    }

    public IMessageHandler GetNextHandler(UndoRedoManager entity)
    {
        // Records the angle the element has now, so it must be created before HandleMessage runs.
        return new RotateChange(entity, id);
    }

    public bool MatchesAngle(Element a)
    {
        return angle == a.Angle;
    }
}
