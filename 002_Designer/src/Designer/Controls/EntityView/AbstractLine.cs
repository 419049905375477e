/*
 * Serves as the base for line-like user controls by giving them a double Thickness dependency
 * property; it is registered without metadata, so it reads 0.0 until set.
 */
using System.Windows;
using System.Windows.Controls;

namespace Designer.Controls.EntityView {
    public abstract class AbstractLine : UserControl {
        protected AbstractLine() {
        }

        public static readonly DependencyProperty ThicknessProperty =
                   DependencyProperty.Register(StringTable.ResolveString(-1319286323), typeof(double), typeof(AbstractLine));

        /// <summary>
        /// The wrapper is virtual, but XAML bindings and styles set ThicknessProperty directly and
        /// bypass any override of this accessor.
        /// </summary>
        public virtual double Thickness {
            get {
                return (double)this.GetValue(ThicknessProperty);
            }
            set {
                this.SetValue(ThicknessProperty, value);
            }
        }
    }
}
