/*
 * Maps progress bar elements between entity and view, carrying the value and the background brush.
 * New bars are 120 by 20 at value 30 with an explicit background brush. The view's range of 0 to
 * 100 is set only at creation, so the entity value is read against that fixed scale; 30 sits at 30
 * percent of the range.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;

namespace Designer.Core.Entity.DesignerElementInfo
{
    class ProgressBar : AbstractElementInfo
    {
        public ProgressBar()
			: base("ProgressBar", "ProgressBar.ico", typeof(Designer.Core.Entity.ProgressBar), typeof(global::Designer.Controls.EntityView.ProgressBar))
        {
        }

		public override Element CreateFromControl(FrameworkElement c)
        {
			Designer.Controls.EntityView.ProgressBar view = (Designer.Controls.EntityView.ProgressBar)c;
			Designer.Core.Entity.ProgressBar entity = new Designer.Core.Entity.ProgressBar();
			// The view value is stored unchanged, with no clamping to the 0 to 100 range here.
			entity.Value = view.Value;
            entity.Background = BrushConverter.ToEntityBrush(view.BackgroundBrush);
            return entity;
        }

        public override Element CreateEntity()
        {
			Designer.Core.Entity.ProgressBar l = new Designer.Core.Entity.ProgressBar();
			l.Value = 30;
            l.Width = 120;
            l.Height = 20;
            l.Background = BrushConverter.CreateSolidBrush(255, 191, 191, 191);
            return l;
        }

        public override FrameworkElement CreateControlFromEntity(Element element)
        {
			Designer.Core.Entity.ProgressBar data = (Designer.Core.Entity.ProgressBar)element;
			Designer.Controls.EntityView.ProgressBar view = new global::Designer.Controls.EntityView.ProgressBar();
			view.Value = data.Value;
            view.Minimum = 0;
            view.Maximum = 100;
            // SnapsToDevicePixels aligns the bar to whole device pixels so its edges render
            // crisply.
            view.SnapsToDevicePixels = true;
            view.BackgroundBrush = BrushConverter.ToWpfBrush(data.Background);
            return view;
        }

        public override void UpdateControlFromEntity(UIElement control, Element element)
        {
			Designer.Controls.EntityView.ProgressBar view = (Designer.Controls.EntityView.ProgressBar)control;
			Designer.Core.Entity.ProgressBar data = (Designer.Core.Entity.ProgressBar)element;
            // Range and pixel snapping keep their values from creation; only value and background
            // follow the entity.
            view.Value = data.Value;
            view.BackgroundBrush = BrushConverter.ToWpfBrush(data.Background);
        }

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
			return new global::Designer.Controls.Properties.ProgressBarProperties(control);
		}
    }
}
