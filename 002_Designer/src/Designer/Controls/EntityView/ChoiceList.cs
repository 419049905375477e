using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Designer.Core.Entity;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// Base of the views of a list of choices: one check box or radio button for each item, in a column.
    /// </summary>
    public abstract class ChoiceList : UserControl, ICheckboxItemsHolder
    {
        private readonly StackPanel panel = new StackPanel();
        private List<CheckboxListItem> items = new List<CheckboxListItem>();

        protected ChoiceList()
        {
            Content = panel;
        }

        public IEnumerable<CheckboxListItem> Items
        {
            get { return items; }
            set
            {
                items = new List<CheckboxListItem>(value);
                panel.Children.Clear();
                foreach (CheckboxListItem item in items)
                {
                    ToggleButton button = CreateButton();
                    button.Content = item.Text;
                    button.IsChecked = item.IsChecked;
                    button.IsEnabled = !item.IsDisabled;
                    button.Focusable = false;
                    panel.Children.Add(button);
                }
            }
        }

        protected abstract ToggleButton CreateButton();
    }
}
