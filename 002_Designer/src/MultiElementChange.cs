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

    public MultiElementChange(UndoRedoManager entity, ICountedCollection<Element> selected)
    {
        mockupElements = new ElementEntry[selected.Count];
        int num = 0;
        foreach (Element element in selected)
        {
            // Each element's id is removed from the map while it is recorded, so the ids can be
            // mapped again on restore; an element without an id gets one first, so each entry has
            // its own.
            entity.GetElementId(element);
            int index = entity.RemoveElementId(element);
            mockupElements[num++] = new ElementEntry(index, element.Clone());
        }
    }

    public MultiElementChange(UndoRedoManager entity, ElementEntry[] a)
    {
        mockupElements = a;
    }

    public void HandleMessage(UndoRedoManager entity)
    {
        ElementViewManager filler = entity.GetContext().ElementEditor();
        foreach (ElementEntry obj in mockupElements)
        {
            filler.RestoreElement(obj.Element());
            // The old id is mapped again after the element is restored, so other commands that
            // refer to it by id still find it.
            entity.MapElementId(obj.Index(), obj.Element());
        }
    }

    public IMessageHandler GetNextHandler(UndoRedoManager entity)
    {
        return new ElementBatch(mockupElements);
    }
}
