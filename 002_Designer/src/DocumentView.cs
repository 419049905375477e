/*
 * Renders a document onto a standalone WPF canvas. The constructor wraps the canvas in a
 * CanvasHost, gives an ElementControlFactory the image store and reference resolver, and builds a
 * DocumentRenderer over both. RenderDocument clears the host, draws a document built from the
 * given info and lays the canvas out. ResetRenderer only clears the drawn content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Designer.Core.Documents;
using Designer.Core.Entity;
using System.Windows.Media.Imaging;

internal sealed class DocumentView
{
    private Canvas canvas;
    private CanvasHost drawerContext;
    private ElementControlFactory processorForEachElement;
    private DocumentRenderer entityElementDrawer;

    public DocumentView(ImageStore imageStore, ControlRepository controlRepository)
    {
        canvas = new Canvas();
        canvas.Background = Brushes.White;
        drawerContext = new CanvasHost(canvas);
        CanvasSetup.ApplyTextDefaults(canvas);
        processorForEachElement = new ElementControlFactory(drawerContext);
        processorForEachElement.SetImageStore(imageStore);
        processorForEachElement.SetReferenceResolver(controlRepository);
        entityElementDrawer = new DocumentRenderer(drawerContext, controlRepository, processorForEachElement);
    }

    public Canvas GetCanvas()
    {
        return canvas;
    }

    public void ApplyBackgroundPattern()
    {
        BitmapImage bitmapImage = new BitmapImage();
        bitmapImage.BeginInit();
        // The OnLoad cache option makes EndInit load the image fully. Freezing it then makes the
        // image read-only and shareable.
        bitmapImage.UriSource = new Uri("pack://application:,,,/Designer;component/Images/background.png", System.UriKind.RelativeOrAbsolute);
        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
        bitmapImage.EndInit();
        bitmapImage.Freeze();
        // Tiles the image unscaled in 20 by 20 unit cells anchored at the canvas origin.
        canvas.Background = new ImageBrush(bitmapImage)
        {
            Stretch = Stretch.None,
            TileMode = TileMode.Tile,
            Viewport = new System.Windows.Rect(0, 0, 20, 20),
            ViewportUnits = BrushMappingMode.Absolute
        };
    }

    public void RenderDocument(AbstractDocumentInfo documentInfo)
    {
        Document entity = documentInfo.GetData().CreateDocument();
        drawerContext.Clear();
        entityElementDrawer.Draw(entity);
        documentInfo.SetRenderer(entityElementDrawer);
        // Measuring with unlimited space and arranging at the desired size gives the canvas a
        // layout right away, without a parent to size it.
        canvas.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        canvas.Arrange(new Rect(canvas.DesiredSize));
    }

    public void ResetRenderer()
    {
        drawerContext.Clear();
    }
}
