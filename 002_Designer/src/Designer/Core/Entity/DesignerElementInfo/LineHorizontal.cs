/*
 * Binds the horizontal line entity and view to the generic Line base. New horizontal lines start
 * 100 wide and 20 high.
 */
using System.Windows;
using System.Windows.Controls;

using Designer.Controls.EntityView;
using Designer.Core.Entity;
using Designer.Controls.EntityView.Chart;

namespace Designer.Core.Entity.DesignerElementInfo
{
	class LineHorizontal : Line<Designer.Core.Entity.LineHorizontal, global::Designer.Controls.EntityView.LineHorizontal>
	{
		public LineHorizontal()
			: base("LineHorizontal", "line_horiz.png", typeof(Designer.Core.Entity.LineHorizontal), typeof(global::Designer.Controls.EntityView.LineHorizontal), 100, 20)
		{
		}
	}
}
