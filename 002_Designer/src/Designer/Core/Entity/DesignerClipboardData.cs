using System;
using System.Collections.Generic;

namespace Designer.Core.Entity
{
    /// <summary>
    /// The designer's clipboard format: the project the copy came from, the copy type and the copied
    /// entities (elements, or pictures with their data).
    /// </summary>
    [Serializable]
    internal sealed class DesignerClipboardData
    {
        private List<object> entities = new List<object>();

        public ClipboardCopyType CopyType { get; set; }

        public Guid ProjectGUID { get; set; }

        public IEnumerable<object> Entities
        {
            get { return entities; }
        }

        public void Add(object entity)
        {
            entities.Add(entity);
        }
    }
}
