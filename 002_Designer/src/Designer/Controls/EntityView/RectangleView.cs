using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a rectangle: a framed area with its background.
    /// </summary>
    public class RectangleView : Border, IBackgroundStyled
    {
        public RectangleView()
        {
            BorderThickness = new Thickness(1);
        }

        public Brush BackgroundBrush
        {
            get { return Background; }
            set { Background = value; }
        }
    }
}
