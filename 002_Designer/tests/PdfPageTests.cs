using System;
using System.IO;
using System.Windows;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

// The pages of the PDF export; the text on them needs PdfRenderer, whose IRenderer names a WPF type.
public class PdfPageTests
{
    [Fact]
    public void EachPageTheExportAsksForIsANewA4PortraitPageOfTheSavedPdf()
    {
        var pages = new PdfPageSource(new PdfDocument());
        Size first = pages.GetMeasurer().ComputeSize();
        pages.GetMeasurer();
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
        pages.Save(path);
        Assert.Equal(new Size(595, 842), new Size(Math.Round(first.Width), Math.Round(first.Height)));
        using (PdfDocument saved = PdfReader.Open(path, PdfDocumentOpenMode.Import))
        {
            Assert.Equal(2, saved.PageCount);
            Assert.True(saved.Pages[1].Height.Point > saved.Pages[1].Width.Point);
        }
        File.Delete(path);
    }
}
