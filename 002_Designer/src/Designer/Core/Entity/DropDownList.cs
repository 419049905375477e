using System;
using Designer.Core.Collection;
using Designer.Core.Entity.Media;

namespace Designer.Core.Entity
{
    [Serializable]
    public class DropDownList : Element
    {
        public ListE<DropDownListItem> Items { get; set; }
        public bool IsOpen { get; set; }
        public Brush Background { get; set; }
    }
}
