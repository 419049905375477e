using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Iconifier.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartListsThePackagesAndSelectingOneShowsItsDetailsAndIcons()
        {
            using (Workspace ws = new Workspace())
            {
                ws.Package("First", Workspace.FileIcon("Notepad", "notepad.exe", ws.Ico("n.ico", Color.Red)));
                ws.Package("Second", Workspace.FileIcon("Paint", "mspaint.exe", ws.Ico("p.ico", Color.Blue)),
                    new Icon { Application = "Shell", TargetExecutable = "explorer.exe", Type = IconType.Resource, Name = "shell32.dll", Index = 3 });
                Ui.Run(ui =>
                {
                    PackageListBox list = Ui.Get<PackageListBox>(ui.Main, "listBoxPackages");
                    Assert.Equal(2, list.Items.Count);
                    ui.Select("Second");
                    Assert.Equal("Second", Ui.Get<Label>(ui.Main, "labelPackageName").Text);
                    Assert.StartsWith("by Author Second, ", Ui.Get<Label>(ui.Main, "labelPackageAuthor").Text);
                    Assert.Equal("(c) Second\r\n\r\nSecond@example.org\r\n\r\nAbout Second", Ui.Get<RichTextBox>(ui.Main, "textBoxPackageInfo").Text.Replace("\n", "\r\n").Replace("\r\r", "\r"));
                    Assert.NotNull(Ui.Get<PictureBox>(ui.Main, "pictureBoxPackage").BackgroundImage);
                    ListView icons = Ui.Get<ListView>(ui.Main, "listViewPackageIcons");
                    ListViewItem shell = icons.Items.Cast<ListViewItem>().Single(i => i.Text == "Shell");
                    Assert.Equal(new[] { "Shell", "explorer.exe", "shell32.dll, 3" }, shell.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                    Assert.Equal("p.ico", icons.Items.Cast<ListViewItem>().Single(i => i.Text == "Paint").SubItems[2].Text);
                });
            }
        }

        [Fact]
        public void DeleteTakesThePackageOutOfTheListAndOffTheDisk()
        {
            using (Workspace ws = new Workspace())
            {
                ws.Package("Keep");
                IconPackage gone = ws.Package("Gone");
                Ui.Run(ui =>
                {
                    ui.Select("Gone");
                    Ui.Click(ui.Main, "DeleteToolStripMenuItemClick");
                    Assert.Equal(new[] { "Keep" }, ui.Names());
                }, Ui.Press(DialogResult.Yes));
                Assert.False(Directory.Exists(gone.FullName));
                Assert.True(File.Exists(Path.Combine("packages", "Keep", "package.xml")));
            }
        }

        [Fact]
        public void ClosingTheWindowWritesTheConfigurationThatTheNextStartReads()
        {
            using (Workspace ws = new Workspace())
            {
                Ui.Run(ui => Ui.Get<Config>(ui.Main, "config").RestartMethod = RestartMethod.RestartExplorer);
                Assert.True(File.Exists("config.xml"));
                Ui.Run(ui => Assert.Equal(RestartMethod.RestartExplorer, Ui.Get<Config>(ui.Main, "config").RestartMethod));
            }
        }

        [Fact]
        public void AStartWithABrokenConfigurationAndPackageReportsBothAndGoesOnWithTheRest()
        {
            using (Workspace ws = new Workspace())
            {
                ws.Package("Good");
                Directory.CreateDirectory(Path.Combine("packages", "Bad"));
                File.WriteAllText(Path.Combine("packages", "Bad", "package.xml"), "<IconPackage>");
                File.WriteAllText("config.xml", "not xml");
                Ui.Run(ui =>
                {
                    Assert.Equal(new[] { "Good" }, ui.Names());
                    Assert.Equal(BackupInterval.EveryTime, Ui.Get<Config>(ui.Main, "config").BackupInterval);
                }, Ui.Press(DialogResult.OK), Ui.Press(DialogResult.OK));
            }
        }
    }
}
