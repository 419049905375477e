/*
 * Inherits the horizontal scrollbar's read-back and background update. It overrides only the
 * default entity, 21 wide by 150 high, and the view type it creates.
 */
using System.Windows;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Core.Collection;

namespace Designer.Core.Entity.DesignerElementInfo
{
    class ScrollbarVertical : global::Designer.Core.Entity.DesignerElementInfo.ScrollbarHorizontal
    {
		public ScrollbarVertical()
			: base("ScrollbarVertical", "vscroll.png", typeof(Designer.Core.Entity.ScrollbarVertical), typeof(global::Designer.Controls.EntityView.ScrollbarVertical))
        {
        }

		public override Element CreateEntity()
        {
			// The base CreateFromControl calls this override, so read-back entities are
			// ScrollbarVertical with this default size before the background is applied.
			Designer.Core.Entity.ScrollbarVertical l = new Designer.Core.Entity.ScrollbarVertical();
            l.Width = 21;
            l.Height = 150;
			return l;
		}

		public override FrameworkElement CreateControlFromEntity(Element element)
		{
			Designer.Controls.EntityView.ScrollbarVertical view = new Designer.Controls.EntityView.ScrollbarVertical() { BorderThickness=new Thickness(1) };
            UpdateControlFromEntity(view, element);
            return view;
		}
    }
}
