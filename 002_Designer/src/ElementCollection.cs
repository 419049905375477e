/*
 * Keeps a document's elements in three structures that must agree: a list in insertion order, the
 * group assignments in a LayoutService, and a SortedList keyed by each element's ZIndex. Add,
 * Remove and Clear update all three. The z-order methods keep every element's ZIndex equal to its
 * key, and no two elements may share one. Hit testing sorts a copy of the list by area, with ties
 * broken by z-order, and tests each element as a plain rectangle or, when rotated, as a polygon.
 */
#region Using
using System;
using System.Windows;
using System.Collections.Generic;
using Designer.Core.Collection;
using Designer.Core.Dynamic;
using Designer.Core.Entity;
using System.Windows.Documents;
#endregion

internal sealed class ElementCollection
{
    private ListE<Designer.Core.Entity.Element> elements;

    private LayoutService groups;

    /// <summary>
    /// Keys are unique ZIndex values, and each value's ZIndex equals its key; SetZIndex and
    /// SwapZIndex keep this true.
    /// </summary>
    private SortedList<int, Designer.Core.Entity.Element> elementsByZIndex;

    /// <summary>
    /// Reads the same sorted list, so its tie-break always sees the current z-order.
    /// </summary>
    private ElementCollection.AreaComparer comparer;
    public ElementCollection()
    {
        this.elements = new ListE<Designer.Core.Entity.Element>();
        this.groups = new LayoutService();
        this.elementsByZIndex = new SortedList<int, Designer.Core.Entity.Element>();
        this.comparer = new ElementCollection.AreaComparer(this.elementsByZIndex);
    }

    public ListE<Designer.Core.Entity.Element> GetElements()
    {
        return this.elements;
    }

    public LayoutService GetLayoutService()
    {
        return this.groups;
    }

    /// <summary>
    /// The sorted list is filled first. A ZIndex that is already in use throws there, before the
    /// groups or the list change.
    /// </summary>
    public void Add(Designer.Core.Entity.Element element)
    {
        this.elementsByZIndex.Add(element.ZIndex, element);
        this.groups.SetGroupId(element, element.GroupId);
        this.elements.Add(element);
    }

    /// <summary>
    /// One past the highest key, or 1 when empty; for example keys 2, 5 and 9 give 10.
    /// </summary>
    public int GetNextZIndex()
    {
        if (this.elementsByZIndex.Count == 0)
        {
            return 1;
        }
        return this.elementsByZIndex.Keys[this.elementsByZIndex.Count - 1] + 1;
    }

    public bool ContainsZIndex(int zIndex)
    {
        return this.elementsByZIndex.ContainsKey(zIndex);
    }

    public void Clear()
    {
        this.groups.Clear();
        this.elements.Clear();
        this.elementsByZIndex.Clear();
    }

    public void Remove(Designer.Core.Entity.Element element)
    {
        this.groups.RemoveElement(element);
        this.elements.Remove(element);
        this.RemoveFromZOrder(element);
    }

    /// <summary>
    /// Searches by value, not by key, because the element's ZIndex may already have been changed or
    /// taken by another element.
    /// </summary>
    private void RemoveFromZOrder(Designer.Core.Entity.Element element)
    {
        int index = this.elementsByZIndex.IndexOfValue(element);
        if (index > -1)
        {
            this.elementsByZIndex.RemoveAt(index);
        }
    }

    public void SetProperties(Designer.Core.Entity.Element element, DynamicObject properties)
    {
        element.SetDynamicProperties(properties);
        this.groups.SetGroupId(element, element.GroupId);
    }

    /// <summary>
    /// Works on a sorted copy, so the smallest element under the point wins even over a larger one
    /// above it; for example a 10x10 element at z 1 inside a 100x100 element at z 5 is returned
    /// first. Edges count as inside, and null means no element is hit.
    /// </summary>
    public Designer.Core.Entity.Element GetElementAt(Point point)
    {
        List<Designer.Core.Entity.Element> elements = new List<Designer.Core.Entity.Element>(this.elements);
        elements.Sort(this.comparer);
        foreach (Designer.Core.Entity.Element element in elements)
        {
            if (element.Angle == 0.0)
            {
                if (((point.X >= element.X) && (point.X <= (element.X + element.Width))) && ((point.Y >= element.Y) && (point.Y <= (element.Y + element.Height))))
                {
                    return element;
                }
            }
            else if (this.ContainsPoint(element, point))
            {
                return element;
            }
        }
        return null;
    }

    /// <summary>
    /// Walks the four rotated corners as edges, with (i + 1) &amp; 3 wrapping corner 3 back to 0.
    /// The point is inside only if its cross product with every edge is negative, so a point on an
    /// edge is outside. This relies on Rotated giving the corners in a winding where inside points
    /// give negative values.
    /// </summary>
    private bool ContainsPoint(Designer.Core.Entity.Element element, Point point)
    {
        Point[] corners = element.Rotated();
        for (int i = 0; i < 4; i++)
        {
            int next = (i + 1) & 3;
            Vector vector = new Vector(corners[next].X - corners[i].X, corners[next].Y - corners[i].Y);
            Vector vector2 = new Vector(point.X - corners[i].X, point.Y - corners[i].Y);
            double cross = (vector2.X * vector.Y) - (vector.X * vector2.Y);
            if (cross >= 0.0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the element's position in z-order, or -1 if its ZIndex is not a key.
    /// </summary>
    public int GetZOrderIndex(Designer.Core.Entity.Element element)
    {
        return this.elementsByZIndex.IndexOfKey(element.ZIndex);
    }

    /// <summary>
    /// Counted from the z-order list, which Add, Remove and Clear keep the same size as the element
    /// list.
    /// </summary>
    public int Count()
    {
        return this.elementsByZIndex.Count;
    }

    /// <summary>
    /// Any element that already holds zIndex is dropped from the z-order and stays out of it until
    /// it is given its own new index. Example: moving A from 3 to 5 while B holds 5 removes B's
    /// entry and then A's entry at 3.
    /// </summary>
    public void SetZIndex(Designer.Core.Entity.Element element, int zIndex)
    {
        this.elementsByZIndex.Remove(zIndex);
        // Removed by value: when a set of z-indexes is applied in turn, the element's old key may
        // already hold another element of the set.
        this.RemoveFromZOrder(element);
        element.ZIndex = zIndex;
        this.elementsByZIndex.Add(zIndex, element);
    }

    /// <summary>
    /// position is the element's own z-order index, as given by GetZOrderIndex, and offset picks a
    /// neighbour, for example +1 for the next one up. The two keys are swapped. With keys [3, 7],
    /// position 0 and offset 1, the element gets 7 and the neighbour gets 3. A position outside the
    /// list throws from the Keys indexer.
    /// </summary>
    public Designer.Core.Entity.Element SwapZIndex(Designer.Core.Entity.Element element, int position, int offset)
    {
        int zIndex = element.ZIndex;
        int key = this.elementsByZIndex.Keys[position + offset];
        Designer.Core.Entity.Element other = this.elementsByZIndex.Values[position + offset];
        this.elementsByZIndex.Remove(zIndex);
        this.elementsByZIndex.Remove(key);
        element.ZIndex = key;
        this.elementsByZIndex.Add(key, element);
        other.ZIndex = zIndex;
        this.elementsByZIndex.Add(zIndex, other);
        return other;
    }

    /// <summary>
    /// Only UserCompositControlReference elements are checked, and their Id is compared with
    /// ordinal string equality.
    /// </summary>
    public bool ContainsReference(string id)
    {
        foreach (Designer.Core.Entity.Element element in this.elements)
        {
            Designer.Core.Entity.UserCompositControlReference reference = element as Designer.Core.Entity.UserCompositControlReference;
            if ((reference != null) && (reference.Id == id))
            {
                return true;
            }
        }
        return false;
    }

    public List<Designer.Core.Entity.UserCompositControlReference> GetReferences(string id)
    {
        List<Designer.Core.Entity.UserCompositControlReference> list = new List<Designer.Core.Entity.UserCompositControlReference>();
        foreach (Designer.Core.Entity.Element element in this.elements)
        {
            Designer.Core.Entity.UserCompositControlReference reference = element as Designer.Core.Entity.UserCompositControlReference;
            if ((reference != null) && (reference.Id == id))
            {
                list.Add(reference);
            }
        }
        return list;
    }

    /// <summary>
    /// Orders by area, smallest first. The difference is cast to int, so areas less than 1 apart,
    /// such as 10.4 and 10.0, count as equal. Equal areas put the higher ZIndex first, because the
    /// key of y minus the key of x is positive when y is higher. An element missing from the sorted
    /// list leaves the result 0.
    /// </summary>
    private sealed class AreaComparer : System.Collections.Generic.Comparer<Designer.Core.Entity.Element>
    {
        private SortedList<int, Designer.Core.Entity.Element> zIndexes;

        public AreaComparer(SortedList<int, Designer.Core.Entity.Element> zIndexes)
        {
            this.zIndexes = zIndexes;
        }

        public override int Compare(Designer.Core.Entity.Element x, Designer.Core.Entity.Element y)
        {
            int num = (int)((x.Height * x.Width) - (y.Height * y.Width));
            if (num == 0)
            {
                int index = this.zIndexes.IndexOfValue(x);
                if (index >= 0)
                {
                    int num3 = this.zIndexes.IndexOfValue(y);
                    if (num3 >= 0)
                    {
                        return (this.zIndexes.Keys[num3] - this.zIndexes.Keys[index]);
                    }
                }
            }
            return num;
        }
    }
}
