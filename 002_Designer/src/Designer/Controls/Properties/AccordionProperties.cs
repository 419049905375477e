using System.Linq;
using System.Windows;
using Designer.Core.Entity;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of an accordion: its headers, the open one marked.
    /// </summary>
    internal sealed class AccordionProperties : FieldEditor
    {
        public AccordionProperties(FrameworkElement control)
        {
            Designer.Controls.EntityView.Accordion view = (Designer.Controls.EntityView.Accordion)control;
            AddLines("Items (* open)", () => view.Items.Select(item => Mark(item.Text, item.IsChecked)), lines => view.Items = lines.Select(line =>
            {
                bool isChecked = Marked(ref line);
                return new AccordionItemViewModel(new AccordionItem(line), isChecked);
            }).ToList());
        }
    }
}
