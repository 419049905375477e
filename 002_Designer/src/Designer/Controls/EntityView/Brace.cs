/*
 * Draws a horizontal brace in a fixed gray whose point rises to the top center and whose ends
 * curve down to the bottom corners, filling the arranged size. The curve geometry is rebuilt and
 * frozen on every arrange pass and stroked in OnRender, with a transparent rectangle behind it so
 * the whole box takes hits.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Designer.Controls.EntityView {
    public class Brace : Control {
        private StreamGeometry geometry;
        private static SolidColorBrush brush = new SolidColorBrush(new Color() { A = 255, B = 96, R = 96, G = 96 });

        static Brace() {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(Brace),
                new FrameworkPropertyMetadata(typeof(Brace)));
        }

        public Brace() {
            this.ClipToBounds = true;
        }

        protected override Size MeasureOverride(Size constraint) {
            // Defers to the base measurement; the brace's shape depends only on the final arranged
            // size.
            return base.MeasureOverride(constraint);
        }

        protected override Size ArrangeOverride(Size arrangeBounds) {
            var result = base.ArrangeOverride(arrangeBounds);

            geometry = new StreamGeometry();
            var x = result.Width - 3;
            var y = result.Height / 2d;
            // The corner radius is two thirds of half the height, capped at an eighth of the
            // usable width so that the straight runs between curves keep a positive length. For a
            // 100×40 arrangement, x is 97, y is 20 and the radius starts at 13.33; since 106.7
            // exceeds 97, it becomes 12.125.
            var radius = y * 2 / 3;
            if (radius * 8 > x) {
                radius = (result.Width - 3) / 8d;
            }
       
            using (var context = geometry.Open()) {
                // The figure is open and unfilled, so only the stroked curve appears.
                context.BeginFigure(Point(0, y * 2), false, false);

                context.BezierTo(Point(0, y * 2), Point(0, y), Point(radius, y), true, false);

                context.LineTo(Point(x / 2 - radius, y), true, false);

                // These two curves form the central point, meeting at (x/2, 0) on the top edge.
                context.BezierTo(Point(x / 2 - radius, y), Point(x / 2 , y), Point(x / 2 , 0), true, false);
                context.BezierTo(Point(x / 2, 0), Point(x / 2 , y), Point(x / 2 + radius, y), true, false);
                
                context.LineTo(Point(x - radius, y), true, false);

                context.BezierTo(Point(x - radius, y), Point(x, y), Point(x, y * 2), true, false);
            }

            geometry.Freeze();

            return result;
        }

        private Point Point(double x, double y) {
            // Only x is shifted, by half the pen width; y values run the full height from 0 to the
            // arranged height.
            return new Point(x + 1.5, y);
        }

        protected override void OnRender(DrawingContext dc) {
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, ActualWidth, ActualHeight));
            dc.DrawGeometry(brush, new Pen(brush, 1.5), geometry);
        }
    }
}
