using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Designer.Forms
{
    public sealed partial class BugreportWindow : Window
    {
        public BugreportWindow()
        {
            InitializeComponent();
        }

        public string GetText()
        {
            return BugTextBox.Text;
        }

        public void SetText(string ex)
        {
            BugTextBox.Text = ex;
        }

        void buttonCopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(BugTextBox.Text);
        }

        void hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            HyperlinkNavigator.OnRequestNavigate(e);
        }
    }
}
