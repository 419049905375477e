using System;
using Designer.Core.Entity.Media;

namespace Designer.Core.Entity
{
    [Serializable]
    public class ScrollbarHorizontal : Element
    {
        public Brush Background { get; set; }
    }
}
