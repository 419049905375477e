/*
 * Opens a link's URI by handing it to the operating system through Process.Start.
 */
using System.Diagnostics;
using System.Windows.Navigation;

sealed class HyperlinkNavigator
{
    public static void OnRequestNavigate(RequestNavigateEventArgs e)
    {
        OpenUrl(e.Uri.ToString());
    }

    public static void OpenUrl(string url)
    {
        Process.Start(new ProcessStartInfo(url));
    }
}
