using System.Linq;
using System.Windows;
using Designer.Core.Entity;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a tab control: its tabs (the selected one marked) and background.
    /// </summary>
    internal sealed class TabControlProperties : FieldEditor
    {
        public TabControlProperties(FrameworkElement control)
        {
            Designer.Controls.EntityView.TabControl view = (Designer.Controls.EntityView.TabControl)control;
            AddLines("Tabs (* selected)", () => view.Items.Cast<System.Windows.Controls.TabItem>().Select((item, i) => Mark(item.Header.ToString(), i == view.SelectedIndex)), lines =>
                new Designer.Core.Entity.DesignerElementInfo.TabControl().Update(view, lines.Select(line =>
                {
                    bool isChecked = Marked(ref line);
                    return new TabItem(line, isChecked);
                })));
            AddBrush("Background", () => view.BackgroundBrush, value => view.BackgroundBrush = value);
        }
    }
}
