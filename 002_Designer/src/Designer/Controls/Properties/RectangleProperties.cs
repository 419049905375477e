using System.Windows;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a rectangle: its background.
    /// </summary>
    internal class RectangleProperties : FieldEditor
    {
        public RectangleProperties(FrameworkElement control)
        {
            IBackgroundStyled view = (IBackgroundStyled)control;
            AddBrush("Background", () => view.BackgroundBrush, value => view.BackgroundBrush = value);
        }
    }
}
