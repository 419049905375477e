internal sealed class DefaultDocumentType : ContextBase {
	public DefaultDocumentType (IActionScheduler scheduler) : base(scheduler) {
	}
	
	public override DocumentDescriptor CreateModel () {
		// Builds the default document model from the context, with a name taken from the string
		// table.
		return context.GetDocumentDescriptor(StringTable.ResolveString(-1319279750));
	}
	
	public override string GetDisplayName () {
		return context.GetPdfFilePath();
	}
}
