/// <summary>
/// Undo record for the page size, kept as the width and height to go back to.
/// </summary>
internal sealed class SizeChange : IMessageHandler, IChainedMessageHandler
{
    private double width;
    private double height;

    public SizeChange(double width, double height)
    {
        this.width = width;
        this.height = height;
    }

    public void HandleMessage(UndoRedoManager manager)
    {
        PageSizeController page = manager.GetContext().DocumentView();
        page.SetWidth(width, false);
        page.SetHeight(height, false);
    }

    public IMessageHandler GetNextHandler(UndoRedoManager manager)
    {
        // Records the size the page has now, so it must be created before HandleMessage runs.
        PageSizeController page = manager.GetContext().DocumentView();
        return new SizeChange(page.GetWidth(), page.GetHeight());
    }
}
