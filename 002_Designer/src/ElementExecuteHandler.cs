/// <summary>
/// Toolbar action that calls Delete on the canvas tool.
/// </summary>
internal sealed class ElementExecuteHandler : ActionHandlerBase
{
    public ElementExecuteHandler(DesignSurface a)
        : base(a)
    {
    }

    protected override void ApplyTo(CanvasInteraction b)
    {
        b.Delete();
    }
}
