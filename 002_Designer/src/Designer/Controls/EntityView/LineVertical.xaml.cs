using System.Windows;
using System.Windows.Controls;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// Interaction logic for LineVertical.xaml
    /// </summary>
    public partial class LineVertical : AbstractLine
    {
        /// <summary>
        /// The vertical look comes from the markup loaded here.
        /// </summary>
        public LineVertical()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The stroke of the markup is as thick as the line.
        /// </summary>
        public override double Thickness
        {
            get { return base.Thickness; }
            set { base.Thickness = value; Stroke.Width = value; }
        }
    }
}
