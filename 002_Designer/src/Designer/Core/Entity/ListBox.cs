using System;
using Designer.Core.Collection;
using Designer.Core.Entity.Media;

namespace Designer.Core.Entity
{
    [Serializable]
    public class ListBox : Element
    {
        public ListE<ListBoxItem> Items { get; set; }
        public bool HasHorizontalScroll { get; set; }
        public bool HasVerticalScroll { get; set; }
        public bool HasAlternation { get; set; }
        public Brush Background { get; set; }
    }
}
