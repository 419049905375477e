/*
 * Maps the group box element between its entity and view: it supplies a default entity and copies
 * text, background and foreground both ways. Both CreateControlFromEntity and
 * UpdateControlFromEntity cast their arguments and delegate to the private Update, the single
 * place where entity fields reach the view. Group boxes are edited with the label properties
 * editor.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Controls.EntityView.Chart;

namespace Designer.Core.Entity.DesignerElementInfo
{
	class GroupBox : AbstractElementInfo
	{
		public GroupBox()
			: base("GroupBox", "groupbox.png", typeof(Designer.Core.Entity.GroupBox), typeof(global::Designer.Controls.EntityView.GroupBox))
		{
		}

		public override Element CreateFromControl(FrameworkElement c)
		{
			Designer.Controls.EntityView.GroupBox view = (Designer.Controls.EntityView.GroupBox)c;

			Designer.Core.Entity.GroupBox entity = new Designer.Core.Entity.GroupBox();
			entity.Text = view.Text;
			entity.Background = BrushConverter.ToEntityBrush(view.BackgroundBrush);
			entity.Foreground = BrushConverter.ToEntityBrush(view.ForegroundBrush);
			return entity;
		}

		public override Element CreateEntity()
		{
			// New group boxes start at 100 by 80 with the caption "GroupBox" and an explicit
			// foreground brush. The background stays at the entity default.
			Designer.Core.Entity.GroupBox result = new Designer.Core.Entity.GroupBox();
			result.Text = "GroupBox";
			result.Width = 100;
			result.Height = 80;
            result.Foreground = BrushConverter.CreateSolidBrush(255, 0, 0, 0);
			return result;
		}

		public override FrameworkElement CreateControlFromEntity(Element element)
		{
			Designer.Core.Entity.GroupBox data = (Designer.Core.Entity.GroupBox)element;
			Designer.Controls.EntityView.GroupBox view = new global::Designer.Controls.EntityView.GroupBox();
			Update(view, data);
			return view;
		}

		public override void UpdateControlFromEntity(UIElement control, Element element)
		{
			Designer.Controls.EntityView.GroupBox view = (Designer.Controls.EntityView.GroupBox)control;
			Designer.Core.Entity.GroupBox data = (Designer.Core.Entity.GroupBox)element;
			Update(view, data);
		}

		/// <summary>
		/// Shared by creation and update, so a field added here reaches both fresh and existing
		/// views. CreateFromControl has to read it back to keep round trips whole.
		/// </summary>
		private void Update(Designer.Controls.EntityView.GroupBox view, Designer.Core.Entity.GroupBox data)
		{
			view.Text = data.Text;
            view.BackgroundBrush = BrushConverter.ToWpfBrush(data.Background);
			view.ForegroundBrush = BrushConverter.ToWpfBrush(data.Foreground);
		}

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
            return new global::Designer.Controls.Properties.LabelProperties(control, false);
		}
	}
}
