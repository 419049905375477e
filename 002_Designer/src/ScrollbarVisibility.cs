/// <summary>
/// Tracks whether the horizontal and vertical scrollbars are shown and applies that to the
/// controls. It also shows the corner rectangle between them only while both bars are visible.
/// </summary>
internal sealed class ScrollbarVisibility {
	private bool horizontalVisible;

	private bool verticalVisible;

	private System.Windows.Shapes.Rectangle corner;
	
	private Designer.Controls.EntityView.Scrollbar horizontalScrollbar;
	
	private Designer.Controls.EntityView.Scrollbar verticalScrollbar;
	
	public ScrollbarVisibility (Designer.Controls.EntityView.Scrollbar horizontal, Designer.Controls.EntityView.Scrollbar vertical, System.Windows.Shapes.Rectangle cornerRectangle) {
		horizontalVisible = false;
		verticalVisible = false;
		horizontalScrollbar = horizontal;
		verticalScrollbar = vertical;
		corner = cornerRectangle;
	}
	
	public bool IsHorizontalVisible () {
		return horizontalVisible;
	}
	
	public void SetHorizontalVisible (bool visible) {
		horizontalVisible = visible;
		// Collapsed rather than Hidden, so a hidden bar takes no layout space.
		horizontalScrollbar.Visibility = (visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
		UpdateCorner();
	}
	
	public bool IsVerticalVisible () {
		return verticalVisible;
	}
	
	public void SetVerticalVisible (bool visible) {
		verticalVisible = visible;
		verticalScrollbar.Visibility = (visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
		UpdateCorner();
	}
	
	/// <summary>
	/// Each setter calls this, so the corner always follows both current flags; e.g. hiding the
	/// vertical bar while the horizontal one shows collapses the corner.
	/// </summary>
	private void UpdateCorner () {
		corner.Visibility = (IsVerticalVisible() && IsHorizontalVisible() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
	}
}
