/*
 * Event data carrying one IconPackage, set once in the constructor and read-only to handlers.
 */
using System;

namespace Iconifier
{
    public class IconPackageEventArgs : EventArgs
    {
        public IconPackage Package
        {
            get;
            private set;
        }
        
        public IconPackageEventArgs(IconPackage package)
        {
            Package = package;
        }
    }
}
