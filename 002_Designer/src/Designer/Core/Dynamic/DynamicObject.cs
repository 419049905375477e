using System;
using System.Collections.Generic;

namespace Designer.Core.Dynamic
{
    /// <summary>
    /// Member values of one element, by member name.
    /// </summary>
    [Serializable]
    public sealed class DynamicObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public int Count
        {
            get { return values.Count; }
        }

        public IEnumerable<string> Names()
        {
            return values.Keys;
        }

        public object Get(string name)
        {
            return values[name];
        }

        public void Set(string name, object value)
        {
            values[name] = value;
        }
    }
}
