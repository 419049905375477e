/*
 * Owner-drawn list box that shows each IconPackage item as its name with a row of icon previews
 * below it. OnDrawItem casts the item, draws the name, then fills the item's width with previews,
 * cycling through the package's icons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Iconifier
{
    public class PackageListBox : ListBox
    {
        private const int IconPadding = 2;
        private const int IconSize = 32;

        public IconPackage SelectedIconPackage
        {
            get { return (IconPackage)SelectedItem; }
        }

        public PackageListBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            // The row height leaves room for a 32-pixel preview and small gaps under one line of
            // text.
            ItemHeight = 36 + (int)Font.Size;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (Items.Count > 0)
            {
                try
                {
                    var package = (IconPackage)Items[e.Index];
                    if (package != null)
                    {
                        using (var brush = new SolidBrush(e.ForeColor))
                        {
                            e.Graphics.DrawString(package.Name, e.Font, brush, e.Bounds.Left, e.Bounds.Top);
                        }

                        var measuredString = e.Graphics.MeasureString(package.Name, Font);
                        if (package.Icons != null && package.Icons.Count > 0)
                        {
                            // The slot count is the integer width divided by 32, so a 200-pixel
                            // row gives 6 previews; i % Count repeats icons when the package has
                            // fewer.
                            for (int i = 0; i < e.Bounds.Width / IconSize; i++)
                            {
                                var preview = package.Icons[i % package.Icons.Count].Preview;
                                // Each slot's x adds padding before every icon, so slot 2 sits 3*2
                                // + 2*32 = 70 pixels from the left edge.
                                if (preview != null)
                                    e.Graphics.DrawImage(preview,
                                                         e.Bounds.Left + ((i + 1) * IconPadding) + (i * IconSize),
                                                         e.Bounds.Top + 4 + (int)measuredString.Height);
                            }
                        }
                    }
                }
                catch (DivideByZeroException)
                {
                }
            }
        }
    }
}
