using System;
using Designer.Core.Collection;
using Designer.Core.Entity.Media;

namespace Designer.Core.Entity
{
    [Serializable]
    public class MenuHorizontal : Element
    {
        public ListE<MenuItemHorizontal> Items { get; set; }
        public Brush Background { get; set; }
    }
}
