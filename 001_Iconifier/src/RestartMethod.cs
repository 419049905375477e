namespace Iconifier
{
    /// <summary>
    /// How the shell is made to pick up changed icons.
    /// </summary>
    public enum RestartMethod
    {
        NotifyChange,
        RestartExplorer,
        RebootComputer
    }
}
