/*
 * Draws a closed outline around a Decorator's child, inset 2 px from the arranged bounds, with
 * jittered polylines for sides. It fills the outline with BackgroundBrush and strokes it with
 * BorderBrush at a fixed width of 2. OnRender starts at the bottom-left corner, goes up the left
 * side, right along the top, down the right side and back left along the bottom. Each edge helper
 * appends to the shared _streamContext and returns its end point, which becomes the start of the
 * next edge. The geometry is frozen and cached until the size or BorderThickness changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Designer.Controls.EntityView.HandDrawn
{
    internal sealed class RectangleHandDrawn : Decorator
    {
        public RectangleHandDrawn()
        {
        }

        private Path handDrawnPath;
        /// <summary>
        /// Seeded with 0 for each instance, so every new instance draws the same first outline for
        /// a given size. Later rebuilds continue the same sequence and therefore differ.
        /// </summary>
        private Random random = new Random(0);

        #region Dependency Properties

        /// <summary>
        /// Null by default, so nothing is filled until a brush is set. A change re-renders with the
        /// cached geometry.
        /// </summary>
        public static readonly DependencyProperty BackgroundBrushProperty = DependencyProperty.Register(StringTable.ResolveString(-1319286309), typeof(Brush), typeof(RectangleHandDrawn), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush BackgroundBrush
        {
            get { return (Brush)GetValue(BackgroundBrushProperty); }
            set { SetValue(BackgroundBrushProperty, value); }
        }

        public static readonly DependencyProperty BorderBrushProperty = DependencyProperty.Register(StringTable.ResolveString(-1319280812), typeof(Brush), typeof(RectangleHandDrawn), new FrameworkPropertyMetadata(new SolidColorBrush(new Color() { A=255,R=128,G=128,B=128 }), FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush GetBorderBrush()
        {
            return (Brush)GetValue(BorderBrushProperty);
        }

        public void SetBorderBrush(Brush value)
        {
            SetValue(BorderBrushProperty, value);
        }

        /// <summary>
        /// Only whether each side is positive matters. A positive side is drawn as a jittered
        /// stroked edge; any other value becomes an unstroked straight segment. The pen width stays
        /// 2 whatever the values are.
        /// </summary>
        public static readonly DependencyProperty BorderThicknessProperty = DependencyProperty.Register(StringTable.ResolveString(-1319281478), typeof(Thickness), typeof(RectangleHandDrawn), new FrameworkPropertyMetadata(new Thickness(1, 1, 1, 1), FrameworkPropertyMetadataOptions.AffectsRender, OnBorderThicknessChanged));

        /// <summary>
        /// The sides' strokes are part of the cached geometry, so a new thickness clears _redraw.
        /// </summary>
        private static void OnBorderThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RectangleHandDrawn)d)._redraw = false;
        }

        public Thickness GetBorderThickness()
        {
            return (Thickness)GetValue(BorderThicknessProperty);
        }

        public void SetBorderThickness(Thickness value)
        {
            SetValue(BorderThicknessProperty, value);
        }

        #endregion


        private PathFigure _figure;
        private StreamGeometry _geometry;
        private StreamGeometryContext _streamContext;
        /// <summary>
        /// True while _geometry matches the current size and BorderThickness. It starts false, so
        /// the first render builds the geometry.
        /// </summary>
        private bool _redraw;

        private Size _lastArrangeSize;
        /// <summary>
        /// Stores the size that OnRender builds from and invalidates the cache only on a real size
        /// change. The child is still arranged by the base class.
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

        /// <summary>
        /// Draws the top edge from x to width - 2. Each step is 20 to 23 px
        /// and y jitters by -1 or 0.
        /// </summary>
        private Point DrawTopEdge(double x, double y)
        {
            // Stops 2 px short of the right side, which matches the inset used at every corner.
            var maxX = this._lastArrangeSize.Width - 2;
            this._streamContext.LineTo(new Point(x, y), true, false);
            double yRef;

            double previousYCalculated = -1;
            // Each step moves 20 to 23 px, clamped at maxX, and picks y or y - 1. A point is added
            // only when its y differs from the last added one, or when it is the final point, so
            // runs with the same offset merge into one longer segment. For width 50 and a start at
            // x = 2, the steps land at 22–25, then 42–48, then 48.
            do
            {
                x = Math.Min(x + 20 + random.Next(0, 4), maxX);
                yRef = y + random.Next(2) - 1;
                if (yRef != previousYCalculated || x == maxX)
                {
                    this._streamContext.LineTo(new Point(x, yRef), true, false);
                    previousYCalculated = yRef;
                }
            } while (x < maxX);

            // Returns the jittered y of the final point, so the right edge starts exactly where
            // this edge ended.
            return new Point(x, yRef);
        }

        /// <summary>
        /// Draws the bottom edge leftwards back to target. The last point is
        /// forced to target's y so the closed figure ends exactly at its start.
        /// </summary>
        private Point DrawBottomEdge(double x, double y, Point target)
        {
            this._streamContext.LineTo(new Point(x, y), true, false);
            double yRef;

            double previousYCalculated = -1;
            do
            {
                // Moves left by 20 to 23 px and clamps at target.X, so the loop ends exactly on
                // the starting x.
                x = Math.Max(x - 20 - random.Next(0, 4), target.X);
                yRef = y + random.Next(2) - 1;
                if (yRef != previousYCalculated || x == target.X)
                {
                    if (x == target.X)
                    {
                        yRef = target.Y;
                    }
                    this._streamContext.LineTo(new Point(x, yRef), true, false);
                    previousYCalculated = yRef;
                }
            } while (x > target.X);

            return new Point(x, yRef);
        }

        /// <summary>
        /// Draws the right edge down to height - 2, with x jittering by -1 or 0, using the
        /// same skip rule as the top edge.
        /// </summary>
        private Point DrawRightEdge(double x, double y)
        {
            // Keeps the same 2 px inset from the bottom.
            var maxY = this._lastArrangeSize.Height - 2;
            this._streamContext.LineTo(new Point(x, y), true, false);
            double xRef;

            double previousXCalculated = -1;
            do
            {
                // The step rule and the skip rule mirror DrawTopEdge, with x taking the value x or
                // x - 1.
                y = Math.Min(y + 20 + random.Next(0, 4), maxY);
                xRef = x + random.Next(2) - 1;
                if (xRef != previousXCalculated || y == maxY)
                {

                    this._streamContext.LineTo(new Point(xRef, y), true, false);
                    previousXCalculated = xRef;
                }
            } while (y < maxY);

            return new Point(xRef, y);
        }

        /// <summary>
        /// Draws the left edge upward to y = 2. The height argument is not read.
        /// </summary>
        private Point DrawLeftEdge(double height, double x, double y)
        {
            this._streamContext.LineTo(new Point(x, y), true, false);
            double xRef;

            double previousXCalculated = -1;
            do
            {
                // Clamped at 2 so the edge meets the top inset. The point at y = 2 is always
                // added, and it ends the loop.
                y = Math.Max(y - 20 - random.Next(0, 4), 2);
                xRef = x + random.Next(2) - 1;
                if (xRef != previousXCalculated || y == 2)
                {
                    this._streamContext.LineTo(new Point(xRef, y), true, false);
                    previousXCalculated = xRef;
                }
            } while (y > 2);

            return new Point(xRef, y);
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (!this._redraw)
            {
                this._geometry = new StreamGeometry();
                this._streamContext = this._geometry.Open();

                // Bottom-left corner of the inset rectangle. The figure is filled and closed, so
                // it needs the whole perimeter, including sides that are not stroked.
                Point start = new Point(2, this._lastArrangeSize.Height - 2);
                this._streamContext.BeginFigure(start, true, true);

                Point lastPoint = start;

                Thickness thickness = GetBorderThickness();
                // A positive left thickness draws a jittered edge. Otherwise an unstroked straight
                // segment keeps the outline complete, and lastPoint becomes the exact top-left
                // corner.
                if (thickness.Left > 0)
                {
                    lastPoint = DrawLeftEdge(this._lastArrangeSize.Height - 2, 2, this._lastArrangeSize.Height - 2);
                }
                else
                {
                    DrawLine(2, this._lastArrangeSize.Height - 2, 2, 2);
                    lastPoint = new Point(2, 2);
                }

                // Each side starts from the point where the previous side ended, jitter included,
                // so the corners join without gaps.
                if (thickness.Top > 0)
                {
                    lastPoint = DrawTopEdge(lastPoint.X, lastPoint.Y);
                }
                else
                {
                    DrawLine(lastPoint.X, lastPoint.Y, this._lastArrangeSize.Width - 2, 2);
                    lastPoint = new Point(this._lastArrangeSize.Width-2, 2);
                }

                if (thickness.Right > 0)
                {
                    lastPoint = DrawRightEdge(lastPoint.X, lastPoint.Y);
                }
                else
                {
                    DrawLine(lastPoint.X, lastPoint.Y, this._lastArrangeSize.Width - 2, this._lastArrangeSize.Height-2);
                    lastPoint = new Point(this._lastArrangeSize.Width - 2, this._lastArrangeSize.Height - 2);
                }

                // The bottom edge returns to start by itself. Its return value is not needed
                // because the figure is closed.
                if (thickness.Bottom > 0)
                {
                    DrawBottomEdge(lastPoint.X, lastPoint.Y, start);
                }
                else
                {
                    DrawLine(lastPoint.X, lastPoint.Y, start.X, start.Y);
                }



                this._streamContext.Close();
                // Once frozen, the geometry cannot change. It is reused on later renders until an
                // arrange with a new size or a new BorderThickness clears _redraw.
                this._geometry.Freeze();

                this._redraw = true;
            }

            // The pen width is fixed at 2. A new BorderBrush needs no rebuild, because only the
            // geometry is cached.
            dc.DrawGeometry(this.BackgroundBrush, new Pen(this.GetBorderBrush(), 2), this._geometry);
            base.OnRender(dc);
        }

        /// <summary>
        /// Adds an unstroked straight segment. In every call made here, the first LineTo repeats
        /// the current point, so only the second one adds length.
        /// </summary>
        private void DrawLine(double x1, double y1, double x2, double y2)
        {
            this._streamContext.LineTo(new Point(x1, y1), false, false);
            this._streamContext.LineTo(new Point(x2, y2), false, false);
        }
    }
}
