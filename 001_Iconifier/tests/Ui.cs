using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Iconifier;
using vbAccelerator.Components.Shell;
using Xunit;

// The tests share the process's working folder and the pinned-shortcut folders: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Iconifier.Tests
{
    /// <summary>
    /// A working folder of its own for each test, as the start command lays it out (packages,
    /// backups and the stand-ins for Windows' shell), with empty pinned-shortcut folders.
    /// </summary>
    public sealed class Workspace : IDisposable
    {
        private readonly string previous = Directory.GetCurrentDirectory();
        public readonly string Root = Path.Combine(Path.GetTempPath(), "iconifier-" + Guid.NewGuid().ToString("N"));

        public Workspace()
        {
            Directory.CreateDirectory(Path.Combine(Root, "packages"));
            Directory.CreateDirectory(Path.Combine(Root, "backups"));
            foreach (string stub in new[] { "libShell32.so", "explorer.exe", "shutdown" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, stub), Path.Combine(Root, stub));
            foreach (string dir in new[] { IconPackage.TASKBAR_ICON_PATH, IconPackage.STARTMENU_ICON_PATH, Desktop })
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
                Directory.CreateDirectory(dir);
            }
            Directory.SetCurrentDirectory(Root);
        }

        public static string Desktop { get { return Environment.GetFolderPath(Environment.SpecialFolder.Desktop); } }

        public string Ico(string name, Color color)
        {
            string path = Path.Combine(Root, name);
            using (Bitmap bitmap = new Bitmap(32, 32))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
                using (FileStream stream = File.Create(path))
                    System.Drawing.Icon.FromHandle(bitmap.GetHicon()).Save(stream);
            }
            return path;
        }

        /// <summary>Reads a shortcut through the shell-link class.</summary>
        public static ShellLink Read(string path)
        {
            ShellLink link = new ShellLink();
            link.Open(path);
            return link;
        }

        /// <summary>Writes a shortcut the way Windows does, through the shell-link class.</summary>
        public static string Link(string dir, string name, string target)
        {
            string path = Path.Combine(dir, name + ".lnk");
            byte[] targetBytes = System.Text.Encoding.UTF8.GetBytes(target + "\0");
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(0x4C); w.Write(new Guid("00021401-0000-0000-c000-000000000046").ToByteArray());
                w.Write(0x2 | 0x80); w.Write(0x20); w.Write(new byte[24]); w.Write(0); w.Write(0); w.Write(1); w.Write(new byte[12]);
                w.Write(0x1C + 17 + targetBytes.Length + 1); w.Write(0x1C); w.Write(1); w.Write(0x1C); w.Write(0x1C + 17); w.Write(0); w.Write(0x1C + 17 + targetBytes.Length);
                w.Write(0x11); w.Write(3); w.Write(0); w.Write(0x10); w.Write((byte)0); w.Write(targetBytes); w.Write((byte)0);
                w.Write(0);
            }
            return path;
        }

        public IconPackage Package(string name, params Iconifier.Icon[] icons)
        {
            IconPackage package = new IconPackage { Name = name, Author = "Author " + name, CopyrightNotice = "(c) " + name, MailAdress = name + "@example.org", Comment = "About " + name };
            package.Icons.AddRange(icons);
            package.PackAndSave(new IconPackageManager());
            return package;
        }

        public static Iconifier.Icon FileIcon(string application, string target, string file)
        {
            return new Iconifier.Icon { Application = application, TargetExecutable = target, Type = IconType.File, Name = file };
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// Runs the main form's message loop on a thread of its own and does the test's steps in it.
    /// Every other window that opens (a dialog or a message box) goes to the next answer in line;
    /// one with no answer left fails the test. The message boxes' texts are kept in Messages.
    /// </summary>
    public sealed class Ui
    {
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private readonly HashSet<Form> answered = new HashSet<Form>();
        public readonly List<string> Messages = new List<string>();
        public MainForm Main { get; private set; }
        private Exception failure;

        private void Fail(Exception ex)
        {
            failure = failure ?? (ex is TargetInvocationException ? ex.InnerException : ex);
        }

        public static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, Any).GetValue(o); }
        public static object Call(object o, string method, params object[] args) { return o.GetType().GetMethod(method, Any).Invoke(o, args); }
        public static void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }

        /// <summary>The names in the main window's package list, and choosing one of them.</summary>
        public string[] Names() { return Get<PackageListBox>(Main, "listBoxPackages").Items.Cast<IconPackage>().Select(p => p.Name).ToArray(); }
        public void Select(string name)
        {
            PackageListBox list = Get<PackageListBox>(Main, "listBoxPackages");
            list.SelectedItem = list.Items.Cast<IconPackage>().Single(p => p.Name == name);
        }

        /// <summary>Answers a message box with the given button.</summary>
        public static Action<Form> Press(DialogResult result) { return f => { f.DialogResult = result; f.Close(); }; }

        /// <summary>Answers FormApplyPackage with the given folders ticked (taskbar, desktop, custom).</summary>
        public static Action<Form> Pick(bool taskbar, bool desktop = false, bool custom = false)
        {
            return f =>
            {
                Get<CheckBox>(f, "checkBoxTaskbar").Checked = taskbar;
                Get<CheckBox>(f, "checkBoxStartMenu").Checked = false;
                Get<CheckBox>(f, "checkBoxDesktop").Checked = desktop;
                Get<CheckBox>(f, "checkBoxCustomFolders").Checked = custom;
                Click(f, "ButtonApplyClick");
            };
        }

        public static void Run(Action<Ui> steps, params Action<Form>[] answers)
        {
            Ui ui = new Ui();
            foreach (Action<Form> answer in answers) ui.answers.Enqueue(answer);
            Thread thread = new Thread(() =>
            {
                // Started first, so messages shown while the main form is built are answered too.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => ui.Answer();
                timer.Start();
                ui.Main = new MainForm();
                ui.Main.Shown += (s, e) =>
                {
                    ui.Main.BeginInvoke(new Action(() =>
                    {
                        try { steps(ui); }
                        catch (Exception ex) { ui.Fail(ex); }
                        timer.Stop();
                        ui.Main.Close();
                    }));
                };
                Application.Run(ui.Main);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(30))) throw new TimeoutException("The window did not close.");
            if (ui.failure != null) throw new Exception("UI steps failed", ui.failure);
            if (ui.answers.Count > 0) throw new Exception(ui.answers.Count + " expected dialog(s) never opened.");
        }

        private void Answer()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form == Main || !form.Visible || !answered.Add(form)) continue;
                FieldInfo text = form.GetType().GetField("msgbox_text", Any);
                if (text != null) Messages.Add((string)text.GetValue(form));
                if (answers.Count == 0)
                {
                    Fail(new Exception("Unexpected window: " + form.Text + " " + string.Join(" / ", Messages)));
                    form.Close();
                    return;
                }
                Action<Form> answer = answers.Dequeue();
                form.BeginInvoke(new Action(() =>
                {
                    try { answer(form); }
                    catch (Exception ex) { Fail(ex); form.Close(); }
                }));
                return;
            }
        }
    }
}
