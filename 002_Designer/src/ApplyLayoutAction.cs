internal sealed class ApplyLayoutAction : ActionHandlerBase {
	public ApplyLayoutAction (DesignSurface surface) : base(surface) {
	}
	
	protected override void ApplyTo (CanvasInteraction interaction) {
		// Despite the class name, this sends the selected elements one step backward.
		interaction.SendBackward();
	}
}
