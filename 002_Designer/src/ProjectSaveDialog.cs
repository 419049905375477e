/// <summary>
/// The ContextBase of the RTF export: asks the window for the export scope and the RTF file path.
/// </summary>
internal sealed class ProjectSaveDialog : ContextBase
{
    public ProjectSaveDialog(IActionScheduler scheduler) : base(scheduler)
    {
    }

    public override DocumentDescriptor AskScope()
    {
        // The scope question is the one the PDF export asks.
        return context.GetDocumentDescriptor(StringTable.ResolveString(-1319279750));
    }

    public override string AskFilePath()
    {
        return context.GetRtfFilePath();
    }
}
