internal sealed class ApplyLayoutAction : ActionHandlerBase {
	public ApplyLayoutAction (DesignSurface surface) : base(surface) {
	}
	
	protected override void ApplyTo (CanvasInteraction interaction) {
		// Despite the class name, this aligns the selected elements to the right.
		interaction.AlignRight();
	}
}
