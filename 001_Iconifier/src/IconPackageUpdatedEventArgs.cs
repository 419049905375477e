/*
 * Event data pairing an old and a new IconPackage, both fixed at construction and read-only to
 * handlers.
 */
using System;

namespace Iconifier
{
    public class IconPackageUpdatedEventArgs : EventArgs
    {
        public IconPackage OldPackage
        {
            get;
            private set;
        }
        
        public IconPackage NewPackage
        {
            get;
            private set;
        }
        
        public IconPackageUpdatedEventArgs(IconPackage oldPackage, IconPackage newPackage)
        {
            OldPackage = oldPackage;
            NewPackage = newPackage;
        }
    }
}
