using System;
using System.Drawing;
using vbAccelerator.Components.Shell;
using System.Xml.Serialization;
using System.IO;

namespace Iconifier
{
    /// <summary>
    /// Icon settings of one shortcut as stored in package.xml.
    /// </summary>
    public class Icon : ICloneable
    {
        #region Properties
        [XmlIgnore]
        public const char TargetSeperationChar = ';';

        private string targetExecutable;
        private string[] targetExecutalbeList;

        /// <summary>
        /// This property gets or sets the icon name/path.
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// This property gets or sets the index of the icon in an icon resource or 0 if the icon is a whole file by itself.
        /// </summary>
        [XmlAttribute]
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// This property gets or sets the <see cref="IconType" /> of the icon.
        /// </summary>
        [XmlAttribute]
        public IconType Type
        {
            get;
            set;
        }

        /// <summary>
        /// This property gets or sets the application that of the file that the shortcut points to.
        /// </summary>
        [XmlAttribute]
        public string Application
        {
            get;
            set;
        }

        /// <summary>
        /// This property gets or sets the target of the shortcut.
        /// </summary>
        [XmlAttribute]
        public string TargetExecutable
        {
            get
            {
                return this.targetExecutable;
            }
            set
            {
                // Throws on null, because Contains is called on the new value.
                this.targetExecutable = value;
                this.targetExecutalbeList = new string[1];
                if (this.targetExecutable.Contains(TargetSeperationChar.ToString()))
                {
                    // Several targets separated by ';' let one icon match links to any of them,
                    // e.g. "a.exe;b.exe" yields two entries.
                    this.targetExecutalbeList = this.TargetExecutable.Split(TargetSeperationChar);
                }
                else
                {
                    this.targetExecutalbeList[0] = this.TargetExecutable;
                }
            }
        }

        /// <summary>
        /// Gets a string array containing all target executables for this icon.
        /// </summary>
        public string[] TargetExecutableList
        {
            get
            {
                return this.targetExecutalbeList;
            }
        }

        [XmlIgnore]
        public Image Preview
        {
            get;
            set;
        }
        #endregion

        #region Initialization
        /// <summary>
        /// TargetExecutable is set so the target list is never null.
        /// </summary>
        public Icon()
        {
            this.Name = "";
            this.Index = 0;
            this.Type = IconType.Unknown;
            this.Application = "";
            this.TargetExecutable = "";
            this.Preview = null;
        }
        #endregion

        #region Methods
        public void SetPreview(System.Drawing.Icon icon)
        {
            // Every caller hands over a freshly extracted icon: it is disposed once copied into the
            // new preview, and the previous preview is disposed before it is dropped.
            if (this.Preview != null)
                this.Preview.Dispose();
            if (icon != null)
            {
                this.Preview = icon.ToBitmap();
                icon.Dispose();
            }
            else
                this.Preview = null;
        }
        public static Icon FromShortcut(FileInfo fileInfo)
        {
            Icon icon = new Icon();
            ShellLink shellLink = new ShellLink();
            shellLink.Open(fileInfo.FullName);
            icon.Application = Path.GetFileNameWithoutExtension(fileInfo.Name);
            // Only the file name of the target is kept, the folder is not.
            icon.TargetExecutable = Path.GetFileName(shellLink.Target);
            string iconPath = Environment.ExpandEnvironmentVariables(shellLink.IconPath);
            if (string.IsNullOrEmpty(iconPath))
            {
                icon.Type = IconType.Default;
                icon.Name = string.Empty;
                icon.Index = 0;
            }
            else if (Path.GetExtension(shellLink.IconPath) == ".ico")
            {
                icon.Type = IconType.File;
                icon.Name = iconPath;
                icon.Index = shellLink.IconIndex;
            }
            else
            {
                icon.Type = IconType.Resource;
                icon.Name = iconPath;
                icon.Index = shellLink.IconIndex;
            }
            icon.SetPreview(shellLink.LargeIcon);
            return icon;
        }
        /// <summary>
        /// Relative file icons are resolved against the package folder; resource paths have
        /// environment variables expanded.
        /// </summary>
        public void UpdatePreview(string packageFullName)
        {
            if (this.Type == IconType.File)
            {
                if (!string.IsNullOrEmpty(packageFullName) && !Path.IsPathRooted(Name))
                {
                    this.SetPreview(IconExtractor.GetIcon(Path.Combine(packageFullName, Name)));
                }
                else
                {
                    this.SetPreview(IconExtractor.GetIcon(Name));
                }
            }
            else
            {
                this.SetPreview(IconExtractor.GetIcon(Environment.ExpandEnvironmentVariables(Name), Index));
            }
        }
        #endregion

        #region ICloneable Member

        public object Clone()
        {
            Icon instance = new Icon();
            instance.Name = this.Name;
            instance.Index = this.Index;
            instance.Type = this.Type;
            instance.Application = this.Application;
            instance.TargetExecutable = this.TargetExecutable;
            // The preview is cloned so that disposing one copy leaves the other intact.
            if (this.Preview != null) instance.Preview = (Image)this.Preview.Clone();
            return instance;
        }

        #endregion
        public override string ToString()
        {
            return this.Application;
        }
    }
}
