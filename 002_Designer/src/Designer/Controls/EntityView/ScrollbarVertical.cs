using System.Windows.Controls;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a vertical scrollbar.
    /// </summary>
    public class ScrollbarVertical : Scrollbar
    {
        public ScrollbarVertical()
        {
            Bar.Orientation = Orientation.Vertical;
        }
    }
}
