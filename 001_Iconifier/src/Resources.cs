using System.Drawing;

namespace Iconifier
{
    /// <summary>
    /// The program's images. The art is missing, so each is a blank placeholder of its size.
    /// </summary>
    internal static class Resources
    {
        internal static Image Apply { get { return new Bitmap(16, 16); } }
        internal static Image Edit { get { return new Bitmap(16, 16); } }
        internal static Image PayPalDonate { get { return new Bitmap(92, 26); } }
        internal static Image Flattr { get { return new Bitmap(92, 26); } }
        internal static System.Drawing.Icon Icon
        {
            get
            {
                using (Bitmap bitmap = new Bitmap(32, 32))
                    return System.Drawing.Icon.FromHandle(bitmap.GetHicon());
            }
        }
    }
}
