/*
 * Moves the unlocked part of a selection by an offset from where the move began. It keeps the
 * group inside the canvas, scrolls the viewer when the group passes an edge, and draws guide lines
 * where a moved element's left or top edge lines up with another element's edge. The constructor
 * builds sorted guide lists from the other unrotated elements. GetMovingElements must be called
 * before MoveSelection, because it records the start positions and group bounds that MoveSelection
 * reads. Callers read and reset the snap offsets and tick times recorded while drawing guides
 * through the accessors.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

#region
using System.Windows.Documents;
using Designer.Core.Entity;
using Designer.Core.Collection;
using System.Linq;
#endregion

#region PUBLIC SEALED CLASS ELEMENTMOVER
/// <summary>
/// Move logic for elements.
/// </summary>
internal sealed class ElementMover
{
    #region Private support structures
    /// <summary>
    /// An edge of another element. In lines, position is a floored left or right x, and start and
    /// length give its vertical span. In columns, start is a floored top or bottom y, and position
    /// and length give its horizontal span.
    /// </summary>
    private struct SnapGuide {
        public double position;
        public double start;
        public double length;

        public SnapGuide(double position, double start, double length) {
            this.position = position;
            this.start = start;
            this.length = length;
        }
    }
    #endregion
    #region PRIVATE FIELDS
    /// <summary>
    /// Design surface.
    /// </summary>
    private DesignSurface root;
    /// <summary>
    /// Unlocked selected elements.
    /// </summary>
    private ICountedCollection<Element> all;
    /// <summary>
    /// Original elements coordinates.
    /// </summary>
    private List<Point> originals;
    /// <summary>
    /// Top left corner.
    /// </summary>
    private Point TopLeft;
    /// <summary>
    /// Bottom right corner.
    /// </summary>
    private Point BottomRight;

    /// <summary>
    /// Offset passed to the previous MoveSelection call; the sign of the change from it picks the
    /// scroll direction.
    /// </summary>
    private double lastMoveX;
    private double lastMoveY;

    private List<ElementMover.SnapGuide> lines;
    private List<ElementMover.SnapGuide> columns;
    /// <summary>
    /// DateTime.Now.Ticks of the last auto-scroll and of the last recorded snap on each axis; a
    /// snap tick of zero lets SightingLines record a new snap on that axis.
    /// </summary>
    private long lastScrollTicks = 0;
    private long verticalSnapTicks = 0;
    private long horizontalSnapTicks = 0;
    private double verticalSnapOffset;
    private double horizontalSnapOffset;
    #endregion
    #region PUBLIC CONSTRUCTORS

    /// <summary>
    /// Initializes a new instance of the <see cref="ElementMover"/> class.
    /// </summary>
    /// <param name="root">The design surface.</param>
    /// <param name="selection">The selection holding the elements to move.</param>
    public ElementMover(DesignSurface root, SelectionManager selection)
    {
        this.root = root;
        // Locked elements are left out, so they neither move nor count toward the bounds or the
        // result of MoveSelection.
        this.all = new ListE<Element>(selection.GetSelectedElements().Where(elem => !elem.IsLocked));

        List<Element> withZero = root.ElementEditor().GetElements();
        // Only unrotated elements that are not being moved give guides; removing the moving
        // elements keeps an element from guiding itself.
        HashSet<Element> visible_w_z = new HashSet<Element>(withZero.Where(e => e.Angle == 0.0));
        foreach (Element inSelection in all) {
            visible_w_z.Remove(inSelection);
        }

        lines = new List<SnapGuide>(visible_w_z.Count * 2);
        columns = new List<SnapGuide>(visible_w_z.Count * 2);

        // Example: an element at X=10.7, Y=5.2, width 20, height 8 gives lines (10, 5, 8) and (30,
        // 5, 8) and columns (10, 5, 20) and (10, 13, 20).
        foreach (Element decided in visible_w_z) {
            double x = Math.Floor(decided.X);
            double y = Math.Floor(decided.Y);
            lines.Add(new SnapGuide(x, y, decided.Height));
            lines.Add(new SnapGuide(Math.Floor(decided.X + decided.Width), y, decided.Height));
            columns.Add(new SnapGuide(x, y, decided.Width));
            columns.Add(new SnapGuide(x, Math.Floor(decided.Y + decided.Height), decided.Width));
        }
        // lines are sorted by x and columns by y, so SightingLines can stop at the first guide
        // past the moved element's edge.
        lines.Sort((a, b) => a.position.CompareTo(b.position));
        columns.Sort((a, b) => a.start.CompareTo(b.start));
    }

    /// <summary>
    /// Starts the move.
    /// </summary>
    /// <returns>The list of selected elements.</returns>
    public ICountedCollection<Element> GetMovingElements()
    {
        lastMoveX = 0.0;
        lastMoveY = 0.0;
        // The bounds start at extreme values and become the union of the moving elements'
        // ExternalRect.
        TopLeft = new Point(double.MaxValue, double.MaxValue);
        BottomRight = new Point(0, 0);
        originals = new List<Point>(all.Count);
        foreach (Element elem in all) {
            // originals is filled in the enumeration order of all, and MoveSelection reads it back
            // by index in that same order.
            originals.Add(new Point(elem.X, elem.Y));
            Rect pos = elem.ExternalRect;
            if (pos.X < TopLeft.X) {
                TopLeft.X = pos.X;
            }
            double br = pos.X + pos.Width;
            if (br > BottomRight.X) {
                BottomRight.X = br;
            }
            if (pos.Y < TopLeft.Y) {
                TopLeft.Y = pos.Y;
            }
            double bt = pos.Y + pos.Height;
            if (bt > BottomRight.Y) {
                BottomRight.Y = bt;
            }
        }
        return all;
    }

    /// <summary>
    /// Moves to.
    /// </summary>
    /// <param name="newX">The new X.</param>
    /// <param name="newY">The new Y.</param>
    /// <returns>True if moved.</returns>
    public bool MoveSelection(double newX, double newY)
    {
        // newX and newY are offsets from the recorded start positions, clamped so the group stays
        // between 0 and the canvas size; for example TopLeft.X = 5 and newX = -8 gives newX = -5.
        if (TopLeft.X + newX < 0) {
            newX = -TopLeft.X;
        }
        if (TopLeft.Y + newY < 0) {
            newY = -TopLeft.Y;
        }
        if (BottomRight.X + newX > root.Canvas().Width) {
            newX = root.Canvas().Width - BottomRight.X;
        }

        if (BottomRight.Y + newY > root.Canvas().Height) {
            newY = root.Canvas().Height - BottomRight.Y;
        }

        double bottom = 0;
        double top = double.MaxValue;
        double right = 0;
        double left = double.MaxValue;
        int index = 0;

        // Extremes of the elements' top-left corners relative to the scrolled viewport, used only
        // for auto-scrolling; widths and heights are not included.
        foreach (var elem in all) {
            Point original = originals[index];
            double x = original.X + newX;
            double y = original.Y + newY;
            bottom = Math.Max(bottom, y - root.ScrollViewer().ContentVerticalOffset);
            top = Math.Min(top, y - root.ScrollViewer().ContentVerticalOffset);
            right = Math.Max(right, x - root.ScrollViewer().ContentHorizontalOffset);
            left = Math.Min(left, x - root.ScrollViewer().ContentHorizontalOffset);
            index++;
        }

        index = 0;
        foreach (var elem in all) {
            Point orig = originals[index];
            // Each element is placed from its original position plus the offset, so repeated calls
            // with growing offsets do not add up.
            root.ElementEditor().MoveElement(elem, orig.X + newX, orig.Y + newY);
            index++;
        }

        // Scrolls one line in the direction of travel when the group passes the viewport edge; a
        // zero change from the last offset counts as up or left.
        if (newY - this.lastMoveY > 0 && bottom > root.ScrollViewer().ViewportHeight) {
            root.ScrollViewer().LineDown();
            this.lastScrollTicks = DateTime.Now.Ticks;
        }
        if (newY - this.lastMoveY <= 0 && top < 0) {
            root.ScrollViewer().LineUp();
            this.lastScrollTicks = DateTime.Now.Ticks;
        }
        if (newX - this.lastMoveX > 0 && right > root.ScrollViewer().ViewportWidth) {
            root.ScrollViewer().LineRight();
            this.lastScrollTicks = DateTime.Now.Ticks;
        }
        if (newX - this.lastMoveX <= 0 && left < 0) {
            root.ScrollViewer().LineLeft();
            this.lastScrollTicks = DateTime.Now.Ticks;
        }

        this.lastMoveX = newX;
        this.lastMoveY = newY;

        // With nothing to move (only locked elements selected) nothing has moved.
        bool r = all.Count > 0 && (newX != 0.0 || newY != 0.0);
        if (r) {
            // Guide lines are redrawn only when something moved, so a zero offset leaves the
            // previous guides on screen.
            SightingLines(newX, newY);
        }

        return r;
    }

    private void SightingLines(double newX, double newY)
    {
        this.root.GuideLines().Clear();
        // An axis is blocked when the current offset equals the one stored at its last snap, so
        // holding that offset records no new snap for it.
        bool horisontalLineBlocked = (newX == verticalSnapOffset);
        bool verticalLineBlocked = (newY == horizontalSnapOffset);

        foreach (var it in all) {
            if (it.Angle == 0.0) {
                foreach (SnapGuide line_x in lines) {
                    // Exact comparison: guides are floored, so only a whole-number left edge of
                    // the moved element can match another element's left or right x.
                    if (line_x.position == it.X) {
                        double bottom = line_x.start;
                        double top = it.Y;
                        // The drawn line spans both elements: from the guide's bottom to the moved
                        // element's top when the moved element is higher, otherwise from the
                        // guide's top to the moved element's bottom.
                        if (it.Y < line_x.start) {
                            bottom += line_x.length;
                        } else {
                            top += it.Height;
                        }
                        root.GuideLines().AddLine(line_x.position, bottom, it.X, top);

                        // Only the first match while the snap ticks are zero records the offset
                        // and the time.
                        if (this.verticalSnapTicks == 0 && !horisontalLineBlocked) {
                            horisontalLineBlocked = true;
                            this.verticalSnapOffset = newX;
                            this.verticalSnapTicks = DateTime.Now.Ticks;
                        }
                    }
                    // lines is sorted by position, so once a guide lies to the right of the
                    // element no later guide can match.
                    if (line_x.position > it.X)
                        break;
                }


                foreach (SnapGuide column_x in columns) {
                    // Same test on the other axis: the moved element's top y against other
                    // elements' floored top and bottom edges, drawing a horizontal line that spans
                    // both.
                    if (column_x.start == it.Y) {
                        double x = column_x.position;
                        double right = it.X;
                        if (it.X < column_x.position) {
                            x += column_x.length;
                        } else {
                            right += it.Width;
                        }
                        root.GuideLines().AddLine(x, column_x.start, right, it.Y);

                        if (this.horizontalSnapTicks == 0 && !verticalLineBlocked) {
                            verticalLineBlocked = true;
                            this.horizontalSnapOffset = newY;
                            this.horizontalSnapTicks = DateTime.Now.Ticks;
                        }
                        
                    }
                    if (column_x.start > it.Y)
                        break;
                }
            }
        }
    }

    /// <summary>
    /// SelectionTool calls this from OnMouseLeave to clear the guides left by SightingLines.
    /// </summary>
    public void EndMove()
    {
        root.GuideLines().Clear();
    }
    #endregion
    #region Public accessors 
    public long GetLastScrollTicks() {
        return this.lastScrollTicks;
    }
    public long GetVerticalSnapTicks() {
        return this.verticalSnapTicks;
    }
    /// <summary>
    /// Setting the ticks back to zero lets the next aligned edge record a new vertical snap offset.
    /// </summary>
    public void SetVerticalSnapTicks(long t)
    {
        this.verticalSnapTicks = t;
    }
    public long GetHorizontalSnapTicks()
    {
        return this.horizontalSnapTicks;
    }
    public void SetHorizontalSnapTicks(long t)
    {
        this.horizontalSnapTicks = t;
    }
    public double GetVerticalSnapOffset()
    {
        return verticalSnapOffset;
    }
    public double GetHorizontalSnapOffset()
    {
        return horizontalSnapOffset;
    }

    #endregion
}
#endregion
