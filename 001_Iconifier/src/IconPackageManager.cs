using System;
using System.Collections.Generic;
using System.IO;

namespace Iconifier
{
    /// <summary>
    /// Owns the list of icon packages found under the packages folder and tells its listeners
    /// when a package is added, removed or replaced.
    /// </summary>
    public class IconPackageManager
    {
        private readonly List<IconPackage> packages = new List<IconPackage>();

        public event EventHandler<IconPackageEventArgs> IconPackageAdded;
        public event EventHandler<IconPackageEventArgs> IconPackgeRemoved;
        public event EventHandler<IconPackageUpdatedEventArgs> IconPackageUpdated;

        /// <summary>
        /// Adds every packages/*/package.xml that IconPackage.Load reads; one that fails to load is
        /// reported and skipped.
        /// </summary>
        public void LoadPackages()
        {
            if (!Directory.Exists(IconPackage.PACKAGES_PATH))
                return;
            foreach (string dir in Directory.GetDirectories(Path.GetFullPath(IconPackage.PACKAGES_PATH)))
            {
                string fileName = Path.Combine(dir, IconPackage.PKG_XML_FILE);
                if (!File.Exists(fileName))
                    continue;
                try
                {
                    AddPackage(IconPackage.Load(fileName));
                }
                catch (Exception ex)
                {
                    MainForm.HandleException("Unable to load the package '" + fileName + "'.", ex);
                }
            }
        }

        public IconPackage[] GetPackages()
        {
            return packages.ToArray();
        }

        public void AddPackage(IconPackage package)
        {
            packages.Add(package);
            if (IconPackageAdded != null) IconPackageAdded(this, new IconPackageEventArgs(package));
        }

        /// <summary>
        /// Drops the package from the list and deletes its folder with its content.
        /// </summary>
        public void RemovePackage(IconPackage package)
        {
            packages.Remove(package);
            if (!string.IsNullOrEmpty(package.FullName) && Directory.Exists(package.FullName))
                Directory.Delete(package.FullName, true);
            if (IconPackgeRemoved != null) IconPackgeRemoved(this, new IconPackageEventArgs(package));
        }

        public void UpdatePackage(IconPackage oldPackage, IconPackage newPackage)
        {
            int index = packages.IndexOf(oldPackage);
            if (index >= 0) packages[index] = newPackage;
            else packages.Add(newPackage);
            if (IconPackageUpdated != null) IconPackageUpdated(this, new IconPackageUpdatedEventArgs(oldPackage, newPackage));
        }
    }
}
