using System;

/// <summary>
/// A source that tells when a command's CanExecute must be asked again (the main window, on a
/// clipboard change).
/// </summary>
internal interface IRequerySource
{
    void AddCanExecuteChanged(EventHandler handler);
    void RemoveCanExecuteChanged(EventHandler handler);
}
