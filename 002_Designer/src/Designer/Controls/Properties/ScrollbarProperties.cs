using System.Windows;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a scrollbar, horizontal or vertical: its background.
    /// </summary>
    internal sealed class ScrollbarProperties : FieldEditor
    {
        public ScrollbarProperties(FrameworkElement control)
        {
            IBackgroundStyled view = (IBackgroundStyled)control;
            AddBrush("Background", () => view.BackgroundBrush, value => view.BackgroundBrush = value);
        }
    }
}
