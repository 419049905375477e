using System.Linq;
using System.Windows;
using Designer.Core.Entity;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a vertical menu: its items (the selected ones marked) and background.
    /// </summary>
    internal sealed class MenuVerticalProperties : FieldEditor
    {
        public MenuVerticalProperties(FrameworkElement control)
        {
            Designer.Controls.EntityView.MenuVertical view = (Designer.Controls.EntityView.MenuVertical)control;
            AddLines("Items (* selected)", () => view.GetMenuItems().Select(item => Mark(item.Text, item.IsSelected)), lines => view.SetMenuItems(lines.Select(line =>
            {
                bool isSelected = Marked(ref line);
                return new MenuItemVertical(line, isSelected);
            })));
            AddBrush("Background", () => view.BackgroundBrush, value => view.BackgroundBrush = value);
        }
    }
}
