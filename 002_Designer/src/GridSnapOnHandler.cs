using System.Windows;
using Designer.Core.Dynamic;
using Designer.Core.Entity;

/// <summary>
/// Action handler that copies the selection with its pictures on the canvas it is given.
/// </summary>
internal sealed class GridSnapOnHandler : ActionHandlerBase
{
    public GridSnapOnHandler(DesignSurface owner)
        : base(owner)
    {
    }

    protected override void ApplyTo(CanvasInteraction interaction)
    {
        interaction.CopyDeep();
    }

}
