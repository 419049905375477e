/// <summary>
/// Checks a proposed canvas width or height. The value must lie between 100 and 3000 inclusive. It
/// must also leave every element's external rectangle inside it.
/// </summary>
internal sealed class BoundsValidator {
	private ElementCollection elements;
	
	public BoundsValidator () {
	}
	
	public void SetElements (ElementCollection collection) {
		elements = collection;
	}
	
	public bool IsValidWidth (double width) {
		if (width >= 100d && width <= 3000d) {
			// SetElements must have been called first. Example: an element at X 50 with width 80
			// ends at 130, so a width of 120 is rejected and 130 is accepted.
			foreach (Designer.Core.Entity.Element element in elements.GetElements()) {
				System.Windows.Rect bounds = element.ExternalRect;
				if (bounds.X + bounds.Width > width) {
					return false;
				}
			}
			return true;
		} else {
			return false;
		}
	}
	
	public bool IsValidHeight (double height) {
		if (height >= 100d && height <= 3000d) {
			foreach (Designer.Core.Entity.Element element in elements.GetElements()) {
				System.Windows.Rect bounds = element.ExternalRect;
				if (bounds.Y + bounds.Height > height) {
					return false;
				}
			}
			return true;
		} else {
			return false;
		}
	}
}
