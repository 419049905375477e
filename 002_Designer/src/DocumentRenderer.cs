using Designer.Core.Entity;

/// <summary>
/// Draws a whole document onto a canvas host: its size, then a view of each element at its place.
/// </summary>
internal sealed class DocumentRenderer
{
    private CanvasHost host;
    private ControlRepository controls;
    private ElementControlFactory factory;

    public DocumentRenderer(CanvasHost host, ControlRepository controls, ElementControlFactory factory)
    {
        this.host = host;
        this.controls = controls;
        this.factory = factory;
    }

    /// <summary>
    /// A reference to a user control the project no longer has is left out.
    /// </summary>
    public void Draw(Document document)
    {
        host.SetWidth(document.Width);
        host.SetHeight(document.Height);
        foreach (Element element in document.Elements)
        {
            UserCompositControlReference reference = element as UserCompositControlReference;
            if (reference == null || controls.ContainsDocument(reference.Id))
            {
                host.AddChildAt(factory.CreateControl(element), element.X, element.Y);
            }
        }
    }
}
