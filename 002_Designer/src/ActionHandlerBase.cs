using System;
using System.Windows.Input;

/// <summary>
/// Base of the surface commands: Execute runs the hook on the surface's current CanvasInteraction,
/// and the command is enabled by the selection event it is registered for (OnSelectionChanged).
/// </summary>
internal abstract class ActionHandlerBase : ICommand
{
    private DesignSurface surface;

    private bool enabled;

    private EventHandler canExecuteChanged;

    protected ActionHandlerBase(DesignSurface surface)
    {
        this.surface = surface;
    }

    protected abstract void ApplyTo(CanvasInteraction interaction);

    public void OnSelectionChanged(bool value)
    {
        enabled = value;
        if (canExecuteChanged != null)
        {
            canExecuteChanged(this, EventArgs.Empty);
        }
    }

    public bool CanExecute(object parameter)
    {
        return enabled;
    }

    public void Execute(object parameter)
    {
        CanvasInteraction interaction = surface.CurrentTool() as CanvasInteraction;
        if (interaction != null)
        {
            ApplyTo(interaction);
        }
    }

    public event EventHandler CanExecuteChanged
    {
        add { canExecuteChanged += value; }
        remove { canExecuteChanged -= value; }
    }
}
