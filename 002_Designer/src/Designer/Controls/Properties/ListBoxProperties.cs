using System.Linq;
using System.Windows;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a list box: its items, scrollbars, alternating rows and background.
    /// </summary>
    internal sealed class ListBoxProperties : FieldEditor
    {
        public ListBoxProperties(FrameworkElement control)
        {
            Designer.Controls.EntityView.ListBox view = (Designer.Controls.EntityView.ListBox)control;
            AddLines("Items", () => view.Items.Select(item => item.Text), lines => view.Items = lines.Select(line => new Designer.Core.Entity.ListBoxItem(line)));
            AddCheck("Horizontal scrollbar", () => view.HasHorizontalScrollbar, value => view.HasHorizontalScrollbar = value);
            AddCheck("Vertical scrollbar", () => view.HasVerticalScrollbar, value => view.HasVerticalScrollbar = value);
            AddCheck("Alternating rows", () => view.HasAlternation, value => view.HasAlternation = value);
            AddBrush("Background", () => view.BackgroundBrush, value => view.BackgroundBrush = value);
        }
    }
}
