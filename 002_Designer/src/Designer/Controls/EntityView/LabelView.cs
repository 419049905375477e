using System.Windows.Controls;
using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a label: its text in its colours.
    /// </summary>
    public class LabelView : Label, ITextStyled
    {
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
