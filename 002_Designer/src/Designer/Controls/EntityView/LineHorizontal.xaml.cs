using System.Windows;
using System.Windows.Controls;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// Interaction logic for LineHorizontal.xaml
    /// </summary>
    public partial class LineHorizontal : AbstractLine
    {
        /// <summary>
        /// The horizontal look comes from the markup loaded here.
        /// </summary>
        public LineHorizontal()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The stroke of the markup is as thick as the line.
        /// </summary>
        public override double Thickness
        {
            get { return base.Thickness; }
            set { base.Thickness = value; Stroke.Height = value; }
        }
    }
}
