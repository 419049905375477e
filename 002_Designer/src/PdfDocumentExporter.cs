/*
 * Exports one or several rendered project documents into a single PDF file. Each export starts
 * with a new PDF page source and a paginator with a 40-unit margin. For each document, it renders
 * the document through the document service, starts a new page, and lays out the document's name,
 * a captured image of the canvas and the notes. It then resets the renderer. The file is saved to
 * the path only after every document has been laid out.
 */
using System.Collections.Generic;
using Designer.Core.Documents;
using Designer.Core.Entity.Notes;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

/* Создание файла PDF */
internal sealed class PdfDocumentExporter : ProjectDocumentBase
{
    private PdfPageSource pageSource;

    private DocumentPaginator paginator;

    public PdfDocumentExporter(ImageStore imageStore, ControlRepository controlRepository) : base(imageStore, controlRepository)
    {
    }

    public override void ExportDocument(AbstractDocumentInfo coreDocumentInfo, string path)
    {
        // This call must come first because it replaces both fields, so every export begins with
        // an empty PDF.
        CreateDocument();
        CreatePagesWithPanelContent(coreDocumentInfo);
        pageSource.Save(path);
    }

    public override void ExportDocuments(IEnumerable<DocumentInfo> coreDocuments, string path)
    {
        CreateDocument();
        foreach (var coreDocument in coreDocuments)
        {
            CreatePagesWithPanelContent(coreDocument);
        }
        pageSource.Save(path);
    }

    private void CreateDocument()
    {
        pageSource = new PdfPageSource(new PdfDocument());
        paginator = new DocumentPaginator(pageSource);
        paginator.SetMargin(40d);
    }

    private void CreatePagesWithPanelContent(AbstractDocumentInfo coreDocumentInfo)
    {
        documentService.RenderDocument(coreDocumentInfo);
        // Flushing here starts each document on its own page.
        paginator.FlushPage();
        CreateDocumentLabel(coreDocumentInfo.Name);
        CreateContentImage();
        CreateNotes(coreDocumentInfo.GetData().GetNotes());
        // The reset comes only after the canvas has been captured, because the capture reads from
        // what was rendered.
        documentService.ResetRenderer();
    }

    private void CreateNotes(IEnumerable<Note> notes)
    {
        foreach (var note in notes)
        {
            paginator.Layout(note.Text);
            // The same resolved string follows each note's text, as it does after the label and
            // the image.
            paginator.Layout(StringTable.ResolveString(-1319277933));
        }
    }

    private void CreateDocumentLabel(string name)
    {
        paginator.Layout(name);
        paginator.Layout(StringTable.ResolveString(-1319277933));
    }

    private void CreateContentImage()
    {
        // The canvas still holds the output of the RenderDocument call that ran earlier for this
        // document.
        var renderTargetBitmap = ImageCapture.CaptureElement(documentService.GetCanvas());
        paginator.DrawImage(renderTargetBitmap);
        paginator.Layout(StringTable.ResolveString(-1319277933));
    }
}
