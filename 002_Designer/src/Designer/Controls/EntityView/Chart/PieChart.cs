/*
 * Draws a fixed, decorative pie of four gray slices inside an ellipse that fills the arranged
 * size. ArrangeOverride sets the center and radii, then builds one frozen wedge per entry in
 * sliceEndAngles, each running clockwise from the previous end angle. OnRender fills each wedge
 * with the brush at the same index and then outlines the ellipse. GetCoordinatesFromDegrees reads
 * centerPoint, radiusX and radiusY, so those fields must be set before it is called.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Designer.Controls.EntityView.Chart {
    public class PieChart : Control {
        private static readonly Pen defaultLinePen = new Pen(Brushes.Black, 1.0);
        private Point centerPoint;
        private double radiusX;
        private double radiusY;

        /// <summary>
        /// The angles in degrees where the slices end, counter-clockwise from the positive
        /// x-axis. Each slice runs clockwise from the previous angle to the next one, and the first
        /// starts at 100.
        /// </summary>
        private static readonly double[] sliceEndAngles = new[] { 45d, -50d, -170d, -260d };

        private static readonly Brush[] pieBrush = new Brush[]
        {
            Brushes.LightGray,
            Brushes.Silver,
            Brushes.Gainsboro,
            Brushes.WhiteSmoke
        };

        static PieChart() {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PieChart),
                new FrameworkPropertyMetadata(typeof(PieChart)));
        }

        /// <summary>
        /// There is one slot per slice, filled in order by ArrangeOverride.
        /// </summary>
        private StreamGeometry[] arrGeometry = new StreamGeometry[sliceEndAngles.Length];
        public PieChart() {

        }

        protected override Size ArrangeOverride(Size arrangeBounds) {
            // Subtracting 1 keeps the 1-pixel outline inside the bounds; a 101×61 arrangement
            // gives radii of 50 and 30 around the center (50.5, 30.5).
            radiusX = (arrangeBounds.Width - 1) / 2d;
            radiusY = (arrangeBounds.Height - 1) / 2d;
            centerPoint = new Point(arrangeBounds.Width / 2d, arrangeBounds.Height / 2d);

            double previousDegrees = 100;
            Point PointB = GetCoordinatesFromDegrees(previousDegrees);

            int index = 0;
            foreach (double degrees in sliceEndAngles) {

                StreamGeometry streamGeometry = new StreamGeometry();
                using (StreamGeometryContext ctx = streamGeometry.Open()) {
                    ctx.BeginFigure(centerPoint, isFilled: true, isClosed: true);

                    ctx.LineTo(PointB, true, false);


                    Point pointC = GetCoordinatesFromDegrees(degrees);

                    // The large-arc flag is set only when a slice spans more than 180 degrees; the
                    // spans here are 55, 95, 120 and 90, which add up to a full circle, so the
                    // flag is never set.
                    ctx.ArcTo(pointC, new Size(radiusX, radiusY), 0d, Math.Abs(previousDegrees - degrees) > 180, SweepDirection.Clockwise, false, false);

                    ctx.LineTo(centerPoint, true, false);

                    // Each slice's end point becomes the next slice's start, so the wedges tile
                    // the ellipse without gaps.
                    PointB = pointC;
                    previousDegrees = degrees;
                    ctx.Close();
                }
                streamGeometry.Freeze();
                arrGeometry[index++] = streamGeometry;
            }

            return arrangeBounds;

        }

        private Point GetCoordinatesFromDegrees(double degrees) {
            // Y is subtracted because screen y grows downward, which makes positive angles turn
            // counter-clockwise on screen; for example, 90 degrees maps to (centerPoint.X,
            // centerPoint.Y - radiusY), the top of the ellipse.
            double angleRads = (degrees / 180.0) * Math.PI;
            return new Point(radiusX * Math.Cos(angleRads) + centerPoint.X, centerPoint.Y - radiusY * Math.Sin(angleRads));
        }

        protected override void OnRender(DrawingContext drawingContext) {
            int i = 0;
            foreach (StreamGeometry streamGeometry in arrGeometry) {
                // The brush index matches the slice index, so pieBrush must be at least as long as
                // sliceEndAngles.
                drawingContext.DrawGeometry(pieBrush[i++], defaultLinePen, streamGeometry);
            }
            // The outline is drawn after the slices so that it sits on top of their edges.
            drawingContext.DrawEllipse(Brushes.Transparent, defaultLinePen, centerPoint, radiusX, radiusY);
            base.OnRender(drawingContext);
        }
    }
}
