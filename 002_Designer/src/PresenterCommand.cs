/*
 * WPF undo command over the design surface's undo manager. It can run whenever the manager can
 * undo, and its CanExecuteChanged subscriptions are forwarded to the manager's change listeners.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Designer.Core.Entity;

internal sealed class PresenterCommand : ICommand
{
    private DesignSurface pageEditor;

    public PresenterCommand(DesignSurface pageEditor)
    {
        this.pageEditor = pageEditor;
    }

    public void Execute(object parameter)
    {
        // When the current tool is a canvas interaction, its selection is cleared before the undo
        // runs.
        CanvasInteraction interaction = pageEditor.CurrentTool() as CanvasInteraction;
        if (interaction != null)
        {
            interaction.DeselectAll();
        }
        pageEditor.UndoManager().Undo();
    }

    public bool CanExecute(object parameter)
    {
        return pageEditor.UndoManager().CanUndo();
    }

    public event EventHandler CanExecuteChanged
    {
        add { pageEditor.UndoManager().AddChangedListener(value); }
        remove { pageEditor.UndoManager().RemoveChangedListener(value); }
    }
}
