/*
 * Gives the placeholder markup, loaded by the constructor, a bindable background brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// Interaction logic for Placeholder.xaml
    /// </summary>
    public partial class Placeholder : UserControl
    {
        /// <summary>
        /// Registered without metadata, so the brush starts as null and a change sets no render
        /// option.
        /// </summary>
        public static readonly DependencyProperty BackgroundBrushProperty = DependencyProperty.Register("BackgroundBrush", typeof(Brush), typeof(Placeholder));

        public Brush BackgroundBrush
        {
            get { return (Brush)GetValue(BackgroundBrushProperty); }
            set { SetValue(BackgroundBrushProperty, value); }
        }

        public Placeholder()
        {
            InitializeComponent();
        }
    }
}
