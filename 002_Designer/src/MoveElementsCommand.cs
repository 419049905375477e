/// <summary>
/// Undoes a move of several elements by putting them back at recorded positions. The public
/// constructor records each element's id and X and Y, and it is called before the move takes place.
/// HandleMessage moves each element back through the element editor. GetNextHandler calls the
/// private constructor to record where the same elements are at that moment. Under Undo that moment
/// comes before the move back, so the new command redoes the move.
/// </summary>
internal sealed class MoveElementsCommand : IMessageHandler, IChainedMessageHandler {
	private MoveElementsCommand.ElementMove[] moves;
	
	public MoveElementsCommand (UndoRedoManager manager, ICountedCollection<Designer.Core.Entity.Element> elements) {
		// Count must equal the number of elements enumerated, or the array is overrun or left with
		// empty slots.
		moves = new MoveElementsCommand.ElementMove[elements.Count];
		int index = 0;
		foreach (Designer.Core.Entity.Element element in elements) {
			moves[index++] = new MoveElementsCommand.ElementMove(manager.GetElementId(element), new System.Windows.Point(element.X, element.Y));
		}
	}
	
	private MoveElementsCommand (UndoRedoManager manager, MoveElementsCommand.ElementMove[] previous) {
		moves = new MoveElementsCommand.ElementMove[previous.Length];
		int index = 0;
		Designer.Core.Entity.Element element;
		foreach (MoveElementsCommand.ElementMove move in previous) {
			// Reads current positions by id, so this must run before HandleMessage moves the
			// elements.
			element = manager.GetElement(move.ElementId());
			moves[index++] = new MoveElementsCommand.ElementMove(move.ElementId(), new System.Windows.Point(element.X, element.Y));
		}
	}
	
	public void HandleMessage (UndoRedoManager manager) {
		Designer.Core.Entity.Element element;
		ElementViewManager viewManager = manager.GetContext().ElementEditor();
		foreach (MoveElementsCommand.ElementMove move in moves) {
			element = manager.GetElement(move.ElementId());
			viewManager.MoveElement(element, move.Position().X, move.Position().Y);
		}
	}
	
	public IMessageHandler GetNextHandler (UndoRedoManager manager) {
		return new MoveElementsCommand(manager, moves);
	}
	
	/// <summary>
	/// Immutable pair of an element id and a canvas position.
	/// </summary>
	private sealed class ElementMove {
		private readonly int elementId;
		
		private readonly System.Windows.Point position;
		
		public ElementMove (int elementId, System.Windows.Point position) {
			this.elementId = elementId;
			this.position = position;
		}
		
		public int ElementId () {
			return elementId;
		}
		
		public System.Windows.Point Position () {
			return position;
		}
	}
}
