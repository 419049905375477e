using System.Linq;
using System.Windows;
using Designer.Core.Entity;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a menu bar: its items and background.
    /// </summary>
    internal sealed class MenuHorizontalProperties : FieldEditor
    {
        public MenuHorizontalProperties(FrameworkElement control)
        {
            Designer.Controls.EntityView.MenuHorizontal view = (Designer.Controls.EntityView.MenuHorizontal)control;
            AddLines("Items", () => view.GetMenuItems().Select(item => item.Text), lines => view.SetMenuItems(lines.Select(line => new MenuItemHorizontal(line))));
            AddBrush("Background", () => view.BackgroundBrush, value => view.BackgroundBrush = value);
        }
    }
}
