/*
 * WPF redo command over the design surface's undo manager. Its availability follows CanRedo, and
 * its CanExecuteChanged handlers are registered with the manager. Unlike undo, it leaves the
 * selection alone.
 */
using System;
using Designer.Core.Entity;

internal sealed class PresenterCommandAlt : System.Windows.Input.ICommand
{
    private DesignSurface pageEditor;

    public PresenterCommandAlt(DesignSurface pageEditor)
    {
        this.pageEditor = pageEditor;
    }

    public void Execute(object parameter)
    {
        this.pageEditor.UndoManager().Redo();
    }

    public bool CanExecute(object parameter)
    {
        return pageEditor.UndoManager().CanRedo();
    }

    public event EventHandler CanExecuteChanged
    {
        add { pageEditor.UndoManager().AddChangedListener(value); }
        remove { pageEditor.UndoManager().RemoveChangedListener(value); }
    }
}
