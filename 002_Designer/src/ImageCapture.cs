/*
 * Renders WPF visuals into bitmaps by painting them through a VisualBrush onto a DrawingVisual and
 * rendering that into a RenderTargetBitmap. Both capture methods size the bitmap through
 * CreateRenderTargetBitmap, which scales the pixel count by the main window's device transform.
 * CaptureElement uses the visual's own bounds, and CaptureScaled fits the visual, centred, into a
 * given size.
 */
using System;
using System.Configuration.Install;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Resources;

#region
using System.Diagnostics.CodeAnalysis;
using System.Windows.Markup;
#endregion
using Designer.Core.Entity;
using Designer.Core.Collection;
using Designer.Core.Documents;

/// <summary>
/// Renders visuals to bitmaps.
/// </summary>
internal sealed class ImageCapture
{
    #region EXPORT METHODS
    /// <summary>
    /// Creates RenderTargetBitmap at specified visual.
    /// </summary>
    /// <param name="visual">Visual.</param>
    /// <returns>RenderTargetBitmap.</returns>
    public static RenderTargetBitmap CaptureElement(FrameworkElement visual)
    {
        // The bitmap takes the size of the visual's descendant bounds, not its layout size.
        Rect bounds = VisualTreeHelper.GetDescendantBounds(visual);
        Size bitmapSize = bounds.Size;
        RenderTargetBitmap bitmap = CreateRenderTargetBitmap(bitmapSize);
        
        DrawingVisual renderVisual = new DrawingVisual();
        using (DrawingContext dc = renderVisual.RenderOpen())
        {
            VisualBrush renderBrush = new VisualBrush(visual);
            dc.DrawRectangle(renderBrush, null, new Rect(new Point(0, 0), bitmapSize));
        }
        
        bitmap.Render(renderVisual);
        return bitmap;
    }

    /// <summary>
    /// Creates renderTargetBitmap - accounts of the DPI.
    /// </summary>
    /// <param name="bitmapSize">Size of bitmap.</param>
    /// <returns>RenderTargetBitmap.</returns>
    private static RenderTargetBitmap CreateRenderTargetBitmap(Size bitmapSize)
    {
        Matrix transformToDevice;
        if (Application.Current == null || Application.Current.MainWindow == null)
        {// We are in test mode - no current application and window - check it
            // Identity transform: one pixel per unit at 96 DPI.
            transformToDevice = new Matrix(1, 0, 0, 1, 0, 0);
        }
        else
        {
            transformToDevice = PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformToDevice;
        }

        // Pixel size and DPI both scale by the device transform; for example 200 x 100 at a scale
        // of 1.5 gives 300 x 150 pixels at 144 DPI.
        return new RenderTargetBitmap((int)(bitmapSize.Width * transformToDevice.M11), (int)(bitmapSize.Height * transformToDevice.M22), 96 * transformToDevice.M11, 96 * transformToDevice.M22, PixelFormats.Pbgra32);
    }

    /// <summary>
    /// Creates RenderTargetBitmap at specified visual.
    /// </summary>
    /// <param name="visual">Visual.</param>
    /// <param name="fitIn">Size the visual is fitted into.</param>
    /// <returns>RenderTargetBitmap.</returns>
    public static RenderTargetBitmap CaptureScaled(FrameworkElement visual, Size fitIn)
    {
        RenderTargetBitmap result = CreateRenderTargetBitmap(fitIn);
        DrawingVisual renderVisual = new DrawingVisual();
        using (DrawingContext drawingContext = renderVisual.RenderOpen())
        {
            VisualBrush renderBrush = new VisualBrush(visual);
            Rect bounds = VisualTreeHelper.GetDescendantBounds(visual);
            Size rSize = bounds.Size;

            Size fit = new Size();
            // The side whose ratio to the target is larger limits the fit. It is capped at the
            // source size so small visuals are not enlarged, and the other side follows the aspect
            // ratio.
            if (rSize.Width / fitIn.Width > rSize.Height / fitIn.Height)
            {
                fit.Width = Math.Min(fitIn.Width, rSize.Width);
                fit.Height = Math.Round((fit.Width * rSize.Height) / rSize.Width);
            }
            else
            {
                fit.Height = Math.Min(fitIn.Height, rSize.Height);
                fit.Width = Math.Round((fit.Height * rSize.Width) / rSize.Height);
            }

            // Centres the fitted rectangle. Example: a 400 x 100 source in a 200 x 200 target
            // gives a 200 x 50 fit placed at (0, 75).
            Point place = new Point(Math.Round((fitIn.Width - fit.Width) / 2), Math.Round((fitIn.Height - fit.Height) / 2));

            drawingContext.DrawRectangle(renderBrush, null, new Rect(place, fit));
        }
        result.Render(renderVisual);
        return result;
    }
    #endregion
}
