/*
 * Undo and redo record that applies a set of member changes to one element, which it finds by its
 * manager id rather than by reference. HandleMessage writes the stored diff through the element
 * editor. GetNextHandler builds the opposite record by diffing the element, as it is at that call,
 * against the stored changes.
 */
using Designer.Core.Entity;
using Designer.Core.Dynamic;

/// <summary>
/// Используется для "применения" изменения элемента, когда есть объект который изменяет определенные 
/// члены.
/// </summary>
internal sealed class ElementDiffChange : IMessageHandler, IChainedMessageHandler
{
    private int id;
    private DynamicObject diff;

    private ElementDiffChange(int id, DynamicObject diff)
    {
        this.id = id;
        this.diff = diff;
    }

    public void HandleMessage(UndoRedoManager manager)
    {
        Element element = manager.GetElement(id);
        manager.GetContext().ElementEditor().UpdateElementData(element, diff);
    }

    public IMessageHandler GetNextHandler(UndoRedoManager manager)
    {
        Element element = manager.GetElement(id);
        return new ElementDiffChange(id, element.CreateDiff(diff));
    }
    /// <returns>
    /// Может вернуть null, если объект изменений пуст.
    /// </returns>
    public static ElementDiffChange CreateIfChanged(UndoRedoManager manager, Element element, Element before, Element after)
    {
        int id = manager.GetElementId(element);
        DynamicObject changes = before.CreateDiff(after);
        if (changes != null)
        {
            return new ElementDiffChange(id, changes);
        }
        return null;
	}
}
