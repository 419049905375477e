using System;
using System.Linq;
using Designer.Core.Entity;
using Designer.Core.Collection;

/// <summary>
/// Undo record that puts back a set of removed elements as clones, each under its old id.
/// </summary>
internal sealed class MultiElementChange : IMessageHandler, IChainedMessageHandler
{
    private readonly ElementEntry[] mockupElements;

    public MultiElementChange(UndoRedoManager manager, ICountedCollection<Element> selected)
    {
        mockupElements = new ElementEntry[selected.Count];
        int i = 0;
        foreach (Element element in selected)
        {
            // Each element's id is removed from the map while it is recorded, so the ids can be
            // mapped again on restore; an element without an id gets one first, so each entry has
            // its own.
            manager.GetElementId(element);
            int id = manager.RemoveElementId(element);
            mockupElements[i++] = new ElementEntry(id, element.Clone());
        }
    }

    public MultiElementChange(UndoRedoManager manager, ElementEntry[] entries)
    {
        mockupElements = entries;
    }

    public void HandleMessage(UndoRedoManager manager)
    {
        ElementViewManager viewManager = manager.GetContext().ElementEditor();
        foreach (ElementEntry entry in mockupElements)
        {
            viewManager.RestoreElement(entry.Element());
            // The old id is mapped again after the element is restored, so other commands that
            // refer to it by id still find it.
            manager.MapElementId(entry.Id(), entry.Element());
        }
    }

    public IMessageHandler GetNextHandler(UndoRedoManager manager)
    {
        return new ElementBatch(mockupElements);
    }
}
