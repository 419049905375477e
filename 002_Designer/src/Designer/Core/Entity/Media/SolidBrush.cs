using System;

namespace Designer.Core.Entity.Media
{
    /// <summary>
    /// A brush of one colour.
    /// </summary>
    [Serializable]
    public class SolidBrush : Brush, IsEqual
    {
        public SolidBrush()
        {
        }

        public SolidBrush(byte alpha, byte red, byte green, byte blue)
        {
            Color = new Color { A = alpha, R = red, G = green, B = blue };
        }

        public Color Color { get; set; }

        public bool IsEqual(object obj)
        {
            SolidBrush brush = obj as SolidBrush;
            return brush != null && brush.Color.Equals(Color);
        }
    }
}
