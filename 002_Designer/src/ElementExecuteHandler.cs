/// <summary>
/// Toolbar action that calls Delete on the canvas tool.
/// </summary>
internal sealed class ElementExecuteHandler : ActionHandlerBase
{
    public ElementExecuteHandler(DesignSurface surface)
        : base(surface)
    {
    }

    protected override void ApplyTo(CanvasInteraction interaction)
    {
        interaction.Delete();
    }
}
