using System.Windows;

namespace Designer
{
    /// <summary>
    /// The main window.
    /// </summary>
    public partial class Window1 : ClipboardViewerWindow
    {
        /// <summary>
        /// Shows a message to the user.
        /// </summary>
        public void IncreaseVersion(string message)
        {
            MessageBox.Show(this, message, Title);
        }
    }
}
