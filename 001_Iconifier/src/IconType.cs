namespace Iconifier
{
    /// <summary>
    /// Where an icon's image comes from: the link's default icon, an .ico file, or a resource of an
    /// executable or library.
    /// </summary>
    public enum IconType
    {
        Unknown,
        Default,
        File,
        Resource
    }
}
