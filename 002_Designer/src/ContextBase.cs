/// <summary>
/// Base for contexts that build a document model and give a display name, holding the scheduler
/// passed in.
/// </summary>
abstract class ContextBase
{
    protected IActionScheduler context;

    public abstract DocumentDescriptor CreateModel();

    public abstract string GetDisplayName();

    protected ContextBase(IActionScheduler context)
    {
        this.context = context;
    }
}
