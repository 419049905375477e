using System.Windows;
using System.Windows.Controls;

namespace Designer.Forms
{
    public sealed partial class ControlIsUsedInDocuments : Window
    {
        private bool _yes;
        public ControlIsUsedInDocuments()
        {
            InitializeComponent();
        }

        public bool IsConfirmed()
        {
            return _yes;
        }

        public void SetCount(int count)
        {
            CountText.Text = string.Format("Существует {0} документ{1}, использующий этот элемент",
                count, (count > 1 ? "а" : string.Empty));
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
