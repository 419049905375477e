/*
 * A tab item that refuses keyboard focus by marking each preview focus request handled.
 */
using System.Windows.Controls;
using System.Windows.Input;

public sealed class NoFocusTabItem : TabItem
{
    protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
    {
        e.Handled = true;
    }
}
