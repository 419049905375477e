using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Reflection;
using System.Resources;
using System.Xml.Serialization;

/// <summary>
/// The project file: a package whose parts are the index lists, one entry per page or user
/// control, the images and the format stamp. A new project lives in a temporary file until it is
/// saved under a name. The package is opened when a part is first touched and closed by Close, so
/// the file can be moved or copied between the two.
/// </summary>
public sealed class ProjectFile
{
    private static readonly Uri VersionPart = new Uri("/Version.xml", UriKind.Relative);

    private static XmlSerializer versionSerializer;

    private Package package;

    private string path;

    private bool temporal;

    /// <summary>
    /// Whether a file is attached.
    /// </summary>
    public bool IsAttached()
    {
        return this.path != null;
    }

    /// <summary>
    /// Whether the attached file is the temporary one of an unsaved project.
    /// </summary>
    public bool IsTemporary()
    {
        return this.temporal;
    }

    /// <summary>
    /// The attached file.
    /// </summary>
    public string GetPath()
    {
        return this.path;
    }

    /// <summary>
    /// Closes and detaches the file; a temporary file is deleted.
    /// </summary>
    public void Detach()
    {
        this.Close();
        if (this.temporal)
        {
            File.Delete(this.path);
        }
        this.path = null;
        this.temporal = false;
    }

    /// <summary>
    /// Creates a new project file at the path.
    /// </summary>
    public void CreateNew(string path)
    {
        this.Create(path, false);
    }

    /// <summary>
    /// Creates a new temporary project file.
    /// </summary>
    public void CreateTemporary()
    {
        this.Create(Path.GetTempFileName(), true);
    }

    /// <summary>
    /// Builds the format stamp's serializer ahead of the first use.
    /// </summary>
    public static void BuildVersionSerializer()
    {
        GetVersionSerializer();
    }

    private static XmlSerializer GetVersionSerializer()
    {
        if (versionSerializer == null)
        {
            versionSerializer = new XmlSerializer(typeof(Designer.Core.Entity.Version));
        }
        return versionSerializer;
    }

    private void Create(string path, bool temporal)
    {
        this.Detach();
        this.package = Package.Open(path, FileMode.Create, FileAccess.ReadWrite);
        this.path = path;
        this.temporal = temporal;
        this.WriteVersion();
    }

    /// <summary>
    /// Attaches the project file at the path and returns its format stamp. The file is read before
    /// the one attached now is let go, so a file that cannot be read leaves the project as it was.
    /// </summary>
    public Designer.Core.Entity.Version Open(string path)
    {
        // The attached file is closed (it opens again when touched), so the same file can be opened
        // again.
        this.Close();
        Package opened = Package.Open(path, FileMode.Open, FileAccess.ReadWrite);
        Designer.Core.Entity.Version version;
        try
        {
            using (Stream stream = opened.GetPart(VersionPart).GetStream(FileMode.Open, FileAccess.Read))
            {
                version = (Designer.Core.Entity.Version)GetVersionSerializer().Deserialize(stream);
            }
        }
        catch
        {
            opened.Close();
            throw;
        }
        this.Detach();
        this.package = opened;
        this.path = path;
        this.temporal = false;
        return version;
    }

    /// <summary>
    /// Opens an XML entry for writing, replacing what it held.
    /// </summary>
    public Stream CreateXmlEntry(string name)
    {
        return this.CreatePart(name, System.Net.Mime.MediaTypeNames.Text.Xml);
    }

    /// <summary>
    /// Opens an entry for reading.
    /// </summary>
    public Stream OpenEntry(string name)
    {
        return this.GetPackage().GetPart(ToPartUri(name)).GetStream(FileMode.Open, FileAccess.Read);
    }

    private Package GetPackage()
    {
        if (this.package == null)
        {
            this.package = Package.Open(this.path, FileMode.Open, FileAccess.ReadWrite);
        }
        return this.package;
    }

    private Stream CreatePart(string name, string contentType)
    {
        Package package = this.GetPackage();
        Uri uri = ToPartUri(name);
        if (package.PartExists(uri))
        {
            package.DeletePart(uri);
        }
        return package.CreatePart(uri, contentType, CompressionOption.Normal).GetStream(FileMode.Create, FileAccess.Write);
    }

    /// <summary>
    /// Names are taken as part URIs; a name without the leading slash gets it.
    /// </summary>
    private static Uri ToPartUri(string name)
    {
        return PackUriHelper.CreatePartUri(new Uri(name, UriKind.Relative));
    }

    /// <summary>
    /// Writes everything to the file and closes it; the next entry touched opens it again.
    /// </summary>
    public void Close()
    {
        if (this.package != null)
        {
            this.package.Close();
            this.package = null;
        }
    }

    /// <summary>
    /// Copies a file into the entry.
    /// </summary>
    public void CopyFileToEntry(string filePath, string name)
    {
        using (Stream target = this.CreateImageEntry(name))
        using (Stream source = File.OpenRead(filePath))
        {
            source.CopyTo(target);
        }
    }

    /// <summary>
    /// Opens an image entry for writing, replacing what it held.
    /// </summary>
    public Stream CreateImageEntry(string name)
    {
        return this.CreatePart(name, System.Net.Mime.MediaTypeNames.Application.Octet);
    }

    public void DeleteEntry(string name)
    {
        this.GetPackage().DeletePart(ToPartUri(name));
    }

    /// <summary>
    /// The part URIs of the entries, each with its leading slash; none while no file is attached.
    /// </summary>
    public IEnumerable<string> GetEntryNames()
    {
        List<string> names = new List<string>();
        if (this.path == null)
        {
            return names;
        }
        foreach (PackagePart part in this.GetPackage().GetParts())
        {
            names.Add(part.Uri.OriginalString);
        }
        return names;
    }

    /// <summary>
    /// Deletes the temporary file once it is closed, and detaches it.
    /// </summary>
    public void DeleteTemporary()
    {
        this.Close();
        File.Delete(this.path);
        this.path = null;
        this.temporal = false;
    }

    /// <summary>
    /// Opens an image entry for reading. An image the file does not hold (or no file yet) is read
    /// from the program's own pictures, its WPF resources (a new image element's, ImagePlace.Internal);
    /// one found in neither gives no stream, so its view stays blank.
    /// </summary>
    public Stream OpenImageEntry(string name)
    {
        if (this.path == null || string.IsNullOrEmpty(name) || !this.EntryExists(name))
        {
            // The build keeps them in <assembly>.g.resources under the lower-case path without the
            // leading slash.
            Assembly assembly = typeof(ProjectFile).Assembly;
            ResourceSet pictures = new ResourceSet(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources"));
            return pictures.GetObject((name ?? string.Empty).TrimStart('/').ToLowerInvariant()) as Stream;
        }
        return this.OpenEntry(name);
    }

    /// <summary>
    /// Stamps the file with the format this build writes.
    /// </summary>
    public void WriteVersion()
    {
        Stream stream = this.CreateXmlEntry(VersionPart.OriginalString);
        try
        {
            GetVersionSerializer().Serialize(stream, new Designer.Core.Entity.Version { DocumentFormatVersion = Designer.Core.Entity.Version.Current });
        }
        finally
        {
            stream.Close();
        }
    }

    public bool EntryExists(string name)
    {
        return this.GetPackage().PartExists(ToPartUri(name));
    }
}
