using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a horizontal scrollbar; its background is the track's.
    /// </summary>
    public class Scrollbar : UserControl, IBackgroundStyled
    {
        protected readonly ScrollBar Bar = new ScrollBar { Orientation = Orientation.Horizontal, IsHitTestVisible = false };

        public Scrollbar()
        {
            BorderBrush = Brushes.Gray;
            Content = Bar;
        }

        public Brush BackgroundBrush
        {
            get { return BrushValue.Get(Bar, BackgroundProperty); }
            set { BrushValue.Set(Bar, BackgroundProperty, value); }
        }
    }
}
