using System.Linq;
using System.Windows;
using Designer.Core.Entity;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a drop-down list: its items, open or closed, background.
    /// </summary>
    internal sealed class DropDownListProperties : FieldEditor
    {
        public DropDownListProperties(FrameworkElement control)
        {
            Designer.Controls.EntityView.DropDownList view = (Designer.Controls.EntityView.DropDownList)control;
            AddLines("Items", () => view.Items.Select(item => item.Text), lines => view.Items = lines.Select(line => new DropDownListItem(line)).ToList());
            AddCheck("Open", () => view.IsOpen, value => view.IsOpen = value);
            AddBrush("Background", () => view.BackgroundBrush, value => view.BackgroundBrush = value);
        }
    }
}
