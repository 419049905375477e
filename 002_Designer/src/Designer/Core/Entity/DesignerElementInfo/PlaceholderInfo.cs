/*
 * Maps placeholder elements, which carry only a background brush, between entity and view. New
 * placeholders are 60 by 40. CreateControlFromEntity makes a blank view and sets its brush through
 * UpdateControlFromEntity. The entity type is written as plain Placeholder, resolved from the
 * enclosing Designer.Core.Entity namespace, while the view type is written in full.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Controls.EntityView.Chart;

namespace Designer.Core.Entity.DesignerElementInfo
{
	class PlaceholderInfo : AbstractElementInfo
	{
		public PlaceholderInfo()
			: base("Placeholder", "Folder.ico", typeof(Placeholder), typeof(global::Designer.Controls.EntityView.Placeholder))
		{
		}

		public override Element CreateFromControl(FrameworkElement c)
		{
			Designer.Controls.EntityView.Placeholder view = (Designer.Controls.EntityView.Placeholder)c;
			Placeholder entity = new Placeholder();
            entity.Background = BrushConverter.ToEntityBrush(view.BackgroundBrush);
            return entity;
		}

		public override Element CreateEntity()
		{
			Placeholder result = new Placeholder();
			// Only size is set on a new placeholder; its background stays at the entity default
			// until it is edited.
			result.Width = 60;
			result.Height = 40;
			return result;
		}

		public override FrameworkElement CreateControlFromEntity(Element element)
		{
			Designer.Controls.EntityView.Placeholder view = new global::Designer.Controls.EntityView.Placeholder();
            UpdateControlFromEntity(view, element);
            return view;
        }

		public override void UpdateControlFromEntity(UIElement control, Element element)
		{
			Placeholder entity = (Placeholder)element;
			Designer.Controls.EntityView.Placeholder view = (Designer.Controls.EntityView.Placeholder)control;
            view.BackgroundBrush = BrushConverter.ToWpfBrush(entity.Background);
        }

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
			return new global::Designer.Controls.Properties.PlaceholderProperties(control);
		}
	}
}
