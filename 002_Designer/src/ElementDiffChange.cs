using Designer.Core.Entity;
using Designer.Core.Dynamic;

/// <summary>
/// Используется для "применения" изменения элемента, когда есть объект который изменяет определенные 
/// члены.
/// </summary>
internal sealed class ElementDiffChange : IMessageHandler, IChainedMessageHandler
{
    /// <summary>
    /// Holds only the changed members, keyed by element id.
    /// </summary>
    private int id;
    private DynamicObject diff;

    private ElementDiffChange(int a, DynamicObject b)
    {
        id = a;
        diff = b;
    }

    public void HandleMessage(UndoRedoManager entity)
    {
        Element element = entity.GetElement(id);
        entity.GetContext().ElementEditor().UpdateElementData(element, diff);
    }

    public IMessageHandler GetNextHandler(UndoRedoManager entity)
    {
        // The inverse diff is built from the element's current values for the same members, so it
        // has to be made before this diff is applied.
        Element element = entity.GetElement(id);
        return new ElementDiffChange(id, element.CreateDiff(diff));
    }
    /// <returns>
    /// Может вернуть null, если объект изменений пуст.
    /// </returns>
    public static ElementDiffChange CreateIfChanged(UndoRedoManager entity, Element a, Element result, Element diff)
    {
        int index = entity.GetElementId(a);
        // A null diff means nothing changed, and callers must then skip pushing a command.
        DynamicObject changes = result.CreateDiff(diff);
        if (changes != null)
        {
            return new ElementDiffChange(index, changes);
        }
        return null;
	}
}
