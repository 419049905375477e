/*
 * Binds the vertical line entity and view to the generic Line base. New vertical lines start 20
 * wide and 100 high.
 */
using System.Windows;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Controls.EntityView.Chart;

namespace Designer.Core.Entity.DesignerElementInfo
{
	class LineVertical : Line<Designer.Core.Entity.LineVertical, Designer.Controls.EntityView.LineVertical>
	{
		public LineVertical()
			: base("LineVertical", "line_vert.png", typeof(Designer.Core.Entity.LineVertical), typeof(global::Designer.Controls.EntityView.LineVertical), 20, 100)
		{
		}
	}
}
