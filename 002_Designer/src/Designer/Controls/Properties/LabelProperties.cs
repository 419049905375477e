using System.Windows;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a text and its colours (label, text box, button, group box, window, ...).
    /// </summary>
    internal sealed class LabelProperties : FieldEditor
    {
        public LabelProperties(FrameworkElement control, bool multiline)
        {
            ITextStyled view = (ITextStyled)control;
            AddText("Text", multiline, () => view.Text, value => view.Text = value);
            AddBrush("Text colour", () => view.ForegroundBrush, value => view.ForegroundBrush = value);
            AddBrush("Background", () => view.BackgroundBrush, value => view.BackgroundBrush = value);
        }
    }
}
