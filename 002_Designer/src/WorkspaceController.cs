/*
 * Ties the designer window to the project's documents and the design surface. The constructor
 * registers a handler for each window event, starts repository initialisation on its own thread,
 * and starts the thumbnail worker on a low-priority background thread. The one shared editing
 * state is currentDocument, the document loaded into the surface, and only ActivateView and
 * DetachView change it. Views open through OpenInView, which hooks modification and undo
 * listeners, and close through CloseView, which asks about unsaved changes. New, open and close
 * all pass through SaveWork first, and a Cancel there stops the action.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using Designer.Core.Documents;
using Designer.Core.Entity;
using Designer.Core.Entity.Notes;

internal sealed class WorkspaceController
{
    private IActionScheduler designerWindow;
    private DesignSurface surface;
    private DocumentManager documents;
    private DocumentViewRegistry views;

    /* State. */
    private AbstractDocumentInfo currentDocument;

    private ThumbnailWorker documentGeneratorWork;
    private UserControlSynchronizer synchronizer;
    private Dispatcher dispatcher;
    private Thread documentGenaretorThread;
    /// <summary>
    /// The user-control repository is shared with the surface, the synchronizer and the thumbnail
    /// worker. It is cleared and refilled when a project is loaded or reset.
    /// </summary>
    private ControlRepository controls = new ControlRepository();

    public WorkspaceController(IActionScheduler window, DesignSurface surface)
    {
        // Initialisation runs on its own thread, and the constructor goes on without waiting for
        // it.
        StartRepositoryLoading();
        this.designerWindow = window;
        this.surface = surface;

        documents = new DocumentManager();
        // The surface takes its image cache and user controls from the same objects the
        // synchronizer and thumbnail worker use.
        surface.SetImageCache(documents.GetImageSourceProvider());
        surface.SetUserControls(controls);
        surface.ControlFactory().SetReferenceResolver(controls);
        synchronizer = new UserControlSynchronizer(controls, documents);
        views = new DocumentViewRegistry();

        /* Add events handler to Core project. */
        window.OnInsertElement(new Action<IElementInfo, int>(InsertElement));
        // Refuses when info is the current document, has no elements, or places the current user
        // control. Otherwise the template is inserted at index 0. The template's info
        // is set before these checks either way.
        window.OnInsertUserControl(new Func<UserControlDocumentInfo, bool>((UserControlDocumentInfo info) => {
            // InsertElement below receives this same reference-info object, so it must hold info
            // before the insert.
            surface.ControlFactory().GetUserControlReferenceInfo().UserControlDocumentInfo = info;
            if (currentDocument == info || info.GetData().GetElementStore().GetElements().Count == 0)
                return false;

            UserControlDocumentInfo c = currentDocument as UserControlDocumentInfo;
            if (c != null && controls.ContainsReference(info.Id, c.Id))
            {
                return false;
            }

            InsertElement(surface.ControlFactory().GetUserControlReferenceInfo(), 0);
            return true;
        }));
        window.OnOpenProject(new Action(() => {
            string fileName = designerWindow.GetOpenFilePath();
            // A cancelled open dialog or save prompt skips loading.
            if (fileName == null || !SaveWork())
                return;

            // Loading starts only after every open view has been closed or saved.
            LoadProject(fileName);
        }));
        window.OnSavePage(new Action(SavePage));
        window.OnSaveProjectAs(new Action(() => {
            // A null or empty path cancels silently. Unlike plain save, errors from SaveAllAs are
            // not caught here.
            string fileName = designerWindow.GetSaveFilePath();
            if (!string.IsNullOrEmpty(fileName))
                documents.SaveAllAs(fileName);
        }));
        window.OnSaveProject(new Action(() => {
            try
            {
                // An unnamed project first needs a path from save-as, and cancelling that dialog
                // aborts the save.
                if (!documents.IsOpen() && !ExecuteSaveAsProject())
                    return;

                // The current document is synchronised before SaveAll so edits to a user control
                // reach the documents that place it.
                if (HasDocumnetOpen())
                    currentDocument.AcceptVisitor(synchronizer);
                documents.SaveAll();
            }
            catch (Exception e)
            {
                designerWindow.ShowError(StringTable.ResolveString(-1319285014) + e.Message);
            }
        }));
        window.OnNewPage(new Action(() => {
            // The new page gets a view first, then the list is refreshed and the window is told to
            // open it.
            DocumentInfo document = documents.CreateDocument();
            OpenInView(document);
            UpdateDocumentList();
            designerWindow.OpenDocument(document);
        }));
        window.OnNewProject(new Action(ResetWorkspace));
        // Closing: once nothing is cancelled, the temporary file of a project never saved under a
        // name is removed.
        window.CanClose(new Func<bool>(() => {
            if (!SaveWork())
                return false;
            documents.DiscardTemporal();
            return true;
        }));
        window.OnExportImage(new Action(ExportImage));
        window.OnActivateView(new Action<DocumentViewModel>(ActivateView));
        window.OnCloseView(new Func<DocumentViewModel, bool>(CloseView));
        window.OnAddNote(new Action(() => {
            if (HasDocumnetOpen())
            {
                // The note is created in the current document's note store before the window shows
                // it. With no open document nothing happens.
                Note note = currentDocument.GetData().GetNoteStore().CreateNote();
                designerWindow.AddNote(note);
            }
        }));
        window.OnRemoveNote(new Action<Note>(RemoveNote));
        window.OnMoveNote(new Action<Note, Note>(MoveNote));
        window.OnNoteChanged(new Action<Note>(UpdateNote));
        window.OnExportRtf(new Action(() => {
            // RTF export asks scope and path through ProjectSaveDialog, while PDF export uses
            // DefaultDocumentType.
            ProjectSaveDialog dialog = new ProjectSaveDialog(designerWindow);
            Export(dialog, new RtfDocumentExporter(surface.ImageCache(), surface.UserControls()));
        }));
        window.OnExportPdf(new Action(ExportPdf));
        window.OnDocumentOpened(new Action<AbstractDocumentInfo>(ShowDocument));
        window.OnDeletePage(new Action<DocumentInfo>((DocumentInfo info) =>
        {
            // The view is closed without saving before the document is closed. On failure the
            // error is shown and the list is not refreshed.
            if (designerWindow.ConfirmDeletePage(info.Name))
            {
                try
                {
                    CloseDocumentView(info);
                    documents.CloseDocument(info);
                }
                catch (Exception)
                {
                    designerWindow.ShowError("Error: Document " + info.Name);
                    return;
                }
                UpdateDocumentList();
            }
        }));
        window.OnDocumentTitleChanged(new Action<AbstractDocumentInfo, string>(RenameDocument));
        window.OnNewUserControl(new Action(CreateUserControl));
        window.OnDeleteUserControl(new Action<UserControlDocumentInfo>((UserControlDocumentInfo info) => {
            ICountedCollection<DocumentInfo> usingDocuments = documents.FindDocuments(info.Id);
            // Checked only when some documents use this control. Otherwise the deletion goes ahead
            // without asking.
            if (usingDocuments.Count != 0 && !designerWindow.ConfirmDeleteUserControl(usingDocuments.Count))
                return;

            DeleteUserControl(info);
        }));
        window.OnSelectAll(new Action(SelectAll));

        // The dispatcher of the constructing thread receives the thumbnail renders, so renders run
        // on the thread that built the controller.
        this.dispatcher = Dispatcher.CurrentDispatcher;

        // Started last, because StartThumbnailWorker passes the dispatcher assigned just above.
        StartThumbnailWorker();
    }

    #region Handlers

    private void InsertElement(IElementInfo info, int index)
    {
        // An active insert tool is reused by updating its info. Otherwise a new tool is installed.
        ElementInsertTool tool = surface.CurrentTool() as ElementInsertTool;
        if (tool == null)
        {
            surface.SetCurrentTool(new ElementInsertTool(surface, info, index));
            return;
        }
        tool.UpdateInfo(info, index);
    }

    private void DeleteUserControl(UserControlDocumentInfo info)
    {
        // With no project file yet, a temporary one is made, since the deletion saves the project.
        // A failure to make it aborts the deletion.
        if (!documents.IsOpen() && !documents.IsTemporal())
        {
            try
            {
                documents.CreateTemporal();
            }
            catch (Exception)
            {
                designerWindow.ShowError(StringTable.ResolveString(-1319286410));
                return;
            }
        }

        surface.SetCurrentTool(new CanvasInteraction(surface));
        // The updater gets CloseDocumentView so it can close the views of documents it changes. It
        // also receives the current document.
        UserControlReferenceUpdater updater = new UserControlReferenceUpdater(controls, documents, surface, new Action<AbstractDocumentInfo>(CloseDocumentView));
        updater.UpdateReferences(info, currentDocument);
        UpdateUserControlList();
    }

    private void SelectAll()
    {
        // The tool is installed on the surface before SelectAll so the selection belongs to the
        // active tool.
        CanvasInteraction interaction = new CanvasInteraction(surface);
        surface.SetCurrentTool(interaction);
        interaction.SelectAll();
    }

    private void CloseDocumentView(AbstractDocumentInfo document)
    {
        // Does nothing when the document has no open view.
        DocumentViewModel view = views.GetView(document);
        if (view != null)
            CloseViewWithoutSaving(view);
    }

    private void CreateUserControl()
    {
        UserControlDocumentInfo info = documents.CreateUserControl();
        // The control is in the repository before its view opens and before the list is refreshed.
        controls.Add(info);
        OpenInView(info);
        UpdateUserControlList();
        designerWindow.OpenUserControl(info);
    }

    private void RenameDocument(AbstractDocumentInfo document, string name)
    {
        try
        {
            // If renaming fails, the error is shown and the view keeps its old name.
            documents.RenameDocument(document, name);
        }
        catch (Exception)
        {
            designerWindow.ShowError(StringTable.ResolveString(-1319285080) + document.Name);
            return;
        }

        DocumentViewModel view = views.GetView(document);
        if (view != null)
            view.Name = name;
    }

    /// <summary>
    /// After SaveWork succeeds, replaces the project with a new one holding three empty pages and
    /// shows the first.
    /// </summary>
    public void ResetWorkspace()
    {
        if (!SaveWork())
            return;

        controls.Clear();
        documents.ResetProject();
        // The surface takes the new project's GUID, so clipboard data copied from the previous
        // project counts as another project when pasted.
        surface.SetProjectGuid(documents.GetProjectGuid());
        documents.CreateDocument();
        documents.CreateDocument();
        documents.CreateDocument();
        UpdateDocumentList();
        UpdateUserControlList();
        ShowDocument(documents.GetDocuments()[0]);
    }

    private void ShowDocument(AbstractDocumentInfo document)
    {
        // A document with a view is reactivated. Otherwise OpenInView creates a view and activates
        // it.
        DocumentViewModel view = views.GetView(document);
        if (view == null)
        {
            OpenInView(document);
            return;
        }
        ActivateView(view);
    }

    private void UpdateNote(Note note)
    {
        if (HasDocumnetOpen())
            currentDocument.GetData().GetNoteStore().TouchNote(note);
    }

    private void MoveNote(Note first, Note second)
    {
        if (HasDocumnetOpen())
            currentDocument.GetData().GetNoteStore().MoveNote(first, second);
    }

    private void RemoveNote(Note note)
    {
        if (HasDocumnetOpen())
        {
            currentDocument.GetData().GetNoteStore().RemoveNote(note);
            designerWindow.RemoveNote(note);
        }
    }

    /// <summary>
    /// The project file opened or saved last; null for a new project.
    /// </summary>
    public string GetFilePath()
    {
        return documents.GetFilePath();
    }

    public void LoadProject(string fullFileName)
    {
        // A null path is ignored.
        if (fullFileName == null)
            return;

        Project newProject = null;
        try
        {
            // On failure the error is shown and controls keep their previous content.
            newProject = documents.LoadProject(fullFileName);
            surface.SetProjectGuid(documents.GetProjectGuid());
            designerWindow.OpenDocuments(newProject.DocumentsInfo);
            designerWindow.OpenUserControls(newProject.UserControlsInfo);
        }
        catch (Exception e)
        {
            designerWindow.ShowError(StringTable.ResolveString(-1319285099) + e.Message);
            return;
        }

        // The repository is cleared only after the project loaded without error.
        controls.Clear();
        documents.LoadDocuments();
        IEnumerable<UserControlDocumentInfo> userControls = documents.LoadUserControls();
        // Three passes: every control is in the repository before any is synchronised, and all are
        // synchronised before any thumbnail is rendered.
        foreach (UserControlDocumentInfo info in userControls)
            controls.Add(info);
        foreach (UserControlDocumentInfo info in userControls)
            info.AcceptVisitor(synchronizer);
        // Control thumbnails are rendered at once on this thread, while pages are queued below for
        // the background worker.
        foreach (UserControlDocumentInfo info in userControls)
            documentGeneratorWork.RenderThumbnail(info);

        documentGeneratorWork.EnqueueAll(newProject.DocumentsInfo);

        // Only the first page is opened in a view.
        if (newProject.DocumentsInfo.Count > 0)
            OpenInView(newProject.DocumentsInfo[0]);
    }

    private void SavePage()
    {
        if (!HasDocumnetOpen())
            return;

        try
        {
            // Read before any save-as, so a project just named by save-as takes the SaveAll
            // branch.
            bool isOpen = documents.IsOpen();
            if (!isOpen && !ExecuteSaveAsProject())
                return;

            currentDocument.AcceptVisitor(synchronizer);
            // Only an already open project that needs no upgrade writes just the current document.
            // Every other case saves everything.
            if (isOpen && !documents.NeedsUpgrade())
                documents.UpdateDocument(currentDocument);
            else
                documents.SaveAll();
            // After a save, every page and control is queued for a new thumbnail.
            UpdateThumbnails();
        }
        catch (Exception e)
        {
            designerWindow.ShowError(StringTable.ResolveString(-1319285014) + e.Message);
        }
    }

    private void ExportImage()
    {
        if (!HasDocumnetOpen())
            return;

        string fileName = designerWindow.GetImageFilePath();
        if (fileName != null)
        {
            try
            {
                FileExporter exporter = new FileExporter();
                // Exports the surface canvas, which shows the current document.
                exporter.Export(fileName, surface.Canvas());
            }
            catch (Exception e)
            {
                designerWindow.ShowError(string.Format(StringTable.ResolveString(-1319285045), e.Message));
            }
        }
    }

    private void ExportPdf()
    {
        DefaultDocumentType dialog = new DefaultDocumentType(designerWindow);
        Export(dialog, new PdfDocumentExporter(surface.ImageCache(), surface.UserControls()));
    }

    #endregion

    #region Private helpers

    private void StartRepositoryLoading()
    {
        Thread thread = new Thread(new ThreadStart(DocumentRepository.Initialize));
        thread.Start();
    }

    private void StartThumbnailWorker()
    {
        documentGeneratorWork = new ThumbnailWorker(dispatcher, documents.GetImageSourceProvider(), controls);
        documentGenaretorThread = new Thread(new ThreadStart(() =>
        {
            documentGeneratorWork.RunLoop();
        }));
        // A background thread does not keep the process alive, and lowest priority keeps its
        // polling behind UI work.
        documentGenaretorThread.IsBackground = true;
        documentGenaretorThread.Priority = ThreadPriority.Lowest;
        documentGenaretorThread.Start();
        documentGenaretorThread.Name = "DocumentGenaretorThread";
    }

    private void UpdateDocumentList()
    {
        designerWindow.OpenDocuments(documents.GetDocuments());
    }

    private void UpdateUserControlList()
    {
        designerWindow.OpenUserControls(documents.GetUserControls());
    }

    private bool HasDocumnetOpen()
    {
        // A document counts as open only when it exists and its data is loaded.
        return currentDocument != null && currentDocument.GetData() != null;
    }

    private void OpenInView(AbstractDocumentInfo document)
    {
        designerWindow.Validate();
        DocumentState state = document.GetData();
        // The document's state gets fresh services from the surface before its view is created and
        // shown.
        state.SetServices(surface.CreateServices());

        DocumentViewModel view = views.CreateView(document);
        designerWindow.ShowElement(view);
        ActivateView(view);

        // Both handlers are kept on the document with SetChangeHandlers, and DetachView calls
        // DetachHandlers when the view goes.
        Action<bool> modifiedHandler = (bool isModified) => view.SetModified(isModified);
        state.AddModifiedListener(modifiedHandler);
        // Each change to the undo stack queues the document for a new thumbnail.
        EventHandler changedHandler = (object sender, EventArgs e) => documentGeneratorWork.Enqueue(document);
        state.GetUndoStack().AddChangedListener(changedHandler);
        document.SetChangeHandlers(modifiedHandler, changedHandler);
    }

    private bool CloseView(DocumentViewModel view)
    {
        // A view without modifications closes without asking.
        if (!view.IsModified())
        {
            CloseViewWithoutSaving(view);
            return true;
        }

        AbstractDocumentInfo document = view.GetDocument();
        switch (designerWindow.AskSaveChanges(view.Name))
        {
            case EditorDescriptor.Cancel:
                return false;
            case EditorDescriptor.No:
                {
                    bool wasCurrent = IsCurrent(view);
                    DetachView(view);
                    // Discarding changes works by releasing the document and loading it again from
                    // storage.
                    documents.ReleaseDocument(document);
                    documents.LoadDocument(document);

                    UserControlDocumentInfo userControl = document as UserControlDocumentInfo;
                    if (userControl != null)
                    {
                        // The repository takes the reloaded control before the emptiness check and
                        // synchronisation.
                        controls.Update(userControl);
                        // An emptied control goes through DeleteUserControl. Otherwise its changes
                        // are synchronised into the documents.
                        if (userControl.GetData().GetElementStore().GetElements().Count == 0)
                            DeleteUserControl(userControl);
                        else
                            userControl.AcceptVisitor(synchronizer);

                        UpdateThumbnails();
                        // When the control was not current, the surface showing another document
                        // is redrawn. When it was current, ActivateLastView below loads a document
                        // afresh.
                        if (!wasCurrent)
                            surface.Refresh();
                    }
                    else
                        documentGeneratorWork.RenderThumbnail(document);

                    // For a page, the thumbnail is re-rendered at once from the reloaded data.
                    // ActivateLastView returns early if the last view is already current.
                    ActivateLastView();
                    break;
                }
            case EditorDescriptor.Yes:
                // Keeping changes needs a project file, so a cancelled save-as aborts the close.
                if (!documents.IsOpen() && !ExecuteSaveAsProject())
                    return false;

                try
                {
                    // If writing the document fails, the view stays open and the close reports
                    // false.
                    documents.UpdateDocument(document);
                }
                catch (Exception e)
                {
                    designerWindow.ShowError(StringTable.ResolveString(-1319285014) + e.Message);
                    return false;
                }
                CloseViewWithoutSaving(view);
                break;
        }
        return true;
    }

    private void CloseViewWithoutSaving(DocumentViewModel view)
    {
        bool wasCurrent = IsCurrent(view);
        DetachView(view);
        if (wasCurrent)
            ActivateLastView();
    }

    private bool IsCurrent(DocumentViewModel view)
    {
        // The reference comparison, not name equality, decides whether the view is current.
        return currentDocument != null && currentDocument == view.GetDocument();
    }

    private void DetachView(DocumentViewModel view)
    {
        // Listeners are detached and the view is removed from the registry and window before any
        // current-document cleanup.
        view.GetDocument().DetachHandlers();
        views.RemoveView(view.GetDocument());
        designerWindow.HideElement(view);
        // The window's note list is emptied for every detached view.
        designerWindow.AddNotes(new Note[0]);

        if (currentDocument == view.GetDocument())
        {
            // The window's clipboard gets the services of the detached current document before
            // currentDocument is cleared.
            designerWindow.SetClipboard(view.GetDocument().GetData().GetServices());
            surface.CloseCurrentTool();
            currentDocument = null;
        }

        // A full collection and finalizer pass run after every detach.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
    }

    private void ActivateLastView()
    {
        DocumentViewModel view = views.GetLastView();
        if (view != null)
        {
            ActivateView(view);
            return;
        }
        // With no views left, the window selection is cleared and currentDocument stays null.
        designerWindow.ClearSelection();
    }

    private void ActivateView(DocumentViewModel view)
    {
        // A null view or the already current one is ignored, so the surface is not reloaded.
        if (view == null || IsCurrent(view))
            return;

        if (currentDocument != null)
        {
            // Leaving a user control pushes its edits into the documents and queues all
            // thumbnails.
            if (currentDocument is UserControlDocumentInfo)
            {
                currentDocument.AcceptVisitor(synchronizer);
                UpdateThumbnails();
            }
            surface.CloseCurrentTool();
            currentDocument = null;
        }

        currentDocument = view.GetDocument();
        DocumentState state = currentDocument.GetData();
        // The surface is loaded first, so SetSelection below receives the services of the newly
        // shown document.
        surface.LoadDocument(state);
        designerWindow.SelectElement(view);
        designerWindow.AddNotes(state.GetNotes());
        designerWindow.SetSelection(surface.Services());
    }

    /// <summary>
    /// Execute dialog box SaveAs for project.
    /// </summary>
    ///<returns>If the project was saved success return true.</returns>
    private bool ExecuteSaveAsProject()
    {
        string fileName = designerWindow.GetSaveFilePath();
        if (string.IsNullOrEmpty(fileName))
        {
            return false;
        }
        // Returns true once a path is chosen. Exceptions from SaveProjectAs reach the caller.
        documents.SaveProjectAs(fileName);
        return true;
    }

    private void Export(ContextBase dialog, ProjectDocumentBase exporter)
    {
        // With no open document, the scope defaults to exporting everything without asking.
        DocumentDescriptor scope = DocumentDescriptor.bExportAll;
        if (HasDocumnetOpen())
        {
            scope = dialog.AskScope();
            if (scope == DocumentDescriptor.bDontExport)
                return;
        }

        string fileName = dialog.AskFilePath();
        if (fileName != null)
        {
            try
            {
                // The export-all path takes the project's pages from GetDocuments and not its user
                // controls.
                if (scope == DocumentDescriptor.bExportCurrent)
                    exporter.ExportDocument(currentDocument, fileName);
                else
                    exporter.ExportDocuments(documents.GetDocuments(), fileName);
            }
            catch (Exception e)
            {
                designerWindow.ShowError(string.Format(StringTable.ResolveString(-1319285205), e.Message));
            }
        }
    }

    /// <summary>
    /// If there is modification ask for a save.
    /// </summary>
    /// <returns>Return true if no problem occur, else if choose cancel in dialog when was it shown.</returns>
    private bool SaveWork()
    {
        // A copy of the registry's list, because CloseView removes views from the registry during
        // the loop.
        List<AbstractDocumentInfo> openDocuments = new List<AbstractDocumentInfo>(views.GetDocuments());
        foreach (AbstractDocumentInfo document in openDocuments)
        {
            if (!CloseView(views.GetView(document)))
                return false;
        }

        if (documents.IsTemporal())
        {
            // An unsaved temporary project is asked about with an empty name. Yes runs save-as and
            // ignores its result, and No goes on without saving.
            switch (designerWindow.AskSaveChanges(string.Empty))
            {
                case EditorDescriptor.Cancel:
                    return false;
                case EditorDescriptor.Yes:
                    ExecuteSaveAsProject();
                    break;
            }
        }

        // Runs once every view is closed. An error here is shown, but SaveWork still returns true.
        ResetProjectCaches();
        return true;
    }

    private void ResetProjectCaches()
    {
        try
        {
            documentGeneratorWork.ClearPending();
            documents.UpdatePackImageList();
        }
        catch (Exception e)
        {
            designerWindow.ShowError(StringTable.ResolveString(-1319285232) + e.Message);
        }
    }

    private void UpdateThumbnails()
    {
        // Pages and user controls are both queued, and duplicates are skipped by EnqueueAll.
        List<AbstractDocumentInfo> all = new List<AbstractDocumentInfo>();
        all.AddRange(documents.GetDocuments());
        all.AddRange(documents.GetUserControls());
        documentGeneratorWork.EnqueueAll(all);
    }

    #endregion
}
