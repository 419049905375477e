using System.Windows;
using System.Windows.Controls;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a multi-line text area: a text box whose lines wrap, with a vertical scrollbar.
    /// </summary>
    public class TextBlockEditor : TextBox
    {
        public TextBlockEditor()
        {
            AcceptsReturn = true;
            TextWrapping = TextWrapping.Wrap;
            VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
        }
    }
}
