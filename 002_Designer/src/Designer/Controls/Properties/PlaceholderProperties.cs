using System.Windows;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a placeholder: its background.
    /// </summary>
    internal sealed class PlaceholderProperties : FieldEditor
    {
        public PlaceholderProperties(FrameworkElement control)
        {
            Designer.Controls.EntityView.Placeholder view = (Designer.Controls.EntityView.Placeholder)control;
            AddBrush("Background", () => view.BackgroundBrush, value => view.BackgroundBrush = value);
        }
    }
}
