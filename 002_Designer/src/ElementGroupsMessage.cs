/*
 * An undo/redo message that puts back group assignments for a set of elements. It records each
 * element by its index in the UndoRedoManager, not by reference, together with its group id at the
 * time of recording. HandleMessage reassigns those groups. GetNextHandler first records the groups
 * the same elements hold at that moment, so the returned message can undo what this one applies.
 */
#region Using

using Designer.Core.Collection;
using Designer.Core.Entity;

#endregion

internal sealed class ElementGroupsMessage : IMessageHandler, IChainedMessageHandler
{
    private ElementGroupsMessage.ElementGroupEntry[] entries;

    /// <summary>
    /// Takes a snapshot of the current groups of the selection, so it must be built before the
    /// groups are changed.
    /// </summary>
    public ElementGroupsMessage(UndoRedoManager documents, ICountedCollection<Designer.Core.Entity.Element> selectedElements)
    {
        this.entries = new ElementGroupsMessage.ElementGroupEntry[selectedElements.Count];

        LayoutService allGroups = documents.GetContext().LayoutService();
        int i = 0;
        foreach (Designer.Core.Entity.Element element in selectedElements)
        {
            int indexElement = documents.GetElementId(element);
            int indexGroup = allGroups.GetGroupId(element);
            this.entries[i++] = new ElementGroupsMessage.ElementGroupEntry(indexElement, indexGroup);
        }
    }

    /// <summary>
    /// Keeps the element indexes of the given entries but reads each element's current group
    /// instead of the stored one.
    /// </summary>
    private ElementGroupsMessage(UndoRedoManager documents, ElementGroupsMessage.ElementGroupEntry[] zIndexsAndIndexGroup)
    {
        this.entries = new ElementGroupsMessage.ElementGroupEntry[zIndexsAndIndexGroup.Length];

        LayoutService allGroups = documents.GetContext().LayoutService();
        int i = 0;
        foreach (ElementGroupsMessage.ElementGroupEntry entry in zIndexsAndIndexGroup)
        {
            Designer.Core.Entity.Element element = documents.GetElement(entry.GetElementIndex());
            this.entries[i++] = new ElementGroupsMessage.ElementGroupEntry(entry.GetElementIndex(), allGroups.GetGroupId(element));
        }
    }

    /// <summary>
    /// Each stored index is resolved to the element that is now at that index before its group is
    /// set.
    /// </summary>
    public void HandleMessage(UndoRedoManager document)
    {
        LayoutService allGroups = document.GetContext().LayoutService();
        foreach (ElementGroupsMessage.ElementGroupEntry entry in this.entries)
        {
            Designer.Core.Entity.Element element = document.GetElement(entry.GetElementIndex());
            allGroups.SetGroupId(element, entry.GetGroupId());
        }
    }

    public IMessageHandler GetNextHandler(UndoRedoManager documents)
    {
        return new ElementGroupsMessage(documents, this.entries);
    }

    /// <summary>
    /// Pairs an element index with the group id that HandleMessage gives it.
    /// </summary>
    private struct ElementGroupEntry
    {
        private int elementIndex;
        private int groupId;
        public ElementGroupEntry(int elementIndex, int groupId)
        {
            this.elementIndex = elementIndex;
            this.groupId = groupId;
        }
        public int GetElementIndex()
        {
            return this.elementIndex;
        }
        public int GetGroupId()
        {
            return this.groupId;
        }
    }
}
