internal sealed class DefaultDocumentType : ContextBase {
	public DefaultDocumentType (IActionScheduler scheduler) : base(scheduler) {
	}
	
	public override DocumentDescriptor AskScope () {
		// Asks the context for the export scope, with the question taken from the string
		// table.
		return context.GetDocumentDescriptor(StringTable.ResolveString(-1319279750));
	}
	
	public override string AskFilePath () {
		return context.GetPdfFilePath();
	}
}
