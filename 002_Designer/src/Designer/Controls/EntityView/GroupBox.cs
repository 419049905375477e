using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a group box: a frame with its caption.
    /// </summary>
    public class GroupBox : System.Windows.Controls.GroupBox, ITextStyled
    {
        public string Text
        {
            get { return (string)Header; }
            set { Header = value; }
        }

        public Brush ForegroundBrush
        {
            get { return BrushValue.Get(this, ForegroundProperty); }
            set { BrushValue.Set(this, ForegroundProperty, value); }
        }

        public Brush BackgroundBrush
        {
            get { return BrushValue.Get(this, BackgroundProperty); }
            set { BrushValue.Set(this, BackgroundProperty, value); }
        }
    }
}
