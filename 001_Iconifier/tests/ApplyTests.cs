using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using vbAccelerator.Components.Shell;
using Xunit;

namespace Iconifier.Tests
{
    public class ApplyTests
    {
        /// <summary>
        /// A package for Notepad (an .ico file) and Calc (a resource, two targets), with a pinned
        /// Notepad, a pinned Other and a Calc on the desktop.
        /// </summary>
        private static IconPackage Setup(Workspace ws)
        {
            Workspace.Link(IconPackage.TASKBAR_ICON_PATH, "Notepad", "/opt/notepad.exe");
            Workspace.Link(IconPackage.TASKBAR_ICON_PATH, "Other", "/opt/other.exe");
            Workspace.Link(Workspace.Desktop, "Calc", "/opt/calc2.exe");
            return ws.Package("P", Workspace.FileIcon("Notepad", "notepad.exe", ws.Ico("n.ico", Color.Red)),
                new Icon { Application = "Calc", TargetExecutable = "calc.exe;calc2.exe", Type = IconType.Resource, Name = "shell32.dll", Index = 5 });
        }

        [Fact]
        public void ApplyBacksUpThenWritesTheIconsOfTheMatchingShortcutsOnly()
        {
            using (Workspace ws = new Workspace())
            {
                IconPackage package = Setup(ws);
                string other = Path.Combine(IconPackage.TASKBAR_ICON_PATH, "Other.lnk");
                byte[] otherBytes = File.ReadAllBytes(other);
                Ui.Run(ui =>
                {
                    ui.Select("P");
                    Ui.Click(ui.Main, "ApplyPackageToolStripMenuItemClick");
                    Assert.Contains("Backup created: True", ui.Messages.Single());
                }, Ui.Pick(taskbar: true, desktop: true), Ui.Press(DialogResult.OK));
                ShellLink notepad = Workspace.Read(Path.Combine(IconPackage.TASKBAR_ICON_PATH, "Notepad.lnk"));
                Assert.Equal(Path.Combine(package.FullName, "n.ico"), notepad.IconPath);
                Assert.Equal("/opt/notepad.exe", notepad.Target);
                ShellLink calc = Workspace.Read(Path.Combine(Workspace.Desktop, "Calc.lnk"));
                Assert.Equal("shell32.dll", calc.IconPath);
                Assert.Equal(5, calc.IconIndex);
                Assert.Equal(otherBytes, File.ReadAllBytes(other));
                Assert.Single(Directory.GetFiles("backups", "*.bak"));
            }
        }

        [Fact]
        public void ApplySelectedWritesOnlyTheChosenIconsAndNoFolderActsAsCancel()
        {
            using (Workspace ws = new Workspace())
            {
                Setup(ws);
                Ui.Run(ui =>
                {
                    ui.Select("P");
                    Ui.Get<TabControl>(ui.Main, "tabControl1").SelectedIndex = 1;
                    ListView icons = Ui.Get<ListView>(ui.Main, "listViewPackageIcons");
                    icons.Items.Cast<ListViewItem>().Single(i => i.Text == "Calc").Selected = true;
                    Ui.Click(ui.Main, "ApplySelectedToolStripMenuItemClick");
                    Ui.Click(ui.Main, "ApplySelectedToolStripMenuItemClick");
                    Assert.Single(ui.Messages);
                }, Ui.Pick(taskbar: false), Ui.Pick(taskbar: true, desktop: true), Ui.Press(DialogResult.OK));
                Assert.Equal("", Workspace.Read(Path.Combine(IconPackage.TASKBAR_ICON_PATH, "Notepad.lnk")).IconPath);
                Assert.Equal("shell32.dll", Workspace.Read(Path.Combine(Workspace.Desktop, "Calc.lnk")).IconPath);
            }
        }

        [Fact]
        public void AMissingCustomFolderIsSkippedWhenSubdirectoriesAreIncluded()
        {
            using (Workspace ws = new Workspace())
            {
                Setup(ws);
                Ui.Run(ui =>
                {
                    Config config = Ui.Get<Config>(ui.Main, "config");
                    config.CustomFolders.Add(Path.Combine(ws.Root, "gone"));
                    config.ApplyPackageInlcudeSubDirs = true;
                    ui.Select("P");
                    Ui.Click(ui.Main, "ApplyPackageToolStripMenuItemClick");
                    Assert.StartsWith("The package was successfully applied!", ui.Messages.Single());
                }, Ui.Pick(taskbar: true, custom: true), Ui.Press(DialogResult.OK));
                Assert.NotEqual("", Workspace.Read(Path.Combine(IconPackage.TASKBAR_ICON_PATH, "Notepad.lnk")).IconPath);
            }
        }

        [Fact]
        public void RestoreDefaultIconsEmptiesTheIconLocationOfThePinnedShortcuts()
        {
            using (Workspace ws = new Workspace())
            {
                IconPackage package = Setup(ws);
                package.Apply(new[] { IconPackage.TASKBAR_ICON_PATH }, RestartMethod.NotifyChange, null);
                string notepad = Path.Combine(IconPackage.TASKBAR_ICON_PATH, "Notepad.lnk");
                Assert.NotEqual("", Workspace.Read(notepad).IconPath);
                Ui.Run(ui =>
                {
                    Ui.Click(ui.Main, "RestoreDefaultIconsToolStripMenuItemClick");
                    Assert.StartsWith("Your icons where successfully restored!", ui.Messages.Last());
                }, Ui.Press(DialogResult.OK), Ui.Pick(taskbar: true), Ui.Press(DialogResult.OK));
                Assert.Equal("", Workspace.Read(notepad).IconPath);
                Assert.Equal(0, Workspace.Read(notepad).IconIndex);
            }
        }

        [Fact]
        public void ResettingTheIconCacheRestartsExplorerOrNotifiesTheShell()
        {
            using (Workspace ws = new Workspace())
            {
                // The restart ends every process named explorer: the test runs only where it starts the one there is.
                Assert.Empty(Process.GetProcessesByName("explorer"));
                Process explorer = Process.Start(Path.Combine(ws.Root, "explorer.exe"));
                Thread.Sleep(300);
                Ui.Run(ui =>
                {
                    Ui.Click(ui.Main, "ResetExplorersIconCacheToolStripMenuItemClick");
                    Ui.Click(ui.Main, "ResetExplorersIconChachesoftToolStripMenuItemClick");
                    Assert.Equal(2, ui.Messages.Count);
                }, Ui.Press(DialogResult.Yes), Ui.Press(DialogResult.Yes));
                Assert.True(explorer.HasExited);
                Process[] restarted = Process.GetProcessesByName("explorer");
                Assert.NotEmpty(restarted);
                foreach (Process process in restarted) process.Kill();
            }
        }

        [Fact]
        public void AWeeklyBackupIsMadeOnlyWhenTheLastOneIsOverAWeekOld()
        {
            using (Workspace ws = new Workspace())
            {
                Setup(ws);
                Ui.Run(ui =>
                {
                    Config config = Ui.Get<Config>(ui.Main, "config");
                    config.BackupInterval = BackupInterval.OnceAWeek;
                    config.LastBackup = System.DateTime.Now.AddDays(-8);
                    ui.Select("P");
                    Ui.Click(ui.Main, "ApplyPackageToolStripMenuItemClick");
                    Ui.Click(ui.Main, "ApplyPackageToolStripMenuItemClick");
                    Assert.Contains("Backup created: True", ui.Messages[0]);
                    Assert.Contains("Backup created: False", ui.Messages[1]);
                }, Ui.Pick(taskbar: true), Ui.Press(DialogResult.OK), Ui.Pick(taskbar: true), Ui.Press(DialogResult.OK));
            }
        }
    }
}
