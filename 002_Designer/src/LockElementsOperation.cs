/*
 * An undo/redo step that sets or clears the lock flag on a set of elements, stored as ids obtained
 * from the UndoRedoManager. Its next handler is a copy with the opposite flag, so undo and redo
 * alternate between locking and unlocking.
 */
using System;

using Designer.Core.Entity;

sealed class LockElementsOperation : IMessageHandler, IChainedMessageHandler
{
    readonly bool _isLocked;
    readonly int[] _elementIds;

    public LockElementsOperation(UndoRedoManager manager, ICountedCollection<Element> elements, bool isLocked)
    {
        _isLocked = isLocked;
        _elementIds = new int[elements.Count];
        int index = 0;
        foreach (var element in elements)
        {
            _elementIds[index++] = manager.GetElementId(element);
        }
    }

    LockElementsOperation(int[] elementIds, bool isLocked)
    {
        // Copying the ids gives each step its own array.
        _elementIds = new int[elementIds.Length];
        Array.Copy(elementIds, _elementIds, elementIds.Length);
        _isLocked = isLocked;
    }

    public void HandleMessage(UndoRedoManager manager)
    {
        manager.GetContext().Refresh();
        foreach (int id in _elementIds)
        {
            var element = manager.GetElement(id);
            element.IsLocked = _isLocked;
        }
    }

    public IMessageHandler GetNextHandler(UndoRedoManager manager)
    {
        return new LockElementsOperation(_elementIds, !_isLocked);
    }
}
