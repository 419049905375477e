using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Designer.Core.Documents;
using Designer.Core.Entity;
using Designer.Core.Entity.Notes;

/// <summary>
/// Represents the layout of an element which can be measured and rendered.
/// </summary>
internal interface IElementLayout
{
    /// <summary>
    /// Returns the size the element needs, computed without drawing it.
    /// </summary>
    Size ComputeSize();
    /// <summary>
    /// The renderer returned here is what measures and draws the element's text and images.
    /// </summary>
    IRenderer GetRenderer();
}

/// <summary>
/// Represents a handler of undo/redo messages.
/// </summary>
internal interface IMessageHandler
{
    /// <summary>
    /// The manager is passed in so a handler can act on the undo and redo state it belongs to.
    /// </summary>
    void HandleMessage(UndoRedoManager manager);
}

/// <summary>
/// Represents an element with a text and its brushes.
/// </summary>
internal interface ITextStyled
{
    string Text { get; set; }
    Brush ForegroundBrush { get; set; }
    Brush BackgroundBrush { get; set; }
}

/// <summary>
/// Represents a converter between elements and other objects.
/// </summary>
internal interface IElementConverter
{
    object FromElement(Element element);
    Element ToElement(object value);
    /// <summary>
    /// Whether a pasted picture's image was missing; the paste then tells the user so.
    /// </summary>
    bool HasMissingImage();
}

/// <summary>
/// Represents a message handler which passes messages on to the next handler.
/// </summary>
internal interface IChainedMessageHandler : IMessageHandler
{
    /// <summary>
    /// Returns the handler that receives the message after this one, chosen from the given manager.
    /// </summary>
    IMessageHandler GetNextHandler(UndoRedoManager manager);
}

/// <summary>
/// Represents the bounds of an element on each of its sides.
/// </summary>
internal interface IElementBounds
{
    /// <summary>
    /// The size argument sets how thick the returned strip along that side is.
    /// </summary>
    Rect GetLeftBounds(Element element, double size);
    Rect GetRightBounds(Element element, double size);
    Rect GetTopBounds(Element element, double size);
    Rect GetBottomBounds(Element element, double size);
    /// <summary>
    /// Lays the element out so that its side bounds can then be queried.
    /// </summary>
    void Arrange(Element element);
}

/// <summary>
/// Represents a renderer of texts and images.
/// </summary>
internal interface IRenderer
{
    /// <summary>
    /// Measuring uses the same renderer as drawing, so measured and drawn text agree.
    /// </summary>
    Size MeasureText(string text);
    void DrawText(double x, double y, string text);
    /// <summary>
    /// The image is scaled to fill the given width and height.
    /// </summary>
    void DrawImage(BitmapSource image, double x, double y, double width, double height);
}

/// <summary>
/// Represents an element with a background brush.
/// </summary>
internal interface IBackgroundStyled
{
    /// <summary>
    /// Shares the BackgroundBrush shape of ITextStyled, so one element type can satisfy both.
    /// </summary>
    Brush BackgroundBrush { get; set; }
}

/// <summary>
/// Represents the registry of application actions and the operations on documents.
/// </summary>
internal interface IActionScheduler
{
    /// <summary>
    /// Each On method registers a callback for that event, and each Can method registers a
    /// predicate that decides whether the operation may run.
    /// </summary>
    void OnOpenProject(Action action);
    void OnShutdown(Action action);
    void OnSavePage(Action action);
    void OnNewProject(Action action);
    void OnOpenDocument(Action action);
    void OnSaveProjectAs(Action action);
    void OnCloseDocument(Action action);
    void OnSaveProject(Action action);
    void OnRedo(Action action);
    void OnExportImage(Action action);
    void OnCopy(Action action);
    void OnExportRtf(Action action);
    void OnDelete(Action action);
    void OnExportPdf(Action action);
    void OnGroup(Action action);
    void OnNewPage(Action action);
    void OnBringToFront(Action action);
    void OnSendToBack(Action action);
    void OnZoomIn(Action action);
    /// <summary>
    /// The predicate is asked whether the window may close.
    /// </summary>
    void CanClose(Func<bool> predicate);
    void CanPaste(Func<bool> predicate);
    void OnActivateView(Action<DocumentViewModel> action);
    void OnElementRemoved(Action<DocumentViewModel> action);
    /// <summary>
    /// The callback receives the view and returns false when its closing is cancelled.
    /// </summary>
    void OnCloseView(Func<DocumentViewModel, bool> action);
    void CanSelectElement(Func<DocumentViewModel, bool> predicate);
    void OnAddNote(Action action);
    void OnRefresh(Action action);
    void OnRemoveNote(Action<Note> action);
    void OnNoteRemoved(Action<Note> action);
    void OnNoteChanged(Action<Note> action);
    void OnNoteSelected(Action<Note> action);
    /// <summary>
    /// Callbacks receive both notes involved in the move or merge.
    /// </summary>
    void OnMoveNote(Action<Note, Note> action);
    void OnNotesMerged(Action<Note, Note> action);
    void OnDocumentOpened(Action<AbstractDocumentInfo> action);
    void OnDocumentClosed(Action<AbstractDocumentInfo> action);
    void OnDeletePage(Action<DocumentInfo> action);
    void OnDocumentActivated(Action<DocumentInfo> action);
    void OnDocumentTitleChanged(Action<AbstractDocumentInfo, string> action);
    void OnDocumentPathChanged(Action<AbstractDocumentInfo, string> action);
    void OnNewUserControl(Action action);
    void OnBusy(Action action);
    void OnDeleteUserControl(Action<UserControlDocumentInfo> action);
    void OnUserControlClosed(Action<UserControlDocumentInfo> action);
    /// <summary>
    /// The integer passed with the element is its position in the library.
    /// </summary>
    void OnInsertElement(Action<IElementInfo, int> action);
    void OnLibraryElementRemoved(Action<IElementInfo, int> action);
    void OnInsertUserControl(Func<UserControlDocumentInfo, bool> action);
    void CanOpenUserControl(Func<UserControlDocumentInfo, bool> predicate);
    void OnSelectAll(Action action);
    void OnEndEdit(Action action);
    PropertiesEditor OpenEditor(FrameworkElement control);
    /// <summary>
    /// Closes the property editor.
    /// </summary>
    void CloseEditor();
    EditorDescriptor AskSaveChanges(string name);
    string GetOpenFilePath();
    string GetDescription();
    string GetImageFilePath();
    /// <summary>
    /// Asks where to save the project; null or empty when the user cancels.
    /// </summary>
    string GetSaveFilePath();
    string GetRtfFilePath();
    string GetPdfFilePath();
    void ShowError(string message);
    void SetSelection(object selection);
    void SetClipboard(object content);
    void ShowElement(DocumentViewModel element);
    void HideElement(DocumentViewModel element);
    void SelectElement(DocumentViewModel element);
    void DeselectElement(DocumentViewModel element);
    void AddNote(Note note);
    void RemoveNote(Note note);
    void AddNotes(IEnumerable<Note> notes);
    void OpenDocuments(IEnumerable<DocumentInfo> documents);
    void OpenDocument(DocumentInfo document);
    void OpenUserControl(UserControlDocumentInfo userControl);
    void ClearSelection();
    void Validate();
    bool ConfirmDeletePage(string name);
    void OpenUserControls(IEnumerable<UserControlDocumentInfo> userControls);
    /// <summary>
    /// Asks whether a user control used by the given number of pages is to be deleted.
    /// </summary>
    bool ConfirmDeleteUserControl(int count);
    DocumentDescriptor GetDocumentDescriptor(string path);
}

/// <summary>
/// Represents a holder of checkbox list items.
/// </summary>
internal interface ICheckboxItemsHolder
{
    IEnumerable<CheckboxListItem> Items { get; set; }
}

/// <summary>
/// Represents an item which can be checked or disabled.
/// </summary>
internal interface ICheckableItem
{
    string Text { get; set; }
    bool IsChecked { get; set; }
    /// <summary>
    /// An item can be checked and disabled at the same time, as the two flags are independent.
    /// </summary>
    bool IsDisabled { get; set; }
}

/// <summary>
/// Represents a handler of mouse and keyboard input.
/// </summary>
internal interface IInputHandler
{
    void OnMouseDown(Point position);
    void OnMouseUp();
    /// <summary>
    /// The raw event args are passed along so handlers can read button and modifier state.
    /// </summary>
    void OnMouseMove(Point position, MouseEventArgs e);
    void OnKeyDown(KeyEventArgs e);
    void OnMouseLeave();
}

/// <summary>
/// Represents a visitor of page and user-control entries.
/// </summary>
internal interface IDocumentActivationHandler
{
    void VisitDocument(DocumentInfo document);
    void VisitUserControl(UserControlDocumentInfo userControl);
}

/// <summary>
/// Represents a provider of a layout measurer.
/// </summary>
internal interface ILayoutMeasurerProvider
{
    /// <summary>
    /// Returns the layout object used to measure and render an element.
    /// </summary>
    IElementLayout GetMeasurer();
}

/// <summary>
/// The bitmap info header (BITMAPINFOHEADER) that clipboard bitmap data begins with.
/// The fields are public and laid out in declaration order, mixing int and short, so reordering or
/// retyping them changes the struct's layout.
/// </summary>
internal struct BitmapInfoHeader
{
    public int Size;
    public int Width;
    public int Height;
    public short Planes;
    public short BitCount;
    public int Compression;
    public int SizeImage;
    public int XPelsPerMeter;
    public int YPelsPerMeter;
    public int ClrUsed;
    public int ClrImportant;
}
