/*
 * Maps radio button lists, whose only content is a list of CheckboxListItem entries, between
 * entity and view. At creation and on update alike, the view receives the entity's own list
 * object. Reading back wraps the view's items in a new ListE. Radio button lists use
 * CheckboxListItem and the checkbox list editor.
 */
using System.Windows;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Core.Collection;

namespace Designer.Core.Entity.DesignerElementInfo
{
    class RadioButtonList : AbstractElementInfo
    {
		public RadioButtonList()
			: base("RadioButtonList", "RadioButtonList.ico", typeof(Designer.Core.Entity.RadioButtonList), typeof(global::Designer.Controls.EntityView.RadioButtonList))
        {
        }

		public override Element CreateFromControl(FrameworkElement c)
        {
			Designer.Core.Entity.RadioButtonList entity = new Designer.Core.Entity.RadioButtonList();
			// The cast is inline, and the view's items are copied into a fresh ListE for the
			// entity.
			entity.Items = new ListE<Designer.Core.Entity.CheckboxListItem>(((global::Designer.Controls.EntityView.RadioButtonList)c).Items);
            return entity;
        }

        public override Element CreateEntity()
        {
			ListE<Designer.Core.Entity.CheckboxListItem> items = new ListE<Designer.Core.Entity.CheckboxListItem>();
			// Three default choices, each built with two false flags whose meaning belongs to
			// CheckboxListItem.
			items.Add(new Designer.Core.Entity.CheckboxListItem("Choice 1", false, false));
			items.Add(new Designer.Core.Entity.CheckboxListItem("Choice 2", false, false));
			items.Add(new Designer.Core.Entity.CheckboxListItem("Choice 3", false, false));
			Designer.Core.Entity.RadioButtonList l = new Designer.Core.Entity.RadioButtonList();
            // No size or background is set, so both keep the entity defaults.
            l.Items = items;
            return l;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
			Designer.Controls.EntityView.RadioButtonList view = new Designer.Controls.EntityView.RadioButtonList();
            view.Items = ((Designer.Core.Entity.RadioButtonList)element).Items;
            return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
            ((Designer.Controls.EntityView.RadioButtonList)control).Items = ((Designer.Core.Entity.RadioButtonList)element).Items;
        }

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
            return new global::Designer.Controls.Properties.CheckboxListProperties(control);
        }
    }
}
