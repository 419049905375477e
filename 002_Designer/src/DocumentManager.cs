/*
 * Keeps the in-memory project, a list of documents and one of user controls, in step with the
 * package file held by a DocumentRepository. A document's contents are read into a DocumentState
 * on demand and written back as a package entry. The entry's name comes from the shared
 * DocumentNameBuilder visitor. The project's document and user-control lists are rewritten through
 * DocumentChangeNotifier whenever an entry is added, deleted or renamed. Most repository reads and
 * writes run under _syncObject. Document ids count up from _currentDocumentIdent: ResetProject
 * sets it to zero and LoadProject sets it to the highest id found.
 */
using System;
using System.Globalization;
using System.IO.Packaging;
using System.Linq;
using System.Collections.Generic;

using Designer.Core.Entity;
using Designer.Core.Documents;
using Designer.Core.Collection;

sealed class DocumentManager
{
    readonly DocumentRepository _fileSavingPresenter = new DocumentRepository();
    /// <summary>
    /// Last id handed out by CreateDocument; the next document gets one more.
    /// </summary>
    int _currentDocumentIdent;
    Project _project;
    /// <summary>
    /// One instance serves every call, so its Name is valid only until the next AcceptVisitor and
    /// must be read straight after the visit.
    /// </summary>
    readonly DocumentNameBuilder _stockUnsavedDocumentsVisitor;
    readonly DocumentChangeNotifier _documentChangeNotifier;
    readonly DocumentDeleter _removeDocumentInfoVisitor;
    readonly object _syncObject = new object();

    public DocumentManager()
    {
        // The notifier gets the two list-saving methods, so visiting a document rewrites the
        // document list and visiting a user control rewrites the user-control list.
        _documentChangeNotifier = new DocumentChangeNotifier(SaveDocumentsInfo, SaveUserControlsInfo);
        // The deleter reads this manager's _project when it visits, so it sees a project replaced
        // later by LoadProject or ResetProject.
        _removeDocumentInfoVisitor = new DocumentDeleter(this);
        _stockUnsavedDocumentsVisitor = new DocumentNameBuilder();
        ResetProject();
    }

    public List<DocumentInfo> GetDocuments()
    {
        return _project.DocumentsInfo;
    }

    public IEnumerable<UserControlDocumentInfo> GetUserControls()
    {
        return _project.UserControlsInfo;
    }

    public ImageStore GetImageSourceProvider()
    {
        return _fileSavingPresenter.GetImageStore();
    }
    
    /// <summary>
    /// Replaces the project with an empty one and resets the repository; numbering restarts, so the
    /// next CreateDocument gets id 1.
    /// </summary>
    public void ResetProject()
    {
        _currentDocumentIdent = 0;

        _project = new Project();
        _fileSavingPresenter.Reset();
    }

    public DocumentInfo CreateDocument()
    {
        // The counter goes up before use, so ids start at 1; after two creations the third
        // document gets id 3. Its name is a fixed table string followed by that id.
        _currentDocumentIdent++;

        var documentInfo = new DocumentInfo(_currentDocumentIdent, StringTable.ResolveString(-1319278032) + _currentDocumentIdent);
        _project.Add(documentInfo);

        return documentInfo;
    }

    public UserControlDocumentInfo CreateUserControl()
    {
        // User controls get a fresh GUID string as id and leave the document counter untouched.
        var id = Guid.NewGuid();
        var userControlDocument = new UserControlDocumentInfo(id.ToString(), StringTable.ResolveString(-1319278033));
        _project.Add(userControlDocument);

        return userControlDocument;
    }

    /// <summary>
    /// Reads the element store of every document through GetData(), so every document needs loaded
    /// state, as LoadDocuments gives.
    /// </summary>
    public ICountedCollection<DocumentInfo> FindDocuments(string name)
    {
        var documentsInfo = new ListE<DocumentInfo>();

        foreach (var documentInfo in GetDocuments())
        {
            if (documentInfo.GetData().GetElementStore().ContainsReference(name))
            {
                documentsInfo.Add(documentInfo);
            }
        }

        return documentsInfo;
    }  

    public Project LoadProject(string path)
    {
        lock (_syncObject)
        {
            _project = _fileSavingPresenter.Open(path);

            // Continues numbering after the highest stored id, so new documents do not reuse one:
            // ids 1, 4 and 2 set the counter to 4 and the next document gets 5; an empty project
            // gives 0.
            _currentDocumentIdent = _project.DocumentsInfo.Count > 0 ? _project.DocumentsInfo.Max(documentInfo => documentInfo.Id) : 0;

            return _project;
        }
    }

    public string GetFilePath()
    {
        return _fileSavingPresenter.GetFilePath();
    }

    public bool IsOpen()
    {
        return _fileSavingPresenter.IsSavedFile();
    }

    public bool IsTemporal()
    {
        return _fileSavingPresenter.IsTemporal();
    }
    
    public void LoadDocument(AbstractDocumentInfo documentInfo)
    {
        // A document never written to the package has nothing to read, so it starts with an empty
        // state.
        if (!documentInfo.IsInPackage())
        {
            documentInfo.SetData(new DocumentState());
            return;
        }

        lock (_syncObject)
        {
            OpenDocument(documentInfo);
        }
    }

    /// <summary>
    /// Callers hold _syncObject. The visitor builds the entry name, the entry is read, and a new
    /// DocumentState built from it replaces the info's data; the raw document is also returned.
    /// </summary>
    Document OpenDocument(AbstractDocumentInfo documentInfo)
    {
        documentInfo.AcceptVisitor(_stockUnsavedDocumentsVisitor);
        var document = _fileSavingPresenter.ReadDocument(_stockUnsavedDocumentsVisitor.Name);

        var changeState = new DocumentState();
        changeState.LoadDocument(document);
        documentInfo.SetData(changeState);

        return document;
    }

    public void ReleaseDocument(AbstractDocumentInfo documentInfo)
    {            
        // Drops the loaded state with any unsaved edits; LoadDocuments reads an in-package entry
        // again later.
        documentInfo.SetData(null);
    }

    public void UpdateDocument(AbstractDocumentInfo documentInfo)
    {
        // A project of an older format is saved whole, so it is upgraded only once complete.
        if (NeedsUpgrade())
        {
            SaveAll();
            return;
        }
        lock (_syncObject)
        {
            // Writes the state's document under the entry name, then calls Reset on the state once
            // it has been written.
            documentInfo.AcceptVisitor(_stockUnsavedDocumentsVisitor);
            _fileSavingPresenter.SaveDocument(documentInfo.GetData().CreateDocument(), _stockUnsavedDocumentsVisitor.Name);
            documentInfo.GetData().Reset();

            // On a first save the entry is flagged before the list is rewritten, because the saved
            // lists hold only in-package entries and would otherwise leave the new one out.
            if (!documentInfo.IsInPackage())
            {
                documentInfo.SetInPackage(true);
                documentInfo.AcceptVisitor(_documentChangeNotifier);
            }
        }
    }

    public void SaveAll()
    {            
        lock (_syncObject)
        {
            // Documents and controls are written before the two lists, so entries saved for the
            // first time are already flagged and appear in the lists.
            _saveDocuments(GetDocuments());
            _saveDocuments(GetUserControls());
            SaveUserControlsInfo();
            SaveDocumentsInfo();
        }
    }
    
    void _saveDocuments(IEnumerable<AbstractDocumentInfo> documents)
    {
        foreach (var document in documents)
        {
            // Entries with no loaded state are skipped and their package copy stays as it is.
            if (document.GetData() != null)
            {
                document.AcceptVisitor(_stockUnsavedDocumentsVisitor);
                _fileSavingPresenter.SaveDocument(document.GetData().CreateDocument(), _stockUnsavedDocumentsVisitor.Name);
                document.SetInPackage(true);
                document.GetData().Reset();
            }
        }
    }

    public void CloseDocument(AbstractDocumentInfo documentInfo)
    {
        lock (_syncObject)
        {
            // The entry leaves the project first, so the list rewritten below no longer holds it;
            // an entry never saved only leaves the project.
            documentInfo.AcceptVisitor(_removeDocumentInfoVisitor);
            if (documentInfo.IsInPackage())
            {
                documentInfo.AcceptVisitor(_stockUnsavedDocumentsVisitor);
                _fileSavingPresenter.DeleteEntry(_stockUnsavedDocumentsVisitor.Name);

                documentInfo.AcceptVisitor(_documentChangeNotifier);
            }
            documentInfo.SetData(null);
        }
    }

    public void SaveProjectAs(string filePath)
    {
        lock (_syncObject)
        {
            // Moves the repository to the new path and writes both lists; loaded document contents
            // are not written here.
            _fileSavingPresenter.SaveAs(filePath);
            SaveUserControlsInfo();
            SaveDocumentsInfo();
        }
    }

    public void SaveAllAs(string filePath)
    {
        lock (_syncObject)
        {
            // Moves the repository to the new path, then writes every loaded document and both
            // lists.
            _fileSavingPresenter.SaveAs(filePath);
            SaveAll();
            SaveDocumentsInfo();
            SaveUserControlsInfo();
        }
    }

    public void UpdatePackImageList()
    {
        lock (_syncObject)
        {
            // Pruning runs only for a saved file whose project needs no upgrade; the image counter
            // is refreshed in either case.
            if (_fileSavingPresenter.IsSavedFile() && !_project.NeedUpgrade)
            {
                var usedImages = new HashSet<string>();

                foreach (var documentInfo in _project.DocumentsInfo.Concat<AbstractDocumentInfo>(_project.UserControlsInfo))
                {
                    if (documentInfo.IsInPackage())
                    {
                        IEnumerable<Element> elements;
                        // A loaded state is used as it stands, so unsaved image changes count;
                        // otherwise the package copy of the entry is read.
                        if (documentInfo.GetData() != null)
                        {
                            elements = documentInfo.GetData().GetElementStore().GetElements();
                        }
                        else
                        {
                            documentInfo.AcceptVisitor(_stockUnsavedDocumentsVisitor);
                            var document = _fileSavingPresenter.ReadDocument(_stockUnsavedDocumentsVisitor.Name);
                            elements = document.Elements;
                        }

                        foreach (var element in elements)
                        {
                            var image = element as Image;
                            if (image != null && image.Place == Image.ImagePlace.Pack)
                            {
                                // The image path is turned into a package part name; for example
                                // the relative path "images/a.png" becomes "/images/a.png".
                                usedImages.Add(PackUriHelper.CreatePartUri(new Uri(image.Path, UriKind.Relative)).OriginalString);
                            }
                        }
                    }
                }

                _fileSavingPresenter.RemoveUnusedImages(usedImages);
            }

            _fileSavingPresenter.GetImageStore().RefreshImageCounter();
        }
    }

    void SaveDocumentsInfo()
    {
        var documentsInfo = _project.DocumentsInfoList;

        // If any document is not yet in the package, a filtered copy is saved, so the list never
        // names an entry that was not written: with document 1 saved and document 2 new, the list
        // holds only document 1.
        if (_project.DocumentsInfo.Exists(documentInfo => !documentInfo.IsInPackage()))
        {
            documentsInfo = new DocumentsInfoList(_project.DocumentsInfo.FindAll(documentInfo => documentInfo.IsInPackage()));
        }

        _fileSavingPresenter.SaveDocumentsInfo(documentsInfo, _project);
    }

    void SaveUserControlsInfo()
    {
        var userControlsInfo = _project.UserControlsInfoList;

        if (_project.UserControlsInfo.Exists(userControlInfo => !userControlInfo.IsInPackage()))
        {
            userControlsInfo = new UserControlsInfoList(_project.UserControlsInfo.FindAll(userControlInfo => userControlInfo.IsInPackage()));
        }

        _fileSavingPresenter.SaveUserControlsInfo(userControlsInfo, _project);
    }
    
    public List<DocumentInfo> LoadDocuments()
    {
        lock (_syncObject)
        {
            foreach (var documentInfo in _project.DocumentsInfo)
            {
                // Only saved documents with no loaded state are read; open documents keep their
                // edits.
                if (documentInfo.IsInPackage() && documentInfo.GetData() == null)
                {
                    OpenDocument(documentInfo);
                }
            }
            return _project.DocumentsInfo;
        }
    }

    public void RenameDocument(AbstractDocumentInfo documentInfo, string name)
    {
        lock (_syncObject)
        {
            // Renaming to the same name does nothing.
            if (documentInfo.Name != name)
            {
                var oldName = documentInfo.Name;
                documentInfo.Name = name;
                // For a saved entry the list is rewritten at once; if that throws, the old name is
                // restored so memory matches the package, and the error goes on. An unsaved
                // entry's new name reaches the package on its first save.
                if (documentInfo.IsInPackage())
                {
                    try
                    {
                        documentInfo.AcceptVisitor(_documentChangeNotifier);
                    }
                    catch
                    {
                        documentInfo.Name = oldName;
                        throw;
                    }
                }
            }
        }
    }

    public IEnumerable<UserControlDocumentInfo> LoadUserControls()
    {
        lock (_syncObject)
        {
            foreach (var userControlInfo in _project.UserControlsInfo)
            {
                // As for documents: only saved entries with no loaded state are read, so a new
                // control has no part to read and an open one keeps its edits.
                if (userControlInfo.IsInPackage() && userControlInfo.GetData() == null)
                {
                    OpenDocument(userControlInfo);
                }
            }
            return _project.UserControlsInfo;
        }
    }

    /// <summary>
    /// Linear search by id; returns null when no user control matches.
    /// </summary>
    public UserControlDocumentInfo FindUserControlById(string id)
    {
        foreach (var userControlDocument in _project.UserControlsInfo)
        {
            if (userControlDocument.Id == id)
            {
                return userControlDocument;
            }
        }

        return null;
    }

    public void CreateTemporal()
    {
        _fileSavingPresenter.CreateTemporal();
    }

    public void DiscardTemporal()
    {
        _fileSavingPresenter.DiscardTemporal();
    }

    public Guid GetProjectGuid()
    {
        return _project.Guid;
    }

    public bool NeedsUpgrade()
    {
        return _project.NeedUpgrade;
    }

    /// <summary>
    /// Builds an entry name from a table prefix, the id and a table suffix; documents and user
    /// controls use different prefixes. The id is formatted with the invariant culture, so a name
    /// does not depend on the machine's locale.
    /// </summary>
    sealed class DocumentNameBuilder : IDocumentActivationHandler
    {
        public string Name { get; private set; }

        public void VisitDocument(DocumentInfo documentInfo)
        {
            Name = StringTable.ResolveString(-1319277850) + documentInfo.Id.ToString(CultureInfo.InvariantCulture) + StringTable.ResolveString(-1319277868);
        }

        public void VisitUserControl(UserControlDocumentInfo userControlInfo)
        {
            Name = StringTable.ResolveString(-1319277885) + userControlInfo.Id.ToString(CultureInfo.InvariantCulture) + StringTable.ResolveString(-1319277868);
        }
    }

    sealed class DocumentDeleter : IDocumentActivationHandler
    {
        readonly DocumentManager _documentManager;

        public DocumentDeleter(DocumentManager documentManager)
        {
            _documentManager = documentManager;
        }

        public void VisitDocument(DocumentInfo documentInfo)
        {
            _documentManager._project.Delete(documentInfo);
        }

        public void VisitUserControl(UserControlDocumentInfo userControlInfo)
        {
            _documentManager._project.Delete(userControlInfo);
        }
    }

    /// <summary>
    /// Calls the action for the visited kind; the info passed in is not used.
    /// </summary>
    sealed class DocumentChangeNotifier : IDocumentActivationHandler
    {
        readonly Action _documentChanged;
        readonly Action _userControlChanged;

        public DocumentChangeNotifier(Action documentChanged, Action userControlChanged)
        {
            _documentChanged = documentChanged;
            _userControlChanged = userControlChanged;
        }

        public void VisitDocument(DocumentInfo documentInfo)
        {
            _documentChanged();
        }

        public void VisitUserControl(UserControlDocumentInfo userControlInfo)
        {
            _userControlChanged();
        }
    }
}
