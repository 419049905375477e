/// <summary>
/// Returns the same ElementResizer, created once for the surface, whatever element is passed.
/// </summary>
internal sealed class StoreProvider {
	private ElementResizer store;
	
	public StoreProvider (DesignSurface surface) {
		store = new ElementResizer(surface);
	}
	
	public ElementResizer GetStore (Designer.Core.Entity.Element element) {
		return store;
	}
}
