using System.Windows;
using System.Windows.Controls;

namespace Designer.Forms
{
    public sealed partial class DoYouWantToDelete : Window
    {
        private bool _yes;
        public DoYouWantToDelete()
        {
            InitializeComponent();
        }

        public bool IsConfirmed()
        {
            return _yes;
        }

        public void SetMessage(string text)
        {
            MessageText.Text = text;
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            _yes = true;
            Close();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            _yes = false;
            Close();
        }
    }
}
