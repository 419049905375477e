using System;
using Designer.Core.Entity.Media;

namespace Designer.Core.Entity
{
    [Serializable]
    public class GroupBox : Element
    {
        public string Text { get; set; }
        public Brush Background { get; set; }
        public Brush Foreground { get; set; }
    }
}
