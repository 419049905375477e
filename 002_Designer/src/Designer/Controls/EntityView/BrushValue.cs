using System.Windows;
using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// Sets a brush of a view (a null brush gives the property back its default, the control's own look)
    /// and reads back the one set.
    /// </summary>
    internal static class BrushValue
    {
        /// <summary>
        /// The brush set on a view; null where the view shows its own look (its theme's or inherited
        /// colour), so the element keeps no colour it did not set.
        /// </summary>
        public static Brush Get(DependencyObject target, DependencyProperty property)
        {
            return target.ReadLocalValue(property) as Brush;
        }

        public static void Set(DependencyObject target, DependencyProperty property, Brush brush)
        {
            if (brush == null)
            {
                target.ClearValue(property);
            }
            else
            {
                target.SetValue(property, brush);
            }
        }
    }
}
