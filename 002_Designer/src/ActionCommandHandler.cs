/*
 * Turns a delegate into an ActionHandlerBase step: whatever interaction the base class hands to
 * ApplyTo goes straight to the action supplied at construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;

internal sealed class ActionCommandHandler : ActionHandlerBase
{
    private Action<CanvasInteraction> elementAction;

    public ActionCommandHandler(DesignSurface pageEditor, Action<CanvasInteraction> elementAction)
        : base(pageEditor)
    {
        this.elementAction = elementAction;
    }

    protected override void ApplyTo(CanvasInteraction canvasInteraction)
    {
        elementAction(canvasInteraction);
    }
}
