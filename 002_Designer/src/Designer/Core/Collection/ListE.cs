using System;
using System.Collections.Generic;

namespace Designer.Core.Collection
{
    /// <summary>
    /// A list that knows its count; cloning it clones the items that can be cloned.
    /// </summary>
    [Serializable]
    public class ListE<T> : List<T>, ICountedCollection<T>, ICloneable
    {
        public ListE()
        {
        }

        public ListE(IEnumerable<T> items)
            : base(items)
        {
        }

        public object Clone()
        {
            ListE<T> clone = new ListE<T>();
            foreach (T item in this)
            {
                ICloneable cloneable = item as ICloneable;
                clone.Add(cloneable != null ? (T)cloneable.Clone() : item);
            }
            return clone;
        }
    }
}
