/// <summary>
/// Treats several undoable commands as one step. HandleMessage runs each command in list order.
/// GetNextHandler collects each command's reverse handler into an ActionList, so redo replays the
/// whole group at once.
/// </summary>
internal sealed class CompositeCommand : IMessageHandler, IChainedMessageHandler {
	private System.Collections.Generic.List<IChainedMessageHandler> commands = new System.Collections.Generic.List<IChainedMessageHandler>();
	
	public CompositeCommand () {
	}
	
	public void Add (IChainedMessageHandler command) {
		commands.Add(command);
	}
	
	public void HandleMessage (UndoRedoManager manager) {
		foreach (IChainedMessageHandler command in commands) {
			command.HandleMessage(manager);
		}
	}
	
	public IMessageHandler GetNextHandler (UndoRedoManager manager) {
		ActionList actions = new ActionList();
		// Undo calls this before HandleMessage, so each command builds its reverse from the state
		// it is about to change.
		foreach (IChainedMessageHandler command in commands) {
			actions.Add(command.GetNextHandler(manager));
		}
		return actions;
	}
}
