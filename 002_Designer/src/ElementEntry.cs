/// <summary>
/// Pairs an element with its id.
/// </summary>
internal sealed class ElementEntry {
	private readonly int id;
	
	private readonly Designer.Core.Entity.Element element;
	
	public ElementEntry (int id, Designer.Core.Entity.Element element) {
		this.id = id;
		this.element = element;
	}
	
	public int Id () {
		return id;
	}
	
	public Designer.Core.Entity.Element Element () {
		return element;
	}
}
