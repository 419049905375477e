/// <summary>
/// Base for contexts that ask the export scope and the file path, holding the scheduler
/// passed in.
/// </summary>
abstract class ContextBase
{
    protected IActionScheduler context;

    public abstract DocumentDescriptor AskScope();

    public abstract string AskFilePath();

    protected ContextBase(IActionScheduler context)
    {
        this.context = context;
    }
}
