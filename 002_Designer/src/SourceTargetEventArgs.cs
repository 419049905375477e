/*
 * Routed event arguments that carry a source and a target object, kept apart from
 * RoutedEventArgs.Source. Both are fixed at construction because the setters are private.
 */
using System.Windows;

public sealed class SourceTargetEventArgs : RoutedEventArgs
{
    DependencyObject _source;
    DependencyObject _target;

    public SourceTargetEventArgs(DependencyObject source, DependencyObject target)
    {
        SetSource(source);
        SetTarget(target);
    }

    public DependencyObject GetSource()
    {
        return _source;
    }

    void SetSource(DependencyObject source)
    {
        _source = source;
    }

    public DependencyObject GetTarget()
    {
        return _target;
    }

    void SetTarget(DependencyObject target)
    {
        _target = target;
    }
}
