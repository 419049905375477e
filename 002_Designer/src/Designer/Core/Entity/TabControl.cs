using System;
using Designer.Core.Collection;
using Designer.Core.Entity.Media;

namespace Designer.Core.Entity
{
    [Serializable]
    public class TabControl : Element
    {
        public ListE<TabItem> Items { get; set; }
        public Brush Background { get; set; }
    }
}
