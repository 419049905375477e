using System;
using Designer.Core.Entity.Media;

namespace Designer.Core.Entity
{
    /// <summary>
    /// Base of the elements that show one text with its colours (label, text box, button, ...).
    /// </summary>
    [Serializable]
    public abstract class TextEntity : Element
    {
        public string Text { get; set; }
        public Brush Foreground { get; set; }
        public Brush Background { get; set; }
    }
}
