using System;
using System.Windows.Forms;

namespace Iconifier
{
    /// <summary>
    /// Edits the settings no other dialog sets: how the shell is restarted, when backups are made
    /// and the custom folders. The changes go into the Config on OK; MainForm saves it on close.
    /// </summary>
    public class FormConfig : Form
    {
        private Config config;
        private GroupBox groupBoxRestart;
        private ComboBox comboBoxRestartMethod;
        private GroupBox groupBoxBackup;
        private ComboBox comboBoxBackupInterval;
        private GroupBox groupBoxCustomFolders;
        private ListBox listBoxCustomFolders;
        private Button buttonAddFolder;
        private Button buttonRemoveFolder;
        private Button buttonOk;
        private Button buttonCancel;

        public FormConfig(Config config)
        {
            InitializeComponent();
            this.config = config;
            comboBoxRestartMethod.DataSource = Enum.GetValues(typeof(RestartMethod));
            comboBoxBackupInterval.DataSource = Enum.GetValues(typeof(BackupInterval));
            comboBoxRestartMethod.SelectedItem = config.RestartMethod;
            comboBoxBackupInterval.SelectedItem = config.BackupInterval;
            foreach (string folder in config.CustomFolders)
                listBoxCustomFolders.Items.Add(folder);
        }

        private void ButtonAddFolderClick(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && !listBoxCustomFolders.Items.Contains(dialog.SelectedPath))
                    listBoxCustomFolders.Items.Add(dialog.SelectedPath);
            }
        }

        private void ButtonRemoveFolderClick(object sender, EventArgs e)
        {
            while (listBoxCustomFolders.SelectedItems.Count > 0)
                listBoxCustomFolders.Items.Remove(listBoxCustomFolders.SelectedItems[0]);
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            config.RestartMethod = (RestartMethod)comboBoxRestartMethod.SelectedItem;
            config.BackupInterval = (BackupInterval)comboBoxBackupInterval.SelectedItem;
            config.CustomFolders.Clear();
            foreach (string folder in listBoxCustomFolders.Items)
                config.CustomFolders.Add(folder);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            groupBoxRestart = new GroupBox();
            comboBoxRestartMethod = new ComboBox();
            groupBoxBackup = new GroupBox();
            comboBoxBackupInterval = new ComboBox();
            groupBoxCustomFolders = new GroupBox();
            listBoxCustomFolders = new ListBox();
            buttonAddFolder = new Button();
            buttonRemoveFolder = new Button();
            buttonOk = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            // 
            // groupBoxRestart
            // 
            groupBoxRestart.Controls.Add(comboBoxRestartMethod);
            groupBoxRestart.Location = new System.Drawing.Point(7, 7);
            groupBoxRestart.Size = new System.Drawing.Size(319, 49);
            groupBoxRestart.Text = "After icons are changed";
            comboBoxRestartMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxRestartMethod.Location = new System.Drawing.Point(9, 19);
            comboBoxRestartMethod.Name = "comboBoxRestartMethod";
            comboBoxRestartMethod.Size = new System.Drawing.Size(301, 21);
            // 
            // groupBoxBackup
            // 
            groupBoxBackup.Controls.Add(comboBoxBackupInterval);
            groupBoxBackup.Location = new System.Drawing.Point(7, 62);
            groupBoxBackup.Size = new System.Drawing.Size(319, 49);
            groupBoxBackup.Text = "Backup before icons are changed";
            comboBoxBackupInterval.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxBackupInterval.Location = new System.Drawing.Point(9, 19);
            comboBoxBackupInterval.Name = "comboBoxBackupInterval";
            comboBoxBackupInterval.Size = new System.Drawing.Size(301, 21);
            // 
            // groupBoxCustomFolders
            // 
            groupBoxCustomFolders.Controls.Add(listBoxCustomFolders);
            groupBoxCustomFolders.Controls.Add(buttonAddFolder);
            groupBoxCustomFolders.Controls.Add(buttonRemoveFolder);
            groupBoxCustomFolders.Location = new System.Drawing.Point(7, 117);
            groupBoxCustomFolders.Size = new System.Drawing.Size(319, 150);
            groupBoxCustomFolders.Text = "Custom folders";
            listBoxCustomFolders.Location = new System.Drawing.Point(9, 19);
            listBoxCustomFolders.Name = "listBoxCustomFolders";
            listBoxCustomFolders.SelectionMode = SelectionMode.MultiExtended;
            listBoxCustomFolders.Size = new System.Drawing.Size(301, 95);
            buttonAddFolder.Location = new System.Drawing.Point(154, 120);
            buttonAddFolder.Size = new System.Drawing.Size(75, 23);
            buttonAddFolder.Text = "Add...";
            buttonAddFolder.Click += ButtonAddFolderClick;
            buttonRemoveFolder.Location = new System.Drawing.Point(235, 120);
            buttonRemoveFolder.Size = new System.Drawing.Size(75, 23);
            buttonRemoveFolder.Text = "Remove";
            buttonRemoveFolder.Click += ButtonRemoveFolderClick;
            // 
            // buttonOk, buttonCancel
            // 
            buttonOk.Location = new System.Drawing.Point(170, 274);
            buttonOk.Size = new System.Drawing.Size(75, 23);
            buttonOk.Text = "OK";
            buttonOk.Click += ButtonOkClick;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(251, 274);
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.Text = "Cancel";
            // 
            // FormConfig
            // 
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(333, 304);
            Controls.Add(groupBoxRestart);
            Controls.Add(groupBoxBackup);
            Controls.Add(groupBoxCustomFolders);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = Resources.Icon;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormConfig";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Configuration";
            ResumeLayout(false);
        }
    }
}
