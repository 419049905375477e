/*
 * Connects a WPF canvas, grid and scroll viewer to one open document at a time, and gives tools
 * and commands access to the parts of that document. LoadDocument swaps in a DocumentState: it
 * saves the outgoing scroll position, takes the new state's services, element store, layout
 * service and undo stack, rebuilds the element views on a cleared, resized canvas, and activates a
 * fresh CanvasInteraction tool. CreateServices builds a SurfaceServices bundle of command objects,
 * each constructed with this surface. The document-specific getters return null until LoadDocument
 * has run at least once, and ImageCache stays null until SetImageCache. ImageClipboardConverter
 * turns elements into clipboard items and back, carrying package pictures as PNG bytes and writing
 * them into the image cache on paste.
 */
using Designer.Controls;
using Designer.Core;
using Designer.Core.Clipboard;
using Designer.Core.Collection;
using Designer.Core.Entity;
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;

/// <summary>
/// Owns the WPF controls for its whole lifetime and replaces only the document-specific parts on
/// each LoadDocument call.
/// </summary>
internal sealed class DesignSurface
{
    /// <summary>
    /// Holds the command objects for one document, plus an active flag. The commands are fixed in
    /// the constructor and have no setters.
    /// </summary>
    public sealed class SurfaceServices
    {
        /// <summary>
        /// This field is held as the ICommand interface, while the other commands are held by their
        /// concrete types.
        /// </summary>
        private ICommand pasteCommand;

        private ArrangeCommand copyCommand;

        private GridSnapOnHandler copyDeepCommand;

        private SendToBackCommand cutCommand;

        private ElementExecuteHandler deleteCommand;

        private ApplyLayoutAction sendBackwardCommand;

        private ElementExecuteHandlerB bringForwardCommand;

        private ActionCommandHandler alignLeftCommand;

        private ActionCommandHandler alignRightCommand;

        private ActionCommandHandler alignTopCommand;

        private ActionCommandHandler alignBottomCommand;

        private ActionCommandHandler alignHorizontalCentersCommand;

        private ActionCommandHandler alignVerticalCentersCommand;

        private ActionCommandHandler groupCommand;

        private ActionCommandHandler ungroupCommand;

        private ActionCommandHandler distributeHorizontallyCommand;

        private ActionCommandHandler distributeVerticallyCommand;

        private PresenterCommandAlt redoCommand;

        private PresenterCommand undoCommand;

        private BringToFrontCommand lockCommand;

        private ApplyStep unlockCommand;

        /// <summary>
        /// Only SetActive changes this flag; nothing else in this class reads it.
        /// </summary>
        private bool active;

        /// <summary>
        /// Stores each argument exactly as given, with no null checks, so a null argument comes
        /// back as null from its getter.
        /// </summary>
        public SurfaceServices(ICommand pasteCommand, ArrangeCommand copyCommand, GridSnapOnHandler copyDeepCommand, SendToBackCommand cutCommand, ElementExecuteHandler deleteCommand, ApplyLayoutAction sendBackwardCommand, ElementExecuteHandlerB bringForwardCommand, ActionCommandHandler alignLeftCommand, ActionCommandHandler alignRightCommand, ActionCommandHandler alignTopCommand, ActionCommandHandler alignBottomCommand, ActionCommandHandler alignHorizontalCentersCommand, ActionCommandHandler alignVerticalCentersCommand, ActionCommandHandler groupCommand, ActionCommandHandler ungroupCommand, ActionCommandHandler distributeHorizontallyCommand, ActionCommandHandler distributeVerticallyCommand, PresenterCommandAlt redoCommand, PresenterCommand undoCommand, BringToFrontCommand lockCommand, ApplyStep unlockCommand)
        {
            this.pasteCommand = pasteCommand;
            this.copyCommand = copyCommand;
            this.copyDeepCommand = copyDeepCommand;
            this.cutCommand = cutCommand;
            this.deleteCommand = deleteCommand;
            this.sendBackwardCommand = sendBackwardCommand;
            this.bringForwardCommand = bringForwardCommand;
            this.alignLeftCommand = alignLeftCommand;
            this.alignRightCommand = alignRightCommand;
            this.alignTopCommand = alignTopCommand;
            this.alignBottomCommand = alignBottomCommand;
            this.alignHorizontalCentersCommand = alignHorizontalCentersCommand;
            this.alignVerticalCentersCommand = alignVerticalCentersCommand;
            this.groupCommand = groupCommand;
            this.ungroupCommand = ungroupCommand;
            this.distributeHorizontallyCommand = distributeHorizontallyCommand;
            this.distributeVerticallyCommand = distributeVerticallyCommand;
            this.redoCommand = redoCommand;
            this.undoCommand = undoCommand;
            this.lockCommand = lockCommand;
            this.unlockCommand = unlockCommand;
        }

        public ICommand PasteCommand()
        {
            return this.pasteCommand;
        }

        public ArrangeCommand CopyCommand()
        {
            return this.copyCommand;
        }

        public GridSnapOnHandler CopyDeepCommand()
        {
            return this.copyDeepCommand;
        }

        public SendToBackCommand CutCommand()
        {
            return this.cutCommand;
        }

        public ElementExecuteHandler DeleteCommand()
        {
            return this.deleteCommand;
        }

        public ApplyLayoutAction SendBackwardCommand()
        {
            return this.sendBackwardCommand;
        }

        public ElementExecuteHandlerB BringForwardCommand()
        {
            return this.bringForwardCommand;
        }

        public ActionCommandHandler AlignLeftCommand()
        {
            return this.alignLeftCommand;
        }

        public ActionCommandHandler AlignRightCommand()
        {
            return this.alignRightCommand;
        }

        public ActionCommandHandler AlignVerticalCentersCommand()
        {
            return this.alignVerticalCentersCommand;
        }

        public ActionCommandHandler AlignHorizontalCentersCommand()
        {
            return this.alignHorizontalCentersCommand;
        }

        public ActionCommandHandler AlignBottomCommand()
        {
            return this.alignBottomCommand;
        }

        public ActionCommandHandler AlignTopCommand()
        {
            return this.alignTopCommand;
        }

        public ActionCommandHandler GroupCommand()
        {
            return this.groupCommand;
        }

        public ActionCommandHandler UngroupCommand()
        {
            return this.ungroupCommand;
        }

        public ActionCommandHandler DistributeHorizontallyCommand()
        {
            return this.distributeHorizontallyCommand;
        }

        public ActionCommandHandler DistributeVerticallyCommand()
        {
            return this.distributeVerticallyCommand;
        }

        public PresenterCommand UndoCommand()
        {
            return this.undoCommand;
        }

        public PresenterCommandAlt RedoCommand()
        {
            return this.redoCommand;
        }

        public BringToFrontCommand LockCommand()
        {
            return this.lockCommand;
        }

        public ApplyStep UnlockCommand()
        {
            return this.unlockCommand;
        }

        public bool IsActive()
        {
            return this.active;
        }

        public void SetActive(bool value)
        {
            this.active = value;
        }
    }

    /// <summary>
    /// The raw canvas; element views are placed through canvasHost, which wraps this same canvas.
    /// </summary>
    private System.Windows.Controls.Canvas canvas;

    private System.Windows.Controls.Grid grid;

    private System.Windows.Controls.ScrollViewer scrollViewer;

    /// <summary>
    /// Given at construction and only handed out again by PageHost.
    /// </summary>
    private IActionScheduler pageHost;

    private VisualLayerHost outlineLayer;

    private GuideLinesLayer guideLines;

    private PageSize pageSize;

    /// <summary>
    /// The tool that is active now; SetCurrentTool deactivates it before switching to another.
    /// </summary>
    private ToolBase currentTool;

    /// <summary>
    /// Stays null until the first LoadDocument, which is why LoadDocument checks it before saving
    /// scroll offsets.
    /// </summary>
    private DocumentState documentState;

    /// <summary>
    /// Rebuilt for each document from that document's element store, so any reference taken before
    /// a LoadDocument still points at the old document.
    /// </summary>
    private ElementViewManager elementEditor;

    private CanvasHost canvasHost;

    /// <summary>
    /// Created once and shared by every document, so the image store given to SetImageCache stays
    /// in effect across document switches.
    /// </summary>
    private ElementControlFactory controlFactory;

    /// <summary>
    /// Comes from the loaded DocumentState, not from CreateServices.
    /// </summary>
    private SurfaceServices services;

    private UndoRedoManager undoManager;

    private LayoutService layoutService;

    private ImageStore imageCache;

    private PageSizeController documentView;

    private ControlRepository userControls;

    /// <summary>
    /// CopySelection copies this value into the clipboard data of every copy.
    /// </summary>
    private Guid projectGuid;

    /// <summary>
    /// Used here only to construct the paste command in CreateServices.
    /// </summary>
    private IRequerySource page;

    /// <summary>
    /// Builds only the document-independent parts. The element editor, undo manager, layout
    /// service, services and document view stay null until LoadDocument.
    /// </summary>
    public DesignSurface(IRequerySource page, IActionScheduler pageHost, System.Windows.Controls.Canvas canvas, System.Windows.Controls.Grid grid, System.Windows.Controls.ScrollViewer scrollViewer, VisualLayerHost outlineLayer, GuideLinesLayer guideLines, PageSize pageSize)
    {
        this.pageHost = pageHost;
        this.page = page;
        this.canvas = canvas;
        this.grid = grid;
        this.scrollViewer = scrollViewer;
        this.outlineLayer = outlineLayer;
        this.guideLines = guideLines;
        this.canvasHost = new CanvasHost(canvas);
        this.controlFactory = new ElementControlFactory(this.canvasHost);
        this.pageSize = pageSize;
    }

    public Guid ProjectGuid()
    {
        return this.projectGuid;
    }

    public void SetProjectGuid(Guid guid)
    {
        this.projectGuid = guid;
    }

    public IActionScheduler PageHost()
    {
        return this.pageHost;
    }

    /// <summary>
    /// Returns a new set of command objects on each call. The ten ActionCommandHandler instances
    /// share one type and differ only in the lambda, which names the method to call on the object
    /// that the handler passes in.
    /// </summary>
    public SurfaceServices CreateServices()
    {
        PasteCommand pasteCommand = new PasteCommand(this, this.page);
        ArrangeCommand copyCommand = new ArrangeCommand(this);
        GridSnapOnHandler copyDeepCommand = new GridSnapOnHandler(this);
        SendToBackCommand cutCommand = new SendToBackCommand(this);
        ElementExecuteHandler deleteCommand = new ElementExecuteHandler(this);
        ApplyLayoutAction sendBackwardCommand = new ApplyLayoutAction(this);
        ElementExecuteHandlerB bringForwardCommand = new ElementExecuteHandlerB(this);
        return new SurfaceServices(pasteCommand, copyCommand, copyDeepCommand, cutCommand, deleteCommand, sendBackwardCommand, bringForwardCommand,
            new ActionCommandHandler(this, interaction => interaction.AlignLeft()),
            new ActionCommandHandler(this, interaction => interaction.AlignRight()),
            new ActionCommandHandler(this, interaction => interaction.AlignTop()),
            new ActionCommandHandler(this, interaction => interaction.AlignBottom()),
            new ActionCommandHandler(this, interaction => interaction.AlignHorizontalCenters()),
            new ActionCommandHandler(this, interaction => interaction.AlignVerticalCenters()),
            new ActionCommandHandler(this, interaction => interaction.Group()),
            new ActionCommandHandler(this, interaction => interaction.Ungroup()),
            new ActionCommandHandler(this, interaction => interaction.DistributeHorizontally()),
            new ActionCommandHandler(this, interaction => interaction.DistributeVertically()),
            new PresenterCommandAlt(this), new PresenterCommand(this), new BringToFrontCommand(this), new ApplyStep(this));
    }

    /// <summary>
    /// Steps run in a set order: the old document's scroll position is saved first, the canvas is
    /// cleared and sized before views are rebuilt, and scrolling comes last so that it applies to
    /// the rebuilt content.
    /// </summary>
    public void LoadDocument(DocumentState state)
    {
        // The outgoing document remembers where it was scrolled, so loading it again later returns
        // to the same view. The first load has no outgoing document and skips this step.
        if (this.documentState != null)
        {
            this.documentState.SetScrollX(this.scrollViewer.ContentHorizontalOffset);
            this.documentState.SetScrollY(this.scrollViewer.ContentVerticalOffset);
        }
        this.documentState = state;
        this.services = state.GetServices();
        this.layoutService = state.GetElementStore().GetLayoutService();
        this.elementEditor = new ElementViewManager(this.canvasHost, this.controlFactory, state.GetElementStore());
        this.undoManager = state.GetUndoStack();
        // Points the undo stack of the incoming document at this surface before any tool can push
        // entries to it.
        this.undoManager.SetContext(this);
        // Removes the previous document's views; without this step the old and new elements would
        // be drawn together.
        this.canvasHost.Clear();
        this.canvasHost.SetWidth(state.GetCanvasWidth());
        this.canvasHost.SetHeight(state.GetCanvasHeight());
        this.documentView = new PageSizeController(state.GetElementStore(), this.canvasHost, state);
        // Binds the page size to the new state and controller; CloseCurrentTool undoes this
        // binding.
        this.pageSize.Bind(state, this.documentView);
        this.elementEditor.RefreshViews();
        // Each load starts with a new CanvasInteraction tool, and SetCurrentTool deactivates the
        // tool left over from the previous document.
        this.SetCurrentTool(new CanvasInteraction(this));
        this.scrollViewer.ScrollToHorizontalOffset(state.GetScrollX());
        this.scrollViewer.ScrollToVerticalOffset(state.GetScrollY());
    }

    /// <summary>
    /// Clears the canvas and recreates every view from the element store. This needs a loaded
    /// document, because elementEditor is null before the first LoadDocument.
    /// </summary>
    public void Refresh()
    {
        this.canvasHost.Clear();
        this.elementEditor.RefreshViews();
    }

    /// <summary>
    /// Deactivates the tool but keeps the reference to it, so a later SetCurrentTool calls
    /// Deactivate on that same tool again before activating the new one.
    /// </summary>
    public void CloseCurrentTool()
    {
        if (this.CurrentTool() != null)
        {
            this.CurrentTool().Deactivate();
        }
        this.pageSize.Unbind();
    }

    public PageSizeController DocumentView()
    {
        return this.documentView;
    }

    public ImageStore ImageCache()
    {
        return this.imageCache;
    }

    public UndoRedoManager UndoManager()
    {
        return this.undoManager;
    }

    /// <summary>
    /// Returns the bundle taken from the loaded DocumentState, or null before the first load.
    /// </summary>
    public SurfaceServices Services()
    {
        return this.services;
    }

    public ElementControlFactory ControlFactory()
    {
        return this.controlFactory;
    }

    public System.Windows.Controls.Canvas Canvas()
    {
        return this.canvas;
    }

    public System.Windows.Controls.ScrollViewer ScrollViewer()
    {
        return this.scrollViewer;
    }

    public System.Windows.Controls.Grid RootGrid()
    {
        return this.grid;
    }

    public ElementViewManager ElementEditor()
    {
        return this.elementEditor;
    }

    public VisualLayerHost OutlineLayer()
    {
        return this.outlineLayer;
    }

    public GuideLinesLayer GuideLines()
    {
        return this.guideLines;
    }

    public ToolBase CurrentTool()
    {
        return this.currentTool;
    }

    /// <summary>
    /// The tool must not be null: Activate is called on it without a check, so a null argument
    /// throws after the old tool has already been deactivated.
    /// </summary>
    public void SetCurrentTool(ToolBase tool)
    {
        if (this.currentTool != null)
        {
            this.currentTool.Deactivate();
        }
        this.currentTool = tool;
        this.currentTool.Activate();
    }

    public LayoutService LayoutService()
    {
        return this.layoutService;
    }

    /// <summary>
    /// Also hands the store to the control factory so new image views can read from it.
    /// </summary>
    public void SetImageCache(ImageStore store)
    {
        this.imageCache = store;
        this.controlFactory.SetImageStore(this.imageCache);
    }

    /// <summary>
    /// Only stored here and returned by UserControls.
    /// </summary>
    public void SetUserControls(ControlRepository controls)
    {
        this.userControls = controls;
    }

    public ControlRepository UserControls()
    {
        return this.userControls;
    }

    /// <summary>
    /// Looks up a resource on the canvas by a key that StringTable resolves, casts it to TextBlock
    /// and returns that TextBlock's cursor. FindResource throws if the key is missing, and the cast
    /// throws if the resource is of another type.
    /// </summary>
    public System.Windows.Input.Cursor GetCanvasCursor()
    {
        return ((System.Windows.Controls.TextBlock)this.canvas.FindResource(StringTable.ResolveString(-1319282826))).Cursor;
    }
}

/// <summary>
/// Used by CopySelection for deep copies: FromElement prepares each selected element for the
/// clipboard, and ToElement turns a pasted item back into an element.
/// </summary>
internal sealed class ImageClipboardConverter : IElementConverter
{
    private DesignSurface surface;

    /// <summary>
    /// Keyed by image path, so several elements that show the same package picture are encoded only
    /// once. CopySelection creates a new converter for each copy, so this cache lasts for a single
    /// copy.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, byte[]> encodedImages = new System.Collections.Generic.Dictionary<string, byte[]>();

    /// <summary>
    /// Set by ToElement when a pasted package image has neither embedded data nor an entry in the
    /// cache. It is never reset, so it reports whether any such item occurred during this
    /// converter's lifetime.
    /// </summary>
    private bool hasMissingImage;

    public ImageClipboardConverter(DesignSurface surface)
    {
        this.surface = surface;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool HasMissingImage()
    {
        return this.hasMissingImage;
    }

    public object FromElement(Designer.Core.Entity.Element element)
    {
        Designer.Core.Entity.Image image = element as Designer.Core.Entity.Image;
        // Only pictures stored in the package are embedded; every element goes to the clipboard as
        // a copy, so later edits do not reach it.
        if (image != null && image.Place == Designer.Core.Entity.Image.ImagePlace.Pack)
        {
            byte[] array = null;
            // Example: two elements with the same Path; the first is encoded and stored under that
            // path, and the second gets the stored bytes from this lookup.
            if (!this.encodedImages.TryGetValue(image.Path, out array))
            {
                ImageElementView view = this.surface.ElementEditor().GetView(image) as ImageElementView;
                if (view != null)
                {
                    // Only a BitmapImage source is encoded. Any other source, or a missing view,
                    // leaves the array null, and the element then falls through to a plain clone
                    // with no data.
                    BitmapImage bitmapImage = view.GetSource() as BitmapImage;
                    if (bitmapImage != null)
                    {
                        // The picture is always re-encoded as PNG, whatever format it was stored
                        // in.
                        PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();
                        pngBitmapEncoder.Frames.Add(BitmapFrame.Create(bitmapImage));
                        MemoryStream memoryStream = new MemoryStream();
                        pngBitmapEncoder.Save(memoryStream);
                        memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
                        memoryStream.Close();
                        // MemoryStream.ToArray still returns the written bytes after Close.
                        array = memoryStream.ToArray();
                        this.encodedImages[image.Path] = array;
                    }
                }
            }
            if (array != null)
            {
                return new ImageWithData((Designer.Core.Entity.Image)image.Clone(), array);
            }
        }
        return element.Clone();
    }

    public Designer.Core.Entity.Element ToElement(object value)
    {
        ImageWithData imageWithData = value as ImageWithData;
        // Embedded bytes are written to the image cache only if the path is not there yet, so a
        // picture already stored under that path is kept and the pasted bytes are discarded.
        if (imageWithData != null && imageWithData.Image.Place == Designer.Core.Entity.Image.ImagePlace.Pack)
        {
            if (!this.surface.ImageCache().ContainsImage(imageWithData.Image.Path))
            {
                MemoryStream stream = new MemoryStream(imageWithData.GetData());
                stream.Seek(0L, System.IO.SeekOrigin.Begin);
                BitmapFrame frame = BitmapFrame.Create(stream);
                this.surface.ImageCache().SaveBitmap(frame, imageWithData.Image.Path);
            }
            return imageWithData.Image;
        }
        Designer.Core.Entity.Image image = value as Designer.Core.Entity.Image;
        // A bare package Image whose picture is not in this cache cannot be shown, so it yields
        // null and raises the flag; the caller must handle the null.
        if (image != null && image.Place == Designer.Core.Entity.Image.ImagePlace.Pack && !this.surface.ImageCache().ContainsImage(image.Path))
        {
            this.hasMissingImage = true;
            return null;
        }
        // Any other element passes through unchanged; a value that is not an Element gives null.
        return value as Designer.Core.Entity.Element;
    }
}
