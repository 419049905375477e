using System;
using System.Runtime.InteropServices;

namespace Pinvoke
{
    /// <summary>
    /// Calls into the shell library, as IconPackage.ResetExplorersIconCache uses them.
    /// </summary>
    public static class Shell32
    {
        [DllImport("Shell32")]
        public static extern void SHChangeNotify(HChangeNotifyEventID wEventId, HChangeNotifyFlags uFlags, IntPtr dwItem1, IntPtr dwItem2);

        [Flags]
        public enum HChangeNotifyEventID : int
        {
            SHCNE_ASSOCCHANGED = 0x08000000
        }

        [Flags]
        public enum HChangeNotifyFlags : uint
        {
            SHCNF_IDLIST = 0x0000
        }
    }
}
