using Designer.Core.Entity;

namespace Designer.Core.Collection
{
    /// <summary>
    /// The elements sharing one group id.
    /// </summary>
    internal sealed class Group
    {
        private readonly int groupId;
        private readonly ListE<Element> items = new ListE<Element>();

        public Group(int groupId)
        {
            this.groupId = groupId;
        }

        public int GroupId
        {
            get { return groupId; }
        }

        public ListE<Element> Items
        {
            get { return items; }
        }

        public bool IsEmpty
        {
            get { return items.Count == 0; }
        }

        public void Add(Element element)
        {
            items.Add(element);
        }

        public void RemoveFromGroup(Element element)
        {
            items.Remove(element);
        }
    }
}
