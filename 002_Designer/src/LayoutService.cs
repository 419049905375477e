/*
 * Tracks element groups, with id 0 meaning ungrouped. A map finds each element's Group, another
 * finds groups by id, and a group is dropped once it is empty. Membership is mirrored onto each
 * element's GroupId. New ids come from a counter that Add raises to at least any id it sees, so
 * ids restored through SetGroupId are not handed out again.
 */
using System.Collections.Generic;
using System.Linq;
using Designer.Core.Collection;
using Designer.Core.Entity;

sealed class LayoutService
{
    private int counter = 0;
    private ListE<Group> allGroups = new ListE<Group>();
    private Dictionary<Element, Group> map = new Dictionary<Element, Group>();
    private Dictionary<int, Group> mapById = new Dictionary<int, Group>();

    public void AddToNewGroup(IEnumerable<Element> elements)
    {
        // Each element first leaves its old group, which may drop that group; for example, a
        // counter of 3 gives the new group id 4.
        Group gr = Add(++counter);
        foreach (Element elem in elements)
        {
            RemoveElement(elem);
            gr.Add(elem);
            elem.GroupId = counter;
            map[elem] = gr;
        }
    }

    /// <summary>
    /// Pasted copies form groups of their own: one new group for each group they were copied from,
    /// while ungrouped ones stay ungrouped.
    /// </summary>
    public void AddToNewGroups(IEnumerable<Element> copies)
    {
        foreach (IGrouping<int, Element> copiedGroup in copies.Where(elem => elem.GroupId != 0).GroupBy(elem => elem.GroupId))
        {
            AddToNewGroup(copiedGroup);
        }
    }

    private Group Add(int id)
    {
        var gr = new Group(id);
        // Ids taken from loaded elements are not handed out again by AddToNewGroup.
        counter = System.Math.Max(counter, id);
        allGroups.Add(gr);
        mapById[id] = gr;
        return gr;
    }

    public void Ungroup(IEnumerable<Element> elements)
    {
        foreach (Element elem in elements)
        {
            SetGroupId(elem, 0);
        }
    }

    public void RemoveElement(Element elem)
    {
        Group gr = null;
        if (map.TryGetValue(elem, out gr))
        {
            gr.RemoveFromGroup(elem);
            map.Remove(elem);

            if (gr.IsEmpty)
            {
                allGroups.Remove(gr);
                mapById.Remove(gr.GroupId);
            }
        }
    }

    /// <summary>
    /// Expands a selection to whole groups. It returns the input itself when no element is grouped;
    /// otherwise it returns a set of the inputs plus every member of each group they touch, with no
    /// duplicates.
    /// </summary>
    public IEnumerable<Element> GetGroupedElements(IEnumerable<Element> inputElems)
    {
        HashSet<Element> groupedElements = null;
        foreach (var elem in inputElems)
        {
            Group gr = null;
            if (map.TryGetValue(elem, out gr))
            {
                if (groupedElements == null)
                {
                    // The set is created lazily and seeded with all inputs, so ungrouped inputs
                    // stay in the result.
                    groupedElements = new HashSet<Element>(inputElems);
                }

                foreach (var remainingItem in gr.Items)
                {
                    groupedElements.Add(remainingItem);
                }            
            }
        }
        return groupedElements ?? inputElems;
    }

    public Group GetGroup(Element elem)
    {
        Group gr = null;
        map.TryGetValue(elem, out gr);
        return gr;
    }

    public int GetGroupId(Element elem)
    {
        Group gr = null;
        if (map.TryGetValue(elem, out gr))
        {
            return gr.GroupId;
        }
        return 0;
    }

    public void SetGroupId(Element elem, int groupId)
    {
        if (groupId == 0)
        {
            RemoveElement(elem);
            elem.GroupId = 0;
            return;
        }

        Group group = null;

        // An unknown id creates its group, as happens when elements with stored ids are assigned.
        if (!mapById.TryGetValue(groupId, out group))
        {
            group = Add(groupId);
        }

        elem.GroupId = groupId;
        Group oldGroup = GetGroup(elem);

        // Assigning the same group changes only GroupId; otherwise the element leaves its old
        // group before joining the new one.
        if (oldGroup != group)
        {
            RemoveElement(elem);
            group.Add(elem);
            map[elem] = group;
        }
    }

    public void Clear()
    {
        allGroups.Clear();
        map.Clear();
        mapById.Clear();
        // Ids start from 1 again, while element GroupId values are left as they were.
        counter = 0;
    }
}
