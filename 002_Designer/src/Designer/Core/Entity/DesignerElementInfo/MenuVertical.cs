/*
 * Vertical counterpart of the horizontal menu info: it carries menu items and background between
 * entity and view. Items are converted through the view's GetMenuItems and SetMenuItems.
 * CreateControlFromEntity builds an empty view and relies on UpdateControlFromEntity for its
 * content.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Core.Collection;

namespace Designer.Core.Entity.DesignerElementInfo
{
    class MenuVertical : AbstractElementInfo
    {
		/// <summary>
		/// Shares the "Menu" palette name with the horizontal menu, but its icon and types differ.
		/// </summary>
		public MenuVertical()
			: base("Menu", "menu.png", typeof(Designer.Core.Entity.MenuVertical), typeof(global::Designer.Controls.EntityView.MenuVertical))
        {
        }

		public override Element CreateFromControl(FrameworkElement c)
        {
			Designer.Controls.EntityView.MenuVertical view = (Designer.Controls.EntityView.MenuVertical)c;

			Designer.Core.Entity.MenuVertical entity = new Designer.Core.Entity.MenuVertical();
			// GetMenuItems yields entity items, which are collected into a new ListE for the
			// entity.
			entity.Items = new ListE<Designer.Core.Entity.MenuItemVertical>(view.GetMenuItems());
            entity.Background = BrushConverter.ToEntityBrush(view.BackgroundBrush);
            return entity;
        }

        public override Element CreateEntity()
        {
			Designer.Core.Entity.MenuVertical l = new Designer.Core.Entity.MenuVertical();
			// Five default entries, each built with false as its second constructor argument. That
			// flag is defined by MenuItemVertical.
			l.Items = new ListE<Designer.Core.Entity.MenuItemVertical>() { new Designer.Core.Entity.MenuItemVertical("File", false), new Designer.Core.Entity.MenuItemVertical("Edit", false), new Designer.Core.Entity.MenuItemVertical("View", false), new Designer.Core.Entity.MenuItemVertical("Stores", false), new Designer.Core.Entity.MenuItemVertical("Admin", false)};
            return l;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
			Designer.Controls.EntityView.MenuVertical view = new global::Designer.Controls.EntityView.MenuVertical();
            UpdateControlFromEntity(view, element);
            return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
			Designer.Controls.EntityView.MenuVertical view = (Designer.Controls.EntityView.MenuVertical)control;
			Designer.Core.Entity.MenuVertical data = (Designer.Core.Entity.MenuVertical)element;

            // SetMenuItems rebuilds the view's items from the entity list on each update.
            view.SetMenuItems(data.Items);
            view.BackgroundBrush = BrushConverter.ToWpfBrush(data.Background);
        }

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
            return new global::Designer.Controls.Properties.MenuVerticalProperties(control);
		}
    }
}
