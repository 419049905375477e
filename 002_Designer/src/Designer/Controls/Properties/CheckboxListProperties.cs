using System.Linq;
using System.Windows;
using Designer.Core.Entity;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of the items of a check box list or radio button list.
    /// </summary>
    internal sealed class CheckboxListProperties : FieldEditor
    {
        public CheckboxListProperties(FrameworkElement control)
        {
            ICheckboxItemsHolder view = (ICheckboxItemsHolder)control;
            AddLines("Items (* checked, - disabled)", () => view.Items.Select(item => Mark(Mark(item.Text, item.IsDisabled, '-'), item.IsChecked)), lines => view.Items = lines.Select(line =>
            {
                bool isChecked = Marked(ref line);
                bool isDisabled = Marked(ref line, '-');
                return new CheckboxListItem(line, isChecked, isDisabled);
            }).ToList());
        }
    }
}
