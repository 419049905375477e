using System.Collections.Generic;
using System.Windows;
using Designer.Core.Collection;

namespace Designer.Core.Entity.DesignerElementInfo
{
    /// <summary>
    /// Info of an accordion: its headers and which one is open.
    /// </summary>
    class Accordion : AbstractElementInfo
    {
        public Accordion()
            : base("Accordion", "accordion.png", typeof(Designer.Core.Entity.Accordion), typeof(global::Designer.Controls.EntityView.Accordion))
        {
        }

        public override Element CreateFromControl(FrameworkElement c)
        {
            Designer.Core.Entity.Accordion entity = new Designer.Core.Entity.Accordion();
            entity.Items = new ListE<AccordionItem>();
            entity.SelectedIndex = -1;
            foreach (AccordionItemViewModel item in ((global::Designer.Controls.EntityView.Accordion)c).Items)
            {
                if (item.IsChecked)
                {
                    entity.SelectedIndex = entity.Items.Count;
                }
                entity.Items.Add(item.GetItem());
            }
            return entity;
        }

        /// <summary>
        /// Three headers, the first one open.
        /// </summary>
        public override Element CreateEntity()
        {
            Designer.Core.Entity.Accordion entity = new Designer.Core.Entity.Accordion();
            entity.Items = new ListE<AccordionItem>() { new AccordionItem("Item 1"), new AccordionItem("Item 2"), new AccordionItem("Item 3") };
            entity.SelectedIndex = 0;
            return entity;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
            global::Designer.Controls.EntityView.Accordion view = new global::Designer.Controls.EntityView.Accordion();
            UpdateControlFromEntity(view, element);
            return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
            Designer.Core.Entity.Accordion entity = (Designer.Core.Entity.Accordion)element;
            List<AccordionItemViewModel> items = new List<AccordionItemViewModel>();
            if (entity.Items != null)
            {
                foreach (AccordionItem item in entity.Items)
                {
                    items.Add(new AccordionItemViewModel((AccordionItem)item.Clone(), items.Count == entity.SelectedIndex));
                }
            }
            ((global::Designer.Controls.EntityView.Accordion)control).Items = items;
        }

        public override PropertiesEditor CreateEditor(FrameworkElement control)
        {
            return new global::Designer.Controls.Properties.AccordionProperties(control);
        }
    }
}
