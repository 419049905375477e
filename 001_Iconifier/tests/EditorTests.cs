using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Iconifier.Tests
{
    public class EditorTests
    {
        private static void SetText(Form form, string field, string text)
        {
            Ui.Get<Control>(form, field).Text = text;
        }

        /// <summary>Names the package in the editor and presses OK.</summary>
        private static System.Action<Form> Save(string name)
        {
            return f => { SetText(f, "textBoxName", name); Ui.Click(f, "ButtonOkClick"); };
        }

        [Fact]
        public void FromScratchMakesAPackageWithItsIconFilesThatTheNextStartShows()
        {
            using (Workspace ws = new Workspace())
            {
                string icons = Path.Combine(ws.Root, "icons");
                Directory.CreateDirectory(icons);
                File.Move(ws.Ico("x.ico", Color.Red), Path.Combine(icons, "notepad.ico"));
                File.Move(ws.Ico("y.ico", Color.Blue), Path.Combine(icons, "my tool.ico"));
                Ui.Run(ui => Ui.Click(ui.Main, "FromScratchToolStripMenuItemClick"), f =>
                {
                    SetText(f, "textBoxName", "Scratch");
                    Ui.Click(f, "ButtonAddIconClick");
                    SetText(f, "textBoxApplication", "My Tool");
                    SetText(f, "textBoxTargetExecutable", "tool.exe;tool2.exe");
                    Ui.Click(f, "ButtonAddIconClick");
                    SetText(f, "textBoxApplication", "Notepad");
                    Assert.Equal("notepad.exe", Ui.Get<TextBox>(f, "textBoxTargetExecutable").Text);
                    Ui.Call(f, "AutoAssign", icons);
                    Ui.Click(f, "ButtonOkClick");
                });
                Assert.Equal(new[] { "my tool.ico", "notepad.ico" }, Directory.GetFiles(Path.Combine("packages", "Scratch"), "*.ico").Select(Path.GetFileName).OrderBy(n => n));
                Assert.Contains("My Tool|tool.exe;tool2.exe", File.ReadAllText(ApplicationAutoCompleteSource.FileName));
                Ui.Run(ui =>
                {
                    IconPackage package = Ui.Get<IconPackageManager>(ui.Main, "packageManager").GetPackages().Single();
                    Assert.Equal(new[] { "My Tool:my tool.ico", "Notepad:notepad.ico" }, package.Icons.Select(i => i.Application + ":" + i.Name));
                    Assert.All(package.Icons, i => Assert.NotNull(i.Preview));
                });
            }
        }

        [Fact]
        public void AutoAssignPrefersTheFileNamedAfterTheApplicationAndLetsAnotherBeChosen()
        {
            using (Workspace ws = new Workspace())
            {
                ws.Ico("media player classic.ico", Color.Red);
                ws.Ico("player.ico", Color.Green);
                ws.Ico("media player.ico", Color.Blue);
                ws.Ico("unrelated.ico", Color.Blue);
                Ui.Run(ui => Ui.Click(ui.Main, "FromScratchToolStripMenuItemClick"), f =>
                {
                    FormEditPackage editor = (FormEditPackage)f;
                    Ui.Click(f, "ButtonAddIconClick");
                    SetText(f, "textBoxApplication", "Media Player");
                    Ui.Call(f, "AutoAssign", ws.Root);
                    ComboBox matches = Ui.Get<ComboBox>(f, "comboBoxMatches");
                    Assert.Equal(new[] { "media player.ico", "media player classic.ico", "player.ico" }, matches.Items.Cast<AutoAssignMatchInfo>().Select(m => Path.GetFileName(m.Name)));
                    Assert.Equal(Path.Combine(ws.Root, "media player.ico"), editor.Package.Icons[0].Name);
                    matches.SelectedIndex = 2;
                    Assert.Equal(Path.Combine(ws.Root, "player.ico"), editor.Package.Icons[0].Name);
                    Assert.Equal(IconType.File, editor.Package.Icons[0].Type);
                    f.Close();
                });
            }
        }

        [Fact]
        public void FromSelectionAndFromPinnedReadTheShortcutsOfTheirFolders()
        {
            using (Workspace ws = new Workspace())
            {
                Workspace.Link(IconPackage.TASKBAR_ICON_PATH, "Pinned App", "/opt/pinned.exe");
                Workspace.Link(Workspace.Desktop, "Desktop App", "/opt/desk.exe");
                Ui.Run(ui =>
                {
                    Ui.Click(ui.Main, "FromSelectionToolStripMenuItemClick");
                    Ui.Click(ui.Main, "FromPinnedCreatePackageToolStripMenuItemClick");
                    Assert.Equal("Selection", ui.Names()[0]);
                },
                Ui.Pick(taskbar: false, desktop: true),
                f => { Assert.Equal("desk.exe", ((FormEditPackage)f).Package.Icons.Single().TargetExecutable); Save("Selection")(f); },
                f => { Assert.Equal("Pinned App", ((FormEditPackage)f).Package.Icons.Single().Application); Ui.Click(f, "ButtonOkClick"); });
                IconPackageManager restarted = new IconPackageManager();
                restarted.LoadPackages();
                Assert.Contains(restarted.GetPackages(), p => p.Name.StartsWith("My current icons - ") && p.Icons.Single().Application == "Pinned App");
            }
        }

        [Fact]
        public void EditRenamesThePackageFolderAndCancelChangesNothing()
        {
            using (Workspace ws = new Workspace())
            {
                ws.Package("Old", Workspace.FileIcon("Notepad", "notepad.exe", ws.Ico("n.ico", Color.Red)));
                Ui.Run(ui =>
                {
                    IconPackage old = Ui.Get<IconPackageManager>(ui.Main, "packageManager").GetPackages().Single();
                    Ui.Click(ui.Main, "EditToolStripMenuItemClick");
                    Assert.Equal("Old", old.Name);
                    Assert.Single(old.Icons);
                    Ui.Click(ui.Main, "EditToolStripMenuItemClick");
                    Assert.Equal(new[] { "New" }, ui.Names());
                },
                f => { SetText(f, "textBoxName", "Changed"); Ui.Click(f, "ButtonRemoveIconClick"); Ui.Get<Button>(f, "buttonCancel").PerformClick(); },
                Save("New"));
                Assert.False(Directory.Exists(Path.Combine("packages", "Old")));
                Assert.True(File.Exists(Path.Combine("packages", "New", "n.ico")));
            }
        }

        [Fact]
        public void APackageLoadedFromARelativePathIsSavedInPlace()
        {
            using (Workspace ws = new Workspace())
            {
                ws.Package("Rel", Workspace.FileIcon("Notepad", "notepad.exe", ws.Ico("n.ico", Color.Red)));
                IconPackage package = IconPackage.Load(Path.Combine("packages", "Rel", "package.xml"));
                package.Author = "Changed";
                package.PackAndSave(new IconPackageManager());
                Assert.Contains("<Author>Changed</Author>", File.ReadAllText(Path.Combine("packages", "Rel", "package.xml")));
            }
        }

        [Fact]
        public void TheMainWindowComesBackWhenTheEditorFailsToOpen()
        {
            using (Workspace ws = new Workspace())
            {
                // A pinned shortcut whose icon is a resource id: a negative index the editor refuses.
                var link = Workspace.Read(Workspace.Link(IconPackage.TASKBAR_ICON_PATH, "Calc", "/opt/calc.exe"));
                link.IconPath = "shell32.dll";
                link.IconIndex = -3;
                link.Save();
                Ui.Run(ui =>
                {
                    Ui.Click(ui.Main, "FromPinnedCreatePackageToolStripMenuItemClick");
                    Assert.StartsWith("Unable to create a new package", ui.Messages.Single());
                    Assert.True(ui.Main.Visible);
                }, Ui.Press(DialogResult.OK));
            }
        }

        [Fact]
        public void AnEmptyNameIsRefusedAndANewPackageOfAListedNameReplacesItWhenAllowed()
        {
            using (Workspace ws = new Workspace())
            {
                ws.Package("Same", Workspace.FileIcon("Notepad", "notepad.exe", ws.Ico("n.ico", Color.Red)));
                Ui.Run(ui =>
                {
                    Ui.Click(ui.Main, "FromScratchToolStripMenuItemClick");
                    Assert.Equal(new[] { "Same" }, ui.Names());
                    Assert.Empty(Ui.Get<PackageListBox>(ui.Main, "listBoxPackages").Items.Cast<IconPackage>().Single().Icons);
                    Assert.Equal(2, ui.Messages.Count);
                },
                f => { SetText(f, "textBoxName", "  "); Ui.Click(f, "ButtonOkClick"); Assert.True(f.Visible); Save("Same")(f); },
                Ui.Press(DialogResult.OK),
                Ui.Press(DialogResult.Yes));
                Assert.Empty(Directory.GetFiles(Path.Combine("packages", "Same"), "*.ico"));
            }
        }
    }
}
