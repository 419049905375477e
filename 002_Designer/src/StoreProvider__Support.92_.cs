internal sealed class StoreProvider {
	private bz store;
	
	public StoreProvider (DesignSurface surface) {
		store = new bz(surface);
	}
	
	/// <summary>
	/// The same store is returned for every element, and the element argument is not used.
	/// </summary>
	public bz GetStore (Designer.Core.Entity.Element element) {
		return store;
	}
}
