/*
 * Adapts a WPF TextBlock to ITextStyled by forwarding brushes and text to the control's own
 * properties.
 */
using System.Windows.Controls;
using System.Windows.Media;

sealed class BrushTextBlock : TextBlock, ITextStyled
{
    public Brush ForegroundBrush { get { return this.Foreground; } set { this.Foreground = value; } }
    public Brush BackgroundBrush { get { return this.Background; } set { this.Background = value; } }
    string ITextStyled.Text { get { return this.Text; } set { this.Text = value; } }
}
