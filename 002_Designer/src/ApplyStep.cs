/// <summary>
/// Handler that rotates the current canvas interaction to the right.
/// </summary>
internal sealed class ApplyStep : ActionHandlerBase
{
    public ApplyStep(DesignSurface pageEditor)
        : base(pageEditor)
    {
    }

    protected override void ApplyTo(CanvasInteraction canvasInteraction)
    {
        canvasInteraction.RotateRight();
    }
}
