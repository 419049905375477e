/*
 * Runs the main window of the icon-package tool. A package list sits on the left and Details and
 * Icons tabs on the right, with menus, toolbar buttons and context menus that create, edit,
 * delete, apply, back up and restore. The constructor subscribes to the package manager's added,
 * removed and updated events before loading packages, so the list is filled and kept current
 * through those handlers. A list selection goes through SelectPackage, which sets selectedPackage;
 * the edit and apply handlers read that field. Apply and restore commands ask for target
 * directories, run Backup according to the configured interval, and only then change icons, and
 * the configuration is saved when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Iconifier
{
    /// <summary>
    /// Holds the controls, declared first and laid out in InitializeComponent, plus four state
    /// fields: the package manager, the current selection, the backup manager and the loaded
    /// configuration.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Container that owns the context menus, image list and tooltip created with it; Dispose
        /// releases it.
        /// </summary>
        private IContainer components;

        private ToolStripMenuItem fromSelectionToolStripMenuItem;
        private Button buttonFlattrThis;
        private ToolStripMenuItem flattrThisToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem buyMeABeerToolStripMenuItem;
        private ToolStripMenuItem resetExplorersIconCachesoftToolStripMenuItem;
        private ToolStripMenuItem restoreBackupToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem backupNowToolStripMenuItem;
        private ToolStripMenuItem backupToolStripMenuItem;
        private ToolStripMenuItem applySelectedToolStripMenuItem;
        private ContextMenuStrip contextMenuStripIcons;
        private ToolStripMenuItem configurationToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem resetExplorersIconCacheToolStripMenuItem;
        private ToolTip toolTip1;
        private Button buttonDonate;
        private ToolStripMenuItem donateToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem restoreDefaultIconsToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem fromScratchToolStripMenuItem1;
        private ToolStripMenuItem fromScratchToolStripMenuItem;
        private ToolStripMenuItem visitMyDeviantARTProfileToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem fromPinnedToolStripMenuItem1;
        private ToolStripMenuItem createToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        private ToolStripMenuItem editToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem applyToolStripMenuItem;
        private ContextMenuStrip contextMenuStripPackages;
        private RichTextBox textBoxPackageInfo;
        private Label labelPackagePreview;
        private ToolStrip toolStripMain;
        private PictureBox pictureBoxPackage;
        /// <summary>
        /// Owner-drawn list whose items are IconPackage objects; its SelectedIconPackage drives
        /// SelectPackage, and its SelectedItems drive deletion.
        /// </summary>
        private PackageListBox listBoxPackages;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripButton toolStripButtonEdit;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonApply;
        private ToolStripMenuItem editToolStripMenuItem;
        /// <summary>
        /// Holds the 32x32 previews for the Icons tab; it is rebuilt on every selection so that
        /// image indices match the list view items.
        /// </summary>
        private ImageList imageListIcons;
        private Label labelPackageAuthor;
        private Label labelPackageName;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader4;
        /// <summary>
        /// The view sorts ascending, so its row order can differ from the package's icon order;
        /// each item's Tag therefore keeps the icon's position in the package.
        /// </summary>
        private ListView listViewPackageIcons;
        private ToolStripMenuItem createPackageToolStripMenuItem;
        private ToolStripMenuItem applyPackageToolStripMenuItem;
        private MenuStrip menuStripMain;
        private ToolStripSeparator toolStripMenuItem1;
        private TabPage tabPagePackageIcons;
        private TabPage tabPagePackageDetails;
        private TabControl tabControl1;
        private ToolStripMenuItem packageToolStripMenuItem;

        #region Constructor

        /// <summary>
        /// The manager's events are wired before LoadPackages, so packages announced through
        /// IconPackageAdded during loading already reach the list.
        /// </summary>
        public MainForm()
        {
            this.InitializeComponent();

            this.selectedPackage = null;

            this.packageManager = new IconPackageManager();
            this.packageManager.IconPackageAdded += new EventHandler<IconPackageEventArgs>(this.packageManager_IconPackageAdded);
            this.packageManager.IconPackgeRemoved += new EventHandler<IconPackageEventArgs>(this.packageManager_IconPackageRemoved);
            this.packageManager.IconPackageUpdated += new EventHandler<IconPackageUpdatedEventArgs>(this.packageManager_IconPackageUpdated);
            this.packageManager.LoadPackages();

            this.backupManager = new BackupManager();

            // config.xml is read from the process's current working directory; a load failure is
            // reported, but the form still opens with the returned Config object.
            this.config = Config.Load(System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "config.xml"));
            if (this.config.FailedToLoad)
                HandleException("Unable to load configuration!", new Exception(this.config.ErrorMessage));

            // Only the name label gets a 12-point bold font, in the form's own font family and
            // unit.
            this.labelPackageName.Font = new Font(this.Font.FontFamily, 12, FontStyle.Bold, this.Font.Unit);
        }

        #endregion
        #region Fields

        private IconPackageManager packageManager;
        /// <summary>
        /// Package shown in both tabs; null before any selection and after a delete, which is why
        /// the edit and apply handlers check it first.
        /// </summary>
        private IconPackage selectedPackage;
        private BackupManager backupManager;
        /// <summary>
        /// Shared with the apply, configuration and backup dialogs; Backup updates its LastBackup,
        /// and closing the form saves it.
        /// </summary>
        private Config config;

        #endregion

        #region Form events

        /// <summary>
        /// Persists the configuration, including any LastBackup time set during the session, each
        /// time the form closes.
        /// </summary>
        private void MainFormFormClosing(object sender, FormClosingEventArgs e)
        {
            this.config.Save();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Public and static, so it needs no form instance. It shows one error box holding the
        /// caller's message, then the exception's message and each inner exception's message,
        /// separated by blank lines; an exception A wrapping B lists A and then B.
        /// </summary>
        public static void HandleException(string message, Exception ex)
        {
            string errMsg = ex.Message;
            Exception innerEx = ex;
            // Walks the InnerException chain until it reaches null; the outermost message was
            // taken above.
            while ((innerEx = innerEx.InnerException) != null)
                errMsg += "\n\n" + innerEx.Message;

            MessageBox.Show(message + "\n\nError:\n" + errMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Opens the editor and routes its result into the package manager: new packages are added,
        /// while overwrites and edits go through UpdatePackage, whose updated event swaps the list
        /// entry. A cancelled dialog changes nothing.
        /// </summary>
        private void EditPackage(IconPackage package, bool createNew)
        {
            // The main form stays hidden while the modal editor is open and is shown again
            // afterwards, also when the editor or the manager throws.
            this.Hide();

            try
            {
                using (FormEditPackage frmEditPackage = new FormEditPackage(package, this.packageManager, createNew))
                {
                    if (frmEditPackage.ShowDialog() == DialogResult.OK)
                    {
                        if (createNew)
                        {
                            // Overwrote sends the result to an existing list entry with the same
                            // name instead of adding another; if no entry has that name, the loop
                            // ends and nothing is added.
                            if (frmEditPackage.Overwrote)
                            {
                                // The first list entry whose Name equals the edited package's Name is
                                // replaced. The comparison is case-sensitive.
                                foreach (IconPackage iconPackage in this.listBoxPackages.Items)
                                {
                                    if (iconPackage.Name == frmEditPackage.Package.Name)
                                    {
                                        this.packageManager.UpdatePackage(iconPackage, frmEditPackage.Package);
                                        break;
                                    }
                                }
                            }
                            else
                                this.packageManager.AddPackage(frmEditPackage.Package);
                        }
                        else
                            this.packageManager.UpdatePackage(package, frmEditPackage.Package);
                    }
                }
            }
            finally
            {
                this.Show();
            }
        }

        /// <summary>
        /// Rebuilds both tabs for a package, or empties the labels, info text and icon list for
        /// null. It is called on selection changes, after updates and after deletes.
        /// </summary>
        private void SelectPackage(IconPackage package)
        {
            this.selectedPackage = package;

            this.labelPackagePreview.Visible = package != null;

            // Each call creates a new preview bitmap, so the previous one is disposed before it is
            // replaced.
            if (this.pictureBoxPackage.BackgroundImage != null)
            {
                this.pictureBoxPackage.BackgroundImage.Dispose();
                this.pictureBoxPackage.BackgroundImage = null;
            }

            if (this.selectedPackage != null)
            {
                this.labelPackageName.Text = this.selectedPackage.Name;
                // For an author A, an empty Date gives "by A", and a non-empty Date d gives "by A,
                // d".
                this.labelPackageAuthor.Text = "by " + this.selectedPackage.Author + (this.selectedPackage.Date.Length > 0 ? ", " + this.selectedPackage.Date : "");

                this.textBoxPackageInfo.Text = this.selectedPackage.CopyrightNotice;
                // Parts are joined with blank lines. The mail address gets a separator only when
                // both it and the earlier text are non-empty; the comment gets one whenever
                // earlier text exists.
                this.textBoxPackageInfo.Text += (this.textBoxPackageInfo.Text.Length > 0 && this.selectedPackage.MailAdress.Length > 0 ? "\r\n\r\n" : "") + this.selectedPackage.MailAdress;
                this.textBoxPackageInfo.Text += (this.textBoxPackageInfo.Text.Length > 0 ? "\r\n\r\n" : "") + this.selectedPackage.Comment;

                if (this.selectedPackage.Icons != null && this.selectedPackage.Icons.Count > 0)
                {
                    try
                    {
                        // The width is rounded up to a whole number of 37-pixel cells; at the
                        // designer width of 517, 517/37 = 13.97, giving 14 cells and 518 pixels.
                        // Rows also step by 37, so a 32-pixel-high box holds one row.
                        int width = (int)Math.Ceiling(this.pictureBoxPackage.Width / 37.0f) * 37;
                        int height = this.pictureBoxPackage.Height;

                        Bitmap bitmap = new Bitmap(width, height);
                        using (Graphics g = Graphics.FromImage(bitmap))
                        {
                            // i counts cells across all rows and wraps with modulo, so previews
                            // repeat when there are fewer icons than cells; with 3 icons the strip
                            // shows 0, 1, 2, 0, 1, 2 and so on.
                            for (int i = 0, y = 0; y < height; y += 37)
                            {
                                for (int x = 0; x < width; x += 37, i++)
                                {
                                    Image preview = this.selectedPackage.Icons[i % this.selectedPackage.Icons.Count].Preview;
                                    // An icon without a preview leaves its cell blank but still
                                    // uses up that cell.
                                    if (preview != null)
                                        g.DrawImage(preview, x, y);
                                }
                            }
                        }

                        this.pictureBoxPackage.BackgroundImage = bitmap;
                    }
                    catch
                    {
                        // Any failure while drawing leaves the strip empty rather than stopping
                        // the rest of the selection update.
                        this.pictureBoxPackage.BackgroundImage = null;
                    }
                }
                else
                    this.pictureBoxPackage.BackgroundImage = null;

                // Repainting is suspended while the items and images are rebuilt, until EndUpdate.
                this.listViewPackageIcons.BeginUpdate();
                this.listViewPackageIcons.Items.Clear();
                // Images are cleared together with the items, because each item's image index
                // points into this list.
                this.imageListIcons.Images.Clear();

                // imageCount counts images added so far, index is the current item's image slot
                // (-1 for none), and iconIndex is the icon's position in the package.
                int imageCount = 0;
                int index = 0;
                int iconIndex = 0;

                foreach (Icon icon in this.selectedPackage.Icons)
                {
                    if (icon != null && icon.Preview != null)
                    {
                        this.imageListIcons.Images.Add(icon.Preview);
                        // For icons A (with preview), B (without) and C (with), the image indices
                        // are 0, -1 and 1, and the tags are 0, 1 and 2.
                        index = imageCount;
                        imageCount++;
                    }
                    else
                        index = -1;

                    ListViewItem item = this.listViewPackageIcons.Items.Add(icon.Application, index);
                    item.SubItems.Add(icon.TargetExecutable);
                    // Index 0 is left out of the Icon column; any other index is appended after a
                    // comma, as in "Name, 4".
                    item.SubItems.Add(icon.Name + (icon.Index > 0 ? ", " + icon.Index : ""));
                    // ApplySelectedToolStripMenuItemClick reads this tag back to know which
                    // package icons the selected rows stand for.
                    item.Tag = iconIndex;

                    iconIndex++;
                }

                this.listViewPackageIcons.EndUpdate();
            }
            else
            {
                // The preview strip was already cleared above, so only the text fields and the
                // icon rows remain to empty.
                this.labelPackageName.Text = "";
                this.labelPackageAuthor.Text = "";

                this.textBoxPackageInfo.Text = "";

                this.listViewPackageIcons.Items.Clear();
            }
        }

        /// <summary>
        /// Decides from the configured interval whether to back up the target directories before a
        /// change. It returns true only when BackupNow succeeded, and it sets abort when backing up
        /// threw and the user did not answer Yes. Otherwise it returns false without a backup.
        /// </summary>
        private bool Backup(string[] dirs, string comment, out bool abort)
        {
            abort = false;

            try
            {
                bool backupOnce = this.config.BackupInterval == BackupInterval.EveryTime;
                // A weekly backup runs only when LastBackup is more than 7 days old; one taken 3
                // days ago skips this backup, and the method returns false.
                bool backupWeekly = this.config.BackupInterval == BackupInterval.OnceAWeek && this.config.LastBackup < DateTime.Now - TimeSpan.FromDays(7);

                if (backupOnce || backupWeekly)
                {
                    this.backupManager.BackupNow(dirs, comment);
                    // LastBackup is stamped only after BackupNow returns, so a failed backup does
                    // not restart the weekly timer.
                    this.config.LastBackup = DateTime.Now;

                    return true;
                }
            }
            catch (Exception ex)
            {
                HandleException("Unable to backup icons before applying the package!", ex);

                DialogResult dlgRes = MessageBox.Show("Continue even though a backup was not created?", "Unable to create backup", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // No and Cancel both abort; only Yes lets the caller go on without a backup.
                if (dlgRes != DialogResult.Yes)
                    abort = true;
            }

            return false;
        }

        #endregion

        #region IconPackageManager events

        /// <summary>
        /// When called off the UI thread, the handler re-runs itself through Invoke and returns, so
        /// the list is only touched on its own thread. The first package added to an empty list
        /// becomes the selection, and that selection fills the tabs through the list's selection
        /// event.
        /// </summary>
        private void packageManager_IconPackageAdded(object sender, IconPackageEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate()
                {
                    this.packageManager_IconPackageAdded(sender, e);
                });

                return;
            }

            int index = this.listBoxPackages.Items.Add(e.Package);

            if (this.listBoxPackages.Items.Count == 1)
                this.listBoxPackages.SelectedIndex = index;
        }

        /// <summary>
        /// Uses the same thread hand-off as the added handler and removes the list entry equal to
        /// the event's package; the delete command clears the tabs.
        /// </summary>
        private void packageManager_IconPackageRemoved(object sender, IconPackageEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate()
                {
                    this.packageManager_IconPackageRemoved(sender, e);
                });

                return;
            }

            this.listBoxPackages.Items.Remove(e.Package);
        }

        /// <summary>
        /// Replaces the old package object with the new one at the same list position and shows it;
        /// an update for a package not in the list is ignored.
        /// </summary>
        private void packageManager_IconPackageUpdated(object sender, IconPackageUpdatedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate()
                {
                    this.packageManager_IconPackageUpdated(sender, e);
                });

                return;
            }

            if (this.listBoxPackages.Items.Contains(e.OldPackage))
            {
                // Assigning by index keeps the entry's position; SelectPackage is then called
                // directly so that the tabs show the new object's data.
                this.listBoxPackages.Items[this.listBoxPackages.Items.IndexOf(e.OldPackage)] = e.NewPackage;

                this.SelectPackage(e.NewPackage);
            }
        }

        #endregion


        /// <summary>
        /// Listbox events
        /// </summary>
        private void ListBoxPackagesSelectedIndexChanged(object sender, EventArgs e)
        {
            // Each selection change rebuilds both tabs from the list's current package.
            this.SelectPackage(this.listBoxPackages.SelectedIconPackage);
        }

        private void TextBoxPackageInfoLinkClicked(object sender, LinkClickedEventArgs e)
        {
            try
            {
                Uri uri;
                if (!Uri.TryCreate(e.LinkText, UriKind.Absolute, out uri))
                    Uri.TryCreate("http://" + e.LinkText, UriKind.Absolute, out uri);

                // uri stays null only when both parse attempts fail.
                if (uri == null)
                    return;

                // Any other scheme, such as file, is ignored, so the shell is never asked to open
                // it.
                if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeMailto)
                    return;

                System.Diagnostics.Process.Start(uri.AbsoluteUri);
            }
            catch
            { }
        }


        /// <summary>
        /// Menu/button events
        /// </summary>

        private void FromSelectionToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Asks for target directories, builds a package from them, and opens it in the editor
            // as new. Exceptions from the dialog, package creation or editor are reported in one
            // error box.
            try
            {
                using (FormApplyPackage frmCreatePackage = new FormApplyPackage(FormApplyPackageLayout.CreatePackage, this.config))
                {
                    if (frmCreatePackage.ShowDialog() != DialogResult.OK)
                        return;

                    IconPackage package = IconPackage.CreateFrom(frmCreatePackage.TargetDirectories);

                    this.EditPackage(package, true);
                }
            }
            catch (Exception ex)
            {
                HandleException("Unable to create a new package form the selected targets.", ex);
            }
        }

        /// <summary>
        /// Builds a package from the currently pinned icons and opens it in the editor as new;
        /// failures are reported rather than thrown.
        /// </summary>
        private void FromPinnedCreatePackageToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                IconPackage package = IconPackage.CreateFromPinned();

                this.EditPackage(package, true);
            }
            catch (Exception ex)
            {
                HandleException("Unable to create a new package form the currently pinned icons.", ex);
            }
        }

        /// <summary>
        /// Opens the editor on a fresh, empty package marked as new.
        /// </summary>
        private void FromScratchToolStripMenuItemClick(object sender, EventArgs e)
        {
            IconPackage package = new IconPackage();

            this.EditPackage(package, true);
        }

        /// <summary>
        /// Shared by the Edit menu item, the toolbar button and the context menu; it warns instead
        /// of opening the editor when nothing is selected.
        /// </summary>
        private void EditToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (this.selectedPackage == null)
            {
                MessageBox.Show("Please select a package to edit.", "Edit package", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                return;
            }

            this.EditPackage(this.selectedPackage, false);
        }

        /// <summary>
        /// After confirmation, removes every selected package, not just the one shown in the tabs.
        /// </summary>
        private void DeleteToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (DialogResult.Yes != MessageBox.Show("Are you shure you would like to delete the selected packages?\n\nThis will delete the package and its content permanently.", "Delete packages", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                return;

            // Selected items are copied to an array first, because each removal changes the list
            // through the removed event while the loop runs.
            object[] packages = new object[this.listBoxPackages.SelectedItems.Count];
            this.listBoxPackages.SelectedItems.CopyTo(packages, 0);

            foreach (object item in packages)
                this.packageManager.RemovePackage((IconPackage)item);

            // The tabs are cleared afterwards, because the removed packages may include the one on
            // display.
            this.SelectPackage(null);
        }

        /// <summary>
        /// Also wired to the toolbar Apply button, the package context menu and a double-click on
        /// the list. It checks the selection, asks for directories, backs up per the interval, then
        /// applies with null as the icon list, where the apply-selected path passes explicit
        /// indices.
        /// </summary>
        private void ApplyPackageToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (this.selectedPackage == null)
            {
                MessageBox.Show("Please select a package to apply.", "Apply package", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                return;
            }

            using (FormApplyPackage frmApplyPackage = new FormApplyPackage(FormApplyPackageLayout.ApplyPackage, this.config))
            {
                if (frmApplyPackage.ShowDialog() != DialogResult.OK)
                    return;

                string[] dirs = frmApplyPackage.TargetDirectories;

                bool abort = false;
                // A failed backup that the user chose to continue past still returns false, and
                // the success message reports that.
                bool createdBackup = this.Backup(dirs, "Before '" + this.selectedPackage.Name + "' was applied", out abort);
                
                if (abort)
                    return;

                try
                {
                    this.selectedPackage.Apply(dirs, this.config.RestartMethod, null);

                    MessageBox.Show("The package was successfully applied!\n\nBackup created: " + createdBackup, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                catch (Exception ex)
                {
                    HandleException("Unable to apply the package.\n\nPackage:\n'" + this.selectedPackage.Name + "'.", ex);
                }
            }
        }

        /// <summary>
        /// Shows a notice first, then follows the same directory, backup and error steps as
        /// applying a package, but restores default icons instead.
        /// </summary>
        private void RestoreDefaultIconsToolStripMenuItemClick(object sender, EventArgs e)
        {
            MessageBox.Show("You should only use this tool if for some reason you do not have a backup that can restore your icons.\n\nThis restoration process will restore all of your icons to their default value, forcing Explorer to load the default icons. This works well for most applications.", "Restore icons", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

            using (FormApplyPackage frmApplyPackage = new FormApplyPackage(FormApplyPackageLayout.RestoreDefaultIcons, this.config))
            {
                if (frmApplyPackage.ShowDialog() != DialogResult.OK)
                    return;

                string[] dirs = frmApplyPackage.TargetDirectories;

                bool abort = false;
                bool createdBackup = this.Backup(dirs, "Before default icons where restored", out abort);

                if (abort)
                    return;

                try
                {
                    IconPackage.RestoreDefaultIcons(dirs, this.config.RestartMethod);

                    MessageBox.Show("Your icons where successfully restored!\n\nBackup created: " + createdBackup, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                catch (Exception ex)
                {
                    HandleException("Unable to restore your icons.", ex);
                }
            }
        }

        /// <summary>
        /// Applies only the rows picked in the Icons tab; a package and at least one selected row
        /// are required before the directory dialog opens.
        /// </summary>
        private void ApplySelectedToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (this.selectedPackage == null)
            {
                MessageBox.Show("Please select a package to apply.", "Apply package", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                return;
            }

            if (this.listViewPackageIcons.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select atleast one icon to apply.", "Apply package", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                return;
            }

            using (FormApplyPackage frmApplyPackage = new FormApplyPackage(FormApplyPackageLayout.ApplyPackage, this.config))
            {
                if (frmApplyPackage.ShowDialog() != DialogResult.OK)
                    return;

                string[] dirs = frmApplyPackage.TargetDirectories;

                // Each selected row's tag gives its icon's position in the package, taken in the
                // order SelectedItems lists them; rows tagged 4 and 1 yield those two indices.
                int[] iconIndices = new int[this.listViewPackageIcons.SelectedItems.Count];
                for (int i = 0; i < iconIndices.Length; i++)
                    iconIndices[i] = (int)this.listViewPackageIcons.SelectedItems[i].Tag;
                
                bool abort = false;
                bool createdBackup = this.Backup(dirs, "Before " + iconIndices.Length + " icons from '" + this.selectedPackage.Name + "' was applied", out abort);

                if (abort)
                    return;

                try
                {
                    this.selectedPackage.Apply(dirs, this.config.RestartMethod, iconIndices);

                    MessageBox.Show("The icons where successfully applied!\n\nBackup created: " + createdBackup, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                catch (Exception ex)
                {
                    HandleException("Unable to apply the icons.\n\nPackage:\n'" + this.selectedPackage.Name + "'.", ex);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation and then resets the cache with RestartExplorer.
        /// </summary>
        private void ResetExplorersIconCacheToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show("Are you sure? This will restart Explorer.", "Reset Explorer's Icon Cache", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                IconPackage.ResetExplorersIconCache(RestartMethod.RestartExplorer);
        }

        /// <summary>
        /// Same confirmation, but it passes NotifyChange instead of RestartExplorer.
        /// </summary>
        private void ResetExplorersIconChachesoftToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show("Are you sure?", "Reset Explorer's Icon Cache", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                IconPackage.ResetExplorersIconCache(RestartMethod.NotifyChange);
        }

        /// <summary>
        /// Shows fixed text with the running version from Application.ProductVersion.
        /// </summary>
        private void AboutToolStripMenuItemClick(object sender, EventArgs e)
        {
            MessageBox.Show("开发 by Lumen Hart. 保留部分权利.\n\n该作品该作品是根据知识共享署名 - 非商业性使用 - 分享许可 3.0 授权 (http://creativecommons.org/licenses/by-nc-sa/3.0/).\n\n软件版本: " + Application.ProductVersion + "\n\n在 http://lumenhart.example/ 访问我的 DeviantART\n\n查看'readme.txt' 获取更多信息。\n\n更多分享请访问：http://www.sharesite.example/（软件小品）\n\n某译者 汉化分享（Translator）2013", "关于");
        }

        /// <summary>
        /// Errors from launching the browser are ignored.
        /// </summary>
        private void VisitMyDeviantARTProfileToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://lumenhart.example");
            }
            catch
            { }
        }

        /// <summary>
        /// Shared by two Help menu items and the button on the form; launch errors are ignored.
        /// </summary>
        private void DonateToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://www.paypal.com/cgi-bin/webscr?cmd=_donations&business=donations@lumenhart.example&item_name=Donation&currency_code=USD&bn=PP%2dDonationsBF");
            }
            catch
            { }
        }

        /// <summary>
        /// The dialog gets the shared config object, and its result is not checked; whatever that
        /// object holds is saved when the main form closes.
        /// </summary>
        private void ConfigurationToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (FormConfig frmConfig = new FormConfig(this.config))
            {
                frmConfig.ShowDialog();
            }
        }

        /// <summary>
        /// Passes the backup manager and the config to the backups dialog.
        /// </summary>
        private void RestoreBackupToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (FormBackups frmBackups = new FormBackups(this.backupManager, this.config))
            {
                frmBackups.ShowDialog();
            }
        }

        /// <summary>
        /// Manual backups run whatever the interval setting is, and they do not update LastBackup.
        /// </summary>
        private void BackupNowToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (FormApplyPackage frmCreateBackup = new FormApplyPackage(FormApplyPackageLayout.BackupNow, this.config))
            {
                if (frmCreateBackup.ShowDialog() != DialogResult.OK)
                    return;

                string[] dirs = frmCreateBackup.TargetDirectories;

                try
                {
                    this.backupManager.BackupNow(dirs, "Manual backup");

                    MessageBox.Show("A backup was successfully created!", "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                catch (Exception ex)
                {
                    HandleException("Unable to create a backup!", ex);
                }
            }
        }

        /// <summary>
        /// Errors from launching the browser are ignored here too.
        /// </summary>
        private void FlattrThisToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://qzone.lumenhart.example/");
            }
            catch
            { }
        }

        /// <summary>
        /// Disposes the components held by the container, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. Several commands have more than one trigger:
        /// ApplyPackageToolStripMenuItemClick handles the Apply menu item, toolbar button, context
        /// menu item and list double-click, so changing a handler changes each of them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.packageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applyPackageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.createPackageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromScratchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.restoreBackupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreDefaultIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetExplorersIconCacheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetExplorersIconCachesoftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visitMyDeviantARTProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.donateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buyMeABeerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.flattrThisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPagePackageDetails = new System.Windows.Forms.TabPage();
            this.textBoxPackageInfo = new System.Windows.Forms.RichTextBox();
            this.labelPackagePreview = new System.Windows.Forms.Label();
            this.pictureBoxPackage = new System.Windows.Forms.PictureBox();
            this.labelPackageName = new System.Windows.Forms.Label();
            this.labelPackageAuthor = new System.Windows.Forms.Label();
            this.tabPagePackageIcons = new System.Windows.Forms.TabPage();
            this.listViewPackageIcons = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripIcons = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.applySelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListIcons = new System.Windows.Forms.ImageList(this.components);
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonApply = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonEdit = new System.Windows.Forms.ToolStripButton();
            this.listBoxPackages = new Iconifier.PackageListBox();
            this.contextMenuStripPackages = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.applyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.createToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromPinnedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fromScratchToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonDonate = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonFlattrThis = new System.Windows.Forms.Button();
            this.menuStripMain.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPagePackageDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPackage)).BeginInit();
            this.tabPagePackageIcons.SuspendLayout();
            this.contextMenuStripIcons.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.contextMenuStripPackages.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.packageToolStripMenuItem,
            this.backupToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(717, 24);
            this.menuStripMain.TabIndex = 0;
            // 
            // packageToolStripMenuItem
            // 
            this.packageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.applyPackageToolStripMenuItem,
            this.toolStripMenuItem2,
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem1,
            this.createPackageToolStripMenuItem});
            this.packageToolStripMenuItem.Name = "packageToolStripMenuItem";
            this.packageToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this.packageToolStripMenuItem.Text = "Package";
            // 
            // applyPackageToolStripMenuItem
            // 
            this.applyPackageToolStripMenuItem.Name = "applyPackageToolStripMenuItem";
            this.applyPackageToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.applyPackageToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.applyPackageToolStripMenuItem.Text = "Apply...";
            this.applyPackageToolStripMenuItem.Click += new System.EventHandler(this.ApplyPackageToolStripMenuItemClick);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(153, 6);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.editToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.editToolStripMenuItem.Text = "Edit...";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.EditToolStripMenuItemClick);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItemClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(153, 6);
            // 
            // createPackageToolStripMenuItem
            // 
            this.createPackageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fromSelectionToolStripMenuItem,
            this.fromScratchToolStripMenuItem});
            this.createPackageToolStripMenuItem.Name = "createPackageToolStripMenuItem";
            this.createPackageToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.createPackageToolStripMenuItem.Text = "Create";
            // 
            // fromSelectionToolStripMenuItem
            // 
            this.fromSelectionToolStripMenuItem.Name = "fromSelectionToolStripMenuItem";
            this.fromSelectionToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.fromSelectionToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.fromSelectionToolStripMenuItem.Text = "From Selection...";
            this.fromSelectionToolStripMenuItem.Click += new System.EventHandler(this.FromSelectionToolStripMenuItemClick);
            // 
            // fromScratchToolStripMenuItem
            // 
            this.fromScratchToolStripMenuItem.Name = "fromScratchToolStripMenuItem";
            this.fromScratchToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.fromScratchToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.fromScratchToolStripMenuItem.Text = "From Scratch...";
            this.fromScratchToolStripMenuItem.Click += new System.EventHandler(this.FromScratchToolStripMenuItemClick);
            // 
            // backupToolStripMenuItem
            // 
            this.backupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.backupNowToolStripMenuItem,
            this.toolStripMenuItem7,
            this.restoreBackupToolStripMenuItem});
            this.backupToolStripMenuItem.Name = "backupToolStripMenuItem";
            this.backupToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.backupToolStripMenuItem.Text = "Backup";
            // 
            // backupNowToolStripMenuItem
            // 
            this.backupNowToolStripMenuItem.Name = "backupNowToolStripMenuItem";
            this.backupNowToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.backupNowToolStripMenuItem.Text = "Backup Now...";
            this.backupNowToolStripMenuItem.Click += new System.EventHandler(this.BackupNowToolStripMenuItemClick);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(161, 6);
            // 
            // restoreBackupToolStripMenuItem
            // 
            this.restoreBackupToolStripMenuItem.Name = "restoreBackupToolStripMenuItem";
            this.restoreBackupToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.restoreBackupToolStripMenuItem.Text = "Restore Backup...";
            this.restoreBackupToolStripMenuItem.Click += new System.EventHandler(this.RestoreBackupToolStripMenuItemClick);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreDefaultIconsToolStripMenuItem,
            this.resetExplorersIconCacheToolStripMenuItem,
            this.resetExplorersIconCachesoftToolStripMenuItem,
            this.toolStripMenuItem6,
            this.configurationToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // restoreDefaultIconsToolStripMenuItem
            // 
            this.restoreDefaultIconsToolStripMenuItem.Name = "restoreDefaultIconsToolStripMenuItem";
            this.restoreDefaultIconsToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
            this.restoreDefaultIconsToolStripMenuItem.Text = "Restore Default Icons...";
            this.restoreDefaultIconsToolStripMenuItem.Click += new System.EventHandler(this.RestoreDefaultIconsToolStripMenuItemClick);
            // 
            // resetExplorersIconCacheToolStripMenuItem
            // 
            this.resetExplorersIconCacheToolStripMenuItem.Name = "resetExplorersIconCacheToolStripMenuItem";
            this.resetExplorersIconCacheToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
            this.resetExplorersIconCacheToolStripMenuItem.Text = "Reset Explorer's Icon Cache";
            this.resetExplorersIconCacheToolStripMenuItem.Click += new System.EventHandler(this.ResetExplorersIconCacheToolStripMenuItemClick);
            // 
            // resetExplorersIconCachesoftToolStripMenuItem
            // 
            this.resetExplorersIconCachesoftToolStripMenuItem.Name = "resetExplorersIconCachesoftToolStripMenuItem";
            this.resetExplorersIconCachesoftToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
            this.resetExplorersIconCachesoftToolStripMenuItem.Text = "Reset Explorer's Icon Cache (soft)";
            this.resetExplorersIconCachesoftToolStripMenuItem.Click += new System.EventHandler(this.ResetExplorersIconChachesoftToolStripMenuItemClick);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(245, 6);
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(248, 22);
            this.configurationToolStripMenuItem.Text = "Configuration...";
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.ConfigurationToolStripMenuItemClick);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.visitMyDeviantARTProfileToolStripMenuItem,
            this.toolStripMenuItem5,
            this.donateToolStripMenuItem,
            this.buyMeABeerToolStripMenuItem,
            this.toolStripMenuItem8,
            this.flattrThisToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItemClick);
            // 
            // visitMyDeviantARTProfileToolStripMenuItem
            // 
            this.visitMyDeviantARTProfileToolStripMenuItem.Name = "visitMyDeviantARTProfileToolStripMenuItem";
            this.visitMyDeviantARTProfileToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.visitMyDeviantARTProfileToolStripMenuItem.Text = "Visit Lumen Hart at DeviantART";
            this.visitMyDeviantARTProfileToolStripMenuItem.Click += new System.EventHandler(this.VisitMyDeviantARTProfileToolStripMenuItemClick);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(214, 6);
            // 
            // donateToolStripMenuItem
            // 
            this.donateToolStripMenuItem.Name = "donateToolStripMenuItem";
            this.donateToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.donateToolStripMenuItem.Text = "Make a Donation";
            this.donateToolStripMenuItem.Click += new System.EventHandler(this.DonateToolStripMenuItemClick);
            // 
            // buyMeABeerToolStripMenuItem
            // 
            this.buyMeABeerToolStripMenuItem.Name = "buyMeABeerToolStripMenuItem";
            this.buyMeABeerToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.buyMeABeerToolStripMenuItem.Text = "Buy me a Beer";
            this.buyMeABeerToolStripMenuItem.Click += new System.EventHandler(this.DonateToolStripMenuItemClick);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(214, 6);
            // 
            // flattrThisToolStripMenuItem
            // 
            this.flattrThisToolStripMenuItem.Name = "flattrThisToolStripMenuItem";
            this.flattrThisToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.flattrThisToolStripMenuItem.Text = "Flattr this!";
            this.flattrThisToolStripMenuItem.Click += new System.EventHandler(this.FlattrThisToolStripMenuItemClick);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPagePackageDetails);
            this.tabControl1.Controls.Add(this.tabPagePackageIcons);
            this.tabControl1.Location = new System.Drawing.Point(173, 55);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(537, 397);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPagePackageDetails
            // 
            this.tabPagePackageDetails.Controls.Add(this.textBoxPackageInfo);
            this.tabPagePackageDetails.Controls.Add(this.labelPackagePreview);
            this.tabPagePackageDetails.Controls.Add(this.pictureBoxPackage);
            this.tabPagePackageDetails.Controls.Add(this.labelPackageName);
            this.tabPagePackageDetails.Controls.Add(this.labelPackageAuthor);
            this.tabPagePackageDetails.Location = new System.Drawing.Point(4, 22);
            this.tabPagePackageDetails.Name = "tabPagePackageDetails";
            this.tabPagePackageDetails.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePackageDetails.Size = new System.Drawing.Size(529, 371);
            this.tabPagePackageDetails.TabIndex = 0;
            this.tabPagePackageDetails.Text = "Details";
            this.tabPagePackageDetails.UseVisualStyleBackColor = true;
            // 
            // textBoxPackageInfo
            // 
            this.textBoxPackageInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPackageInfo.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxPackageInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxPackageInfo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textBoxPackageInfo.Location = new System.Drawing.Point(11, 53);
            this.textBoxPackageInfo.Name = "textBoxPackageInfo";
            this.textBoxPackageInfo.ReadOnly = true;
            this.textBoxPackageInfo.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.textBoxPackageInfo.Size = new System.Drawing.Size(512, 248);
            this.textBoxPackageInfo.TabIndex = 3;
            this.textBoxPackageInfo.Text = "";
            this.textBoxPackageInfo.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.TextBoxPackageInfoLinkClicked);
            // 
            // labelPackagePreview
            // 
            this.labelPackagePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPackagePreview.Location = new System.Drawing.Point(6, 307);
            this.labelPackagePreview.Name = "labelPackagePreview";
            this.labelPackagePreview.Size = new System.Drawing.Size(100, 23);
            this.labelPackagePreview.TabIndex = 8;
            this.labelPackagePreview.Text = "Preview";
            this.labelPackagePreview.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelPackagePreview.Visible = false;
            // 
            // pictureBoxPackage
            // 
            this.pictureBoxPackage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxPackage.Location = new System.Drawing.Point(6, 333);
            this.pictureBoxPackage.Name = "pictureBoxPackage";
            this.pictureBoxPackage.Size = new System.Drawing.Size(517, 32);
            this.pictureBoxPackage.TabIndex = 6;
            this.pictureBoxPackage.TabStop = false;
            // 
            // labelPackageName
            // 
            this.labelPackageName.Location = new System.Drawing.Point(6, 3);
            this.labelPackageName.Name = "labelPackageName";
            this.labelPackageName.Size = new System.Drawing.Size(499, 23);
            this.labelPackageName.TabIndex = 4;
            this.labelPackageName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelPackageAuthor
            // 
            this.labelPackageAuthor.Location = new System.Drawing.Point(9, 27);
            this.labelPackageAuthor.Name = "labelPackageAuthor";
            this.labelPackageAuthor.Size = new System.Drawing.Size(496, 23);
            this.labelPackageAuthor.TabIndex = 2;
            // 
            // tabPagePackageIcons
            // 
            this.tabPagePackageIcons.Controls.Add(this.listViewPackageIcons);
            this.tabPagePackageIcons.Location = new System.Drawing.Point(4, 22);
            this.tabPagePackageIcons.Name = "tabPagePackageIcons";
            this.tabPagePackageIcons.Size = new System.Drawing.Size(529, 371);
            this.tabPagePackageIcons.TabIndex = 1;
            this.tabPagePackageIcons.Text = "Icons";
            this.tabPagePackageIcons.UseVisualStyleBackColor = true;
            // 
            // listViewPackageIcons
            // 
            this.listViewPackageIcons.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewPackageIcons.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.listViewPackageIcons.ContextMenuStrip = this.contextMenuStripIcons;
            this.listViewPackageIcons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPackageIcons.FullRowSelect = true;
            this.listViewPackageIcons.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewPackageIcons.LargeImageList = this.imageListIcons;
            this.listViewPackageIcons.Location = new System.Drawing.Point(0, 0);
            this.listViewPackageIcons.Margin = new System.Windows.Forms.Padding(0);
            this.listViewPackageIcons.Name = "listViewPackageIcons";
            this.listViewPackageIcons.Size = new System.Drawing.Size(529, 371);
            this.listViewPackageIcons.SmallImageList = this.imageListIcons;
            this.listViewPackageIcons.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewPackageIcons.TabIndex = 1;
            this.listViewPackageIcons.UseCompatibleStateImageBehavior = false;
            this.listViewPackageIcons.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Application";
            this.columnHeader4.Width = 165;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Target";
            this.columnHeader5.Width = 177;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Icon";
            this.columnHeader6.Width = 306;
            // 
            // contextMenuStripIcons
            // 
            this.contextMenuStripIcons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.applySelectedToolStripMenuItem});
            this.contextMenuStripIcons.Name = "contextMenuStripIcons";
            this.contextMenuStripIcons.Size = new System.Drawing.Size(152, 26);
            // 
            // applySelectedToolStripMenuItem
            // 
            this.applySelectedToolStripMenuItem.Name = "applySelectedToolStripMenuItem";
            this.applySelectedToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.applySelectedToolStripMenuItem.Text = "Apply selected";
            this.applySelectedToolStripMenuItem.Click += new System.EventHandler(this.ApplySelectedToolStripMenuItemClick);
            // 
            // imageListIcons
            // 
            this.imageListIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListIcons.ImageSize = new System.Drawing.Size(32, 32);
            this.imageListIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolStripMain
            // 
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonApply,
            this.toolStripSeparator1,
            this.toolStripButtonEdit});
            this.toolStripMain.Location = new System.Drawing.Point(0, 24);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Padding = new System.Windows.Forms.Padding(5, 0, 1, 0);
            this.toolStripMain.Size = new System.Drawing.Size(717, 25);
            this.toolStripMain.TabIndex = 5;
            // 
            // toolStripButtonApply
            // 
            this.toolStripButtonApply.Image = global::Iconifier.Resources.Apply;
            this.toolStripButtonApply.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonApply.Name = "toolStripButtonApply";
            this.toolStripButtonApply.Size = new System.Drawing.Size(58, 22);
            this.toolStripButtonApply.Text = "Apply";
            this.toolStripButtonApply.ToolTipText = "Apply selected package";
            this.toolStripButtonApply.Click += new System.EventHandler(this.ApplyPackageToolStripMenuItemClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonEdit
            // 
            this.toolStripButtonEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEdit.Image = global::Iconifier.Resources.Edit;
            this.toolStripButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEdit.Name = "toolStripButtonEdit";
            this.toolStripButtonEdit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonEdit.Text = "Edit selected package";
            this.toolStripButtonEdit.Click += new System.EventHandler(this.EditToolStripMenuItemClick);
            // 
            // listBoxPackages
            // 
            this.listBoxPackages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxPackages.ContextMenuStrip = this.contextMenuStripPackages;
            this.listBoxPackages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxPackages.FormattingEnabled = true;
            this.listBoxPackages.IntegralHeight = false;
            this.listBoxPackages.ItemHeight = 56;
            this.listBoxPackages.Location = new System.Drawing.Point(7, 55);
            this.listBoxPackages.Name = "listBoxPackages";
            this.listBoxPackages.Size = new System.Drawing.Size(160, 397);
            this.listBoxPackages.TabIndex = 6;
            this.listBoxPackages.SelectedIndexChanged += new System.EventHandler(this.ListBoxPackagesSelectedIndexChanged);
            this.listBoxPackages.DoubleClick += new System.EventHandler(this.ApplyPackageToolStripMenuItemClick);
            // 
            // contextMenuStripPackages
            // 
            this.contextMenuStripPackages.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.applyToolStripMenuItem,
            this.toolStripMenuItem3,
            this.editToolStripMenuItem1,
            this.deleteToolStripMenuItem1,
            this.toolStripMenuItem4,
            this.createToolStripMenuItem});
            this.contextMenuStripPackages.Name = "contextMenuStripPackages";
            this.contextMenuStripPackages.Size = new System.Drawing.Size(115, 104);
            // 
            // applyToolStripMenuItem
            // 
            this.applyToolStripMenuItem.Name = "applyToolStripMenuItem";
            this.applyToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.applyToolStripMenuItem.Text = "Apply...";
            this.applyToolStripMenuItem.Click += new System.EventHandler(this.ApplyPackageToolStripMenuItemClick);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(111, 6);
            // 
            // editToolStripMenuItem1
            // 
            this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
            this.editToolStripMenuItem1.Size = new System.Drawing.Size(114, 22);
            this.editToolStripMenuItem1.Text = "Edit...";
            this.editToolStripMenuItem1.Click += new System.EventHandler(this.EditToolStripMenuItemClick);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(114, 22);
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.DeleteToolStripMenuItemClick);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(111, 6);
            // 
            // createToolStripMenuItem
            // 
            this.createToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fromPinnedToolStripMenuItem1,
            this.fromScratchToolStripMenuItem1});
            this.createToolStripMenuItem.Name = "createToolStripMenuItem";
            this.createToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.createToolStripMenuItem.Text = "Create";
            // 
            // fromPinnedToolStripMenuItem1
            // 
            this.fromPinnedToolStripMenuItem1.Name = "fromPinnedToolStripMenuItem1";
            this.fromPinnedToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.fromPinnedToolStripMenuItem1.Text = "From Pinned...";
            this.fromPinnedToolStripMenuItem1.Click += new System.EventHandler(this.FromPinnedCreatePackageToolStripMenuItemClick);
            // 
            // fromScratchToolStripMenuItem1
            // 
            this.fromScratchToolStripMenuItem1.Name = "fromScratchToolStripMenuItem1";
            this.fromScratchToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.fromScratchToolStripMenuItem1.Text = "From Scratch...";
            this.fromScratchToolStripMenuItem1.Click += new System.EventHandler(this.FromScratchToolStripMenuItemClick);
            // 
            // buttonDonate
            // 
            this.buttonDonate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDonate.FlatAppearance.BorderSize = 0;
            this.buttonDonate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonDonate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonDonate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDonate.Image = global::Iconifier.Resources.PayPalDonate;
            this.buttonDonate.Location = new System.Drawing.Point(613, 45);
            this.buttonDonate.Name = "buttonDonate";
            this.buttonDonate.Size = new System.Drawing.Size(93, 27);
            this.buttonDonate.TabIndex = 8;
            this.toolTip1.SetToolTip(this.buttonDonate, "Make a Donation (PayPal)");
            this.buttonDonate.UseVisualStyleBackColor = true;
            this.buttonDonate.Click += new System.EventHandler(this.DonateToolStripMenuItemClick);
            // 
            // buttonFlattrThis
            // 
            this.buttonFlattrThis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFlattrThis.FlatAppearance.BorderSize = 0;
            this.buttonFlattrThis.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonFlattrThis.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonFlattrThis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFlattrThis.Image = global::Iconifier.Resources.Flattr;
            this.buttonFlattrThis.Location = new System.Drawing.Point(507, 48);
            this.buttonFlattrThis.Name = "buttonFlattrThis";
            this.buttonFlattrThis.Size = new System.Drawing.Size(94, 21);
            this.buttonFlattrThis.TabIndex = 8;
            this.buttonFlattrThis.UseVisualStyleBackColor = true;
            this.buttonFlattrThis.Click += new System.EventHandler(this.FlattrThisToolStripMenuItemClick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 459);
            this.Controls.Add(this.buttonFlattrThis);
            this.Controls.Add(this.buttonDonate);
            this.Controls.Add(this.listBoxPackages);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStripMain);
            this.Icon = global::Iconifier.Resources.Icon;
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "7CONIFIER";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormFormClosing);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPagePackageDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPackage)).EndInit();
            this.tabPagePackageIcons.ResumeLayout(false);
            this.contextMenuStripIcons.ResumeLayout(false);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.contextMenuStripPackages.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
