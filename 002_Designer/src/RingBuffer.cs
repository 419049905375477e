/// <summary>
/// Fixed-capacity undo history with a cursor. head indexes the current item, and position counts
/// the steps back to the oldest kept item, or is −1 when none is kept. count includes items ahead
/// of the cursor that are kept for redo. Adding while items lie ahead discards them first. When the
/// buffer is full, each new item overwrites the oldest. MoveBack and MoveForward do no bounds
/// checks.
/// </summary>
internal sealed class RingBuffer<T> {
	private T[] items;

	private readonly int capacity;

	private int count;

	private int position;
	
	private int head;
	
	public RingBuffer (int capacity) {
		this.capacity = capacity;
		items = new T[capacity];
		position = -1;
		head = -1;
		count = 0;
	}
	
	public T Peek () {
		return items[head];
	}
	
	public void Add (T item) {
		// E.g. capacity 4 after adding A, B and C has position 2 and count 3; one MoveBack makes
		// position 1, so adding D first clears C and sets count 2.
		if (count > 0 && position < count - 1) {
			if (position < 0) {
				// With the cursor before the first item, all items are ahead, so the whole buffer
				// is cleared.
				Reset();
			} else {
				DiscardForward();
			}
		}
		// Once full, position stays at capacity − 1 while head wraps onto the oldest slot.
		if (position != capacity - 1) {
			position++;
		}
		head++;
		if (head == capacity) {
			head = 0;
		}
		items[head] = item;
		if (count < capacity) {
			count++;
		}
	}
	
	public bool HasItems () {
		return position >= 0;
	}
	
	public void MoveForward () {
		position++;
		head++;
		if (head == capacity) {
			head = 0;
		}
	}
	
	public void MoveBack () {
		position--;
		head--;
		if (head < 0) {
			head = capacity - 1;
		}
	}
	
	public void Reset () {
		int index = head - 1;
		for (int i = 0; i < position; i++) {
			if (index < 0) {
				index = capacity - 1;
			}
			items[index--] = default(T);
		}
		index = head;
		for (int i = 0; i < count - position; i++) {
			if (index == capacity) {
				index = 0;
			}
			items[index++] = default(T);
		}
		count = 0;
		position = -1;
		head = -1;
	}
	
	private void DiscardForward () {
		int index = head;
		for (int i = 1; i < count - position; i++) {
			index++;
			if (index == capacity) {
				index = 0;
			}
			items[index] = default(T);
		}
		count = position + 1;
	}
}
