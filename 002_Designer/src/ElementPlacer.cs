/*
 * Pastes a group of elements. It measures their combined ExternalRect, grows the document to fit,
 * picks a target top-left corner and shifts every element there, keeping their relative layout and
 * stacking order above the existing elements.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

#region
using Designer.Core.Entity;
using Designer.Core.Collection;
#endregion

internal sealed class ElementPlacer {  
    private DesignSurface root;
    public ElementPlacer(DesignSurface root) {
        this.root = root;
    }
    
    public ListE<Element> PlaceElements(IEnumerable<Element> elements, object pasteWhere) {
        Point topLeft = new Point(double.MaxValue, double.MaxValue);
        Point bottomRight = new Point(0, 0);
        foreach (Element cur in elements) {
            Rect position = cur.ExternalRect;
            if (position.X < topLeft.X) {
                topLeft.X = position.X;
            }
            double distance = position.X + position.Width;
            if (distance > bottomRight.X) {
                bottomRight.X = distance;
            }
            if (position.Y < topLeft.Y) {
                topLeft.Y = position.Y;
            }
            double y = position.Y + position.Height;
            if (y > bottomRight.Y) {
                bottomRight.Y = y;
            }
        }
        double obsolence_newPlaceWidth = bottomRight.X - topLeft.X;
        double obsolence_newPlaceHeight = bottomRight.Y - topLeft.Y;
        // Groups wider or taller than 3000 are rejected with null; with no elements the sizes come
        // out negative and an empty list is returned.
        if (obsolence_newPlaceWidth > 3000 || obsolence_newPlaceHeight > 3000) {
            return null;
        }
        if (obsolence_newPlaceWidth > root.DocumentView().GetWidth()) {
            root.DocumentView().SetWidth(obsolence_newPlaceWidth);
        }
        if (obsolence_newPlaceHeight > root.DocumentView().GetHeight()) {
            root.DocumentView().SetHeight(obsolence_newPlaceHeight);
        }
        double xDistance, yDistance;
        // A Point target becomes the group's new top-left; anything else puts the group 100 units
        // in from the current scroll position.
        if (pasteWhere != null && pasteWhere is Point) {
            Point pasteWherePoint = (Point)pasteWhere;
            xDistance = pasteWherePoint.X;
            yDistance = pasteWherePoint.Y;
        } else {
            xDistance = root.ScrollViewer().HorizontalOffset + 100;
            yDistance = root.ScrollViewer().VerticalOffset + 100;
        }

        // Pulls the group back so its right and bottom edges stay inside the document.
        if (xDistance + obsolence_newPlaceWidth > root.DocumentView().GetWidth()) {
            xDistance = root.DocumentView().GetWidth() - obsolence_newPlaceWidth;
        }

        if (yDistance + obsolence_newPlaceHeight > root.DocumentView().GetHeight()) {
            yDistance = root.DocumentView().GetHeight() - obsolence_newPlaceHeight;
        }

        // Example: bounds top-left (40, 60) and target (200, 150) give a shift of (160, 90), so an
        // element at (50, 70) lands at (210, 160).
        double newDistanceX = xDistance - topLeft.X;
        double newDistacnceY = yDistance - topLeft.Y;
        // Sorting by ZIndex keeps the stacking order; two elements with the same ZIndex make Add
        // throw.
        SortedDictionary<int, Element> zOrder = new SortedDictionary<int, Element>();
        foreach (Element it in elements) {
            zOrder.Add(it.ZIndex, it);
        }
        ListE<Element> returning = new ListE<Element>(zOrder.Values);
        // Elements are renumbered consecutively from the editor's next free z-index before their
        // views are added.
        int zIndexPos = root.ElementEditor().NextZIndex();
        foreach (var it in returning) {
            it.ZIndex = zIndexPos++;
            Point currentPoint = new Point(it.X + newDistanceX, it.Y + newDistacnceY);
            root.ElementEditor().AddElementView(it, currentPoint.X, currentPoint.Y);
        }
        return returning;
    }
}
