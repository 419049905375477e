/*
 * Collects four key fields, attempts activation through LicenseInfo, and keeps the outcome for
 * callers to read through IsAccepted once ShowDialog returns.
 */
using System;
using System.Windows;

namespace Designer.Forms
{
    public sealed partial class Registration : Window
    {
        private bool _registered;

        public Registration()
        {
            InitializeComponent();
            HomepageLink.NavigateUri = new Uri(StringTable.ResolveString(-1319287878), UriKind.RelativeOrAbsolute);
            HelpRun.Text = StringTable.ResolveString(-1319287878);
        }

        private void OkClicked(object sender, RoutedEventArgs e)
        {
            var helper = new LicenseInfo();
            // Box4 is passed ahead of Box1 to Box3. Success needs activation and both expiry
            // checks to pass, and the checks are skipped if activation fails.
            _registered = helper.Activate(Box4.Text, Box1.Text, Box2.Text, Box3.Text) &&
                          !helper.IsExpired() &&
                          !helper.IsTrialExpired();

            DialogResult = _registered;
            Close();
        }

        /// <summary>
        /// Stays false unless OK succeeded, so closing any other way reads as not accepted.
        /// </summary>
        public bool IsAccepted()
        {
            return _registered;
        }

        private void hlRequestKey_Click(object sender, RoutedEventArgs e)
        {
            HyperlinkNavigator.OpenUrl(StringTable.ResolveString(-1319287878));
        }
    }
}
