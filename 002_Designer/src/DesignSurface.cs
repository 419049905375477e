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
/// Joins the canvas, scroll viewer, current tool, undo manager and element views of one page; most
/// members are valid only after a document has been loaded.
/// </summary>
internal sealed class DesignSurface
{
    /// <summary>
    /// Per-document set of command objects created by CreateServices and read back through
    /// accessors.
    /// </summary>
    public sealed class SurfaceServices
    {
        private ICommand command;

        private ArrangeCommand autoCommand1;

        private GridSnapOnHandler autoCommand2;

        private SendToBackCommand autoCommand3;

        private ElementExecuteHandler autoCommand4;

        private ApplyLayoutAction autoCommand5;

        private ElementExecuteHandlerB autoCommand6;

        private ActionCommandHandler alignBottomCommand;

        private ActionCommandHandler alignCenterCommand;

        private ActionCommandHandler distributeHorizontallyCommand;

        private ActionCommandHandler distributeVerticallyCommand;

        private ActionCommandHandler matchWidthCommand;

        private ActionCommandHandler matchHeightCommand;

        private ActionCommandHandler bringToFrontCommand;

        private ActionCommandHandler sendToBackCommand;

        private ActionCommandHandler groupCommand;

        private ActionCommandHandler ungroupCommand;

        private PresenterCommandAlt tempCommand1;

        private PresenterCommand tempCommand2;

        private BringToFrontCommand tempCommand3;

        private ApplyStep tempCommand4;

        private bool active;

        public SurfaceServices(ICommand command, ArrangeCommand autoCommands1, GridSnapOnHandler autoCommands2, SendToBackCommand autoCommands3, ElementExecuteHandler autoCommands4, ApplyLayoutAction autoCommands5, ElementExecuteHandlerB autoCommands6, ActionCommandHandler noArgumentCommands1, ActionCommandHandler noArgumentCommands2, ActionCommandHandler noArgumentCommands3, ActionCommandHandler noArgumentCommands4, ActionCommandHandler noArgumentCommands5, ActionCommandHandler noArgumentCommands6, ActionCommandHandler noArgumentCommands7, ActionCommandHandler noArgumentCommands8, ActionCommandHandler noArgumentCommands9, ActionCommandHandler noArgumentCommands10, PresenterCommandAlt tempCommands1, PresenterCommand tempCommands2, BringToFrontCommand tempCommands3, ApplyStep tempCommands4)
        {
            this.command = command;
            this.autoCommand1 = autoCommands1;
            this.autoCommand2 = autoCommands2;
            this.autoCommand3 = autoCommands3;
            this.autoCommand4 = autoCommands4;
            this.autoCommand5 = autoCommands5;
            this.autoCommand6 = autoCommands6;
            this.alignBottomCommand = noArgumentCommands1;
            this.alignCenterCommand = noArgumentCommands2;
            this.distributeHorizontallyCommand = noArgumentCommands3;
            this.distributeVerticallyCommand = noArgumentCommands4;
            this.matchWidthCommand = noArgumentCommands5;
            this.matchHeightCommand = noArgumentCommands6;
            this.bringToFrontCommand = noArgumentCommands7;
            this.sendToBackCommand = noArgumentCommands8;
            this.groupCommand = noArgumentCommands9;
            this.ungroupCommand = noArgumentCommands10;
            this.tempCommand1 = tempCommands1;
            this.tempCommand2 = tempCommands2;
            this.tempCommand3 = tempCommands3;
            this.tempCommand4 = tempCommands4;
        }

        public ICommand Command()
        {
            return this.command;
        }

        public ArrangeCommand AutoCommand1()
        {
            return this.autoCommand1;
        }

        public GridSnapOnHandler AutoCommand2()
        {
            return this.autoCommand2;
        }

        public SendToBackCommand AutoCommand3()
        {
            return this.autoCommand3;
        }

        public ElementExecuteHandler AutoCommand4()
        {
            return this.autoCommand4;
        }

        public ApplyLayoutAction AutoCommand5()
        {
            return this.autoCommand5;
        }

        public ElementExecuteHandlerB AutoCommand6()
        {
            return this.autoCommand6;
        }

        public ActionCommandHandler AlignBottomCommand()
        {
            return this.alignBottomCommand;
        }

        public ActionCommandHandler AlignCenterCommand()
        {
            return this.alignCenterCommand;
        }

        public ActionCommandHandler MatchHeightCommand()
        {
            return this.matchHeightCommand;
        }

        public ActionCommandHandler MatchWidthCommand()
        {
            return this.matchWidthCommand;
        }

        public ActionCommandHandler DistributeVerticallyCommand()
        {
            return this.distributeVerticallyCommand;
        }

        public ActionCommandHandler DistributeHorizontallyCommand()
        {
            return this.distributeHorizontallyCommand;
        }

        public ActionCommandHandler BringToFrontCommand()
        {
            return this.bringToFrontCommand;
        }

        public ActionCommandHandler SendToBackCommand()
        {
            return this.sendToBackCommand;
        }

        public ActionCommandHandler GroupCommand()
        {
            return this.groupCommand;
        }

        public ActionCommandHandler UngroupCommand()
        {
            return this.ungroupCommand;
        }

        public PresenterCommand TempCommand2()
        {
            return this.tempCommand2;
        }

        public PresenterCommandAlt TempCommand1()
        {
            return this.tempCommand1;
        }

        public BringToFrontCommand TempCommand3()
        {
            return this.tempCommand3;
        }

        public ApplyStep TempCommand4()
        {
            return this.tempCommand4;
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

    private System.Windows.Controls.Canvas canvas;

    private System.Windows.Controls.Grid grid;

    private System.Windows.Controls.ScrollViewer scrollViewer;

    private IActionScheduler pageHost;

    private VisualLayerHost sidePanel;

    private GuideLinesLayer statusBar;

    private PageSize pageSize;

    private ToolBase currentTool;

    private DocumentState documentState;

    private ElementViewManager elementEditor;

    private CanvasHost canvasHost;

    private ElementControlFactory layerManager;

    private SurfaceServices services;

    private UndoRedoManager undoManager;

    private LayoutService layoutService;

    private ImageStore imageCache;

    private PageSizeController documentView;

    private ControlRepository hoverTarget;

    private Guid projectGuid;

    private IRequerySource page;

    public DesignSurface(IRequerySource page, IActionScheduler typeManager, System.Windows.Controls.Canvas canvas, System.Windows.Controls.Grid grid, System.Windows.Controls.ScrollViewer scrollViewer, VisualLayerHost owner, GuideLinesLayer parameters, PageSize pageSize)
    {
        this.pageHost = typeManager;
        this.page = page;
        this.canvas = canvas;
        this.grid = grid;
        this.scrollViewer = scrollViewer;
        this.sidePanel = owner;
        this.statusBar = parameters;
        this.canvasHost = new CanvasHost(canvas);
        this.layerManager = new ElementControlFactory(this.canvasHost);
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
    /// Builds a fresh set of commands bound to this surface; the ten action handlers each forward
    /// to one interaction method.
    /// </summary>
    public SurfaceServices CreateServices()
    {
        PasteCommand command = new PasteCommand(this, this.page);
        ArrangeCommand autoCommand1 = new ArrangeCommand(this);
        GridSnapOnHandler autoCommand2 = new GridSnapOnHandler(this);
        SendToBackCommand autoCommand3 = new SendToBackCommand(this);
        ElementExecuteHandler autoCommand4 = new ElementExecuteHandler(this);
        ApplyLayoutAction autoCommand5 = new ApplyLayoutAction(this);
        ElementExecuteHandlerB autoCommand6 = new ElementExecuteHandlerB(this);
        return new SurfaceServices(command, autoCommand1, autoCommand2, autoCommand3, autoCommand4, autoCommand5, autoCommand6,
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
    /// The scroll offsets of the outgoing document are saved before the switch, so reopening it
    /// restores its scroll position.
    /// </summary>
    public void LoadDocument(DocumentState state)
    {
        if (this.documentState != null)
        {
            this.documentState.SetScrollX(this.scrollViewer.ContentHorizontalOffset);
            this.documentState.SetScrollY(this.scrollViewer.ContentVerticalOffset);
        }
        this.documentState = state;
        this.services = state.GetActiveTool();
        this.layoutService = state.GetElementStore().GetLayoutService();
        this.elementEditor = new ElementViewManager(this.canvasHost, this.layerManager, state.GetElementStore());
        this.undoManager = state.GetUndoStack();
        // Undo context is set before views are built and the tool is activated, since both can
        // push undo entries.
        this.undoManager.SetContext(this);
        this.canvasHost.Clear();
        this.canvasHost.SetWidth(state.GetCanvasWidth());
        this.canvasHost.SetHeight(state.GetCanvasHeight());
        this.documentView = new PageSizeController(state.GetElementStore(), this.canvasHost, state);
        this.pageSize.Bind(state, this.documentView);
        this.elementEditor.RefreshViews();
        // Each loaded document starts with a new canvas interaction tool, and the previous tool is
        // deactivated.
        this.SetCurrentTool(new CanvasInteraction(this));
        this.scrollViewer.ScrollToHorizontalOffset(state.GetScrollX());
        this.scrollViewer.ScrollToVerticalOffset(state.GetScrollY());
    }

    public void Refresh()
    {
        this.canvasHost.Clear();
        this.elementEditor.RefreshViews();
    }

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

    public SurfaceServices Services()
    {
        return this.services;
    }

    public ElementControlFactory LayerManager()
    {
        return this.layerManager;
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

    public VisualLayerHost SidePanel()
    {
        return this.sidePanel;
    }

    public GuideLinesLayer StatusBar()
    {
        return this.statusBar;
    }

    public ToolBase CurrentTool()
    {
        return this.currentTool;
    }

    /// <summary>
    /// The old tool is deactivated before the new one is activated; passing null throws when
    /// activation is attempted.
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
    /// Also hands the store to the layer manager so new image views can read from it.
    /// </summary>
    public void SetImageCache(ImageStore store)
    {
        this.imageCache = store;
        this.layerManager.SetImageStore(this.imageCache);
    }

    public void SetHoverTarget(ControlRepository target)
    {
        this.hoverTarget = target;
    }

    public ControlRepository HoverTarget()
    {
        return this.hoverTarget;
    }

    public System.Windows.Input.Cursor GetCanvasCursor()
    {
        return ((System.Windows.Controls.TextBlock)this.canvas.FindResource(StringTable.ResolveString(-1319282826))).Cursor;
    }
}

/// <summary>
/// Converts picture elements for the clipboard, embedding their pixels as PNG bytes, and on paste
/// puts those bytes back into the image store.
/// </summary>
internal sealed class ImageClipboardConverter : IElementConverter
{
    private DesignSurface surface;

    /// <summary>
    /// Cache keyed by image path, so copying several elements that share one picture encodes it
    /// only once.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, byte[]> encodedImages = new System.Collections.Generic.Dictionary<string, byte[]>();

    private bool hasMissingImage;

    public ImageClipboardConverter(DesignSurface environment1)
    {
        this.surface = environment1;
    }

    /// <summary>
    /// True once a pasted picture was found whose image is neither in the store nor carried in the
    /// data.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsConvertible()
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
            if (!this.encodedImages.TryGetValue(image.Path, out array))
            {
                ImageElementView view = this.surface.ElementEditor().GetView(image) as ImageElementView;
                if (view != null)
                {
                    BitmapImage bitmapImage = view.GetSource() as BitmapImage;
                    if (bitmapImage != null)
                    {
                        PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();
                        pngBitmapEncoder.Frames.Add(BitmapFrame.Create(bitmapImage));
                        MemoryStream memoryStream = new MemoryStream();
                        pngBitmapEncoder.Save(memoryStream);
                        // ToArray still works after the stream is closed, so the encoded bytes are
                        // kept.
                        memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
                        memoryStream.Close();
                        array = memoryStream.ToArray();
                        this.encodedImages[image.Path] = array;
                    }
                }
            }
            // When no bitmap view exists the plain element is copied without data.
            if (array != null)
            {
                return new ImageWithData((Designer.Core.Entity.Image)image.Clone(), array);
            }
        }
        return element.Clone();
    }

    public Designer.Core.Entity.Element ToElement(object object_0)
    {
        ImageWithData imageWithData = object_0 as ImageWithData;
        if (imageWithData != null && imageWithData.Image.Place == Designer.Core.Entity.Image.ImagePlace.Pack)
        {
            // Bytes are decoded into the store only when the path is not there yet, so an existing
            // image is not overwritten.
            if (!this.surface.ImageCache().ContainsImage(imageWithData.Image.Path))
            {
                MemoryStream stream = new MemoryStream(imageWithData.GetData());
                stream.Seek(0L, System.IO.SeekOrigin.Begin);
                BitmapFrame frame = BitmapFrame.Create(stream);
                this.surface.ImageCache().SaveBitmap(frame, imageWithData.Image.Path);
            }
            return imageWithData.Image;
        }
        Designer.Core.Entity.Image image = object_0 as Designer.Core.Entity.Image;
        // A package picture that arrives without data and whose image is not in the store is
        // dropped, and the flag is set.
        if (image != null && image.Place == Designer.Core.Entity.Image.ImagePlace.Pack && !this.surface.ImageCache().ContainsImage(image.Path))
        {
            this.hasMissingImage = true;
            return null;
        }
        return object_0 as Designer.Core.Entity.Element;
    }
}
