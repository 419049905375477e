/// <summary>
/// Toolbar action that calls BringForward on the canvas tool.
/// </summary>
internal sealed class ElementExecuteHandlerB : ActionHandlerBase
{
    public ElementExecuteHandlerB(DesignSurface surface)
        : base(surface)
    {
    }

    protected override void ApplyTo(CanvasInteraction interaction)
    {
        interaction.BringForward();
    }
}
