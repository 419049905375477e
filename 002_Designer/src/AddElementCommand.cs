/// <summary>
/// Undoes the addition of one element. It stores only the element's manager id. HandleMessage looks
/// the element up, removes it through the element editor and drops its id. GetNextHandler wraps the
/// still-mapped element in a MultiElementChange that restores it.
/// </summary>
internal sealed class AddElementCommand : IMessageHandler, IChainedMessageHandler {
	private int elementId;
	
	public AddElementCommand (UndoRedoManager manager, Designer.Core.Entity.Element element) {
		elementId = manager.GetElementId(element);
	}
	
	public void HandleMessage (UndoRedoManager manager) {
		Designer.Core.Entity.Element element = manager.GetElement(elementId);
		manager.GetContext().ElementEditor().RemoveElement(element);
		manager.RemoveElementId(element);
	}
	
	public IMessageHandler GetNextHandler (UndoRedoManager manager) {
		// UndoRedoManager.Undo calls this before HandleMessage, so the id still resolves; once
		// HandleMessage drops the id, GetElement would throw for it.
		Designer.Core.Entity.Element element = manager.GetElement(elementId);
		return new MultiElementChange(manager, new ElementEntry[] { new ElementEntry(elementId, element) });
	}
}
