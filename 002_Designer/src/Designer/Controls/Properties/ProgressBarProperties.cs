using System.Windows;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a progress bar: its value (0 to 100) and background.
    /// </summary>
    internal sealed class ProgressBarProperties : FieldEditor
    {
        public ProgressBarProperties(FrameworkElement control)
        {
            Designer.Controls.EntityView.ProgressBar view = (Designer.Controls.EntityView.ProgressBar)control;
            AddNumber("Value", () => view.Value, value => view.Value = (int)value);
            AddBrush("Background", () => view.BackgroundBrush, value => view.BackgroundBrush = value);
        }
    }
}
