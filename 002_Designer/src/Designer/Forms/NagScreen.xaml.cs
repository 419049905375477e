/*
 * Shows a reminder window that either just lets the user continue or, in registration mode, closes
 * only after a successful registration. The message constructor always enters registration mode.
 * The day-count constructor enters it only when no days remain. The _showRegistration flag set by
 * ShowRegistrationLevel decides what the continue button does.
 */
using System;
using System.Windows;

namespace Designer.Forms
{
    public sealed partial class NagScreen : Window
    {
        private readonly Window _owner;
        private bool _showRegistration;

        public NagScreen(Window owner, string message)
        {
            InitializeComponent();
            HelpLink.NavigateUri = new Uri(StringTable.ResolveString(-1319287878), UriKind.RelativeOrAbsolute);
            LinkTextRun.Text = StringTable.ResolveString(-1319287878);
            _owner = owner;
            MessageRun.Text = message;

            ShowRegistrationLevel();

            // In this mode the text goes into MessageRun, so the separate MessageBlock is hidden.
            MessageBlock.Visibility = Visibility.Collapsed;
        }

        public NagScreen(Window owner, int daysLeft)
        {
            InitializeComponent();
            HelpLink.NavigateUri = new Uri(StringTable.ResolveString(-1319287878), UriKind.RelativeOrAbsolute);
            LinkTextRun.Text = StringTable.ResolveString(-1319287878);
            _owner = owner;

            // Zero or negative counts show the expired text and switch to registration mode.
            if (daysLeft < 1)
            {
                MessageBlock.Text = StringTable.ResolveString(-1319277795);
                ShowRegistrationLevel();

                return;
            }

            // Exactly one day uses its own string; any other positive count, such as 5, is
            // formatted into the template.
            MessageBlock.Text = daysLeft == 1
                ? StringTable.ResolveString(-1319278407)
                : string.Format(StringTable.ResolveString(-1319277712), daysLeft);
        }

        private void ShowRegistrationLevel()
        {
            ContinueButton.Content = StringTable.ResolveString(-1319278461);
            _showRegistration = true;
        }

        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling or failing registration leaves the reminder open, because Close runs only
            // on acceptance.
            if (_showRegistration)
            {
                var reg = new Registration {Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner};
                reg.ShowDialog();

                if (reg.IsAccepted())
                {
                    Close();
                }
            }
            else
            {
                Close();
            }
        }

        private void btnDesignerLink_Click(object sender, RoutedEventArgs e)
        {
            HyperlinkNavigator.OpenUrl(StringTable.ResolveString(-1319287878));
        }
    }
}
