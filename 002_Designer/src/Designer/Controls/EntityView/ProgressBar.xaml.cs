/*
 * Draws a progress bar by turning the integer Value, Minimum and Maximum into two widths,
 * Completed and Remained, during each arrange pass. The markup loaded by the constructor can bind
 * to those widths; every property is a dependency property flagged AffectsRender, and all numeric
 * ones default to zero.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// Interaction logic for ProgressBar.xaml
    /// </summary>
    public partial class ProgressBar : UserControl
    {
        public static readonly DependencyProperty BackgroundBrushProperty = DependencyProperty.Register("BackgroundBrush", typeof(Brush), typeof(ProgressBar), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(ProgressBar), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender));
        
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(int), typeof(ProgressBar), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(int), typeof(ProgressBar), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Completed and Remained are outputs: ArrangeOverride overwrites both on each pass, so
        /// values set from outside last only until the next arrange.
        /// </summary>
        public static readonly DependencyProperty CompletedProperty = DependencyProperty.Register("Completed", typeof(double), typeof(ProgressBar), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty RemainedProperty = DependencyProperty.Register("Remained", typeof(double), typeof(ProgressBar), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush BackgroundBrush
        {
            get { return (Brush)GetValue(BackgroundBrushProperty); }
            set { SetValue(BackgroundBrushProperty, value); }
        }

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int Minimum 
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public int Maximum
        {
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }
        public double Completed
        {
            get { return (double)GetValue(CompletedProperty); }
            set { SetValue(CompletedProperty, value); }
        }
        public double Remained
        {
            get { return (double)GetValue(RemainedProperty); }
            set { SetValue(RemainedProperty, value); }
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Scales the value's offset from Minimum to the arranged width, e.g. Minimum 0,
            // Maximum 100, Value 25 and width 200 give 25*200/100 = 50 completed and 150 remained.
            // Equal bounds, including the default 0 and 0, give 0 instead of dividing by zero.
            // Value is not clamped, so Value 150 in that range yields 300 completed and -100
            // remained.
            double completed = Maximum == Minimum ? 0 : ((Value - Minimum) * arrangeBounds.Width) / (Maximum - Minimum);
            this.SetValue(CompletedProperty, completed);
            this.SetValue(RemainedProperty, arrangeBounds.Width - completed);

            // The base arrange still lays out the child content across the full bounds.
            return base.ArrangeOverride(arrangeBounds);
        }

        public ProgressBar()
        {
            InitializeComponent();
        }
    }
}
