using System.Windows;
using Designer.Forms;
using Designer.Properties;

/// <summary>
/// This class provid interface for work with FreeTrial.
/// </summary>
internal sealed class TrialNagPresenter
{
    private Window designerWindow;

    /// <summary>
    /// Stores the main window of the application.
    /// </summary>
    /// <param name="designer">MainWindow of application.</param>
    public TrialNagPresenter(Window designer)
    {
        designerWindow = designer;
    }

    /// <summary>
    /// Check if the app is FreeTrial version.
    /// </summary>
    public void ShowLicenseNag()
    {
        LicenseInfo register = new LicenseInfo();
        register.Load();

        // An activated licence shows a dialog only when it is expired or past its trial, and then
        // closes the main window. Otherwise nothing is shown.
        if (register.IsActivated())
        {
            if (register.IsExpired())
            {
                NagScreen dialog = new NagScreen(designerWindow, Resources.SInfOutOfDate);
                ShowModal(dialog);
                designerWindow.Close();
                return;
            }
            else if (register.IsTrialExpired())
            {
                NagScreen dialog = new NagScreen(designerWindow, Resources.SInfLastDay);
                ShowModal(dialog);
                designerWindow.Close();
                return;
            }
        }
        else
        {
            // A licence that is not activated always shows the reminder.
            NagScreen dialog = new NagScreen(designerWindow, register.GetRemainingDays());
            ShowModal(dialog);

            // Remaining days are read again after the dialog. The window closes when zero or fewer
            // days remain.
            if (register.GetRemainingDays() < 1)
                designerWindow.Close();
        }
    }

    /// <summary>
    /// Open dialog on top of designer and set it windows as owner.
    /// </summary>
    /// <param name="dialog">Dialog for showing modal.</param>
    private void ShowModal(Window dialog)
    {
        // The owner is set before ShowDialog so the dialog is centred on, and stays above, the
        // designer.
        dialog.Owner = designerWindow;
        dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        dialog.ShowDialog();
    }
}
