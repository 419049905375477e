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
        /// Adds no members of its own; the vertical look comes only from the markup loaded here.
        /// </summary>
        public LineVertical()
        {
            InitializeComponent();
        }
    }
}
