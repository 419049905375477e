using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Iconifier
{
	public static class IconExtractor
	{
		/// <summary>
		/// Get an associated icon from a file. For .exe, .dll, .ocx, etc types we'll try to get their
		/// 
		/// associated icon resource. For all other file types we'll just get the registered icon for
		/// 
		/// the file extension.
		/// </summary>
		/// <param name="file">The file to grab the icon from.</param>
		/// <returns>An icon instance if successful, or null if no icon could be extracted.</returns>
		public static System.Drawing.Icon GetIcon(string file)
		{
			// Any failure, including a null or malformed path, is swallowed and reported as null
			// so callers only test the result.
			try
			{
				// A ".ico" file or a name starting with "." (a bare extension) takes the
				// registered icon; everything else goes through index 0, which also resolves to
				// the associated icon.
				return (Path.GetExtension(file) == ".ico" || file.StartsWith("."))
					? System.Drawing.Icon.ExtractAssociatedIcon(file)
					: GetIcon(file, 0);
			}
			catch
			{
				return null;
			}
		}

		

		/// <summary>
		/// Get a specific icon from a file.
		/// </summary>
		/// <param name="file">The source file.</param>
		/// <param name="index">The index of the icon in the file. Or 0 to
		/// 
		/// grab the associated icon from the file (e.g. get icon for .pdf or .ico files)</param>
		/// <returns>An icon instance if successful, or null if no icon could be extracted.</returns>
		public static System.Drawing.Icon GetIcon(string file, int index)
		{
            // Index 0 skips ExtractIconEx and uses the associated icon, so the first embedded icon
            // of an executable is never fetched by index.
            if (index == 0)
            {
                try
                {
                    // get associated icon
                    return System.Drawing.Icon.ExtractAssociatedIcon(file);
                }
                catch
                {
                    return null;
                }
            }

			int iconCount = 0;
			IntPtr[] large = new IntPtr[] { IntPtr.Zero };
			IntPtr[] small = new IntPtr[] { IntPtr.Zero };

			System.Drawing.Icon returnValue = null;

			try
			{
				// Asks for one icon; the return value counts icons extracted, and each array slot
				// receives a native handle or stays zero.
				iconCount = ExtractIconEx(file, index, large, small, 1);

				// The small handle is cloned so the managed icon no longer depends on the native
				// handle destroyed in the finally block.
				if (iconCount > 0 && small[0] != IntPtr.Zero)
					returnValue = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(small[0]).Clone();
			}
			catch { }
			finally
			{
				// Clean up native icons to prevent resource leaks
				foreach (IntPtr ptr in large)
					if (ptr != IntPtr.Zero)
						DestroyIcon(ptr);

				// Both sizes are returned by the call even though only the small one is kept, so
				// both must be destroyed.
				foreach (IntPtr ptr in small)
					if (ptr != IntPtr.Zero)
						DestroyIcon(ptr);
			}

			return returnValue;
		}

		[DllImport("Shell32", CharSet = CharSet.Auto)]
		static extern int ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phIconLarge, IntPtr[] phIconSmall, int nIcons);

		[DllImport("user32.dll", SetLastError = true)]
		static extern int DestroyIcon(IntPtr hIcon);
	}
}
