/*
 * Draws a jittered straight line between two endpoints with a fixed gray stroke, where the
 * endpoints are given as fractions of the element's arranged size. OnEndpointChanged and
 * ArrangeOverride clear _redraw whenever an endpoint or the arranged size changes. OnRender then
 * rebuilds a StreamGeometry of short segments, each nudged sideways, and caches it. Every render
 * strokes the cached geometry with a pen built from the current StrokeThickness. The jitter comes
 * from a shared unseeded Random, so each rebuild gives a different wobble.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Designer.Controls.EntityView.HandDrawn
{
    internal sealed class FreeLineHanddrawn : FrameworkElement
    {
        public FreeLineHanddrawn()
        {
        }

		private SolidColorBrush _strokeBrush = new SolidColorBrush(new Color() { A=255,R=128,G=128,B=128 });
        /// <summary>
        /// Shared by every instance and unseeded, so the wobble differs between rebuilds and
        /// between runs.
        /// </summary>
        private static Random _random = new Random();

        #region Dependency Properties

        /// <summary>
        /// Endpoint values are fractions, not pixels: OnRender multiplies X by the arranged width
        /// and Y by the arranged height, so 0.5 on a 200-wide element lands at x = 100.
        /// AffectsRender asks for a new render, and the callback also invalidates the cached
        /// geometry.
        /// </summary>
        public static readonly DependencyProperty StartXProperty = DependencyProperty.Register(StringTable.ResolveString(-1319282544), typeof(double), typeof(FreeLineHanddrawn), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, OnEndpointChanged));

        public static readonly DependencyProperty StartYProperty = DependencyProperty.Register(StringTable.ResolveString(-1319282551), typeof(double), typeof(FreeLineHanddrawn), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, OnEndpointChanged));

        public static readonly DependencyProperty EndXProperty = DependencyProperty.Register(StringTable.ResolveString(-1319282554), typeof(double), typeof(FreeLineHanddrawn), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, OnEndpointChanged));

        public static readonly DependencyProperty EndYProperty = DependencyProperty.Register(StringTable.ResolveString(-1319282433), typeof(double), typeof(FreeLineHanddrawn), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, OnEndpointChanged));

        /// <summary>
        /// Thickness is read on each render to build the pen and is not part of the cached
        /// geometry, so there is no callback here to clear _redraw.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register(StringTable.ResolveString(-1319282444), typeof(double), typeof(FreeLineHanddrawn), new PropertyMetadata(2.0));

        /// <summary>
        /// A moved endpoint clears _redraw so the next OnRender rebuilds the line.
        /// </summary>
        private static void OnEndpointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FreeLineHanddrawn)d)._redraw = false;
        }

        public double GetStartX()
        {
            return (double)GetValue(StartXProperty);
        }

        public void SetStartX(double value)
        {
            SetValue(StartXProperty, value);
        }

        public double GetStartY()
        {
            return (double)GetValue(StartYProperty);
        }

        public void SetStartY(double value)
        {
            SetValue(StartYProperty, value);
        }

        public double GetEndX()
        {
            return (double)GetValue(EndXProperty);
        }

        public void SetEndX(double value)
        {
            SetValue(EndXProperty, value);
        }

        public double GetEndY()
        {
            return (double)GetValue(EndYProperty);
        }

        public void SetEndY(double value)
        {
            SetValue(EndYProperty, value);
        }

        public double GetStrokeThickness()
        {
            return (double)GetValue(StrokeThicknessProperty);
        }

        public void SetStrokeThickness(double value)
        {
            SetValue(StrokeThicknessProperty, value);
        }


        #endregion

        private PathFigure _figure;
        private StreamGeometry _geometry;
        private StreamGeometryContext _streamContext;
        /// <summary>
        /// True while _geometry matches the current endpoints and size. It is false at first and
        /// after any change, which makes OnRender rebuild the geometry.
        /// </summary>
        private bool _redraw;

        private Size _lastArrangeSize;
        /// <summary>
        /// Records the size that OnRender scales the endpoints by, and invalidates the geometry
        /// only when the size actually differs from the last one.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            if (this._lastArrangeSize != arrangeBounds)
            {
                this._redraw = false;
                this._lastArrangeSize = arrangeBounds;
            }
            return base.ArrangeOverride(arrangeBounds);
        }

        protected override void OnRender(DrawingContext dc)
        {

            if (!this._redraw)
            {
                this._geometry = new StreamGeometry();
                this._streamContext = this._geometry.Open();

                // Converts the fractional endpoints to pixels using the size stored by
                // ArrangeOverride.
                Point p1 = new Point(this.GetStartX() * this._lastArrangeSize.Width, this.GetStartY() * this._lastArrangeSize.Height);
                // The figure is open and unfilled, so only its stroke is visible.
                this._streamContext.BeginFigure(p1, false, false);


                Point p2 = new Point(this.GetEndX() * this._lastArrangeSize.Width, this.GetEndY() * this._lastArrangeSize.Height);
                Vector vector = new Vector(p2.X-p1.X,p2.Y-p1.Y);

                double total = vector.Length;


                Vector unit = vector;
                // A zero-length line has no direction, so its one point stays at the start.
                if (total > 0)
                {
                    unit.Normalize();
                }
                // This vector is perpendicular to the line (the unit vector turned by 90 degrees)
                // and is used to push each point sideways.
                Vector vertical = new Vector(unit.Y,-unit.X);
                double current = 0;
                // Walks along the line in 20 px steps and clamps the last step to the end, so a 50
                // px line gets points at 20, 40 and 50. The do-while always adds at least one
                // point, even for zero length.
                do
                {
                    current = Math.Min(current + 20, total);
                    Point pcurrent = new Point(p1.X + current * unit.X, p1.Y + current * unit.Y);
                    // Adds a sideways offset of -1, 0 or +1 px. Because the end point is offset as
                    // well, the line can finish up to 1 px away from the exact end.
                    int offsetValue = _random.Next(3) - 1;
                    pcurrent.X += vertical.X * offsetValue;
                    pcurrent.Y += vertical.Y * offsetValue;
                    this._streamContext.LineTo(pcurrent, true, false);

                } while (current < total);

                // Closing the context writes the figure into _geometry, which is then reused until
                // _redraw is cleared.
                this._streamContext.Close();
                this._redraw = true;
            }

            // The figure is unfilled, so the transparent fill paints nothing. A new pen is created
            // on every render from StrokeThickness.
            dc.DrawGeometry(Brushes.Transparent,new Pen(this._strokeBrush, this.GetStrokeThickness()),this._geometry);
            base.OnRender(dc);
        }
    }
}
