/// <summary>
/// Pairs an element with an index.
/// </summary>
internal sealed class ElementEntry {
	private readonly int index;
	
	private readonly Designer.Core.Entity.Element element;
	
	public ElementEntry (int index, Designer.Core.Entity.Element element) {
		this.index = index;
		this.element = element;
	}
	
	public int Index () {
		return index;
	}
	
	public Designer.Core.Entity.Element Element () {
		return element;
	}
}
