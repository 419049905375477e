/// <summary>
/// Handler that unlocks the selected elements of the current canvas interaction.
/// </summary>
internal sealed class ApplyStep : ActionHandlerBase
{
    public ApplyStep(DesignSurface pageEditor)
        : base(pageEditor)
    {
    }

    protected override void ApplyTo(CanvasInteraction canvasInteraction)
    {
        canvasInteraction.Unlock();
    }
}
