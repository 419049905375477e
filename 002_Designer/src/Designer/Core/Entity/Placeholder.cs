using System;
using Designer.Core.Entity.Media;

namespace Designer.Core.Entity
{
    [Serializable]
    public class Placeholder : Element
    {
        public Brush Background { get; set; }
    }
}
