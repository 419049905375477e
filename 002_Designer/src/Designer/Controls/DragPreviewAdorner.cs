/*
 * Draws a frozen bitmap snapshot of an element as an adorner over that same element, with a soft
 * drop shadow, shifted by two offset properties. The constructor captures the element once, so
 * later changes to the element do not appear in the preview. Setting OffsetX or OffsetY triggers a
 * re-render because both are registered with AffectsRender, and OnRender then draws the snapshot
 * at that offset in its captured size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Designer.Controls {
    public class DragPreviewAdorner : Adorner {
        private RenderTargetBitmap renderTargetBitmap;
        public DragPreviewAdorner(FrameworkElement previewElement) : base(previewElement) {
            
            // The capture must happen here, because OnRender reads renderTargetBitmap and would
            // fail if it were still null.
            SetVisual(previewElement);
            
            var shadow = new System.Windows.Media.Effects.DropShadowEffect();
            shadow.BlurRadius = 25;
            shadow.ShadowDepth = 2;
            shadow.Opacity = 0.5;
            this.Effect = shadow;
        }

        public static readonly DependencyProperty OffsetXProperty =
                   DependencyProperty.Register(StringTable.ResolveString(-1319285508), typeof(double), typeof(DragPreviewAdorner),
                   new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty OffsetYProperty =
            DependencyProperty.Register(StringTable.ResolveString(-1319285522), typeof(double), typeof(DragPreviewAdorner),
            new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.AffectsRender));

        public double OffsetX {
            get => (double)GetValue(OffsetXProperty);
            set => SetValue(OffsetXProperty, value);
        }

        public double OffsetY {
            get => (double)GetValue(OffsetYProperty);
            set => SetValue(OffsetYProperty, value);
        }

        private void SetVisual(FrameworkElement element) {
            renderTargetBitmap = ImageCapture.CaptureElement(element);
            // Freezing makes the bitmap read-only so it can be drawn on every render without
            // change tracking.
            renderTargetBitmap.Freeze();
            InvalidateMeasure();
        }

        protected override void OnRender(DrawingContext drawingContext) {
            // For example, with OffsetX 10, OffsetY 5 and a 100×40 capture, the image fills the
            // rectangle from (10,5) to (110,45) in the adorned element's coordinates.
            drawingContext.DrawImage(renderTargetBitmap, new Rect(OffsetX, OffsetY, renderTargetBitmap.Width, renderTargetBitmap.Height));
        }
    }
}
