/*
 * Records z-indices as pairs of undo-manager element ids and values rather than element objects.
 * HandleMessage maps the ids back to elements and applies the recorded indices through the element
 * editor. GetNextHandler builds the opposite record by reading the same elements' current ZIndex
 * when it is called, so undo and redo alternate between two snapshots of the same elements.
 */
using System.Collections.Generic;
using Designer.Core.Entity;

/// <summary>
/// Undoable record of the z-indices of a set of elements.
/// </summary>
internal sealed class ZOrderSnapshot : IMessageHandler, IChainedMessageHandler
{
    private ZOrderEntry[] entries;

    public ZOrderSnapshot(UndoRedoManager manager, Dictionary<Element, int> zIndices)
    {
        entries = new ZOrderEntry[zIndices.Count];
        int index = 0;
        foreach (KeyValuePair<Element, int> pair in zIndices)
        {
            // The manager's id is stored instead of the element, and each later use looks the
            // element up again through GetElement.
            int id = manager.GetElementId(pair.Key);
            entries[index++] = new ZOrderEntry(id, pair.Value);
        }
    }

    private ZOrderSnapshot(UndoRedoManager manager, ZOrderEntry[] previous)
    {
        entries = new ZOrderEntry[previous.Length];
        int index = 0;
        foreach (ZOrderEntry entry in previous)
        {
            Element element = manager.GetElement(entry.GetElementId());
            // Captures the live ZIndex of each recorded element at the moment this handler is
            // built.
            entries[index++] = new ZOrderEntry(entry.GetElementId(), element.ZIndex);
        }
    }

    public void HandleMessage(UndoRedoManager manager)
    {
        // The dictionary indexer lets a later entry for the same element overwrite an earlier one.
        Dictionary<Element, int> zIndices = new Dictionary<Element, int>(entries.Length);
        foreach (ZOrderEntry entry in entries)
        {
            Element element = manager.GetElement(entry.GetElementId());
            zIndices[element] = entry.GetZIndex();
        }
        manager.GetContext().ElementEditor().ApplyZIndexes(zIndices);
    }

    public IMessageHandler GetNextHandler(UndoRedoManager manager)
    {
        return new ZOrderSnapshot(manager, entries);
    }

    private struct ZOrderEntry
    {
        private int elementId;
        private int zIndex;

        public ZOrderEntry(int elementId, int zIndex)
        {
            this.elementId = elementId;
            this.zIndex = zIndex;
        }

        public int GetElementId()
        {
            return elementId;
        }

        public int GetZIndex()
        {
            return zIndex;
        }
    }
}
