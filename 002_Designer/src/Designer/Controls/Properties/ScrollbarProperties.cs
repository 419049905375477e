using System.Windows;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// Editor of a scrollbar, horizontal or vertical: its background, as a rectangle's.
    /// </summary>
    internal sealed class ScrollbarProperties : RectangleProperties
    {
        public ScrollbarProperties(FrameworkElement control)
            : base(control)
        {
        }
    }
}
