using System.Windows;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a check box or radio button: text, checked, disabled.
    /// </summary>
    internal sealed class CheckboxProperties : FieldEditor
    {
        public CheckboxProperties(FrameworkElement control)
        {
            ICheckableItem view = (ICheckableItem)control;
            AddText("Text", false, () => view.Text, value => view.Text = value);
            AddCheck("Checked", () => view.IsChecked, value => view.IsChecked = value);
            AddCheck("Disabled", () => view.IsDisabled, value => view.IsDisabled = value);
        }
    }
}
