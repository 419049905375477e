/// <summary>
/// What an export takes in: every page, the current page, or nothing.
/// </summary>
internal enum DocumentDescriptor
{
    bExportAll,
    bExportCurrent,
    bDontExport
}
