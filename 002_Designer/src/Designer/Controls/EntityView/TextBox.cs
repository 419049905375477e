using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a text box: shows its text and takes no input on the page.
    /// </summary>
    public class TextBox : System.Windows.Controls.TextBox, ITextStyled
    {
        public TextBox()
        {
            IsReadOnly = true;
            Focusable = false;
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
