using System.Windows;
using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// Sets a brush of a view; a null brush gives the property back its default (the control's own look).
    /// </summary>
    internal static class BrushValue
    {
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
