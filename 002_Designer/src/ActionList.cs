/// <summary>
/// Runs a list of message handlers against an undo/redo manager in the order they were added, so
/// several redo steps play back as a single step.
/// </summary>
internal sealed class ActionList : IMessageHandler {
	private System.Collections.Generic.List<IMessageHandler> handlers = new System.Collections.Generic.List<IMessageHandler>();
	
	public ActionList () {
	}
	
	public void Add (IMessageHandler handler) {
		handlers.Add(handler);
	}
	
	public void HandleMessage (UndoRedoManager manager) {
		foreach (IMessageHandler handler in handlers) {
			handler.HandleMessage(manager);
		}
	}
}
