using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a date picker: the date's text with the calendar button.
    /// </summary>
    public class DatePicker : System.Windows.Controls.DatePicker, ITextStyled
    {
        public DatePicker()
        {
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
