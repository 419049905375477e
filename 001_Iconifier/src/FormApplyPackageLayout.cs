namespace Iconifier
{
    /// <summary>
    /// The job FormApplyPackage picks folders for; it sets the dialog's texts.
    /// </summary>
    public enum FormApplyPackageLayout
    {
        ApplyPackage,
        RestoreDefaultIcons,
        BackupNow,
        CreatePackage
    }
}
