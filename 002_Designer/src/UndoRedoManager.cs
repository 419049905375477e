/// <summary>
/// Keeps the undo and redo history for a design surface, plus the ids that commands use to find
/// elements. Push records a command in a 1024-slot ring buffer and drops the redo history. Undo
/// asks the current command for its reverse handler before running it, and keeps that handler for
/// Redo. A change counter tells whether the document differs from its state at the last Clear. Once
/// the counter passes its cap, the document always reports changes until the next Clear. Listeners
/// are told after every change.
/// </summary>
internal sealed class UndoRedoManager {
	private DesignSurface context;

	private System.Collections.Generic.List<IMessageHandler> redoHandlers = new System.Collections.Generic.List<IMessageHandler>();
	
	/// <summary>
	/// Index into redoHandlers of the next handler to redo; −1 means nothing can be redone.
	/// </summary>
	private int redoIndex = -1;
	
	private RingBuffer<IChainedMessageHandler> undoBuffer;
	
	/// <summary>
	/// Ids start at 1 and go up until Clear resets them.
	/// </summary>
	private int nextId = 1;
	
	private int changeCount;
	
	/// <summary>
	/// Once set, undo and redo stop adjusting the counter, so HasChanges stays true until Clear.
	/// </summary>
	private bool changesOverflowed;
	
	private System.EventHandler changed;

	private System.Collections.Generic.Dictionary<int, Designer.Core.Entity.Element> elementsById = new System.Collections.Generic.Dictionary<int, Designer.Core.Entity.Element>();

	private System.Collections.Generic.Dictionary<Designer.Core.Entity.Element, int> idsByElement = new System.Collections.Generic.Dictionary<Designer.Core.Entity.Element, int>();
	
	public UndoRedoManager (DesignSurface surface) {
		context = surface;
		Clear();
	}
	
	public void AddChangedListener (System.EventHandler handler) {
		// Retries the compare-exchange until no other thread has replaced the delegate in between,
		// so no listener is lost.
		System.EventHandler current = changed;
		System.EventHandler expected;
		do {
			expected = current;
			System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(expected, handler);
			current = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref changed, combined, expected);
		} while ((object)current != expected);
	}
	
	public void RemoveChangedListener (System.EventHandler handler) {
		System.EventHandler current = changed;
		System.EventHandler expected;
		do {
			expected = current;
			System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(expected, handler);
			current = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref changed, remaining, expected);
		} while ((object)current != expected);
	}
	
	private void OnChanged () {
		if (changed != null) {
			changed.Invoke(null, null);
		}
	}
	
	public DesignSurface GetContext () {
		return context;
	}
	
	public bool HasChanges () {
		return changesOverflowed || changeCount != 0;
	}
	
	private void ResetChanges () {
		changesOverflowed = false;
		changeCount = 0;
		OnChanged();
	}
	
	public int GetElementId (Designer.Core.Entity.Element element) {
		int id = 0;
		if (!idsByElement.TryGetValue(element, out id)) {
			id = nextId++;
			idsByElement[element] = id;
			elementsById[id] = element;
		}
		return id;
	}
	
	/// <summary>
	/// Sets a chosen id for an element, overwriting any mapping either dictionary already held for
	/// it.
	/// </summary>
	public void MapElementId (int id, Designer.Core.Entity.Element element) {
		idsByElement[element] = id;
		elementsById[id] = element;
	}
	
	public int RemoveElementId (Designer.Core.Entity.Element element) {
		int id = 0;
		if (idsByElement.TryGetValue(element, out id)) {
			idsByElement.Remove(element);
			elementsById.Remove(id);
		}
		return id;
	}
	
	public Designer.Core.Entity.Element GetElement (int id) {
		// Throws KeyNotFoundException for an id that is not mapped.
		return elementsById[id];
	}
	
	public void Push (IChainedMessageHandler handler) {
		// A new command makes the undone steps unreachable, so the redo history is dropped.
		redoHandlers.Clear();
		redoIndex = -1;
		undoBuffer.Add(handler);
		if (!changesOverflowed) {
			// E.g. after 1024 counted pushes the next one sets the flag, so undoing can no longer
			// bring the count back to zero.
			if (changeCount >= 1024) {
				changesOverflowed = true;
			}
			changeCount++;
		}
		OnChanged();
	}
	
	public void Undo () {
		if (undoBuffer.HasItems()) {
			ClearSelection();
			IChainedMessageHandler handler = undoBuffer.Peek();
			undoBuffer.MoveBack();
			redoIndex++;
			// An earlier undo of this step may already have built a handler at this index; it is
			// then reused, not rebuilt.
			if (redoIndex >= redoHandlers.Count) {
				// Built before HandleMessage, so the reverse captures the state being undone.
				redoHandlers.Add(handler.GetNextHandler(this));
			}
			handler.HandleMessage(this);
			if (!changesOverflowed) {
				changeCount--;
			}
			OnChanged();
		}
	}
	
	public void Redo () {
		if (CanRedo()) {
			ClearSelection();
			// Plays the handler built when this step was undone, then moves the undo cursor back
			// onto its command.
			redoHandlers[redoIndex].HandleMessage(this);
			redoIndex--;
			undoBuffer.MoveForward();
			if (!changesOverflowed) {
				changeCount++;
			}
			OnChanged();
		}
	}
	
	public bool CanUndo () {
		return undoBuffer.HasItems();
	}
	
	public bool CanRedo () {
		return redoIndex >= 0 && redoIndex < redoHandlers.Count;
	}
	
	private void ClearSelection () {
		CanvasInteraction interaction = context.CurrentTool() as CanvasInteraction;
		if (interaction != null) {
			interaction.DeselectAll();
		}
	}
	
	public void Clear () {
		elementsById.Clear();
		idsByElement.Clear();
		nextId = 1;
		// A new buffer replaces the old one, dropping all undo history.
		undoBuffer = new RingBuffer<IChainedMessageHandler>(1024);
		redoIndex = -1;
		redoHandlers.Clear();
		ResetChanges();
		OnChanged();
	}
	
	public void SetContext (DesignSurface surface) {
		context = surface;
	}
}
