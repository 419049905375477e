/*
 * Maps list box elements between entity and view: items, the horizontal and vertical scrollbar
 * flags, row alternation and background. Entity-to-view copying lives in the private Update, which
 * both CreateControlFromEntity and UpdateControlFromEntity call after casting. CreateFromControl
 * reads the same fields back into a fresh entity. The palette icon is the grid image.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Core.Collection;

namespace Designer.Core.Entity.DesignerElementInfo
{
    class ListBox : AbstractElementInfo
    {
        public ListBox()
			: base("ListBox", "grid.png", typeof(Designer.Core.Entity.ListBox), typeof(global::Designer.Controls.EntityView.ListBox))
        {
        }

		public override Element CreateFromControl(FrameworkElement c)
        {
			Designer.Controls.EntityView.ListBox view = (Designer.Controls.EntityView.ListBox)c;

			Designer.Core.Entity.ListBox entity = new Designer.Core.Entity.ListBox();
			// The entity receives a new ListE built from the view's items. The view's Scrollbar
			// flags map to the entity's Scroll flags; the names differ, so keep this pairing when
			// adding fields.
			entity.Items = new ListE<Designer.Core.Entity.ListBoxItem>(view.Items);
            entity.HasHorizontalScroll = view.HasHorizontalScrollbar;
            entity.HasVerticalScroll = view.HasVerticalScrollbar;
            entity.HasAlternation = view.HasAlternation;
            entity.Background = BrushConverter.ToEntityBrush(view.BackgroundBrush);
            return entity;
        }

        public override Element CreateEntity()
        {
			Designer.Core.Entity.ListBox l = new Designer.Core.Entity.ListBox();
			// New list boxes hold four placeholder values with only the vertical scrollbar on.
			// Width, height and background stay at the entity defaults.
			l.Items = new ListE<Designer.Core.Entity.ListBoxItem>() { new Designer.Core.Entity.ListBoxItem("Value 1"), new Designer.Core.Entity.ListBoxItem("Value 2"), new Designer.Core.Entity.ListBoxItem("Value 3"), new Designer.Core.Entity.ListBoxItem("Value 4") };
            l.HasHorizontalScroll = false;
            l.HasVerticalScroll = true;
            l.HasAlternation = false;
            return l;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
			Designer.Core.Entity.ListBox data = (Designer.Core.Entity.ListBox)element;
            Designer.Controls.EntityView.ListBox view = new global::Designer.Controls.EntityView.ListBox();
			Update(view, data);
            return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
			Designer.Controls.EntityView.ListBox view = (Designer.Controls.EntityView.ListBox)control;
			Designer.Core.Entity.ListBox data = (Designer.Core.Entity.ListBox)element;

			Update(view, data);
		}

		/// <summary>
		/// Keep this in step with CreateFromControl so that a round trip from view to entity to
		/// view keeps every field.
		/// </summary>
		private void Update(global::Designer.Controls.EntityView.ListBox view, global::Designer.Core.Entity.ListBox list)
		{
            // The view is handed the entity's list object itself, not a copy of it.
            view.Items = list.Items;
			view.HasHorizontalScrollbar = list.HasHorizontalScroll;
            view.HasVerticalScrollbar = list.HasVerticalScroll;
            view.HasAlternation = list.HasAlternation;
            view.BackgroundBrush = BrushConverter.ToWpfBrush(list.Background);
        }

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
            return new global::Designer.Controls.Properties.ListBoxProperties(control);
		}
    }
}
