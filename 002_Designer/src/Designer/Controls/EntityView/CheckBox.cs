namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a check box: its text, checked or not, greyed when disabled.
    /// </summary>
    public class CheckBox : System.Windows.Controls.CheckBox, ICheckableItem
    {
        public CheckBox()
        {
            Focusable = false;
        }

        public string Text
        {
            get { return (string)Content; }
            set { Content = value; }
        }

        bool ICheckableItem.IsChecked
        {
            get { return IsChecked == true; }
            set { IsChecked = value; }
        }

        public bool IsDisabled
        {
            get { return !IsEnabled; }
            set { IsEnabled = !value; }
        }
    }
}
