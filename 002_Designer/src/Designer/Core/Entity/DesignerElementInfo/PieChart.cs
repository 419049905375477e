/*
 * Registers the pie chart element. It carries no data between entity and view, so each conversion
 * creates a fresh, empty object of the target type.
 */
using System.Windows;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Controls.EntityView.Chart;

namespace Designer.Core.Entity.DesignerElementInfo
{
	class PieChart : AbstractElementInfo
	{
		public PieChart()
			: base("PieChart", "PieChart.png", typeof(global::Designer.Core.Entity.PieChart), typeof(global::Designer.Controls.EntityView.Chart.PieChart))
		{
		}

		public override Element CreateFromControl(FrameworkElement c)
		{
			return new global::Designer.Core.Entity.PieChart();
		}

        public override Element CreateEntity()
		{
			global::Designer.Core.Entity.PieChart result = new Designer.Core.Entity.PieChart();
			// New pie charts start as a 100 by 100 square.
			result.Width = 100;
			result.Height = 100;
			return result;
		}

		public override FrameworkElement CreateControlFromEntity(Element element)
		{
			return new Designer.Controls.EntityView.Chart.PieChart();
        }

		/// <summary>
		/// Nothing on the entity is applied to an existing view.
		/// </summary>
		public override void UpdateControlFromEntity(UIElement control, Element element)
		{
		}

		public override PropertiesEditor CreateEditor(FrameworkElement control)
		{
            // No properties editor exists for pie charts, so callers get null here.
            return null;
		}
	}
}
