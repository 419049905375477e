/*
 * Converts solid brushes between the entity model and WPF, in both directions; other brush kinds
 * and null become null. Entity-to-WPF results come from a static cache keyed by packed ARGB, so
 * equal colors share one brush instance. WPF-to-entity conversion builds a new SolidBrush on each
 * call.
 */
using System.Collections.Generic;
using Designer.Core.Entity.Notes;
using System.Xml.Serialization;
using Designer.Core.Entity.Media;
using Designer.Core.Entity;

internal sealed class BrushConverter
{
    public BrushConverter()
    {
    }

    /// <summary>
    /// Shared by all callers for the life of the process; entries are added here and never removed.
    /// </summary>
    private static Dictionary<int, System.Windows.Media.SolidColorBrush> hash = new Dictionary<int, System.Windows.Media.SolidColorBrush>();

    public static System.Windows.Media.Brush ToWpfBrush(Designer.Core.Entity.Media.Brush brush)
    {
        if (brush != null)
        {
            if (brush is SolidBrush)
            {
                SolidBrush solidBrush = (SolidBrush)brush;
                Designer.Core.Entity.Media.Color color = solidBrush.Color;
                // Example: A=255, R=0, G=128, B=255 packs to 0xFF0080FF, which is negative as an
                // int. The sign does no harm because each byte fills its own 8 bits, so distinct
                // colors never share a key.
                int key = GetHashCodeOfColor(color.A, color.R, color.G, color.B);
                System.Windows.Media.SolidColorBrush _newBrush = null;
                if (!hash.TryGetValue(key, out _newBrush))
                {
                    _newBrush = new System.Windows.Media.SolidColorBrush();
                    _newBrush.Color = new System.Windows.Media.Color() { A = color.A, R = color.R, G = color.G, B = color.B };
                    hash[key] = _newBrush;
                }
                return _newBrush;
            }
        }
        return null;
    }

    public static Designer.Core.Entity.Media.Brush ToEntityBrush(System.Windows.Media.Brush brush)
    {
        System.Windows.Media.SolidColorBrush solidColorBrush = brush as System.Windows.Media.SolidColorBrush;
        SolidBrush newBrush = null;
        if (solidColorBrush != null)
        {
            System.Windows.Media.Color color = solidColorBrush.Color;
            newBrush = new SolidBrush(color.A, color.R, color.G, color.B);
        }
        return newBrush;
    }

    private static int GetHashCodeOfColor(byte alpha, byte red, byte green, byte blue)
    {
        return (alpha << 24) + (red << 16) + (green << 8) + blue;
    }

    public static Designer.Core.Entity.Media.Brush CreateSolidBrush(byte alpha, byte red, byte green, byte blue)
    {
        return new SolidBrush(alpha, red, green, blue);
    }
}
