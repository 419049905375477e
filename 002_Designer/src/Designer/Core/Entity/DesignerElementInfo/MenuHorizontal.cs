/*
 * Maps horizontal menu elements between entity and view, carrying the top-level menu items and the
 * background. Items do not sit on a plain Items property of the view; the view's GetMenuItems and
 * SetMenuItems convert between its menu and the entity items. CreateControlFromEntity makes an
 * empty view and routes through UpdateControlFromEntity, so both paths share one mapping.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Core.Collection;

namespace Designer.Core.Entity.DesignerElementInfo
{
    class MenuHorizontal : AbstractElementInfo
    {
		/// <summary>
		/// Registered under the name "Menu", which the vertical menu info also uses. The entity and
		/// view types tell the two apart.
		/// </summary>
		public MenuHorizontal()
			: base("Menu", "horizontal_menu.png", typeof(Designer.Core.Entity.MenuHorizontal), typeof(global::Designer.Controls.EntityView.MenuHorizontal))
        {
        }

		public override Element CreateFromControl(FrameworkElement c)
        {
			Designer.Controls.EntityView.MenuHorizontal view = (Designer.Controls.EntityView.MenuHorizontal)c;

			Designer.Core.Entity.MenuHorizontal entity = new Designer.Core.Entity.MenuHorizontal();
			// GetMenuItems turns the view's menu back into entity items, which are copied into a
			// new ListE.
			entity.Items = new ListE<Designer.Core.Entity.MenuItemHorizontal>(view.GetMenuItems());
            entity.Background = BrushConverter.ToEntityBrush(view.BackgroundBrush);
            return entity;
        }

        public override Element CreateEntity()
        {
			Designer.Core.Entity.MenuHorizontal l = new Designer.Core.Entity.MenuHorizontal();
			// New horizontal menus get five top-level entries, File through Admin, and keep the
			// entity's default size and background.
			l.Items = new ListE<Designer.Core.Entity.MenuItemHorizontal>() { new Designer.Core.Entity.MenuItemHorizontal("File"), new Designer.Core.Entity.MenuItemHorizontal("Edit"), new Designer.Core.Entity.MenuItemHorizontal("View"), new Designer.Core.Entity.MenuItemHorizontal("Stores"), new Designer.Core.Entity.MenuItemHorizontal("Admin")};
            return l;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
			Designer.Controls.EntityView.MenuHorizontal view = new global::Designer.Controls.EntityView.MenuHorizontal();
            // Creation and later edits both go through this one update, so in this class the
            // view's menu is built only by SetMenuItems.
            UpdateControlFromEntity(view, element);
            return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
			Designer.Controls.EntityView.MenuHorizontal view = (Designer.Controls.EntityView.MenuHorizontal)control;
			Designer.Core.Entity.MenuHorizontal data = (Designer.Core.Entity.MenuHorizontal)element;

            // SetMenuItems rebuilds the menu shown from the entity's items.
            view.SetMenuItems(data.Items);
            view.BackgroundBrush = BrushConverter.ToWpfBrush(data.Background);
        }

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
            return new global::Designer.Controls.Properties.MenuHorizontalProperties(control);
		}
    }
}
