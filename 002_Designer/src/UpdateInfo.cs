/// <summary>
/// Holds the newest available version and the address of its download.
/// </summary>
internal sealed class UpdateInfo
{
    private string downloadUrl;
    /// <summary>
    /// Holds the default AppVersion until SetVersion is called. downloadUrl stays null until
    /// SetDownloadUrl is called.
    /// </summary>
    private AppVersion version;

    public UpdateInfo()
    {
    }

    public AppVersion GetVersion()
    {
        return version;
    }

    public void SetVersion(AppVersion value)
    {
        version = value;
    }

    public string GetDownloadUrl()
    {
        return downloadUrl;
    }

    public void SetDownloadUrl(string value)
    {
        downloadUrl = value;
    }
}
