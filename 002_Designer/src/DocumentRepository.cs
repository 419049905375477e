/*
 * Stores a designer project in a ProjectFile archive as XML entries: a documents list, a
 * user-controls list and one entry per document, with images kept through an ImageStore on the
 * same archive. The archive is detached, temporary or saved; SaveAs turns a temporary archive into
 * a saved file by moving it and copies a saved one. The XmlSerializers are static and built on
 * first use or all at once by Initialize, and Open waits until the document serializer exists.
 * Each save writes one entry and then closes the archive. The save of a list also stamps the
 * archive's format version when the opened project was marked for upgrade.
 */
#region Using

using System;
using System.Windows;


using Designer.Core.Entity;

using System.IO;

using System.Xml.Serialization;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Media;

using System.Windows.Controls;

using static Designer.Core.Entity.Image;
using Designer.Core.Documents;
#endregion using

internal sealed class DocumentRepository
{
    /// <summary>
    /// Null until SaveAs or Open sets it, and Reset clears it again.
    /// </summary>
    private string filePath;

    private ProjectFile archive;

    /// <summary>
    /// Shares this.archive, so the images are stored in the same file as the documents.
    /// </summary>
    private ImageStore imageStore;
    public DocumentRepository()
    {
        this.archive = new ProjectFile();
        this.imageStore = new ImageStore(this.archive);
        this.filePath = null;
    }

    /// <summary>
    /// Supplies the element entity types that the document serializer must accept inside
    /// Document.Elements.
    /// </summary>
    private static ElementInfoRegistry elementInfoRegistry = new ElementInfoRegistry();

    /// <summary>
    /// The three serializers are shared by all instances and created once each, by their getters or
    /// by Initialize.
    /// </summary>
    private static System.Xml.Serialization.XmlSerializer documentSerializer = null;

    private static System.Xml.Serialization.XmlSerializer documentsInfoSerializer = null;

    private static System.Xml.Serialization.XmlSerializer userControlsSerializer = null;
    public ImageStore GetImageStore()
    {
        return this.imageStore;
    }

    public string GetFilePath()
    {
        return this.filePath;
    }

    /// <summary>
    /// Both this and IsTemporal return false while no archive is attached.
    /// </summary>
    public bool IsSavedFile()
    {
        return this.archive.IsAttached() && !this.archive.IsTemporary();
    }

    public bool IsTemporal()
    {
        return this.archive.IsAttached() && this.archive.IsTemporary();
    }
    /// <summary>
    /// XmlSerializer writes and reads derived types in a list only if each is declared. The
    /// override declares every registered entity type plus UserCompositControlReference as an item
    /// of Document.Elements, so each element is read back as its concrete type.
    /// </summary>
    private static System.Xml.Serialization.XmlSerializer GetDocumentSerializer()
    {
        if (documentSerializer == null)
        {
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            XmlAttributes attributes = new XmlAttributes();
            foreach (IElementInfo elementInfo in elementInfoRegistry.GetElementInfos())
            {
                attributes.XmlArrayItems.Add(new XmlArrayItemAttribute(elementInfo.EntityType));
            }
            attributes.XmlArrayItems.Add(new XmlArrayItemAttribute(typeof(UserCompositControlReference)));
            overrides.Add(typeof(Designer.Core.Entity.Document), "Elements", attributes);
            documentSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Designer.Core.Entity.Document), overrides);
        }
        return documentSerializer;
    }

    private static System.Xml.Serialization.XmlSerializer GetDocumentsInfoSerializer()
    {
        if (documentsInfoSerializer == null)
        {
            documentsInfoSerializer = new System.Xml.Serialization.XmlSerializer(typeof(DocumentsInfoList));
        }
        return documentsInfoSerializer;
    }

    private static System.Xml.Serialization.XmlSerializer GetUserControlsSerializer()
    {
        if (userControlsSerializer == null)
        {
            userControlsSerializer = new System.Xml.Serialization.XmlSerializer(typeof(UserControlsInfoList));
        }
        return userControlsSerializer;
    }

    /// <summary>
    /// Returns at once when the target is already the current file, with the paths compared
    /// ignoring case. An attached archive is closed, written to the new path and reopened there. A
    /// detached one is created new at that path.
    /// </summary>
    public void SaveAs(string path)
    {
        if (string.Equals(this.archive.GetPath(), path, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        if (this.archive.IsAttached())
        {
            bool isTemporal = this.archive.IsTemporary();
            this.archive.Close();

            // A file already at the target is removed first, because File.Move and this File.Copy
            // overload both fail when the target exists.
            File.Delete(path);
           
            // A temporary archive is moved, so no temporary file is left behind. A saved one is
            // copied, so the earlier file stays as it was.
            if (isTemporal)
            {
                File.Move(this.archive.GetPath(), path);
            }
            else
            {
                File.Copy(this.archive.GetPath(), path);
            }

            this.archive.Open(path);
            this.filePath = path;
            return;
        }

        // Reached only when no archive is attached, since the attached case returned above.
        if (!this.archive.IsAttached())
        {
            this.archive.CreateNew(path);
            this.filePath = path;
        }
    }

    /// <summary>
    /// Writes the document as indented UTF-8 XML with the shared document serializer.
    /// </summary>
    private void WriteDocument(Designer.Core.Entity.Document document, Stream stream)
    {
        System.Xml.Serialization.XmlSerializer serializer = GetDocumentSerializer();
        XmlTextWriter xmlWriter = new XmlTextWriter(stream, Encoding.UTF8);
        xmlWriter.Formatting = Formatting.Indented;
        serializer.Serialize(xmlWriter, document);
        xmlWriter.Close();
    }

    /// <summary>
    /// The format version picks the layout. Above 5, the documents list and user-controls list are
    /// read, and the project is marked for upgrade below 9; for example version 7 is marked and
    /// version 9 is not. Version 5 and below hold a single "document" entry, which is wrapped as
    /// document 1 named "Default" and always marked.
    /// </summary>
    public Designer.Core.Entity.Project Open(string path)
    {
        this.WaitForSerializers();
        Designer.Core.Entity.Version version = this.archive.Open(path);
        Designer.Core.Entity.Project project = null;
        if (version.DocumentFormatVersion > 5)
        {
            DocumentsInfoList documentsInfo = this.ReadDocumentsInfo();
            Designer.Core.Documents.UserControlsInfoList userControlsInfo = this.ReadUserControlsInfo();
            project = new Designer.Core.Entity.Project(documentsInfo, userControlsInfo);
            project.NeedUpgrade = version.DocumentFormatVersion < 9;
        }
        else
        {
            Designer.Core.Entity.Document document = this.ReadDocument("document");
            DocumentInfo info = new DocumentInfo(1, "Default");
            info.GetData().LoadDocument(document);
            project = new Designer.Core.Entity.Project(info);
            project.NeedUpgrade = true;
        }

        // The counter is rescanned from the entries just opened, so a new image does not reuse a
        // number already in the file.
        imageStore.RefreshImageCounter();
        this.filePath = path;
        return project;
    }

    /// <summary>
    /// Builds the version serializer and all three XML serializers up front, which ends the wait in
    /// WaitForSerializers.
    /// </summary>
    internal static void Initialize()
    {
        ProjectFile.BuildVersionSerializer();
        GetDocumentsInfoSerializer();
        GetDocumentSerializer();
        GetUserControlsSerializer();
    }
    /// <summary>
    /// Polls every 100 ms until the document serializer exists. Open therefore requires that
    /// something, such as Initialize or a document read or write, builds that serializer; otherwise
    /// this loop does not end.
    /// </summary>
    private void WaitForSerializers()
    {
        while (documentSerializer == null)
        {
            System.Threading.Thread.Sleep(100);
        }
    }
    private DocumentsInfoList ReadDocumentsInfo()
    {
        return ReadEntry<DocumentsInfoList>("Documents.xml", GetDocumentsInfoSerializer());
    }

    private Designer.Core.Documents.UserControlsInfoList ReadUserControlsInfo()
    {
        return ReadEntry<Designer.Core.Documents.UserControlsInfoList>("UserCompositControls.xml", GetUserControlsSerializer());
    }

    public Designer.Core.Entity.Document ReadDocument(string name)
    {
        return ReadEntry<Designer.Core.Entity.Document>(name, GetDocumentSerializer());
    }

    /// <summary>
    /// Reads an XML entry; its stream is closed also when the XML cannot be read.
    /// </summary>
    private T ReadEntry<T>(string name, System.Xml.Serialization.XmlSerializer serializer) where T : class
    {
        // The result is null when the entry's root is not a T, because of the as cast.
        Stream stream = this.archive.OpenEntry(name);
        try
        {
            System.Xml.XmlReader xmlReader = XmlReader.Create(stream);
            return serializer.Deserialize(xmlReader) as T;
        }
        finally
        {
            stream.Close();
        }
    }

    /// <summary>
    /// Applies only to a saved, non-temporary archive. Entries named /$img... (part URIs) that are
    /// not in usedImages are deleted, then the archive is flushed.
    /// </summary>
    public void RemoveUnusedImages(HashSet<string> usedImages)
    {
        if (this.archive.IsAttached() && !this.archive.IsTemporary())
        {
            IEnumerable<String> names = this.archive.GetEntryNames();
            foreach (string name in names)
            {
                if (name.StartsWith("/$img") && !usedImages.Contains(name))
                {
                    this.archive.DeleteEntry(name);
                }
            }
            this.archive.Close();
        }
    }

    /// <summary>
    /// Only a temporary archive is closed and deleted; a saved or detached one is left as it is.
    /// </summary>
    public void DiscardTemporal()
    {			
        if (this.archive.IsAttached())
        {
			if(this.archive.IsTemporary())
			{
				this.archive.Close();
				this.archive.DeleteTemporary();
			}
        }
    }

    /// <summary>
    /// The finally block closes the entry stream whether or not serialization fails. On failure the
    /// archive is not closed.
    /// </summary>
    public void SaveDocument(Designer.Core.Entity.Document document, string name)
    {
        Stream stream = this.archive.CreateXmlEntry(name);
        try
        {
            this.WriteDocument(document, stream);
            
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            stream.Close();
        }
        // Closing the archive writes the entry to the file, which stays attached.
        this.archive.Close();
    }

    /// <summary>
    /// Writes the documents list to "Documents.xml"; a pending upgrade is applied in the same save.
    /// </summary>
    public void SaveDocumentsInfo(Designer.Core.Documents.DocumentsInfoList documentsInfo, Designer.Core.Entity.Project project)
    {
        System.Xml.Serialization.XmlSerializer serializer = GetDocumentsInfoSerializer();
        this.SaveXml(project, documentsInfo, "Documents.xml", serializer);
    }

    /// <summary>
    /// Writes the user-controls list to "UserCompositControls.xml" in the same way.
    /// </summary>
    public void SaveUserControlsInfo(Designer.Core.Documents.UserControlsInfoList userControlsInfo, Designer.Core.Entity.Project project)
    {
        System.Xml.Serialization.XmlSerializer serializer = GetUserControlsSerializer();
        this.SaveXml(project, userControlsInfo, "UserCompositControls.xml", serializer);
    }

    private void SaveXml(Designer.Core.Entity.Project project, object content, string name, System.Xml.Serialization.XmlSerializer serializer)
    {
        Stream stream = this.archive.CreateXmlEntry(name);
        XmlTextWriter xmlWriter = new XmlTextWriter(stream, Encoding.UTF8);
        xmlWriter.Formatting = Formatting.Indented;
        serializer.Serialize(xmlWriter, content);
        xmlWriter.Close();
        stream.Close();
        // The version is stamped while the archive is still open, so the Close below writes it
        // together with the entry.
        if (project.NeedUpgrade)
        {
            this.Upgrade(project);
        }
        // Closing the archive writes the index and the stamp to the file, which stays attached.
        this.archive.Close();
    }

    /// <summary>
    /// Clears the flag after writing the version, so later saves do not stamp it again.
    /// </summary>
    private void Upgrade(Designer.Core.Entity.Project project)
    {
        this.archive.WriteVersion();
        project.NeedUpgrade = false;
    }

    public void DeleteEntry(string name)
    {
        this.archive.DeleteEntry(name);
    }

    /// <summary>
    /// Detaches the archive without deleting any file, and sets the image counter back to zero so
    /// the next image is numbered 1.
    /// </summary>
    public void Reset()
    {
        filePath = null;
        archive.Detach();
        imageStore.ResetCounter();
    }

    public void CreateTemporal()
    {
        archive.CreateTemporary();
    }
}
