/// <summary>
/// Toolbar action that calls BringForward on the canvas tool.
/// </summary>
internal sealed class ElementExecuteHandlerB : ActionHandlerBase
{
    public ElementExecuteHandlerB(DesignSurface a)
        : base(a)
    {
    }

    protected override void ApplyTo(CanvasInteraction b)
    {
        b.BringForward();
    }
}
