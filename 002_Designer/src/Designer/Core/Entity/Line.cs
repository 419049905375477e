using System;

namespace Designer.Core.Entity
{
    /// <summary>
    /// Base of the line elements; E is the line type itself.
    /// </summary>
    [Serializable]
    public abstract class Line<E> : Element where E : Line<E>
    {
        public int Thickness { get; set; }
    }
}
