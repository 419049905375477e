/*
 * A command that does nothing and always reports that it cannot execute.
 */
using System;
using System.Windows.Input;

sealed class NullCommand : ICommand
{
    public void Execute(object parameter)
    {
    }

    public bool CanExecute(object parameter)
    {
        return false;
    }

    public event EventHandler CanExecuteChanged;
}
