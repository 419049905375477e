/// <summary>
/// Runs the base handler's action by calling Copy on the canvas interaction it is given.
/// </summary>
internal sealed class ArrangeCommand : ActionHandlerBase
{
    public ArrangeCommand(DesignSurface surface)
        : base(surface)
    {
    }

    protected override void ApplyTo(CanvasInteraction interaction)
    {
        interaction.Copy();
    }
}
