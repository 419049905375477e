using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a button with its caption.
    /// </summary>
    public class Button : System.Windows.Controls.Button, ITextStyled
    {
        public Button()
        {
            Focusable = false;
        }

        public string Text
        {
            get { return (string)Content; }
            set { Content = value; }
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
