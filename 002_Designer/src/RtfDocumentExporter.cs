/*
 * Builds one WPF FlowDocument from one or more project documents and writes it to a file as RTF.
 * For each document it renders the document, then adds a bold title, a capture of the rendered
 * canvas, and one paragraph per note. Multiple documents are joined with a marker paragraph, and
 * that marker text is replaced line by line in the RTF output when the file is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Designer.Core.Documents;
using Designer.Core.Entity;
using Designer.Core.Entity.Notes;

internal sealed class RtfDocumentExporter : ProjectDocumentBase
{
    public RtfDocumentExporter(ImageStore imageStore, ControlRepository controlRepository) :
        base(imageStore, controlRepository)
    {
    }

    public override void ExportDocument(AbstractDocumentInfo document, string fileName)
    {
        var flowDocument = new FlowDocument();

        AppendDocument(flowDocument, document);

        SaveAsRtf(flowDocument, fileName);
    }

    public override void ExportDocuments(IEnumerable<DocumentInfo> documents, string fileName)
    {
        var flowDocument = new FlowDocument();

        // A separator goes between documents and never before the first one; an empty sequence
        // still writes a file.
        var isFirst = true;
        foreach (DocumentInfo document in documents)
        {
            if (isFirst)
                isFirst = false;
            else
                AddDocumentSeparator(flowDocument);

            AppendDocument(flowDocument, document);
        }

        SaveAsRtf(flowDocument, fileName);
    }

    private void AddDocumentSeparator(FlowDocument flowDocument)
    {
        flowDocument.Blocks.Add(new Paragraph(new Run(StringTable.ResolveString(-1319282624))));
    }

    private void AppendDocument(FlowDocument flowDocument, AbstractDocumentInfo document)
    {
        // Rendering must come first so the captured canvas shows this document, and the reset
        // afterwards clears it before the next document renders.
        documentService.RenderDocument(document);

        AppendTitle(document.Name, flowDocument);
        AppendImage(
            ImageCapture.CaptureElement(documentService.GetCanvas())
             , flowDocument);
        AppendNotes(document.GetData()
            .GetNotes()
            , flowDocument);

        documentService.ResetRenderer();
    }

    private void AppendTitle(string title, FlowDocument flowDocument)
    {
        Paragraph paragraph;
        // KeepWithNext keeps the title on the same page as the image that follows.
        flowDocument.Blocks.Add(paragraph = new Paragraph { KeepWithNext = true });

        paragraph.Inlines.Add(title);
        paragraph.FontWeight = FontWeights.SemiBold;
    }

    private void AppendImage(RenderTargetBitmap bitmap, FlowDocument flowDocument)
    {
        var image = new System.Windows.Controls.Image();
        image.Source = bitmap;

        // Wide captures are scaled to 600 wide with the aspect ratio kept; for example, 1200x900
        // gives 600x450, using integer division.
        if (bitmap.PixelWidth > 600)
        {
            image.Width = 600;
            image.Height = (bitmap.PixelHeight*600)/bitmap.PixelWidth;
        }

        var container = new BlockUIContainer(image);
        flowDocument.Blocks.Add(container);

        Paragraph paragraph;
        // Adds two empty paragraphs to space the image from the notes.
        flowDocument.Blocks.Add(paragraph = new Paragraph());

        flowDocument.Blocks.Add(paragraph = new Paragraph());
    }

    private void AppendNotes(IEnumerable<Note> notes, FlowDocument flowDocument)
    {
        Paragraph paragraph;
        foreach (Note note in notes)
        {
            flowDocument.Blocks.Add(paragraph = new Paragraph());

            paragraph.Inlines.Add(note.Text);

            // Adds an empty paragraph after each note as spacing.
            flowDocument.Blocks.Add(paragraph = new Paragraph());
        }
    }

    private void SaveAsRtf(FlowDocument flowDocument, string fileName)
    {
        var range = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
        // Passing false to StreamWriter overwrites any existing file.
        using (var writer = new StreamWriter(fileName, false))
        {
            using (var stream = new MemoryStream())
            {
                range.Save(stream, DataFormats.Rtf);
                // Save leaves the stream at its end, so it is rewound; otherwise the reader would
                // get no lines.
                stream.Seek(0, SeekOrigin.Begin);

                using (var reader = new StreamReader(stream))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Replaces the separator text added by AddDocumentSeparator with another
                        // string in each RTF line.
                        line = line.Replace(StringTable.ResolveString(-1319282624), StringTable.ResolveString(-1319282261));
                        writer.WriteLine(line);
                    }

                    writer.Close();
                    reader.Close();
                }
            }
        }
    }
}
