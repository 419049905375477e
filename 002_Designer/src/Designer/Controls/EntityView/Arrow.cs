/*
 * Draws an upward-pointing block arrow in a fixed gray that fills the control's arranged size. The
 * outline is rebuilt and frozen on every arrange pass and stroked in OnRender.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Designer.Controls.EntityView {
    public class Arrow : Control {
        private StreamGeometry geometry;
        private static SolidColorBrush brush = new SolidColorBrush(new Color() { A = 255, B = 96, R = 96, G = 96 });

        static Arrow() {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(Arrow),
                new FrameworkPropertyMetadata(typeof(Arrow)));
        }

        public Arrow() {
            this.ClipToBounds = true;
        }

        protected override Size ArrangeOverride(Size arrangeBounds) {
            var result = base.ArrangeOverride(arrangeBounds);

            geometry = new StreamGeometry();
            // The shape sits on a 4×6 grid inset 1.5 on each side, so the 1.5-wide pen stays
            // inside the clipped bounds; a 43×63 arrangement gives cells 10 wide and 10 high.
            var height = (result.Height - 3) / 6d;
            var width = (result.Width - 3) / 4d;

            using (var context = geometry.Open()) {
                // The figure starts at the tip, top center, and is closed but not filled, so only
                // its stroke is visible.
                context.BeginFigure(Point(width * 2, 0), false, true);

                // The points run from the right corner of the head, down the right edge of the
                // shaft, across its bottom, up its left edge, and out to the left corner of the
                // head; closing the figure returns to the tip.
                context.LineTo(Point(width * 4, height * 2), true, false);
                context.LineTo(Point(width * 3, height * 2), true, false);
                context.LineTo(Point(width * 3, height * 6), true, false);
                context.LineTo(Point(width, height * 6), true, false);
                context.LineTo(Point(width, height * 2), true, false);
                context.LineTo(Point(0, height * 2), true, false);
            }

            geometry.Freeze();

            return result;
        }

        private Point Point(double x, double y) {
            // The 1.5 shift is half the pen width and moves the grid off the clipped edge.
            return new Point(x + 1.5, y + 1.5);
        }

        /// <summary>
        /// The transparent rectangle makes the whole box hit-testable, not just the stroked
        /// outline.
        /// </summary>
        protected override void OnRender(DrawingContext dc) {
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, ActualWidth, ActualHeight));
            dc.DrawGeometry(brush, new Pen(brush, 1.5), geometry);
        }
    }
}
