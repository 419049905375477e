/*
 * Undo/redo step for a group of elements, stored as id and element pairs. Handling it removes each
 * element's view and forgets that element's id. The next handler is a MultiElementChange built
 * from the same pairs.
 */
using System;
using System.Linq;
using Designer.Core.Entity;

internal sealed class ElementBatch : IMessageHandler, IChainedMessageHandler
{
    private readonly ElementEntry[] entries;

    public ElementBatch(ElementEntry[] entries)
    {
        this.entries = entries;
    }

    public ElementBatch(UndoRedoManager undoRedoManager, ICountedCollection<Element> elements)
    {
        this.entries = new ElementEntry[elements.Count];
        int i = 0;
        foreach (Element element in elements)
        {
            // Ids are taken from the manager at construction, so HandleMessage later resolves each
            // element through the manager by id rather than using the stored element.
            int id = undoRedoManager.GetElementId(element);
            entries[i++] = new ElementEntry(id, element);
        }
    }

    public void HandleMessage(UndoRedoManager undoRedoManager)
    {
        ElementViewManager viewManager = undoRedoManager.GetContext().ElementEditor();
        Element element;
        foreach (ElementEntry entry in this.entries)
        {
            element = undoRedoManager.GetElement(entry.Id());
            viewManager.RemoveElement(element);
            undoRedoManager.RemoveElementId(element);
        }
    }

    public IMessageHandler GetNextHandler(UndoRedoManager undoRedoManager)
    {
        return new MultiElementChange(undoRedoManager, this.entries);
    }
}
