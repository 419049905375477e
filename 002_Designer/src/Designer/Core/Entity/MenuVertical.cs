using System;
using Designer.Core.Collection;
using Designer.Core.Entity.Media;

namespace Designer.Core.Entity
{
    [Serializable]
    public class MenuVertical : Element
    {
        public ListE<MenuItemVertical> Items { get; set; }
        public Brush Background { get; set; }
    }
}
