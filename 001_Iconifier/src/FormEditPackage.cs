using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Iconifier {
    /// <summary>
    /// Creates or edits an icon package. It works on a copy, so Cancel leaves the given package as
    /// it was; OK saves the copy and hands it back as Package.
    /// </summary>
    public class FormEditPackage : Form {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxPackage;
        private Label labelName;
        private TextBox textBoxName;
        private Label labelAuthor;
        private TextBox textBoxAuthor;
        private Label labelMailAdress;
        private TextBox textBoxMailAdress;
        private Label labelCopyrightNotice;
        private TextBox textBoxCopyrightNotice;
        private Label labelDate;
        private TextBox textBoxDate;
        private Label labelComment;
        private TextBox textBoxComment;
        private GroupBox groupBoxIcons;
        private ListBox listBoxIcons;
        private Button buttonAddIcon;
        private Button buttonRemoveIcon;
        private Button buttonAutoAssign;
        private Label labelApplication;
        private TextBox textBoxApplication;
        private Label labelTargetExecutable;
        private TextBox textBoxTargetExecutable;
        private Label labelType;
        private ComboBox comboBoxType;
        private Label labelIconName;
        private TextBox textBoxIconName;
        private Button buttonBrowse;
        private Label labelIndex;
        private NumericUpDown numericUpDownIndex;
        private Label labelMatches;
        private ComboBox comboBoxMatches;
        private PictureBox pictureBoxPreview;
        private ToolTip toolTip;
        private Button buttonOk;
        private Button buttonCancel;

        private IconPackageManager packageManager;
        private bool createNew;
        // Set while the icon controls are filled from an icon, so their change events write nothing back.
        private bool updating;
        private Dictionary<Icon, AutoAssignIconInfo> autoAssignInfos = new Dictionary<Icon, AutoAssignIconInfo>();

        public IconPackage Package { get; private set; }
        /// <summary>
        /// True when a new package took the name of a listed one and the user agreed to replace it.
        /// </summary>
        public bool Overwrote { get; private set; }

        public FormEditPackage(IconPackage package, IconPackageManager packageManager, bool createNew) {
            InitializeComponent();

            this.packageManager = packageManager;
            this.createNew = createNew;
            Package = (IconPackage)package.Clone();
            Text = createNew ? "Create package" : "Edit package";

            textBoxApplication.AutoCompleteCustomSource = ApplicationAutoCompleteSource.Instance;
            comboBoxType.Items.AddRange(new object[] { IconType.Default, IconType.File, IconType.Resource });

            textBoxName.Text = Package.Name;
            textBoxAuthor.Text = Package.Author;
            textBoxMailAdress.Text = Package.MailAdress;
            textBoxCopyrightNotice.Text = Package.CopyrightNotice;
            textBoxDate.Text = Package.Date;
            textBoxComment.Text = Package.Comment;

            foreach (Icon icon in Package.Icons)
                listBoxIcons.Items.Add(icon);
            if (listBoxIcons.Items.Count > 0) listBoxIcons.SelectedIndex = 0;
            DisplayIcon();
        }

        private Icon SelectedIcon {
            get { return listBoxIcons.SelectedItem as Icon; }
        }

        /// <summary>
        /// Fills the icon controls from the selected icon; with none selected they are cleared and disabled.
        /// </summary>
        private void DisplayIcon() {
            Icon icon = SelectedIcon;
            updating = true;
            foreach (Control control in new Control[] { textBoxApplication, textBoxTargetExecutable, comboBoxType, textBoxIconName, buttonBrowse, numericUpDownIndex, buttonRemoveIcon })
                control.Enabled = icon != null;
            textBoxApplication.Text = icon != null ? icon.Application : "";
            textBoxTargetExecutable.Text = icon != null ? icon.TargetExecutable : "";
            comboBoxType.SelectedItem = icon != null ? (object)icon.Type : null;
            textBoxIconName.Text = icon != null ? icon.Name : "";
            numericUpDownIndex.Value = icon != null ? icon.Index : 0;
            pictureBoxPreview.Image = icon != null ? icon.Preview : null;

            comboBoxMatches.Items.Clear();
            AutoAssignIconInfo info;
            if (icon != null && autoAssignInfos.TryGetValue(icon, out info)) {
                foreach (AutoAssignMatchInfo match in info.MatchingIcons)
                    comboBoxMatches.Items.Add(match);
                comboBoxMatches.SelectedItem = info.SelectedMatch ?? info.BestMatch;
            }
            comboBoxMatches.Enabled = comboBoxMatches.Items.Count > 0;
            updating = false;
        }

        private void UpdatePreview(Icon icon) {
            icon.UpdatePreview(Package.FullName);
            pictureBoxPreview.Image = icon.Preview;
        }

        private void ListBoxIconsSelectedIndexChanged(object sender, EventArgs e) {
            if (!updating) DisplayIcon();
        }

        private void ButtonAddIconClick(object sender, EventArgs e) {
            Icon icon = new Icon();
            icon.Type = IconType.Default;
            Package.Icons.Add(icon);
            listBoxIcons.SelectedIndex = listBoxIcons.Items.Add(icon);
            textBoxApplication.Focus();
        }

        private void ButtonRemoveIconClick(object sender, EventArgs e) {
            Icon icon = SelectedIcon;
            if (icon == null) return;
            int index = listBoxIcons.SelectedIndex;
            Package.Icons.Remove(icon);
            autoAssignInfos.Remove(icon);
            listBoxIcons.Items.RemoveAt(index);
            if (listBoxIcons.Items.Count > 0) listBoxIcons.SelectedIndex = Math.Min(index, listBoxIcons.Items.Count - 1);
            DisplayIcon();
        }

        /// <summary>
        /// A known application fills the targets from the autocomplete list. The list entry is put
        /// back so it shows the new name.
        /// </summary>
        private void TextBoxApplicationTextChanged(object sender, EventArgs e) {
            Icon icon = SelectedIcon;
            if (updating || icon == null) return;
            icon.Application = textBoxApplication.Text;
            if (ApplicationAutoCompleteSource.Instance.ContainsApplication(icon.Application))
                textBoxTargetExecutable.Text = ApplicationAutoCompleteSource.Instance.GetTarget(icon.Application);
            updating = true;
            listBoxIcons.Items[listBoxIcons.SelectedIndex] = icon;
            listBoxIcons.SelectedItem = icon;
            updating = false;
        }

        private void TextBoxTargetExecutableTextChanged(object sender, EventArgs e) {
            if (!updating && SelectedIcon != null) SelectedIcon.TargetExecutable = textBoxTargetExecutable.Text;
        }

        private void ComboBoxTypeSelectedIndexChanged(object sender, EventArgs e) {
            if (updating || SelectedIcon == null || comboBoxType.SelectedItem == null) return;
            SelectedIcon.Type = (IconType)comboBoxType.SelectedItem;
            UpdatePreview(SelectedIcon);
        }

        private void TextBoxIconNameTextChanged(object sender, EventArgs e) {
            if (updating || SelectedIcon == null) return;
            SelectedIcon.Name = textBoxIconName.Text;
            UpdatePreview(SelectedIcon);
        }

        private void NumericUpDownIndexValueChanged(object sender, EventArgs e) {
            if (updating || SelectedIcon == null) return;
            SelectedIcon.Index = (int)numericUpDownIndex.Value;
            UpdatePreview(SelectedIcon);
        }

        /// <summary>
        /// An .ico file makes a file icon; any other file is read as a resource.
        /// </summary>
        private void ButtonBrowseClick(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Filter = "Icons (*.ico)|*.ico|Programs and libraries (*.exe;*.dll)|*.exe;*.dll|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                comboBoxType.SelectedItem = string.Compare(Path.GetExtension(dialog.FileName), ".ico", true) == 0 ? IconType.File : IconType.Resource;
                textBoxIconName.Text = dialog.FileName;
            }
        }

        private void ButtonAutoAssignClick(object sender, EventArgs e) {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog()) {
                dialog.Description = "Choose the folder holding the icon files.";
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                try {
                    AutoAssign(dialog.SelectedPath);
                } catch (Exception ex) {
                    MainForm.HandleException("Unable to assign icons from the folder.", ex);
                }
            }
        }

        /// <summary>
        /// Scores every .ico file of the folder against each icon: one point per search term found
        /// in the file name, perfect when the name is the application's. A perfect match, else the
        /// highest score above zero, becomes the icon's file.
        /// </summary>
        private void AutoAssign(string folder) {
            string[] files = Directory.GetFiles(folder, "*.ico");
            autoAssignInfos.Clear();
            foreach (Icon icon in Package.Icons) {
                AutoAssignIconInfo info = new AutoAssignIconInfo(icon);
                foreach (string file in files) {
                    string name = Path.GetFileNameWithoutExtension(file).ToLower();
                    int relevancy = 0;
                    foreach (string term in info.SearchTerms)
                        if (term.Length > 0 && name.Contains(term)) relevancy++;
                    bool perfect = string.Compare(name, icon.Application, true) == 0;
                    if (relevancy > 0 || perfect)
                        info.MatchingIcons.Add(new AutoAssignMatchInfo(Path.GetFullPath(file), relevancy, perfect));
                }
                info.MatchingIcons.Sort((a, b) => a.Perfect != b.Perfect ? (a.Perfect ? -1 : 1) : b.Relevancy - a.Relevancy);
                if (info.MatchingIcons.Count > 0) {
                    info.BestMatch = info.MatchingIcons[0];
                    ApplyMatch(info);
                }
                autoAssignInfos[icon] = info;
            }
            DisplayIcon();
        }

        private void ApplyMatch(AutoAssignIconInfo info) {
            AutoAssignMatchInfo match = info.SelectedMatch ?? info.BestMatch;
            info.Icon.Type = IconType.File;
            info.Icon.Name = match.Name;
            info.Icon.Index = 0;
            info.Icon.UpdatePreview(Package.FullName);
        }

        private void ComboBoxMatchesSelectedIndexChanged(object sender, EventArgs e) {
            AutoAssignIconInfo info;
            if (updating || SelectedIcon == null || comboBoxMatches.SelectedItem == null || !autoAssignInfos.TryGetValue(SelectedIcon, out info)) return;
            info.SelectedMatch = (AutoAssignMatchInfo)comboBoxMatches.SelectedItem;
            ApplyMatch(info);
            DisplayIcon();
        }

        private void ComboBoxMatchesFormat(object sender, ListControlConvertEventArgs e) {
            AutoAssignMatchInfo match = (AutoAssignMatchInfo)e.ListItem;
            e.Value = Path.GetFileName(match.Name) + (match.Perfect ? " (perfect)" : " (" + match.Relevancy + ")");
        }

        /// <summary>
        /// Refuses an empty name, asks before a new package replaces a listed one of the same name,
        /// then saves the package folder and records the new applications for autocompletion.
        /// </summary>
        private void ButtonOkClick(object sender, EventArgs e) {
            string name = textBoxName.Text.Trim();
            if (name.Length == 0) {
                MessageBox.Show("Please enter a name for the package.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (createNew) {
                foreach (IconPackage package in packageManager.GetPackages())
                    if (package.Name == name) {
                        if (MessageBox.Show("A package named '" + name + "' already exists.\n\nWould you like to overwrite it?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                            return;
                        Overwrote = true;
                        break;
                    }
            }

            Package.Name = name;
            Package.Author = textBoxAuthor.Text;
            Package.MailAdress = textBoxMailAdress.Text;
            Package.CopyrightNotice = textBoxCopyrightNotice.Text;
            Package.Date = textBoxDate.Text;
            Package.Comment = textBoxComment.Text;
            try {
                Package.PackAndSave(packageManager);
                ApplicationAutoCompleteSource.Instance.AddApplications(Package);
                DialogResult = DialogResult.OK;
                Close();
            } catch (Exception ex) {
                MainForm.HandleException("Unable to save the package.", ex);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static void Place(Control control, string name, int x, int y, int width, int height, string text) {
            control.Location = new System.Drawing.Point(x, y);
            control.Name = name;
            control.Size = new System.Drawing.Size(width, height);
            control.Text = text;
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            groupBoxPackage = new GroupBox();
            labelName = new Label();
            textBoxName = new TextBox();
            labelAuthor = new Label();
            textBoxAuthor = new TextBox();
            labelMailAdress = new Label();
            textBoxMailAdress = new TextBox();
            labelCopyrightNotice = new Label();
            textBoxCopyrightNotice = new TextBox();
            labelDate = new Label();
            textBoxDate = new TextBox();
            labelComment = new Label();
            textBoxComment = new TextBox();
            groupBoxIcons = new GroupBox();
            listBoxIcons = new ListBox();
            buttonAddIcon = new Button();
            buttonRemoveIcon = new Button();
            buttonAutoAssign = new Button();
            labelApplication = new Label();
            textBoxApplication = new TextBox();
            labelTargetExecutable = new Label();
            textBoxTargetExecutable = new TextBox();
            labelType = new Label();
            comboBoxType = new ComboBox();
            labelIconName = new Label();
            textBoxIconName = new TextBox();
            buttonBrowse = new Button();
            labelIndex = new Label();
            numericUpDownIndex = new NumericUpDown();
            labelMatches = new Label();
            comboBoxMatches = new ComboBox();
            pictureBoxPreview = new PictureBox();
            toolTip = new ToolTip(components);
            buttonOk = new Button();
            buttonCancel = new Button();
            groupBoxPackage.SuspendLayout();
            groupBoxIcons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxPreview)).BeginInit();
            SuspendLayout();
            // 
            // groupBoxPackage
            // 
            groupBoxPackage.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            groupBoxPackage.Controls.AddRange(new Control[] { labelName, textBoxName, labelAuthor, textBoxAuthor, labelMailAdress, textBoxMailAdress,
                labelCopyrightNotice, textBoxCopyrightNotice, labelDate, textBoxDate, labelComment, textBoxComment });
            Place(groupBoxPackage, "groupBoxPackage", 7, 7, 546, 205, "Package");
            groupBoxPackage.TabIndex = 0;
            groupBoxPackage.TabStop = false;
            // 
            // labels and text boxes of the package
            // 
            Place(labelName, "labelName", 9, 22, 95, 13, "Name:");
            Place(textBoxName, "textBoxName", 105, 19, 430, 20, "");
            textBoxName.TabIndex = 0;
            Place(labelAuthor, "labelAuthor", 9, 48, 95, 13, "Author:");
            Place(textBoxAuthor, "textBoxAuthor", 105, 45, 430, 20, "");
            textBoxAuthor.TabIndex = 1;
            Place(labelMailAdress, "labelMailAdress", 9, 74, 95, 13, "Mail adress:");
            Place(textBoxMailAdress, "textBoxMailAdress", 105, 71, 430, 20, "");
            textBoxMailAdress.TabIndex = 2;
            Place(labelCopyrightNotice, "labelCopyrightNotice", 9, 100, 95, 13, "Copyright notice:");
            Place(textBoxCopyrightNotice, "textBoxCopyrightNotice", 105, 97, 430, 20, "");
            textBoxCopyrightNotice.TabIndex = 3;
            Place(labelDate, "labelDate", 9, 126, 95, 13, "Date:");
            Place(textBoxDate, "textBoxDate", 105, 123, 430, 20, "");
            textBoxDate.TabIndex = 4;
            Place(labelComment, "labelComment", 9, 152, 95, 13, "Comment:");
            Place(textBoxComment, "textBoxComment", 105, 149, 430, 46, "");
            textBoxComment.AcceptsReturn = true;
            textBoxComment.Multiline = true;
            textBoxComment.ScrollBars = ScrollBars.Vertical;
            textBoxComment.TabIndex = 5;
            // 
            // groupBoxIcons
            // 
            groupBoxIcons.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            groupBoxIcons.Controls.AddRange(new Control[] { listBoxIcons, buttonAddIcon, buttonRemoveIcon, buttonAutoAssign, labelApplication, textBoxApplication,
                labelTargetExecutable, textBoxTargetExecutable, labelType, comboBoxType, labelIconName, textBoxIconName, buttonBrowse,
                labelIndex, numericUpDownIndex, labelMatches, comboBoxMatches, pictureBoxPreview });
            Place(groupBoxIcons, "groupBoxIcons", 7, 218, 546, 212, "Icons");
            groupBoxIcons.TabIndex = 1;
            groupBoxIcons.TabStop = false;
            // 
            // listBoxIcons
            // 
            Place(listBoxIcons, "listBoxIcons", 9, 19, 160, 160, "");
            listBoxIcons.IntegralHeight = false;
            listBoxIcons.TabIndex = 0;
            listBoxIcons.SelectedIndexChanged += ListBoxIconsSelectedIndexChanged;
            // 
            // buttonAddIcon, buttonRemoveIcon, buttonAutoAssign
            // 
            Place(buttonAddIcon, "buttonAddIcon", 9, 183, 78, 23, "Add");
            buttonAddIcon.TabIndex = 1;
            buttonAddIcon.UseVisualStyleBackColor = true;
            buttonAddIcon.Click += ButtonAddIconClick;
            Place(buttonRemoveIcon, "buttonRemoveIcon", 91, 183, 78, 23, "Remove");
            buttonRemoveIcon.TabIndex = 2;
            buttonRemoveIcon.UseVisualStyleBackColor = true;
            buttonRemoveIcon.Click += ButtonRemoveIconClick;
            Place(buttonAutoAssign, "buttonAutoAssign", 432, 183, 103, 23, "Auto assign...");
            buttonAutoAssign.TabIndex = 10;
            toolTip.SetToolTip(buttonAutoAssign, "Assigns to each icon the best matching .ico file\r\nof a folder, chosen by the file names.");
            buttonAutoAssign.UseVisualStyleBackColor = true;
            buttonAutoAssign.Click += ButtonAutoAssignClick;
            // 
            // labels and controls of the selected icon
            // 
            Place(labelApplication, "labelApplication", 178, 22, 85, 13, "Application:");
            Place(textBoxApplication, "textBoxApplication", 265, 19, 210, 20, "");
            textBoxApplication.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            textBoxApplication.AutoCompleteSource = AutoCompleteSource.CustomSource;
            textBoxApplication.TabIndex = 3;
            textBoxApplication.TextChanged += TextBoxApplicationTextChanged;
            Place(labelTargetExecutable, "labelTargetExecutable", 178, 48, 85, 13, "Targets:");
            Place(textBoxTargetExecutable, "textBoxTargetExecutable", 265, 45, 210, 20, "");
            textBoxTargetExecutable.TabIndex = 4;
            toolTip.SetToolTip(textBoxTargetExecutable, "The executable the shortcuts point to.\r\nSeparate several executables with ';'.");
            textBoxTargetExecutable.TextChanged += TextBoxTargetExecutableTextChanged;
            Place(labelType, "labelType", 178, 74, 85, 13, "Type:");
            Place(comboBoxType, "comboBoxType", 265, 71, 210, 21, "");
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.TabIndex = 5;
            comboBoxType.SelectedIndexChanged += ComboBoxTypeSelectedIndexChanged;
            Place(labelIconName, "labelIconName", 178, 100, 85, 13, "Icon file:");
            Place(textBoxIconName, "textBoxIconName", 265, 97, 210, 20, "");
            textBoxIconName.TabIndex = 6;
            textBoxIconName.TextChanged += TextBoxIconNameTextChanged;
            Place(buttonBrowse, "buttonBrowse", 481, 96, 54, 23, "...");
            buttonBrowse.TabIndex = 7;
            buttonBrowse.UseVisualStyleBackColor = true;
            buttonBrowse.Click += ButtonBrowseClick;
            Place(labelIndex, "labelIndex", 178, 126, 85, 13, "Index:");
            Place(numericUpDownIndex, "numericUpDownIndex", 265, 123, 80, 20, "");
            numericUpDownIndex.Maximum = 10000;
            numericUpDownIndex.TabIndex = 8;
            numericUpDownIndex.ValueChanged += NumericUpDownIndexValueChanged;
            Place(labelMatches, "labelMatches", 178, 152, 85, 13, "Matches:");
            Place(comboBoxMatches, "comboBoxMatches", 265, 149, 270, 21, "");
            comboBoxMatches.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxMatches.FormattingEnabled = true;
            comboBoxMatches.TabIndex = 9;
            toolTip.SetToolTip(comboBoxMatches, "The files found by 'Auto assign' for this icon.");
            comboBoxMatches.Format += ComboBoxMatchesFormat;
            comboBoxMatches.SelectedIndexChanged += ComboBoxMatchesSelectedIndexChanged;
            // 
            // pictureBoxPreview
            // 
            Place(pictureBoxPreview, "pictureBoxPreview", 487, 19, 48, 48, "");
            pictureBoxPreview.BorderStyle = BorderStyle.FixedSingle;
            pictureBoxPreview.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxPreview.TabStop = false;
            // 
            // buttonOk
            // 
            buttonOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            Place(buttonOk, "buttonOk", 397, 437, 75, 23, "OK");
            buttonOk.TabIndex = 2;
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += ButtonOkClick;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            buttonCancel.DialogResult = DialogResult.Cancel;
            Place(buttonCancel, "buttonCancel", 478, 437, 75, 23, "Cancel");
            buttonCancel.TabIndex = 3;
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormEditPackage
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(560, 467);
            Controls.Add(groupBoxPackage);
            Controls.Add(groupBoxIcons);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = Resources.Icon;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormEditPackage";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit package";
            groupBoxPackage.ResumeLayout(false);
            groupBoxPackage.PerformLayout();
            groupBoxIcons.ResumeLayout(false);
            groupBoxIcons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxPreview)).EndInit();
            ResumeLayout(false);
        }
    }
}
