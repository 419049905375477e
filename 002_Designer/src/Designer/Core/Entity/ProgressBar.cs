using System;
using Designer.Core.Entity.Media;

namespace Designer.Core.Entity
{
    [Serializable]
    public class ProgressBar : Element
    {
        public int Value { get; set; }
        public Brush Background { get; set; }
    }
}
