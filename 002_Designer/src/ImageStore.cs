using System;
using System.Collections.Generic;

using System.Windows.Media.Imaging;
using System.IO;
using System.Text.RegularExpressions;

using Designer.Core.Entity;
using static Designer.Core.Entity.Image;
using System.Windows.Media;

public sealed class ImageStore
{
    private ProjectFile archive;
    private int imageCounter;

    public ImageStore(ProjectFile projectFile)
    {
        archive = projectFile;
    }

    /// <summary>
    /// Finds the highest number in names containing $img&lt;digits&gt;_. For example "$img3_a.png"
    /// and "$img12_b.png" give 12, so the next image is numbered 13. Names that do not match are
    /// ignored.
    /// </summary>
    public void RefreshImageCounter()
    {
        imageCounter = 0;
        IEnumerable<string> files = archive.GetEntryNames();

        Regex regex = new Regex(@"\$img([0-9]+)_");
        foreach (string file in files)
        {
            Match match = regex.Match(file);
            if (match.Success)
            {
                imageCounter = Math.Max(imageCounter, Convert.ToInt32(match.Groups[1].Value));
            }
        }
    }

    public string AddImageFile(string filePath)
    {
        if (!archive.IsAttached())
            archive.CreateTemporary();

        // in document is stored an URL like $imgINDEX_filename
        string url = CreateImageName(System.IO.Path.GetFileName(filePath));
        
        // The stored name is returned, so the document can refer to the image by it.
        archive.CopyFileToEntry(filePath, url);

        return url;
    }

    private string CreateImageName(string fileName)
    {
        imageCounter++;
        return "$img" + imageCounter.ToString() + "_" + fileName;
    }

    /// <summary>
    /// The name gets a GUID, so pasted bitmaps never share a file name; for example image 5 becomes
    /// "$img5_$ext_&lt;guid&gt;.png".
    /// </summary>
    public string AddBitmap(BitmapSource image)
    {
        string url = CreateImageName("$ext_" + Guid.NewGuid().ToString() + ".png");
        SaveBitmap(image, url);
        return url;
    }

    public void SaveBitmap(BitmapSource image, string url)
    {
        if (!archive.IsAttached())
            archive.CreateTemporary();

        PngBitmapEncoder encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(image));
        Stream outputStream = archive.CreateImageEntry(url);
        encoder.Save(outputStream);
        outputStream.Close();
    }

    /// <summary>
    /// Common resources load from the relative URI "Image/" + url, and other images load from the
    /// archive entry. OnLoad reads the whole image during EndInit, so the stream can be closed
    /// afterwards. Any failure while decoding returns null, but a failure when opening the entry is
    /// not caught here.
    /// </summary>
    public ImageSource LoadImage(string url, ImagePlace place)
    {
        BitmapImage bitmap = new BitmapImage();
        bitmap.BeginInit();

        System.IO.Stream stream = null;

        if (place == ImagePlace.CommonResources)
        {
            bitmap.UriSource = new Uri("Image/" + url, UriKind.Relative);
        }
        else
        {
            stream = archive.OpenImageEntry(url);
            bitmap.StreamSource = stream;
        }

        try
        {
            // turn image to memory and dispose the path
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.EndInit();

            bitmap.Freeze(); // use the image in other threads than UI thread
        }
        catch (Exception)
        {
            bitmap = null;
        }

        if (stream != null)
        {
            stream.Close();
            stream.Dispose();
        }

        return bitmap;
    }

    public void ResetCounter()
    {
        imageCounter = 0;
    }
    /// <summary>
    /// False when no archive is attached, without asking the archive.
    /// </summary>
    public bool ContainsImage(string url)
    {
        return archive.IsAttached() && archive.EntryExists(url);
    }
}
