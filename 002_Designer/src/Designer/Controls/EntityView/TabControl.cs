using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a tab control; its tabs are filled by the element info.
    /// </summary>
    public class TabControl : System.Windows.Controls.TabControl, IBackgroundStyled
    {
        public TabControl()
        {
            Focusable = false;
        }

        public Brush BackgroundBrush
        {
            get { return BrushValue.Get(this, BackgroundProperty); }
            set { BrushValue.Set(this, BackgroundProperty, value); }
        }
    }
}
