/*
 * Runs every test body on one background STA thread that owns all the forms, and answers modal
 * dialogs from a timer on that thread. Run hands a body to that thread after wiping the database,
 * settings file, error log and registry key, then rethrows any failure on the calling thread.
 * Open, Press and WaitFor pump messages so the form's handlers and timers get to run. Meanwhile
 * the timer finds each new dialog, takes the next queued answer, records message box text and
 * clicks a button. Test parallelism is switched off because all of this state is shared.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using EleInvoicePrint;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EleInvoicePrint.Tests
{
    /// <summary>
    /// Drives Form1 as a user does, on one UI thread: every modal dialog that opens takes the next
    /// queued answer (a button text, or a path for a file or folder dialog); with none queued a
    /// message box gets "OK" and a file dialog "Cancel". Message box texts are kept in Shown.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Message box texts in the order shown; tests read its tail, and Clean empties it for each
        /// test.
        /// </summary>
        public static readonly List<string> Shown = new List<string>();
        public static string Temp = Path.Combine(Path.GetTempPath(), "eip-tests");
        /// <summary>
        /// Taken in FIFO order, one per dialog; answers a call leaves unused carry over to later
        /// dialogs until Clean.
        /// </summary>
        static readonly Queue<string> answers = new Queue<string>();
        /// <summary>
        /// Dialogs already handled, so one still visible on a later tick is not clicked twice;
        /// entries are only added, never removed.
        /// </summary>
        static readonly HashSet<Form> answered = new HashSet<Form>();
        /// <summary>
        /// Test bodies for the UI thread; Run adds them and the thread takes them one at a time in
        /// order.
        /// </summary>
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static System.Windows.Forms.Timer timer;

        /// <summary>
        /// The timer is created on the worker thread, so its Tick runs there; ticks fire only while
        /// a body pumps with DoEvents or a modal dialog runs its own message loop.
        /// </summary>
        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                timer = new System.Windows.Forms.Timer { Interval = 150 };
                timer.Tick += (s, e) => AnswerDialogs();
                timer.Start();
                foreach (Action action in work.GetConsumingEnumerable()) action();
            });
            thread.IsBackground = true;
            // Windows Forms and the common file and folder dialogs need a single-threaded
            // apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs a test body on the UI thread, from a clean start (no tables, settings or trial).</summary>
        public static void Run(Action body)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            // Failures are caught on the UI thread and handed back. The finally block disposes any
            // Form1 still open so the next test starts with none.
            work.Add(() =>
            {
                try
                {
                    Clean();
                    body();
                }
                catch (Exception ex) { error = ex; }
                finally
                {
                    foreach (Form1 form in Application.OpenForms.OfType<Form1>().ToList()) form.Dispose();
                    done.Set();
                }
            });
            done.Wait();
            // ExceptionDispatchInfo rethrows with the original stack trace, so xUnit reports the
            // assertion where it failed.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        static void Clean()
        {
            // AppPath is used as a prefix with no separator added. File.Delete ignores a missing
            // file and DeleteSubKeyTree is told not to throw, so a first run cleans without error.
            foreach (string name in new[] { "InvoConf.db", "SoftCfg.xml", "ErrLog.txt" }) File.Delete(Form1.AppPath + name);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\EleInvoicePrint", false);
            if (Directory.Exists(Temp)) Directory.Delete(Temp, true);
            Directory.CreateDirectory(Temp);
            answers.Clear();
            Shown.Clear();
        }

        public static void Answer(params string[] texts)
        {
            foreach (string text in texts) answers.Enqueue(text);
        }

        /// <summary>Opens the main window as Program.Main does (its Load runs).</summary>
        public static Form1 Open(params string[] texts)
        {
            // Answers are queued before the form is created, so dialogs raised during Load take
            // them.
            Answer(texts);
            Form1 form = new Form1();
            form.Show();
            Pump();
            return form;
        }

        /// <summary>
        /// Reads a private Form1 field by name and casts it; a wrong name gives a null FieldInfo
        /// and throws, and a wrong type throws on the cast.
        /// </summary>
        public static T C<T>(this Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>Clicks a button on its tab page, answering the dialogs it opens.</summary>
        public static void Press(this Form1 form, string button, params string[] texts)
        {
            // Walks up to the enclosing TabPage and selects it, since PerformClick raises Click
            // only when the button can be selected; a button with no TabPage ancestor throws in
            // the loop.
            Answer(texts);
            Button b = form.C<Button>(button);
            Control page = b;
            while (!(page is TabPage)) page = page.Parent;
            form.C<TabControl>("tabControl1").SelectedTab = (TabPage)page;
            b.PerformClick();
            Pump();
        }

        /// <summary>
        /// Alternates DoEvents with 10 ms sleeps for the given time, 300 ms by default, so queued
        /// handlers, timer ticks and dialogs run on this thread.
        /// </summary>
        public static void Pump(int ms = 300)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>
        /// Polls with 50 ms of pumping, fails after 60 seconds, then pumps 300 ms more so the last
        /// messages are recorded.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Pump(50);
            }
            Pump();
        }

        /// <summary>
        /// Returns the latest shown text containing part, or null when none does.
        /// </summary>
        public static string Last(string part)
        {
            return Shown.LastOrDefault(text => text.Contains(part));
        }

        static void AnswerDialogs()
        {
            // OpenForms is copied first because the clicks change it while this loop runs.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
            {
                if (dialog is Form1 || !dialog.Visible || answered.Contains(dialog)) continue;
                answered.Add(dialog);
                string answer = answers.Count > 0 ? answers.Dequeue() : null;
                // A dialog form with a private owner field is treated as the host of a common
                // dialog; one without that field is taken as a message box.
                FieldInfo owner = dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
                object common = owner == null ? null : owner.GetValue(dialog);
                string button = answer ?? "OK";
                // A folder answer becomes the selected path and is confirmed with OK; a file
                // answer is typed into the file name box and confirmed with Open.
                if (common is FolderBrowserDialog && answer != null)
                {
                    ((FolderBrowserDialog)common).SelectedPath = answer;
                    button = "OK";
                }
                else if (common is FileDialog && answer != null)
                {
                    FieldInfo box = typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic);
                    ((Control)box.GetValue(common)).Text = answer;
                    button = "Open";
                }
                else if (common != null)
                {
                    // A common dialog with no queued answer is cancelled.
                    button = "Cancel";
                }
                else
                {
                    // The message text comes from a private msgbox_text field when there is one,
                    // else from the first Label.
                    FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Shown.Add(text != null ? (string)text.GetValue(dialog) : dialog.Controls.OfType<Label>().First().Text);
                }
                // Picks the button whose text equals the answer, else the first button;
                // BeginInvoke defers the click until this tick handler has returned.
                Button target = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == button)
                    ?? dialog.Controls.OfType<Button>().First();
                dialog.BeginInvoke((Action)target.PerformClick);
            }
        }

        /// <summary>Writes rows (the first is the header) to an .xls or .xlsx file.</summary>
        public static string Excel(string name, params string[][] rows)
        {
            string path = Path.Combine(Temp, name);
            // The extension picks the format: .xlsx gives an XSSF workbook, any other name an HSSF
            // one.
            IWorkbook book = name.EndsWith(".xlsx") ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    double number;
                    // Data cells under 11 characters that parse as numbers become numeric cells:
                    // 0.13 and 9101 do, and 01 becomes the number 1. 19-digit codes, empty strings
                    // and every header cell stay text.
                    if (r > 0 && rows[r][c].Length < 11 && double.TryParse(rows[r][c], out number)) row.CreateCell(c).SetCellValue(number);
                    else row.CreateCell(c).SetCellValue(rows[r][c]);
                }
            }
            using (FileStream fs = File.Create(path)) book.Write(fs);
            return path;
        }
    }
}
