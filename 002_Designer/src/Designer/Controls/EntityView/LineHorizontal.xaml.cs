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
        /// Adds no members of its own; the horizontal look comes only from the markup loaded here.
        /// </summary>
        public LineHorizontal()
        {
            InitializeComponent();
        }
    }
}
