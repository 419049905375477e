namespace Iconifier
{
    /// <summary>
    /// When MainForm.Backup backs the shortcuts up before they are changed.
    /// </summary>
    public enum BackupInterval
    {
        EveryTime,
        OnceAWeek,
        Never
    }
}
