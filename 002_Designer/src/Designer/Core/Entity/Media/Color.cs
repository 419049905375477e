using System;

namespace Designer.Core.Entity.Media
{
    /// <summary>
    /// An ARGB colour.
    /// </summary>
    [Serializable]
    public struct Color
    {
        public byte A;
        public byte R;
        public byte G;
        public byte B;
    }
}
