using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

/// <summary>
/// Writes the picture of the page's canvas to an image file, encoded by the file's extension (PNG otherwise).
/// </summary>
internal sealed class FileExporter
{
    public void Export(string fileName, Canvas canvas)
    {
        BitmapEncoder encoder;
        switch (Path.GetExtension(fileName).ToLowerInvariant())
        {
            case ".jpg":
            case ".jpeg":
                encoder = new JpegBitmapEncoder();
                break;
            case ".bmp":
                encoder = new BmpBitmapEncoder();
                break;
            case ".gif":
                encoder = new GifBitmapEncoder();
                break;
            case ".tif":
            case ".tiff":
                encoder = new TiffBitmapEncoder();
                break;
            default:
                encoder = new PngBitmapEncoder();
                break;
        }
        encoder.Frames.Add(BitmapFrame.Create(ImageCapture.CaptureElement(canvas)));
        using (FileStream stream = new FileStream(fileName, FileMode.Create))
        {
            encoder.Save(stream);
        }
    }
}
