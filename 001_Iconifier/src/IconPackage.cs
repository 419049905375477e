using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using vbAccelerator.Components.Shell;
using System.Collections.Specialized;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Security.Principal;
using System.Threading;

namespace Iconifier
{
    /// <summary>
    /// This class is used to save icon packages.
    /// </summary>
    public class IconPackage : ICloneable
    {
        #region Constants

        /// <summary>
        /// Relative to the working directory; GenerateFullName resolves it with Path.GetFullPath.
        /// </summary>
        public const string PACKAGES_PATH = "packages";
        public const string PKG_XML_FILE = "package.xml";

        #endregion

        #region Properties

        /// <summary>
        /// This property gets or sets the name of the icon package.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Not stored in package.xml; Load derives it from the folder the file sits in.
        /// </summary>
        [XmlIgnore]
        public string FullName { get; protected set; }
        /// <summary>
        /// This property gets or sets the author of the icon package.
        /// </summary>
        public string Author { get; set; }
        /// <summary>
        /// This property gets or sets the mail adress of the icon package author.
        /// </summary>
        public string MailAdress { get; set; }
        /// <summary>
        /// This property gets or sets the copyright notice of the icon package.
        /// </summary>
        public string CopyrightNotice { get; set; }
        /// <summary>
        /// This property gets or sets the comment associated to the icon package.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// This property gets or sets the date when the package was created.
        /// </summary>
        public string Date { get; set; }
        /// <summary>
        /// This property gets or sets a list that contains information about the icons of the icon package.
        /// </summary>
        public List<Icon> Icons { get; set; }

        /// <summary>
        /// Valid icon location strings.
        /// </summary>
        public readonly string[] PKG_ICONLOCATION_DIR = new string[]
           {
                "both",
                "taskbar",
                "start menu"
           };

        #endregion

        #region Initialization

        /// <summary>
        /// Every string starts empty so later Replace and IsNullOrEmpty calls never meet null; Date
        /// takes today's date in the current culture's short format.
        /// </summary>
        public IconPackage()
        {
            this.Name = "";
            this.FullName = "";
            this.Author = "";
            this.MailAdress = "";
            this.CopyrightNotice = "";
            this.Comment = "";
            this.Date = DateTime.Now.ToShortDateString();
            this.Icons = new List<Icon>();
        }

        #endregion

        #region Methods & Functions

        #region Public Functions

        /// <summary>
        /// This function is used to create a new icon package from the current icons pinned to the taskbar and start menu.
        /// </summary>
        /// <returns>Returns the new icon package.</returns>
        public static IconPackage CreateFromPinned()
        {
            IconPackage newPackage = new IconPackage();
            newPackage.Name = "My current icons - " + DateTime.Now.ToString("yyyy-MM-dd");
            newPackage.Author = Environment.UserName;
            newPackage.Icons = IconPackage.GetPinnedIcons();
            return newPackage;
        }
        /// <summary>
        /// This function retrieves settings for all icons in certain locations and returns them as a new package.
        /// </summary>
        /// <param name="directories">The directories containing the links.</param>
        /// <returns>Returns a fresh icon package with the data pulled from disk.</returns>
        public static IconPackage CreateFrom(string[] directories)
        {
            IconPackage newPackage = new IconPackage();
            newPackage.Name = "My current icons - " + DateTime.Now.ToString("yyyy-MM-dd");
            newPackage.Author = Environment.UserName;
            newPackage.Icons = IconPackage.GetIcons(directories);
            return newPackage;
        }
        /// <summary>
        /// This function collects the icon settings for all links located in certain folders.
        /// </summary>
        /// <param name="directories">Directory containing icons on the taskbar or in the start menu.</param>
        public static List<Icon> GetIcons(string[] directories)
        {
            // A link that cannot be read or has no target is skipped, while a failure to list a
            // folder aborts the whole call.
            List<Icon> icons = new List<Icon>();
            try
            {
                DirectoryInfo dir;
                Icon icon;
                foreach (string directory in directories)
                {
                    dir = new DirectoryInfo(directory);
                    if (dir.Exists)
                    {
                        foreach (FileInfo file in dir.GetFiles("*.lnk"))
                        {
                            try
                            {
                                icon = Icon.FromShortcut(file);
                                if (!string.IsNullOrEmpty(icon.TargetExecutable)) icons.Add(icon);
                            }
                            catch
                            {
                                // Links that cannot be read are skipped.
                            }
                        }
                    }
                }
            }
            catch (SecurityException e)
            {
                throw new Exception("Unable to access the icons on your taskbar/start menu due to insufficient rights.\n\nPlease try to run the application as Administrator or change the permissions manually.", e);
            }
            catch (Exception e)
            {
                throw new Exception("Unable to access the icons on your taskbar/start menu.", e);
            }
            return icons;
        }
        public static List<Icon> GetPinnedIcons()
        {
            return IconPackage.GetIcons(new string[] { TASKBAR_ICON_PATH, STARTMENU_ICON_PATH });
        }
        /// <summary>
        /// This function creates an icon package instance with the informations stored in a project xml file.
        /// </summary>
        /// <param name="name">The path of the project xml file inside the package directory.</param>
        /// <returns>Returns the icon package stored in the file.</returns>
        public static IconPackage Load(string name)
        {
            // Path "packages\\Foo\\package.xml" gives FullName "<working folder>\\packages\\Foo",
            // full like GenerateFullName's, so a save finds the package in place; the comment is
            // normalised to CRLF so a text box shows its line breaks.
            name = Path.GetFullPath(name);
            IconPackage package = SerializationHelper.Deserialize<IconPackage>(name);
            package.FullName = name.Substring(0, name.Length - Path.GetFileName(name).Length).TrimEnd('\\', Path.DirectorySeparatorChar);
            package.Comment = package.Comment.Replace("\r\n", "\n").Replace("\n", "\r\n");
            foreach (Icon icon in package.Icons)
                icon.UpdatePreview(package.FullName);
            return package;
        }
        /// <summary>
        /// Reads the pinned links, sets every icon to the default one and writes them back to the
        /// given folders.
        /// </summary>
        public static void RestoreDefaultIcons(string[] applyTo, RestartMethod restartMode)
        {
            IconPackage package = CreateFromPinned();
            foreach (Icon icon in package.Icons)
            {
                // The preview is released because these icons are written back and never shown.
                if (icon.Preview != null) icon.Preview.Dispose();
                icon.Type = IconType.Default;
                icon.Index = 0;
                icon.Name = "";
            }
            package.Apply(applyTo, restartMode, null);
            package = null;
        }
        /// <summary>
        /// This function builds the full path of the package directory from the package name.
        /// </summary>
        /// <returns>Returns the full path of the package directory.</returns>
        public string GenerateFullName()
        {
            return Path.Combine(Path.GetFullPath(PACKAGES_PATH), Name).TrimEnd('\\');
        }
        /// <summary>
        /// This function creates the package directory, copies the icon files into it and stores the project xml file.
        /// </summary>
        /// <param name="packageManager">The package manager holding the known packages.</param>
        public void PackAndSave(IconPackageManager packageManager)
        {
            // A first save places the package under its name; a save after a rename moves the
            // existing folder to the new name.
            if (string.IsNullOrEmpty(FullName)) FullName = GenerateFullName();
            else if (string.Compare(FullName, GenerateFullName(), true) != 0)
            {
                string oldFullName = FullName;
                string newFullName = GenerateFullName();
                try
                {
                    // A package already at the target folder is removed first, folder and all,
                    // so the renamed package takes its place.
                    if (Directory.Exists(newFullName))
                    {
                        try
                        {
                            foreach (IconPackage package in packageManager.GetPackages())
                                if (string.Compare(package.FullName, newFullName, true) == 0)
                                {
                                    packageManager.RemovePackage(package);
                                    break;
                                }
                        }
                        catch { }
                    }
                    if (Directory.Exists(oldFullName)) Directory.Move(oldFullName, newFullName);
                    FullName = newFullName;
                }
                catch (Exception e)
                {
                    throw new Exception("Unable to overwrite the old package with the same name! The package was not moved!\n\nOld location:\n'" + oldFullName + "'.\n\nNew location:\n'" + newFullName + "'.", e);
                }
            }
            DirectoryInfo dir = new DirectoryInfo(FullName);

            try
            {
                if (!dir.Exists) dir.Create();
            }
            catch (Exception e)
            {
                throw new Exception("Unable to create the directory structure of the package.", e);
            }
            // Collects the icon files this package uses; any other .ico file in the folder is
            // deleted afterwards.
            StringCollection packagedFiles = new StringCollection();
            foreach (Icon icon in Icons)
                if (icon.Type == IconType.File)
                {
                    // A file icon without a name falls back to the default icon.
                    if (string.IsNullOrEmpty(icon.Name)) icon.Type = IconType.Default;
                    else
                    {
                        string packageDir = dir.FullName;
                        string iconFile = (icon.Type == IconType.File ? icon.Name : icon.TargetExecutable);
                        // An icon whose path already lies inside the package folder is kept as it
                        // is.
                        if (Path.Combine(FullName, iconFile).StartsWith(packageDir))
                        {
                            packagedFiles.Add(Path.Combine(FullName, iconFile));
                        }
                        else
                        {
                            // Copies under the file's own name and adds a counter on a clash, e.g.
                            // "app.ico", then "app.1.ico", "app.2.ico".
                            string name = Path.Combine(packageDir, Path.GetFileNameWithoutExtension(iconFile));
                            string fileName = name + ".ico";
                            int j = 1;
                            while (File.Exists(fileName))
                                fileName = string.Format("{0}.{1}.ico", name, j++);
                            switch (icon.Type)
                            {
                                case IconType.File:
                                    string iconPath = icon.Name;
                                    if (!Path.IsPathRooted(iconPath)) iconPath = Path.Combine(dir.FullName, iconPath);
                                    try
                                    {
                                        File.Copy(iconPath, fileName);
                                        try
                                        {
                                            FileIOPermission permission = new FileIOPermission(FileIOPermissionAccess.AllAccess, new string[] { fileName, iconPath });
                                            permission.Demand();
                                        }
                                        catch { }
                                    }
                                    catch (Exception exc)
                                    {
                                        throw new Exception(string.Format("Unable to copy icon file for '{0}' from '{1}' to '{2}'.", icon.Application, iconPath, fileName), exc);
                                    }
                                    break;
                            }
                            packagedFiles.Add(fileName);
                            // Stored relative to the package folder so the package can be moved or
                            // shared.
                            icon.Name = Path.GetFileName(fileName);
                        }
                    }
                }
            foreach (FileInfo file in dir.GetFiles("*.ico"))
                if (!packagedFiles.Contains(file.FullName)) file.Delete();
            // Written last, so the XML only names files that were copied.
            SerializationHelper.Serialize(this, Path.Combine(dir.FullName, PKG_XML_FILE));
        }
        /// <summary>
        /// This function sets the icons stored in the icon package to their corresponding links.
        /// </summary>
        /// <param name="applyTo">The directories containing the links to change.</param>
        /// <param name="restartMode">How the shell is made to pick up the changes.</param>
        /// <param name="indices">The indices of the icons to apply, or null to apply all of them.</param>
        public void Apply(string[] applyTo, RestartMethod restartMode, int[] indices)
        {
            try
            {
                foreach (string path in applyTo)
                {
                    DirectoryInfo dir = new DirectoryInfo(path);
                    if (dir.Exists)
                    {
                        // Each link is matched to an icon by the target's file name without
                        // extension, ignoring case, against any of the icon's targets.
                        foreach (FileInfo file in dir.GetFiles("*.lnk"))
                        {
                            ShellLink shellLink = new ShellLink();
                            try
                            {
                                shellLink.Open(file.FullName);
                            }
                            catch { shellLink.Dispose(); continue; }
                            string targetName = Path.GetFileNameWithoutExtension(shellLink.Target);
                            int i = -1;
                            foreach (Icon icon in this.Icons)
                            {
                                // With indices, i counts every icon in Icons, so the indices refer
                                // to positions in the full list.
                                if (indices != null)
                                {
                                    i++;
                                    bool found = false;
                                    foreach (int j in indices) if (j == i) { found = true; break; }
                                    if (!found) continue; // filter
                                }
                                foreach (string executable in icon.TargetExecutableList)
                                {
                                    string executableName = Path.GetFileNameWithoutExtension(executable.Trim());

                                    if (string.Compare(executableName, targetName, true) == 0)
                                    {
                                        switch (icon.Type)
                                        {
                                            case IconType.Default:
                                                shellLink.IconPath = "";
                                                break;
                                            case IconType.File:
                                                shellLink.IconPath = Path.GetFullPath(Path.Combine(this.FullName, icon.Name));
                                                break;
                                            case IconType.Resource:
                                                shellLink.IconPath = icon.Name;
                                                break;
                                        }
                                        // The first matching icon is written; setting shellLink to
                                        // null marks the link as done and ends the icon loop.
                                        shellLink.IconIndex = icon.Index;
                                        shellLink.Save();
                                        shellLink.Dispose();
                                        shellLink = null;
                                        break;
                                    }
                                }
                                if (shellLink == null) break;
                            }
                            if (shellLink != null) shellLink.Dispose();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Links already saved stay changed when a later one fails.
                throw new Exception("Unable to apply your icon package. It might have been partially applied. Reboot your computer and have a look.", e);
            }

            ResetExplorersIconCache(restartMode);
        }
        public static readonly string TASKBAR_ICON_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Internet Explorer\Quick Launch\User Pinned\TaskBar\");
        public static readonly string STARTMENU_ICON_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Internet Explorer\Quick Launch\User Pinned\StartMenu\");
        public static readonly string ICONCACHE_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"IconCache.db");
        public static void ResetExplorersIconCache(RestartMethod restartMode)
        {
            // If the change notification fails, Explorer is restarted instead.
            if (restartMode == RestartMethod.NotifyChange)
            {
                try
                {
                    Pinvoke.Shell32.SHChangeNotify(Pinvoke.Shell32.HChangeNotifyEventID.SHCNE_ASSOCCHANGED, Pinvoke.Shell32.HChangeNotifyFlags.SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
                }
                catch { restartMode = RestartMethod.RestartExplorer; }
            }
            if (File.Exists(ICONCACHE_PATH))
            {
                try
                {
                    // Deleting the cache file makes the shell build it again with the new icons.
                    File.Delete(ICONCACHE_PATH);
                }
                catch (Exception e)
                {
                    throw new Exception("Unable to rebuild Explorer's icon cache. This might hinder you from seeing the changes made to your icons. Restart Explorer (reboot your computer) to check if it worked." +
                        "If nothing seem to have happened to the appearance, try to run the application as Administrator and try again, or try to change the permission on the file.",
                        e);
                }
            }
            switch (restartMode)
            {
                case RestartMethod.RebootComputer:
                    try
                    {
                        Process.Start("shutdown", "-r -t 00");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Unable to reboot your computer. You will have to do it manually.", e);
                    }
                    break;
                case RestartMethod.RestartExplorer:
                    try
                    {
                        foreach (Process process in Process.GetProcessesByName("explorer"))
                        {
                            process.Kill();
                            process.Close();
                        }
                        // Gives the shell a chance to restart itself and starts it only when it
                        // did not, so no second instance is launched.
                        Thread.Sleep(2000);
                        if (Process.GetProcessesByName("explorer").Length == 0)
                            Process.Start("explorer.exe");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Unable to restart Explorer. You will have to reboot your computer manually for the changes to take effect.", e);
                    }
                    break;
            }
        }
        public object Clone()
        {
            IconPackage instance = new IconPackage();
            instance.Name = this.Name;
            instance.FullName = this.FullName;
            instance.Author = this.Author;
            instance.MailAdress = this.MailAdress;
            instance.CopyrightNotice = this.CopyrightNotice;
            instance.Comment = this.Comment;
            instance.Date = this.Date;
            foreach (Icon icon in this.Icons)
                instance.Icons.Add((Icon)icon.Clone());
            return instance;
        }
        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #endregion
    }
}
