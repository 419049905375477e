/*
 * Maps rectangle elements, which carry only a background brush, between entity and RectangleView.
 * Each view created here shares one static gray border brush. A view gets a 100 by 80 fallback
 * size when the entity's width or height is zero. Updates change only the background; border,
 * snapping and size set at creation stay as they were.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;

namespace Designer.Core.Entity.DesignerElementInfo
{
    class Rectangle : AbstractElementInfo
    {
		public Rectangle()
			: base("Rectangle", "rect.png", typeof(Designer.Core.Entity.Rectangle), typeof(global::Designer.Controls.EntityView.RectangleView))
        {
        }

		/// <summary>
		/// One opaque gray brush, 96 in each color channel, shared by every rectangle view as its
		/// border.
		/// </summary>
		static SolidColorBrush brush = new SolidColorBrush(new Color() { A = 255, R = 96, B = 96, G = 96 });

		public override Element CreateFromControl(FrameworkElement c)
        {
			Designer.Controls.EntityView.RectangleView view = (Designer.Controls.EntityView.RectangleView)c;
			Designer.Core.Entity.Rectangle entity = new Designer.Core.Entity.Rectangle();
            entity.Background = BrushConverter.ToEntityBrush(view.BackgroundBrush);
            return entity;
        }

        public override Element CreateEntity()
        {
			Designer.Core.Entity.Rectangle l = new Designer.Core.Entity.Rectangle();
			// New rectangles start with no background brush.
			l.Background = null;
            return l;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
			Designer.Core.Entity.Rectangle entity = (Designer.Core.Entity.Rectangle)element;
			Designer.Controls.EntityView.RectangleView view = new Designer.Controls.EntityView.RectangleView();
			view.SnapsToDevicePixels = true;
            view.BorderBrush = brush;
			// If either dimension is zero, both view dimensions are set; an entity of 0 by 50
			// gives a 100 by 80 view.
			if (element.Width == 0 || element.Height == 0)
			{
				view.Width = 100;
				view.Height = 80;
			}
			view.BackgroundBrush = BrushConverter.ToWpfBrush(entity.Background);
			return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
			Designer.Controls.EntityView.RectangleView view = (Designer.Controls.EntityView.RectangleView)control;
			Designer.Core.Entity.Rectangle entity = (Designer.Core.Entity.Rectangle)element;
            view.BackgroundBrush = BrushConverter.ToWpfBrush(entity.Background);
        }

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
            return new global::Designer.Controls.Properties.RectangleProperties(control);
		}
    }
}
