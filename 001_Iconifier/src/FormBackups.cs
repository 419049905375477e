using System;
using System.Windows.Forms;

namespace Iconifier
{
    /// <summary>
    /// Lists the backups and restores the chosen one, then resets the icon cache by the configured
    /// restart method.
    /// </summary>
    public class FormBackups : Form
    {
        private BackupManager backupManager;
        private Config config;
        private ListView listViewBackups;
        private ColumnHeader columnHeaderDate;
        private ColumnHeader columnHeaderSize;
        private ColumnHeader columnHeaderComment;
        private CheckBox checkBoxOnlyExisting;
        private Button buttonRestore;
        private Button buttonClose;

        public FormBackups(BackupManager backupManager, Config config)
        {
            InitializeComponent();
            this.backupManager = backupManager;
            this.config = config;
            try
            {
                foreach (BackupInfo info in backupManager.ListBackups())
                {
                    ListViewItem item = listViewBackups.Items.Add(info.Date.ToString());
                    item.SubItems.Add((info.FileLength / 1024.0).ToString("0.0") + " KB");
                    item.SubItems.Add(info.Comment);
                    item.Tag = info;
                }
            }
            catch (Exception ex)
            {
                MainForm.HandleException("Unable to list the backups!", ex);
            }
        }

        private void ButtonRestoreClick(object sender, EventArgs e)
        {
            if (listViewBackups.SelectedItems.Count == 0)
                return;
            try
            {
                backupManager.RestoreBackup((BackupInfo)listViewBackups.SelectedItems[0].Tag, checkBoxOnlyExisting.Checked);
                IconPackage.ResetExplorersIconCache(config.RestartMethod);
                MessageBox.Show("The backup was successfully restored!", "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            catch (Exception ex)
            {
                MainForm.HandleException("Unable to restore the backup!", ex);
            }
        }

        private void InitializeComponent()
        {
            listViewBackups = new ListView();
            columnHeaderDate = new ColumnHeader();
            columnHeaderSize = new ColumnHeader();
            columnHeaderComment = new ColumnHeader();
            checkBoxOnlyExisting = new CheckBox();
            buttonRestore = new Button();
            buttonClose = new Button();
            SuspendLayout();
            // 
            // listViewBackups
            // 
            listViewBackups.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listViewBackups.Columns.AddRange(new ColumnHeader[] { columnHeaderDate, columnHeaderSize, columnHeaderComment });
            listViewBackups.FullRowSelect = true;
            listViewBackups.HideSelection = false;
            listViewBackups.Location = new System.Drawing.Point(7, 7);
            listViewBackups.MultiSelect = false;
            listViewBackups.Name = "listViewBackups";
            listViewBackups.Size = new System.Drawing.Size(420, 200);
            listViewBackups.View = View.Details;
            columnHeaderDate.Text = "Date";
            columnHeaderDate.Width = 130;
            columnHeaderSize.Text = "Size";
            columnHeaderSize.Width = 60;
            columnHeaderComment.Text = "Comment";
            columnHeaderComment.Width = 220;
            // 
            // checkBoxOnlyExisting
            // 
            checkBoxOnlyExisting.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            checkBoxOnlyExisting.Location = new System.Drawing.Point(7, 213);
            checkBoxOnlyExisting.Name = "checkBoxOnlyExisting";
            checkBoxOnlyExisting.Size = new System.Drawing.Size(250, 24);
            checkBoxOnlyExisting.Text = "Only restore shortcuts that still exist";
            // 
            // buttonRestore, buttonClose
            // 
            buttonRestore.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonRestore.Location = new System.Drawing.Point(271, 213);
            buttonRestore.Size = new System.Drawing.Size(75, 23);
            buttonRestore.Text = "Restore";
            buttonRestore.Click += ButtonRestoreClick;
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Location = new System.Drawing.Point(352, 213);
            buttonClose.Size = new System.Drawing.Size(75, 23);
            buttonClose.Text = "Close";
            // 
            // FormBackups
            // 
            CancelButton = buttonClose;
            ClientSize = new System.Drawing.Size(434, 244);
            Controls.Add(listViewBackups);
            Controls.Add(checkBoxOnlyExisting);
            Controls.Add(buttonRestore);
            Controls.Add(buttonClose);
            Icon = Resources.Icon;
            MinimizeBox = false;
            Name = "FormBackups";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Restore backup";
            ResumeLayout(false);
        }
    }
}
