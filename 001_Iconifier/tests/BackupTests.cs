using System.IO;
using System.Linq;
using System.Windows.Forms;
using vbAccelerator.Components.Shell;
using Xunit;

namespace Iconifier.Tests
{
    public class BackupTests
    {
        [Fact]
        public void BackupNowWritesABackupThatRestoreListsAndBringsBack()
        {
            using (Workspace ws = new Workspace())
            {
                string kept = Workspace.Link(IconPackage.TASKBAR_ICON_PATH, "Notepad", "/opt/notepad.exe");
                string deleted = Workspace.Link(IconPackage.TASKBAR_ICON_PATH, "Calc", "/opt/calc.exe");
                byte[] before = File.ReadAllBytes(kept);
                Ui.Run(ui => Ui.Click(ui.Main, "BackupNowToolStripMenuItemClick"), Ui.Pick(taskbar: true), Ui.Press(DialogResult.OK));
                new IconPackage { Icons = { new Icon { Application = "Notepad", TargetExecutable = "notepad.exe", Type = IconType.Resource, Name = "x.dll", Index = 2 } } }
                    .Apply(new[] { IconPackage.TASKBAR_ICON_PATH }, RestartMethod.NotifyChange, null);
                Assert.NotEqual(before, File.ReadAllBytes(kept));
                File.Delete(deleted);
                Ui.Run(ui => Ui.Click(ui.Main, "RestoreBackupToolStripMenuItemClick"), f =>
                {
                    ListView backups = Ui.Get<ListView>(f, "listViewBackups");
                    ListViewItem item = backups.Items.Cast<ListViewItem>().Single();
                    Assert.Equal("Manual backup", item.SubItems[2].Text);
                    Assert.EndsWith(" KB", item.SubItems[1].Text);
                    Ui.Click(f, "ButtonRestoreClick");
                    item.Selected = true;
                    Ui.Get<CheckBox>(f, "checkBoxOnlyExisting").Checked = true;
                    Ui.Click(f, "ButtonRestoreClick");
                    f.Close();
                }, Ui.Press(DialogResult.OK));
                Assert.Equal(before, File.ReadAllBytes(kept));
                Assert.False(File.Exists(deleted));
            }
        }

        [Fact]
        public void ConfigurationIsSavedOnCloseAndItsCustomFolderIsOneThatApplyReaches()
        {
            using (Workspace ws = new Workspace())
            {
                string custom = Path.Combine(ws.Root, "custom");
                Directory.CreateDirectory(custom);
                string link = Workspace.Link(custom, "Notepad", "/opt/notepad.exe");
                ws.Package("P", new Icon { Application = "Notepad", TargetExecutable = "notepad.exe", Type = IconType.Resource, Name = "x.dll", Index = 7 });
                Ui.Run(ui => Ui.Click(ui.Main, "ConfigurationToolStripMenuItemClick"), f =>
                {
                    Ui.Get<ComboBox>(f, "comboBoxBackupInterval").SelectedItem = BackupInterval.Never;
                    Ui.Get<ListBox>(f, "listBoxCustomFolders").Items.Add(custom);
                    Ui.Click(f, "ButtonOkClick");
                });
                Ui.Run(ui =>
                {
                    Ui.Click(ui.Main, "ConfigurationToolStripMenuItemClick");
                    Ui.Click(ui.Main, "ApplyPackageToolStripMenuItemClick");
                    Assert.Contains("Backup created: False", ui.Messages.Single());
                },
                f =>
                {
                    Assert.Equal(BackupInterval.Never, Ui.Get<ComboBox>(f, "comboBoxBackupInterval").SelectedItem);
                    Assert.Equal(new object[] { custom }, Ui.Get<ListBox>(f, "listBoxCustomFolders").Items.Cast<object>());
                    f.Close();
                },
                Ui.Pick(taskbar: false, custom: true), Ui.Press(DialogResult.OK));
                Assert.Equal(7, Workspace.Read(link).IconIndex);
                Assert.Empty(Directory.GetFiles("backups"));
            }
        }
    }
}
