using System.Windows;
using Designer.Controls.EntityView;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a line, horizontal or vertical: its thickness.
    /// </summary>
    internal sealed class LineHorizontal : FieldEditor
    {
        public LineHorizontal(FrameworkElement control)
        {
            AbstractLine view = (AbstractLine)control;
            AddNumber("Thickness", () => view.Thickness, value => view.Thickness = value);
        }
    }
}
