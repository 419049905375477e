/*
 * A modal dialog asks which icon locations an operation covers, and reads and writes those choices
 * in a shared Config. The constructor relabels the dialog for restore, backup or package creation,
 * and loads the stored choices into the check boxes. On accept, it lists the chosen folders,
 * expanding the desktop, program menus and custom folders into all their subfolders when asked. It
 * then saves the choices back to the Config and sets TargetDirectories with an OK result. If
 * nothing was chosen, it cancels instead and leaves the Config untouched.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

namespace Iconifier {
    public class FormApplyPackage : Form {
        /// <summary>
        /// Shared with the caller: accepting the dialog writes the choices straight into this
        /// object.
        /// </summary>
        public Config config;

        private System.ComponentModel.IContainer components;
        private CheckBox checkBoxIncludeSubDirs;
        private GroupBox groupBoxApplyToOther;
        private CheckBox checkBoxTaskbar;
        private CheckBox checkBoxCustomFolders;
        private CheckBox checkBoxDesktop;
        private ToolTip toolTip;
        private CheckBox checkBoxAllProgramsUser;
        private CheckBox checkBoxAllPrograms;
        private GroupBox groupBoxApplyTo;
        private Button buttonApply;
        private Button buttonCancel;
        private CheckBox checkBoxStartMenu;

        /// <summary>
        /// Null until Apply builds a non-empty list, so it is null after any cancel.
        /// </summary>
        public string[] TargetDirectories { get; private set; }

        public FormApplyPackage(FormApplyPackageLayout layout, Config config) {
            InitializeComponent();

            this.config = config;

            // Any other layout value keeps the designer's "Apply package" labels.
            if (layout == FormApplyPackageLayout.RestoreDefaultIcons) {
                Text = "Restore default icons";
                groupBoxApplyTo.Text = "Restore";
                groupBoxApplyToOther.Text = "Restore other";
                buttonApply.Text = "Restore";
            } else if (layout == FormApplyPackageLayout.BackupNow) {
                Text = "Backup now";
                groupBoxApplyTo.Text = "Backup";
                groupBoxApplyToOther.Text = "Backup other";
                buttonApply.Text = "Backup";
            } else if (layout == FormApplyPackageLayout.CreatePackage) {
                Text = "Create package";
                groupBoxApplyTo.Text = "From";
                groupBoxApplyToOther.Text = "From other";
                buttonApply.Text = "Create";
            }

            // Swaps the "$user" placeholder in the designer text for the current account name.
            checkBoxAllProgramsUser.Text = checkBoxAllProgramsUser.Text.Replace("$user", Environment.UserName);

            // These stored values override the designer's checked defaults.
            checkBoxTaskbar.Checked = config.ApplyPackageToTaskbar;
            checkBoxStartMenu.Checked = config.ApplyPackageToStartMenu;
            checkBoxDesktop.Checked = config.ApplyPackageToDesktop;
            checkBoxAllProgramsUser.Checked = config.ApplyPackageToAllProgramsUser;
            checkBoxAllPrograms.Checked = config.ApplyPackageToAllPrograms;
            checkBoxCustomFolders.Checked = config.ApplyPackageToCustomFolders;
            checkBoxIncludeSubDirs.Checked = config.ApplyPackageInlcudeSubDirs;
        }

        private void ButtonCancelClick(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Lists the folder before its descendants; for a Desktop holding A and A\B, it adds
        /// Desktop, A and A\B in that order.
        /// </summary>
        private void AddDir(StringCollection dirs, string dir, bool incSubDirs) {
            dirs.Add(dir);

            if (!incSubDirs) {
                return;
            }

            // A missing folder, or one with an unreadable folder at any depth, adds no subfolders;
            // the folder itself stays listed, and the jobs skip a missing one as they do without
            // subdirectories.
            try {
                var subDirs = Directory.GetDirectories(dir, "*", SearchOption.AllDirectories);
                dirs.AddRange(subDirs);
            } catch (IOException) {
            } catch (UnauthorizedAccessException) {
            }
        }

        private void ButtonApplyClick(object sender, EventArgs e) {
            StringCollection dirs = new StringCollection();
            bool incSubDirs = checkBoxIncludeSubDirs.Checked;

            // The taskbar and Start Menu paths are added as they are, never expanded into
            // subfolders.
            if (checkBoxTaskbar.Checked) {
                dirs.Add(IconPackage.TASKBAR_ICON_PATH);
            }
            if (checkBoxStartMenu.Checked) {
                dirs.Add(IconPackage.STARTMENU_ICON_PATH);
            }
            if (checkBoxDesktop.Checked) {
                AddDir(dirs, Environment.GetFolderPath(Environment.SpecialFolder.Desktop), incSubDirs);
            }
            if (checkBoxAllProgramsUser.Checked) {
                AddDir(dirs, Environment.GetFolderPath(Environment.SpecialFolder.Programs), incSubDirs);
            }
            if (checkBoxAllPrograms.Checked) {
                AddDir(dirs, Path.Combine(Environment.GetEnvironmentVariable("ProgramData"), "Microsoft\\Windows\\Start Menu\\"), incSubDirs);
            }
            // A null custom folder list adds nothing rather than failing.
            if (checkBoxCustomFolders.Checked && config.CustomFolders != null) {
                foreach (var folder in config.CustomFolders) {
                    AddDir(dirs, folder, incSubDirs);
                }
            }

            // Reports Cancel without saving the choices, so the dialog's only OK result carries at
            // least one folder.
            if (dirs.Count == 0) {
                ButtonCancelClick(sender, e);
                return;
            }

            // Choices are stored only after the folder list is known to be non-empty.
            config.ApplyPackageToTaskbar = checkBoxTaskbar.Checked;
            config.ApplyPackageToStartMenu = checkBoxStartMenu.Checked;
            config.ApplyPackageToDesktop = checkBoxDesktop.Checked;
            config.ApplyPackageToAllProgramsUser = checkBoxAllProgramsUser.Checked;
            config.ApplyPackageToAllPrograms = checkBoxAllPrograms.Checked;
            config.ApplyPackageToCustomFolders = checkBoxCustomFolders.Checked;
            config.ApplyPackageInlcudeSubDirs = checkBoxIncludeSubDirs.Checked;

            // Copied into an array in the order the folders were added, with no duplicates
            // removed.
            TargetDirectories = new string[dirs.Count];
            dirs.CopyTo(TargetDirectories, 0);

            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. Taskbar, Start Menu and Include subdirectories start
        /// checked, but the constructor then replaces all check states from the Config.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            groupBoxApplyTo = new GroupBox();
            checkBoxStartMenu = new CheckBox();
            checkBoxTaskbar = new CheckBox();
            checkBoxAllPrograms = new CheckBox();
            checkBoxDesktop = new CheckBox();
            checkBoxCustomFolders = new CheckBox();
            checkBoxAllProgramsUser = new CheckBox();
            buttonCancel = new Button();
            buttonApply = new Button();
            toolTip = new ToolTip(components);
            groupBoxApplyToOther = new GroupBox();
            checkBoxIncludeSubDirs = new CheckBox();
            groupBoxApplyTo.SuspendLayout();
            groupBoxApplyToOther.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxApplyTo
            // 
            groupBoxApplyTo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            groupBoxApplyTo.Controls.Add(checkBoxStartMenu);
            groupBoxApplyTo.Controls.Add(checkBoxTaskbar);
            groupBoxApplyTo.Location = new System.Drawing.Point(7, 7);
            groupBoxApplyTo.Name = "groupBoxApplyTo";
            groupBoxApplyTo.Size = new System.Drawing.Size(319, 49);
            groupBoxApplyTo.TabIndex = 0;
            groupBoxApplyTo.TabStop = false;
            groupBoxApplyTo.Text = "Apply to";
            // 
            // checkBoxStartMenu
            // 
            checkBoxStartMenu.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            checkBoxStartMenu.Checked = true;
            checkBoxStartMenu.CheckState = CheckState.Checked;
            checkBoxStartMenu.Location = new System.Drawing.Point(127, 19);
            checkBoxStartMenu.Name = "checkBoxStartMenu";
            checkBoxStartMenu.Size = new System.Drawing.Size(112, 24);
            checkBoxStartMenu.TabIndex = 1;
            checkBoxStartMenu.Text = "Start Menu";
            toolTip.SetToolTip(checkBoxStartMenu, "The Start Menu becomes visible\r\nwhen you press the start button.");
            checkBoxStartMenu.UseVisualStyleBackColor = true;
            // 
            // checkBoxTaskbar
            // 
            checkBoxTaskbar.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            checkBoxTaskbar.Checked = true;
            checkBoxTaskbar.CheckState = CheckState.Checked;
            checkBoxTaskbar.Location = new System.Drawing.Point(9, 19);
            checkBoxTaskbar.Name = "checkBoxTaskbar";
            checkBoxTaskbar.Size = new System.Drawing.Size(112, 24);
            checkBoxTaskbar.TabIndex = 0;
            checkBoxTaskbar.Text = "Taskbar";
            toolTip.SetToolTip(checkBoxTaskbar, "The taskbar is the bar at the bottom of your screen.");
            checkBoxTaskbar.UseVisualStyleBackColor = true;
            // 
            // checkBoxAllPrograms
            // 
            checkBoxAllPrograms.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            checkBoxAllPrograms.Location = new System.Drawing.Point(127, 49);
            checkBoxAllPrograms.Name = "checkBoxAllPrograms";
            checkBoxAllPrograms.Size = new System.Drawing.Size(185, 24);
            checkBoxAllPrograms.TabIndex = 1;
            checkBoxAllPrograms.Text = "All programs (all users)";
            toolTip.SetToolTip(checkBoxAllPrograms, "To affect unpinned applications you can choose\r\nto apply the packe to all of your" +
        " programs on this\r\ncomputer (in the All Programs menu).");
            checkBoxAllPrograms.UseVisualStyleBackColor = true;
            // 
            // checkBoxDesktop
            // 
            checkBoxDesktop.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            checkBoxDesktop.Location = new System.Drawing.Point(9, 19);
            checkBoxDesktop.Name = "checkBoxDesktop";
            checkBoxDesktop.Size = new System.Drawing.Size(112, 24);
            checkBoxDesktop.TabIndex = 1;
            checkBoxDesktop.Text = "Desktop";
            toolTip.SetToolTip(checkBoxDesktop, "To affect unpinned applications you can choose\r\nto apply the packe to all of your" +
        " programs on this\r\ncomputer (on your desktop).");
            checkBoxDesktop.UseVisualStyleBackColor = true;
            // 
            // checkBoxCustomFolders
            // 
            checkBoxCustomFolders.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            checkBoxCustomFolders.Location = new System.Drawing.Point(9, 49);
            checkBoxCustomFolders.Name = "checkBoxCustomFolders";
            checkBoxCustomFolders.Size = new System.Drawing.Size(112, 24);
            checkBoxCustomFolders.TabIndex = 1;
            checkBoxCustomFolders.Text = "Custom folders";
            toolTip.SetToolTip(checkBoxCustomFolders, "Use \'Tools > Configure\' to select which folder that\r\nare affected by this checkbox" +
        ".");
            checkBoxCustomFolders.UseVisualStyleBackColor = true;
            // 
            // checkBoxAllProgramsUser
            // 
            checkBoxAllProgramsUser.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            checkBoxAllProgramsUser.Location = new System.Drawing.Point(127, 19);
            checkBoxAllProgramsUser.Name = "checkBoxAllProgramsUser";
            checkBoxAllProgramsUser.Size = new System.Drawing.Size(185, 24);
            checkBoxAllProgramsUser.TabIndex = 0;
            checkBoxAllProgramsUser.Text = "All programs ($user)";
            toolTip.SetToolTip(checkBoxAllProgramsUser, "To affect unpinned applications you can \r\nchoose to apply the packe to all of yo" +
        "ur programs.");
            checkBoxAllProgramsUser.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(251, 177);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += ButtonCancelClick;
            // 
            // buttonApply
            // 
            buttonApply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            buttonApply.Location = new System.Drawing.Point(170, 177);
            buttonApply.Name = "buttonApply";
            buttonApply.Size = new System.Drawing.Size(75, 23);
            buttonApply.TabIndex = 2;
            buttonApply.Text = "Apply";
            buttonApply.UseVisualStyleBackColor = true;
            buttonApply.Click += ButtonApplyClick;
            // 
            // groupBoxApplyToOther
            // 
            groupBoxApplyToOther.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            groupBoxApplyToOther.Controls.Add(checkBoxIncludeSubDirs);
            groupBoxApplyToOther.Controls.Add(checkBoxCustomFolders);
            groupBoxApplyToOther.Controls.Add(checkBoxAllPrograms);
            groupBoxApplyToOther.Controls.Add(checkBoxDesktop);
            groupBoxApplyToOther.Controls.Add(checkBoxAllProgramsUser);
            groupBoxApplyToOther.Location = new System.Drawing.Point(7, 62);
            groupBoxApplyToOther.Name = "groupBoxApplyToOther";
            groupBoxApplyToOther.Size = new System.Drawing.Size(319, 108);
            groupBoxApplyToOther.TabIndex = 3;
            groupBoxApplyToOther.TabStop = false;
            groupBoxApplyToOther.Text = "Apply to other";
            // 
            // checkBoxIncludeSubDirs
            // 
            checkBoxIncludeSubDirs.Checked = true;
            checkBoxIncludeSubDirs.CheckState = CheckState.Checked;
            checkBoxIncludeSubDirs.Location = new System.Drawing.Point(9, 79);
            checkBoxIncludeSubDirs.Name = "checkBoxIncludeSubDirs";
            checkBoxIncludeSubDirs.Size = new System.Drawing.Size(303, 24);
            checkBoxIncludeSubDirs.TabIndex = 2;
            checkBoxIncludeSubDirs.Text = "Include subdirectories";
            checkBoxIncludeSubDirs.UseVisualStyleBackColor = true;
            // 
            // FormApplyPackage
            // 
            AcceptButton = buttonApply;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(333, 207);
            Controls.Add(groupBoxApplyToOther);
            Controls.Add(buttonApply);
            Controls.Add(buttonCancel);
            Controls.Add(groupBoxApplyTo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = Resources.Icon;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormApplyPackage";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Apply package";
            groupBoxApplyTo.ResumeLayout(false);
            groupBoxApplyToOther.ResumeLayout(false);
            ResumeLayout(false);
            Loader.First.load_resources(this);
            Loader.Second.load_resources(this);
            Loader.Third.load_resources(this);
        }

    }
}
