/*
 * Runs the real MainForm, RegistrationForm and AboutForm in-process under xUnit, with the Mono
 * registry redirected to a folder beside the test assembly that the static constructor empties
 * once per run. Each test instance first sets the trial count to 5. Dispose then closes every open
 * window and removes the SP2 value, so no state carries from one test to the next. Parallel runs
 * are turned off because tests share that registry and Application.OpenForms. Clicks that raise
 * message boxes go through Answer, which presses the boxes from a timer and returns their captions
 * for the assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using eBook_Fixer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace eBook_Fixer.Tests
{
    /// <summary>
    /// Drives the real main window and its dialogs, with the registry kept in a folder of the
    /// tests' own. Each test starts from a trial install with uses left.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Key under which the SP2 action writes its "Enable" value; tests read it through
        /// SP2Value.
        /// </summary>
        const string SP2Key = @"SOFTWARE\Microsoft\Internet Explorer\Security\Adv AddrBar Spoof Detection";
        /// <summary>
        /// Key holding the trial count "counts" and the values the registration dialog writes.
        /// </summary>
        const string AppKey = @"Software\JaltaFen";

        /// <summary>
        /// Deleting the folder first gives every run an empty registry. A static constructor runs
        /// before any instance is made, so the variable is set before the first registry call.
        /// </summary>
        static MainFormTests()
        {
            // Mono reads this once, at the first registry use.
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry");
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir);
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so this reset of the trial count to 5 runs
        /// before every test.
        /// </summary>
        public MainFormTests()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AppKey))
                key.SetValue("counts", 5);
        }

        /// <summary>
        /// Runs after each test. Each window is closed inside Answer with one Cancel queued per
        /// window, so a question shown while closing is refused rather than blocking. The SP2 value
        /// is removed afterwards; DeleteValue with false does not throw when the value is already
        /// absent.
        /// </summary>
        public void Dispose()
        {
            // A window left with the SP2 fix active asks on closing; Cancel leaves the value.
            List<Form> forms = Application.OpenForms.Cast<Form>().ToList();
            Answer(() => forms.ForEach(form => form.Close()), Enumerable.Repeat("Cancel", forms.Count).ToArray());
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SP2Key))
                key.DeleteValue("Enable", false);
        }

        /// <summary>
        /// Show rather than ShowDialog, so the call returns and the test can drive the window. Each
        /// Start uses up one trial use, as the countdown test checks.
        /// </summary>
        static MainForm Start()
        {
            MainForm form = new MainForm();
            form.Show();
            return form;
        }

        static Control Find(Form form, string name)
        {
            // Searches child controls at any depth; Single throws unless exactly one control has
            // the name.
            return form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Looks only one level down, at the drop-down items of the top-level menus; Single fails
        /// on a missing or duplicated name.
        /// </summary>
        static ToolStripItem Menu(Form form, string name)
        {
            // Mono's Items.Find does not look into the drop-down menus.
            return form.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(menu => menu.DropDownItems.Cast<ToolStripItem>()).Single(item => item.Name == name);
        }

        /// <summary>
        /// Null when either the key or the value is missing.
        /// </summary>
        static object SP2Value()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SP2Key))
                return key == null ? null : key.GetValue("Enable");
        }

        /// <summary>
        /// Runs the click and answers each message box it shows with the next of the buttons
        /// given (OK once they run out); returns the boxes' captions in order.
        /// </summary>
        static List<string> Answer(Action click, params string[] buttons)
        {
            List<string> captions = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            Queue<string> answers = new Queue<string>(buttons);
            // The Windows Forms timer ticks on the UI thread while a modal message box runs its
            // own message loop, so the handler can find and press the box. Without it, click()
            // would block forever.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Matching on the type name picks out message boxes without needing the
                        // library's class. The seen set stops a box still open on a later tick
                        // from being recorded or pressed twice.
                        if (box.GetType().Name != "MessageBoxForm" || !seen.Add(box))
                            continue;
                        captions.Add(box.Text);
                        // Example: given "OK", "Cancel" and three boxes, they are answered OK,
                        // Cancel, then OK.
                        string answer = answers.Count > 0 ? answers.Dequeue() : "OK";
                        // Single throws inside the tick if the box has no button with that text.
                        box.Controls.OfType<Button>().Single(b => b.Text == answer).PerformClick();
                    }
                };
                timer.Start();
                // Returns only after the click and every box it opened have finished; leaving the
                // using block then disposes the timer.
                click();
            }
            return captions;
        }

        [Fact]
        public void StartCountsDownTheTrialAndExpiresBelowZero()
        {
            // With the key removed, the first start must show 6 uses and store 5. A start that
            // finds 5 must show 5 and store 4.
            Registry.LocalMachine.DeleteSubKeyTree(AppKey, false);
            Assert.Equal("unregistered (6 uses left)", Find(Start(), "RegistrationLabel").Text);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(AppKey))
                Assert.Equal(5, key.GetValue("counts"));

            Assert.Equal("unregistered (5 uses left)", Find(Start(), "RegistrationLabel").Text);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(AppKey, true))
            {
                Assert.Equal(4, key.GetValue("counts"));
                // A stored -1 must give the expired state: both actions disabled in buttons and
                // menu, and the buy button shown.
                key.SetValue("counts", -1);
            }

            MainForm form = Start();
            Assert.Equal("your trial period expired!", Find(form, "RegistrationLabel").Text);
            Assert.False(Find(form, "IOErrorButton").Enabled);
            Assert.False(Find(form, "SP2ErrorButton").Enabled);
            Assert.False(Menu(form, "IOErrorMenu").Enabled);
            Assert.False(Menu(form, "SP2ErrorMenu").Enabled);
            Assert.True(Find(form, "BuyNowButton").Visible);
        }

        [Fact]
        public void IOErrorFixDeletesOnlyTwentyCharacterCAFoldersInTemp()
        {
            // Creates three folders: "CA" plus 18 characters (20 in all), a 20-character name
            // starting "XA", and "CA" plus 17 (19 in all). Only the first must be deleted. A GUID
            // in "N" form has 32 hex digits, so both substrings exist.
            string temp = Path.GetTempPath();
            string suffix = Guid.NewGuid().ToString("N");
            string cache = Path.Combine(temp, "CA" + suffix.Substring(0, 18));
            string otherStart = Path.Combine(temp, "XA" + suffix.Substring(0, 18));
            string otherLength = Path.Combine(temp, "CA" + suffix.Substring(0, 17));
            foreach (string dir in new[] { cache, otherStart, otherLength })
                Directory.CreateDirectory(dir);
            // A file inside shows that folders are removed together with their contents.
            File.WriteAllText(Path.Combine(cache, "book.tmp"), "locked");

            MainForm form = Start();
            Assert.Equal(new[] { "Fix applied" }, Answer(() => ((Button)Find(form, "IOErrorButton")).PerformClick()));

            Assert.False(Directory.Exists(cache));
            Assert.True(Directory.Exists(otherStart));
            Assert.True(Directory.Exists(otherLength));
            Directory.Delete(otherStart);
            Directory.Delete(otherLength);

            // A file that cannot be removed stands for one in use: the fix reports the error
            // instead of success.
            string locked = Path.Combine(cache, "book.tmp");
            Directory.CreateDirectory(cache);
            File.WriteAllText(locked, "locked");
            // chattr +i makes the file immutable, so deleting it fails. The finally block clears
            // the flag so the folder can be removed.
            System.Diagnostics.Process.Start("chattr", "+i \"" + locked + "\"").WaitForExit();
            try
            {
                // A single box with an empty caption is expected in place of "Fix applied", and
                // the file must remain.
                Assert.Equal(new[] { "" }, Answer(() => ((Button)Find(form, "IOErrorButton")).PerformClick()));
                Assert.True(File.Exists(locked));
            }
            finally
            {
                System.Diagnostics.Process.Start("chattr", "-i \"" + locked + "\"").WaitForExit();
                Directory.Delete(cache, true);
            }
        }

        [Fact]
        public void SP2FixWritesTheValueSurvivesARestartAndIsUndoneFromTheMenu()
        {
            MainForm form = Start();
            Assert.Equal(new[] { "Fix applied" }, Answer(() => ((Button)Find(form, "SP2ErrorButton")).PerformClick()));
            // The value must be written as a DWORD holding 0.
            Assert.Equal(0, SP2Value());
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SP2Key))
                Assert.Equal(RegistryValueKind.DWord, key.GetValueKind("Enable"));
            Assert.Equal("Undo SP2 Error Fix", Find(form, "SP2ErrorButton").Text);
            Assert.Equal("Undo SP2 Error Fix", Menu(form, "SP2ErrorMenu").Text);

            // A new window started while the value exists must show the undo state, so that state
            // comes from the registry and not from the first window.
            MainForm again = Start();
            Assert.Equal("Undo SP2 Error Fix", Find(again, "SP2ErrorButton").Text);
            // Undoing from the menu shows one box and removes the value.
            Assert.Single(Answer(() => Menu(again, "SP2ErrorMenu").PerformClick()));
            Assert.Null(SP2Value());
            Assert.Equal("SP2 Error Fix", Find(again, "SP2ErrorButton").Text);

            // An undo that fails reports the error and no removal; the closing window then asks.
            MainForm missing = Start();
            Answer(() => ((Button)Find(missing, "SP2ErrorButton")).PerformClick());
            // The first click set the value; deleting it behind the window makes its undo fail.
            // The two expected boxes are answered OK and then Cancel.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SP2Key, true))
                key.DeleteValue("Enable");
            Assert.Equal(new[] { "", "Information" }, Answer(() => ((Button)Find(missing, "SP2ErrorButton")).PerformClick(), "OK", "Cancel"));

            // A fix that cannot be written reports the error and no success.
            string blocker = Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"),
                "LocalMachine", "software", "microsoft", "internet explorer", "security", "adv addrbar spoof detection");
            // A plain file placed where the key's folder would be, mirroring SP2Key in lowercase
            // under the registry folder, keeps the key from being created. Writing the value then
            // fails.
            Registry.LocalMachine.DeleteSubKeyTree(SP2Key);
            File.WriteAllText(blocker, "");
            try
            {
                MainForm blocked = Start();
                Assert.Equal(new[] { "" }, Answer(() => ((Button)Find(blocked, "SP2ErrorButton")).PerformClick()));
                Assert.Null(SP2Value());
            }
            finally
            {
                File.Delete(blocker);
            }
        }

        [Fact]
        public void ExitAsksToUndoAnActiveSP2FixThenCloses()
        {
            // With the SP2 value unset, exit closes the window without any box.
            MainForm idle = Start();
            Assert.Empty(Answer(() => ((Button)Find(idle, "ExitButton")).PerformClick()));
            Assert.True(idle.IsDisposed);

            MainForm undo = Start();
            Answer(() => ((Button)Find(undo, "SP2ErrorButton")).PerformClick());
            // OK to the "Information" question removes the value, and a second box with an empty
            // caption follows; the window closes either way.
            Assert.Equal(new[] { "Information", "" }, Answer(() => ((Button)Find(undo, "ExitButton")).PerformClick(), "OK"));
            Assert.Null(SP2Value());
            Assert.True(undo.IsDisposed);

            MainForm keep = Start();
            Answer(() => ((Button)Find(keep, "SP2ErrorButton")).PerformClick());
            // Cancel keeps the value at 0, and the window still closes.
            Assert.Equal(new[] { "Information" }, Answer(() => Menu(keep, "ExitMenu").PerformClick(), "Cancel"));
            Assert.Equal(0, SP2Value());
            Assert.True(keep.IsDisposed);

            // The title-bar close asks the same.
            MainForm titleBar = Start();
            Assert.Equal(new[] { "Information", "" }, Answer(() => titleBar.Close(), "OK"));
            Assert.Null(SP2Value());
            Assert.True(titleBar.IsDisposed);
        }

        [Fact]
        public void RegisterDialogRefusesAnEmptyFieldAndAWrongCode()
        {
            // The dialog is then looked up through OpenForms, so the menu must open it without
            // blocking this call.
            Menu(Start(), "RegisterMenu").PerformClick();
            RegistrationForm dialog = Application.OpenForms.OfType<RegistrationForm>().Single();
            Find(dialog, "FirstNameTextBox").Text = "Ada";
            Find(dialog, "LastNameTextBox").Text = "Reader";
            Find(dialog, "EMailTextBox").Text = "ada@example.org";
            Button register = (Button)Find(dialog, "RegisterButton");
            // The code field is still empty, so only the "Information" box may appear.
            Assert.Equal(new[] { "Information" }, Answer(() => register.PerformClick()));

            Find(dialog, "CodeTextBox").Text = "not-a-code";
            Assert.Equal(new[] { "Invalid code" }, Answer(() => register.PerformClick()));
            // A wrong code keeps the dialog open and writes no "registered" value.
            Assert.False(dialog.IsDisposed);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(AppKey))
                Assert.Null(key.GetValue("registered"));

            ((Button)Find(dialog, "RegisterCancelButton")).PerformClick();
            Assert.True(dialog.IsDisposed);
        }

        [Fact]
        public void AboutDialogShowsATrialInstallAsUnregistered()
        {
            // A trial install keeps the designer text, since the AboutForm constructor only
            // changes it when the record is registered.
            Menu(Start(), "AboutMenu").PerformClick();
            AboutForm about = Application.OpenForms.OfType<AboutForm>().Single();
            Assert.Equal("unregistered", Find(about, "RegistrationLabel").Text);
            ((Button)Find(about, "OKButton")).PerformClick();
            // OK closes the About window, which is disposed because it was shown without blocking.
            Assert.True(about.IsDisposed);
        }
    }
}
