using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Designer.Controls;
using Designer.Core.Documents;
using Designer.Core.Entity;
using Designer.Core.Entity.Notes;
using Designer.Forms;
using Microsoft.Win32;
using Button = System.Windows.Controls.Button;
using ListBox = System.Windows.Controls.ListBox;
using ListBoxItem = System.Windows.Controls.ListBoxItem;

namespace Designer
{
    /// <summary>
    /// The main window: menu, toolbar, library, page and user-control lists, tabs of the open
    /// documents, the canvas, notes and the property editor host. It keeps each callback that
    /// WorkspaceController registers and calls it from the control of the job it carries.
    /// </summary>
    public partial class Window1 : ClipboardViewerWindow, IActionScheduler, IRequerySource
    {
        private DesignSurface surface;
        private WorkspaceController controller;
        private DesignSurface.SurfaceServices services;
        private ObservableCollection<Note> notes = new ObservableCollection<Note>();
        private bool updatingNote;
        private bool changingTabs;
        private Point dragStart;
        private ListBox lastList;

        /* The callbacks WorkspaceController registers, named by the job each carries. */
        private Action<IElementInfo, int> insertElement;
        private Func<UserControlDocumentInfo, bool> insertUserControl;
        private Action openProject, savePage, saveProjectAs, saveProject, newPage, newProject,
            exportImage, addNote, exportRtf, exportPdf, newUserControl, selectAll;
        private Func<bool> canClose;
        private Action<DocumentViewModel> activateView;
        private Func<DocumentViewModel, bool> closeView;
        private Action<Note> removeNote, noteChanged;
        private Action<Note, Note> moveNote;
        private Action<AbstractDocumentInfo> showDocument;
        private Action<DocumentInfo> deletePage;
        private Action<AbstractDocumentInfo, string> renameDocument;
        private Action<UserControlDocumentInfo> deleteUserControl;

        /// <summary>
        /// The command of each Tag of the Edit and Arrange menus and the toolbar, taken from the
        /// loaded page's commands (named after the job each command does).
        /// </summary>
        private static readonly Dictionary<string, Func<DesignSurface.SurfaceServices, ICommand>> commands =
            new Dictionary<string, Func<DesignSurface.SurfaceServices, ICommand>>
        {
            { "Undo", s => s.UndoCommand() }, { "Redo", s => s.RedoCommand() },
            { "Cut", s => s.CutCommand() }, { "Copy", s => s.CopyCommand() },
            { "CopyDeep", s => s.CopyDeepCommand() }, { "Paste", s => s.PasteCommand() },
            { "Delete", s => s.DeleteCommand() },
            { "AlignLeft", s => s.AlignLeftCommand() }, { "AlignRight", s => s.AlignRightCommand() },
            { "AlignTop", s => s.AlignTopCommand() }, { "AlignBottom", s => s.AlignBottomCommand() },
            { "CentreH", s => s.AlignHorizontalCentersCommand() }, { "CentreV", s => s.AlignVerticalCentersCommand() },
            { "DistributeH", s => s.DistributeHorizontallyCommand() }, { "DistributeV", s => s.DistributeVerticallyCommand() },
            { "Forward", s => s.BringForwardCommand() }, { "Backward", s => s.SendBackwardCommand() },
            { "Group", s => s.GroupCommand() }, { "Ungroup", s => s.UngroupCommand() },
            { "Lock", s => s.LockCommand() }, { "Unlock", s => s.UnlockCommand() },
        };

        public Window1()
        {
            InitializeComponent();
            NoteList.ItemsSource = notes;
            StylePackages.ItemsSource = new ControlCatalog().GetRegistrations();
            StylePackages.SelectedIndex = 0;
            CanvasSetup.ApplyTextDefaults(DesignCanvas);

            VisualLayerHost outlines = new VisualLayerHost();
            outlines.IsHitTestVisible = false;
            CanvasGrid.Children.Add(outlines);
            GuideLinesLayer guideLines = new GuideLinesLayer();
            guideLines.IsHitTestVisible = false;
            CanvasGrid.Children.Add(guideLines);
            PageSize pageSize = new PageSize();
            PageSizeHost.Content = pageSize;

            surface = new DesignSurface(this, this, DesignCanvas, CanvasGrid, CanvasScroll, outlines, guideLines, pageSize);
            controller = new WorkspaceController(this, surface);
            LibraryList.ItemsSource = surface.ControlFactory().GetElementInfos();
            Loaded += delegate
            {
                new TrialNagPresenter(this).ShowLicenseNag();
                // The nag closes the window when the trial is over.
                if (IsVisible)
                    controller.ResetWorkspace();
            };
        }

        /// <summary>
        /// Shows a message to the user.
        /// </summary>
        public void ShowMessage(string message)
        {
            MessageBox.Show(this, message, Title);
        }

        #region IRequerySource: paste is asked again when the clipboard changes

        void IRequerySource.AddCanExecuteChanged(EventHandler handler) { AddClipboardChanged(handler); }
        void IRequerySource.RemoveCanExecuteChanged(EventHandler handler) { RemoveClipboardChanged(handler); }

        #endregion

        #region Registrations of WorkspaceController

        void IActionScheduler.OnInsertElement(Action<IElementInfo, int> action) { insertElement = action; }
        void IActionScheduler.OnInsertUserControl(Func<UserControlDocumentInfo, bool> action) { insertUserControl = action; }
        void IActionScheduler.OnOpenProject(Action action) { openProject = action; }
        void IActionScheduler.OnSavePage(Action action) { savePage = action; }
        void IActionScheduler.OnSaveProjectAs(Action action) { saveProjectAs = action; }
        void IActionScheduler.OnSaveProject(Action action) { saveProject = action; }
        void IActionScheduler.OnNewPage(Action action) { newPage = action; }
        void IActionScheduler.OnNewProject(Action action) { newProject = action; }
        void IActionScheduler.CanClose(Func<bool> predicate) { canClose = predicate; }
        void IActionScheduler.OnExportImage(Action action) { exportImage = action; }
        void IActionScheduler.OnActivateView(Action<DocumentViewModel> action) { activateView = action; }
        void IActionScheduler.OnCloseView(Func<DocumentViewModel, bool> action) { closeView = action; }
        void IActionScheduler.OnAddNote(Action action) { addNote = action; }
        void IActionScheduler.OnRemoveNote(Action<Note> action) { removeNote = action; }
        void IActionScheduler.OnMoveNote(Action<Note, Note> action) { moveNote = action; }
        void IActionScheduler.OnNoteChanged(Action<Note> action) { noteChanged = action; }
        void IActionScheduler.OnExportRtf(Action action) { exportRtf = action; }
        void IActionScheduler.OnExportPdf(Action action) { exportPdf = action; }
        void IActionScheduler.OnDocumentOpened(Action<AbstractDocumentInfo> action) { showDocument = action; }
        void IActionScheduler.OnDeletePage(Action<DocumentInfo> action) { deletePage = action; }
        void IActionScheduler.OnDocumentTitleChanged(Action<AbstractDocumentInfo, string> action) { renameDocument = action; }
        void IActionScheduler.OnNewUserControl(Action action) { newUserControl = action; }
        void IActionScheduler.OnDeleteUserControl(Action<UserControlDocumentInfo> action) { deleteUserControl = action; }
        void IActionScheduler.OnSelectAll(Action action) { selectAll = action; }

        /* Registrations WorkspaceController does not make. */
        void IActionScheduler.OnShutdown(Action action) { }
        void IActionScheduler.OnOpenDocument(Action action) { }
        void IActionScheduler.OnCloseDocument(Action action) { }
        void IActionScheduler.OnRedo(Action action) { }
        void IActionScheduler.OnCopy(Action action) { }
        void IActionScheduler.OnDelete(Action action) { }
        void IActionScheduler.OnGroup(Action action) { }
        void IActionScheduler.OnBringToFront(Action action) { }
        void IActionScheduler.OnSendToBack(Action action) { }
        void IActionScheduler.OnZoomIn(Action action) { }
        void IActionScheduler.CanPaste(Func<bool> predicate) { }
        void IActionScheduler.OnElementRemoved(Action<DocumentViewModel> action) { }
        void IActionScheduler.CanSelectElement(Func<DocumentViewModel, bool> predicate) { }
        void IActionScheduler.OnRefresh(Action action) { }
        void IActionScheduler.OnNoteRemoved(Action<Note> action) { }
        void IActionScheduler.OnNoteSelected(Action<Note> action) { }
        void IActionScheduler.OnNotesMerged(Action<Note, Note> action) { }
        void IActionScheduler.OnDocumentClosed(Action<AbstractDocumentInfo> action) { }
        void IActionScheduler.OnDocumentActivated(Action<DocumentInfo> action) { }
        void IActionScheduler.OnDocumentPathChanged(Action<AbstractDocumentInfo, string> action) { }
        void IActionScheduler.OnBusy(Action action) { }
        void IActionScheduler.OnUserControlClosed(Action<UserControlDocumentInfo> action) { }
        void IActionScheduler.OnLibraryElementRemoved(Action<IElementInfo, int> action) { }
        void IActionScheduler.CanOpenUserControl(Func<UserControlDocumentInfo, bool> predicate) { }
        void IActionScheduler.OnEndEdit(Action action) { }

        #endregion

        #region Questions and answers

        /// <summary>
        /// The project file to open; null when cancelled.
        /// </summary>
        string IActionScheduler.GetOpenFilePath()
        {
            return AskPath(new OpenFileDialog(), ProjectFilter);
        }

        string IActionScheduler.GetSaveFilePath()
        {
            return AskPath(new SaveFileDialog(), ProjectFilter);
        }

        /// <summary>
        /// The image file the page is exported to.
        /// </summary>
        string IActionScheduler.GetImageFilePath()
        {
            return AskPath(new SaveFileDialog(), "PNG image|*.png|JPEG image|*.jpg|BMP image|*.bmp|TIFF image|*.tif|GIF image|*.gif");
        }

        /// <summary>
        /// The RTF file of the export.
        /// </summary>
        string IActionScheduler.GetRtfFilePath()
        {
            return AskPath(new SaveFileDialog(), "RTF document|*.rtf");
        }

        /// <summary>
        /// The PDF file of the export.
        /// </summary>
        string IActionScheduler.GetPdfFilePath()
        {
            return AskPath(new SaveFileDialog(), "PDF document|*.pdf");
        }

        string IActionScheduler.GetDescription()
        {
            return Title;
        }

        private const string ProjectFilter = "Designer project|*.dsgn|All files|*.*";

        private string AskPath(FileDialog dialog, string filter)
        {
            dialog.Filter = filter;
            if (dialog.ShowDialog(this) != true)
                return null;
            return dialog.FileName;
        }

        /// <summary>
        /// The title names the project file once it is opened or saved; a new project has none.
        /// </summary>
        private void ShowProjectFile()
        {
            string path = controller.GetFilePath();
            Title = path == null ? "Designer" : "Designer - " + path;
        }

        /// <summary>
        /// The save prompt: Yes saves, No discards, Cancel keeps the document open.
        /// </summary>
        EditorDescriptor IActionScheduler.AskSaveChanges(string name)
        {
            switch (MessageBox.Show(this, "Save the changes to " + (name == string.Empty ? "the project" : name) + "?", Title, MessageBoxButton.YesNoCancel))
            {
                case MessageBoxResult.Yes: return EditorDescriptor.Yes;
                case MessageBoxResult.No: return EditorDescriptor.No;
                default: return EditorDescriptor.Cancel;
            }
        }

        /// <summary>
        /// Asks whether the named page is to be deleted.
        /// </summary>
        bool IActionScheduler.ConfirmDeletePage(string name)
        {
            DoYouWantToDelete dialog = new DoYouWantToDelete { Owner = this };
            dialog.SetMessage(name);
            dialog.ShowDialog();
            return dialog.IsConfirmed();
        }

        /// <summary>
        /// Asks whether a user control used by the given number of pages is to be deleted.
        /// </summary>
        bool IActionScheduler.ConfirmDeleteUserControl(int count)
        {
            ControlIsUsedInDocuments dialog = new ControlIsUsedInDocuments { Owner = this };
            dialog.SetCount(count);
            dialog.ShowDialog();
            return dialog.IsConfirmed();
        }

        DocumentDescriptor IActionScheduler.GetDocumentDescriptor(string path)
        {
            WhatDoYouWantToExport dialog = new WhatDoYouWantToExport { Owner = this, Text = path };
            dialog.ShowDialog();
            return dialog.GetSelectedExport();
        }

        /// <summary>
        /// Reports an error of a job.
        /// </summary>
        void IActionScheduler.ShowError(string message)
        {
            StatusText.Text = message;
            ShowMessage(message);
        }

        #endregion

        #region What WorkspaceController shows

        PropertiesEditor IActionScheduler.OpenEditor(FrameworkElement control)
        {
            PropertiesEditor editor = surface.ControlFactory().CreateEditor(control);
            if (editor != null)
            {
                editor.AttachTo(EditorHost);
                // The page's tool is off while the editor is open, so the page's commands (and Select
                // all, the library, Insert user control) wait until it closes.
                BindCommands(null);
            }
            return editor;
        }

        /// <summary>
        /// Closes the property editor; the page's commands are back.
        /// </summary>
        void IActionScheduler.CloseEditor()
        {
            EditorHost.Children.Clear();
            BindCommands(surface.Services());
            CanvasScroll.Focus();
        }

        void IActionScheduler.Validate()
        {
            SurfaceArea.IsEnabled = true;
        }

        /* WorkspaceController activates the tab itself after adding or removing one. */
        void IActionScheduler.ShowElement(DocumentViewModel element)
        {
            changingTabs = true;
            // The tabs take no keyboard focus, so the keys stay with the page.
            Tabs.Items.Add(new NoFocusTabItem { DataContext = element, Header = element, HeaderTemplate = (DataTemplate)FindResource("TabHeader") });
            changingTabs = false;
        }

        void IActionScheduler.HideElement(DocumentViewModel element) { changingTabs = true; Tabs.Items.Remove(TabOf(element)); changingTabs = false; }
        void IActionScheduler.SelectElement(DocumentViewModel element) { Tabs.SelectedItem = TabOf(element); }
        void IActionScheduler.DeselectElement(DocumentViewModel element) { if (Tabs.SelectedItem == TabOf(element)) Tabs.SelectedItem = null; }

        private NoFocusTabItem TabOf(DocumentViewModel element)
        {
            return Tabs.Items.OfType<NoFocusTabItem>().FirstOrDefault(tab => tab.DataContext == element);
        }

        /// <summary>
        /// No document is left open.
        /// </summary>
        void IActionScheduler.ClearSelection()
        {
            BindCommands(null);
            EditorHost.Children.Clear();
            SurfaceArea.IsEnabled = false;
        }

        /// <summary>
        /// The commands of the page just shown.
        /// </summary>
        void IActionScheduler.SetSelection(object selection)
        {
            BindCommands(selection as DesignSurface.SurfaceServices);
            // A property editor left open belongs to the page before; its tool is no longer the page's.
            EditorHost.Children.Clear();
        }

        /// <summary>
        /// The commands of a page being closed.
        /// </summary>
        void IActionScheduler.SetClipboard(object content)
        {
            if (content == services)
                BindCommands(null);
        }

        private void BindCommands(DesignSurface.SurfaceServices value)
        {
            services = value;
            List<object> sources = new List<object>();
            sources.AddRange(EditMenu.Items.OfType<object>());
            sources.AddRange(ArrangeMenu.Items.OfType<object>());
            sources.AddRange(ToolBar.Items.OfType<object>());
            foreach (object source in sources)
            {
                MenuItem item = source as MenuItem;
                Button button = source as Button;
                string tag = (item != null ? item.Tag : button != null ? button.Tag : null) as string;
                if (tag == null || !commands.ContainsKey(tag))
                    continue;
                ICommand command = value == null ? new NullCommand() : commands[tag](value);
                if (item != null) item.Command = command; else button.Command = command;
            }
        }

        void IActionScheduler.AddNote(Note note)
        {
            notes.Add(note);
            NoteList.SelectedItem = note;
        }

        void IActionScheduler.RemoveNote(Note note) { notes.Remove(note); }

        void IActionScheduler.AddNotes(IEnumerable<Note> list)
        {
            notes.Clear();
            foreach (Note note in list)
                notes.Add(note);
        }

        void IActionScheduler.OpenDocuments(IEnumerable<DocumentInfo> documents) { PageList.ItemsSource = Watch(documents); }
        void IActionScheduler.OpenUserControls(IEnumerable<UserControlDocumentInfo> userControls) { ControlList.ItemsSource = Watch(userControls); }

        /// <summary>
        /// The lists are drawn again when a document's thumbnail or name changes.
        /// </summary>
        private List<T> Watch<T>(IEnumerable<T> infos) where T : AbstractDocumentInfo
        {
            List<T> list = new List<T>(infos);
            foreach (T info in list)
            {
                info.PropertyChanged -= OnInfoChanged;
                info.PropertyChanged += OnInfoChanged;
            }
            return list;
        }

        private void OnInfoChanged(object sender, PropertyChangedEventArgs e)
        {
            PageList.Items.Refresh();
            ControlList.Items.Refresh();
        }
        void IActionScheduler.OpenDocument(DocumentInfo document) { PageList.SelectedItem = document; }
        void IActionScheduler.OpenUserControl(UserControlDocumentInfo userControl) { ControlList.SelectedItem = userControl; }

        #endregion

        #region Controls

        private void NewProject_Click(object sender, RoutedEventArgs e) { newProject(); ShowProjectFile(); }
        private void Open_Click(object sender, RoutedEventArgs e) { openProject(); ShowProjectFile(); }
        private void Save_Click(object sender, RoutedEventArgs e) { saveProject(); ShowProjectFile(); }
        private void SaveAs_Click(object sender, RoutedEventArgs e) { saveProjectAs(); ShowProjectFile(); }
        private void SavePage_Click(object sender, RoutedEventArgs e) { savePage(); ShowProjectFile(); }
        private void ExportPdf_Click(object sender, RoutedEventArgs e) { exportPdf(); }
        private void ExportRtf_Click(object sender, RoutedEventArgs e) { exportRtf(); }
        private void ExportImage_Click(object sender, RoutedEventArgs e) { exportImage(); }
        private void SelectAll_Click(object sender, RoutedEventArgs e) { if (services != null) selectAll(); }
        private void NewPage_Click(object sender, RoutedEventArgs e) { newPage(); }
        private void NewControl_Click(object sender, RoutedEventArgs e) { newUserControl(); }
        private void AddNote_Click(object sender, RoutedEventArgs e) { addNote(); }
        private void Exit_Click(object sender, RoutedEventArgs e) { Close(); }

        private void Register_Click(object sender, RoutedEventArgs e)
        {
            new Registration { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// The chosen element type, in the chosen style package, is placed by the next click on the
        /// page, or where it is dropped.
        /// </summary>
        private bool InsertFromLibrary(IElementInfo info)
        {
            ElementRegistration package = StylePackages.SelectedItem as ElementRegistration;
            if (info == null || services == null)
                return false;
            insertElement(info, package == null ? 0 : package.Id);
            return true;
        }

        private void Library_Insert(object sender, MouseButtonEventArgs e)
        {
            InsertFromLibrary(ListBoxItemFinder<IElementInfo>.GetItemAtPosition(LibraryList, e));
        }

        private void Library_Key(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                InsertFromLibrary(LibraryList.SelectedItem as IElementInfo);
        }

        private void Library_MouseDown(object sender, MouseButtonEventArgs e)
        {
            dragStart = e.GetPosition(LibraryList);
        }

        /// <summary>
        /// Drags an element type from the library onto the page, its picture following the mouse.
        /// </summary>
        private void Library_Drag(object sender, MouseEventArgs e)
        {
            ListBoxItem item = ListBoxHelper.GetListBoxItem(LibraryList, e.OriginalSource as UIElement);
            Vector moved = e.GetPosition(LibraryList) - dragStart;
            if (e.LeftButton != MouseButtonState.Pressed || item == null || Math.Abs(moved.X) + Math.Abs(moved.Y) < 4
                || !InsertFromLibrary(ListBoxItemFinder<IElementInfo>.GetItemFromElement(LibraryList, item)))
                return;
            // The preview is drawn in the window's adorner layer, over the page, not in the list's own
            // (clipped to the list); it lets the drop through to the page under the mouse.
            DragPreviewAdorner preview = new DragPreviewAdorner(item) { IsHitTestVisible = false };
            AdornerLayer layer = AdornerLayer.GetAdornerLayer((UIElement)Content);
            layer.Add(preview);
            DragEventHandler follow = (o, a) => { Point p = a.GetPosition(item); preview.OffsetX = p.X; preview.OffsetY = p.Y; };
            PreviewDragOver += follow;
            DragDrop.DoDragDrop(item, item.DataContext, DragDropEffects.Copy);
            PreviewDragOver -= follow;
            layer.Remove(preview);
        }

        private void DocumentList_Open(object sender, MouseButtonEventArgs e)
        {
            AbstractDocumentInfo info = ListBoxItemFinder<AbstractDocumentInfo>.GetItemAtPosition((ListBox)sender, e);
            if (info != null)
                showDocument(info);
        }

        private void DocumentList_Selected(object sender, SelectionChangedEventArgs e)
        {
            lastList = (ListBox)sender;
            AbstractDocumentInfo info = lastList.SelectedItem as AbstractDocumentInfo;
            if (info != null)
                NameBox.Text = info.Name;
        }

        private void DeletePage_Click(object sender, RoutedEventArgs e)
        {
            DocumentInfo info = PageList.SelectedItem as DocumentInfo;
            if (info != null)
                deletePage(info);
        }

        private void DeleteControl_Click(object sender, RoutedEventArgs e)
        {
            UserControlDocumentInfo info = ControlList.SelectedItem as UserControlDocumentInfo;
            // Waits, like the page's commands, until the property editor is closed; with no page open none is.
            if (info != null && EditorHost.Children.Count == 0)
                deleteUserControl(info);
        }

        private void InsertControl_Click(object sender, RoutedEventArgs e)
        {
            UserControlDocumentInfo info = ControlList.SelectedItem as UserControlDocumentInfo;
            if (info != null && services != null && !insertUserControl(info))
                StatusText.Text = "The user control cannot be placed here.";
        }

        /// <summary>
        /// Renames the page or user control last selected in its list with the name typed in the box.
        /// </summary>
        private void Rename_Click(object sender, RoutedEventArgs e)
        {
            AbstractDocumentInfo info = lastList == null ? null : lastList.SelectedItem as AbstractDocumentInfo;
            if (info != null && NameBox.Text.Length > 0)
                renameDocument(info, NameBox.Text);
            PageList.Items.Refresh();
            ControlList.Items.Refresh();
        }

        private void Tabs_Selected(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource == Tabs && Tabs.SelectedItem != null && !changingTabs)
                activateView((DocumentViewModel)((NoFocusTabItem)Tabs.SelectedItem).DataContext);
        }

        private void CloseTab_Click(object sender, RoutedEventArgs e)
        {
            // No on an emptied user control deletes it, so this too waits for the property editor.
            if (EditorHost.Children.Count == 0)
                closeView((DocumentViewModel)((FrameworkElement)sender).DataContext);
            ShowProjectFile();
        }

        private void RemoveNote_Click(object sender, RoutedEventArgs e)
        {
            Note note = NoteList.SelectedItem as Note;
            if (note != null)
                removeNote(note);
        }

        /// <summary>
        /// Moves the selected note one place up, before the note above it.
        /// </summary>
        private void NoteUp_Click(object sender, RoutedEventArgs e)
        {
            int index = NoteList.SelectedIndex;
            if (index < 1)
                return;
            Note note = notes[index];
            moveNote(note, notes[index - 1]);
            notes.Move(index, index - 1);
            NoteList.SelectedItem = note;
        }

        private void NoteList_Selected(object sender, SelectionChangedEventArgs e)
        {
            Note note = NoteList.SelectedItem as Note;
            updatingNote = true;
            NoteText.Text = note == null ? string.Empty : note.Text;
            NoteText.IsEnabled = note != null;
            updatingNote = false;
        }

        private void NoteText_Changed(object sender, TextChangedEventArgs e)
        {
            Note note = NoteList.SelectedItem as Note;
            if (updatingNote || note == null)
                return;
            note.Text = NoteText.Text;
            noteChanged(note);
            // Note raises no change notice, so the list is drawn again to show the new text.
            NoteList.Items.Refresh();
        }

        /// <summary>
        /// Closing asks to save what is modified; Cancel keeps the window open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!e.Cancel && canClose != null && !canClose())
                e.Cancel = true;
            if (!e.Cancel)
                base.OnClosing(e);
        }

        #endregion
    }
}
