/*
 * Describes the drop-down list element to the designer: it pairs the DropDownList entity with its
 * DropDownList view, supplies a default entity, and copies items, open state and background in
 * both directions. CreateControlFromEntity builds a blank view and fills it through
 * UpdateControlFromEntity, so a field added to the entity-to-view mapping only needs to go in that
 * one method. On each crossing the background passes through BrushConverter, from entity brush to
 * WPF brush and back.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Core.Collection;

namespace Designer.Core.Entity.DesignerElementInfo
{
    class DropDownList : AbstractElementInfo
    {
		/// <summary>
		/// Registers the palette name, icon file, entity type and view type with the base class.
		/// The two types tie this info to both sides of the mapping.
		/// </summary>
		public DropDownList()
			: base("ComboBox", "dropdownlist.png", typeof(Designer.Core.Entity.DropDownList), typeof(global::Designer.Controls.EntityView.DropDownList))
        {
        }

		public override Element CreateFromControl(FrameworkElement c)
        {
			Designer.Controls.EntityView.DropDownList view = (Designer.Controls.EntityView.DropDownList)c;

			Designer.Core.Entity.DropDownList entity = new Designer.Core.Entity.DropDownList();
			// The entity gets a new ListE built from the view's items, not the view's own
			// collection object.
			entity.Items = new ListE<Designer.Core.Entity.DropDownListItem>(view.Items);
            entity.IsOpen = view.IsOpen;
            entity.Background = BrushConverter.ToEntityBrush(view.BackgroundBrush);
            return entity;
        }

        public override Element CreateEntity()
        {
			Designer.Core.Entity.DropDownList l = new Designer.Core.Entity.DropDownList();
			// New lists hold four placeholder values and start closed. Size and background keep
			// the entity defaults.
			l.Items = new ListE<Designer.Core.Entity.DropDownListItem>() { new Designer.Core.Entity.DropDownListItem("Value 1"), new Designer.Core.Entity.DropDownListItem("Value 2"), new Designer.Core.Entity.DropDownListItem("Value 3"), new Designer.Core.Entity.DropDownListItem("Value 4") };
            l.IsOpen = false;
            return l;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
			Designer.Controls.EntityView.DropDownList view = new global::Designer.Controls.EntityView.DropDownList();
            UpdateControlFromEntity(view, element);
            return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
			Designer.Controls.EntityView.DropDownList view = (Designer.Controls.EntityView.DropDownList)control;
			Designer.Core.Entity.DropDownList list = (Designer.Core.Entity.DropDownList)element;

            // Unlike CreateFromControl, this assigns the entity's list object to the view directly
            // instead of wrapping it in a new ListE.
            view.Items = list.Items;
            view.IsOpen = list.IsOpen;
            view.BackgroundBrush = BrushConverter.ToWpfBrush(list.Background);
        }

        public override PropertiesEditor CreateEditor(FrameworkElement control)
        {
			return new global::Designer.Controls.Properties.DropDownListProperties(control);
        }
    }
}
