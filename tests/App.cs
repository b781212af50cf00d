/*
 * Runs each test's body on one shared STA thread that pumps WinForms messages. Run queues the
 * body, gives it a temporary working directory with the ini file and a seeded price.db, opens the
 * main window and waits for the price list to load. Helpers drive the price form by reflection
 * into its handlers and fields, and Pump and Until keep events and timers running while waiting.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OrderPRO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OrderPRO.Tests
{
    // Starts the program as Program does, in a working directory of its own with a fresh price.db.
    public class App
    {
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public FormMAIN Main;
        public FormPrice Price;

        // Mono's WinForms posts awaited continuations to the first thread that used it, so all tests share one UI thread.
        static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        /// <summary>
        /// Declared after Work, so the queue exists before the thread starts consuming it when the
        /// class is first used.
        /// </summary>
        static readonly Thread UiThread = StartUiThread();

        static Thread StartUiThread()
        {
            var thread = new Thread(() =>
            {
                // Gives the thread a WinForms synchronization context so continuations of awaited
                // calls made in the forms run back on it.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action action in Work.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        public static void Run(Action<App> test, Action<string> prepare = null)
        {
            Exception failure = null;
            // Records the first exception from a UI event handler so an error raised inside a
            // dialog or timer still fails the test.
            ThreadExceptionEventHandler crash = (sender, e) => failure = failure ?? e.Exception;
            var finished = new ManualResetEventSlim();
            Work.Add(() =>
            {
                Application.ThreadException += crash;
                var app = new App();
                try
                {
                    string dir = Path.Combine(Path.GetTempPath(), "orderpro-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(dir);
                    // Relative names used by the program and by Sql, such as price.db and
                    // excel_export.tsv, now resolve inside this test's own directory.
                    Directory.SetCurrentDirectory(dir);
                    File.Copy(Path.Combine(Bin, "autorization.ini"), "autorization.ini");
                    Sql(File.ReadAllText(Path.Combine(Bin, "price.sql")) + File.ReadAllText(Path.Combine(Bin, "sample_price.sql")));
                    // Runs before FormMAIN is built, so changes here reach the settings the forms
                    // read when they are created and loaded.
                    prepare?.Invoke(dir);
                    app.Main = new FormMAIN();
                    app.Main.Show();
                    app.Price = Application.OpenForms.OfType<FormPrice>().Single();
                    // Show raised Load, which opened the price form; waiting for LoadPrice makes
                    // sure its grid is filled before the test starts.
                    Until(() => app.Price.LoadPrice);
                    Pump(300);
                    test(app);
                    Pump(100);
                }
                catch (Exception e)
                {
                    failure = failure ?? e;
                }
                try
                {
                    // Owned forms close with their owners, so only unowned ones are disposed here;
                    // the main window goes last.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != app.Main && f.Owner == null).ToList())
                        form.Dispose();
                    app.Main?.Dispose();
                }
                catch (Exception e)
                {
                    failure = failure ?? e;
                }
                Application.ThreadException -= crash;
                finished.Set();
            });
            Assert.True(finished.Wait(TimeSpan.FromMinutes(2)), "the test did not finish on the UI thread");
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        // Runs SQL on price.db of the working directory; returns the first value.
        public static object Sql(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=price.db;Version=3;"))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                // Returns the first column of the first row, or null when there is none; integer
                // aggregates such as SUM come back as long.
                return command.ExecuteScalar();
            }
        }

        public static void Pump(int ms)
        {
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static void Until(Func<bool> done, int ms = 10000)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.ElapsedMilliseconds < ms, "timed out");
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        // Calls a handler of the price list form or reads one of its fields.
        public object Call(string handler, params object[] args)
        {
            // A handler that throws reaches the caller wrapped in a TargetInvocationException.
            return typeof(FormPrice).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(Price, args);
        }

        public T Field<T>(string name)
        {
            // Only non-public instance fields; public ones such as treeView1 are read straight
            // from Price.
            return (T)typeof(FormPrice).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Price);
        }

        // Answers the modal dialogs in the order they open: a DialogResult, a text typed into the dialog before OK,
        // or a check of the dialog before it is closed. Returns the captions of the dialogs answered.
        public List<string> Answer(params object[] answers)
        {
            var captions = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Dialogs that already have a result are skipped, so a dialog still closing is not
                // answered twice, and the wait window is never taken for a dialog.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !(f is FormWait) && f.DialogResult == DialogResult.None);
                if (dialog == null)
                    return;
                object answer = answers[captions.Count];
                captions.Add(dialog.Text);
                if (answer is string text)
                    dialog.Controls.OfType<TextBox>().Single().Text = text;
                (answer as Action<Form>)?.Invoke(dialog);
                // A string or Action answer closes with OK: Answer(Yes, "text", OK) gives the
                // first dialog Yes, types into the second and confirms it, then confirms the
                // third.
                dialog.DialogResult = answer is DialogResult result ? result : DialogResult.OK;
                if (captions.Count == answers.Length)
                    timer.Stop();
            };
            timer.Start();
            // The list is returned at once and grows as the timer ticks, which happens while a
            // modal loop or Pump processes messages.
            return captions;
        }

        // Types into the ЗАКАЗ cell of the product, as keys pressed in the grid.
        public void Type(string name, string digits)
        {
            Grid.CurrentCell = Row(name).Cells["ЗАКАЗ"];
            foreach (char c in digits)
                Call("dataGridViewPRICE_KeyPress", Grid, new KeyPressEventArgs(c));
        }

        // Clicks a label that toggles its check box, and waits for the grid.
        public void Toggle(string label)
        {
            // LoadPrice is cleared first so the wait below sees a new load instead of the finished
            // earlier one.
            Price.LoadPrice = false;
            Call(label + "_Click", Field<Label>(label), EventArgs.Empty);
            Until(() => Price.LoadPrice);
            Pump(50);
        }

        public DataGridView Grid => Price.dataGridViewPRICE;

        public DataGridViewRow Row(string name)
        {
            return Grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["НАИМЕНОВАНИЕ"].Value.ToString() == name);
        }

        public string[] Column(string name)
        {
            return Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[name].Value.ToString()).ToArray();
        }

        // Selects a tree node as a click would and waits for the grid.
        public void Select(TreeNode node)
        {
            Price.LoadPrice = false;
            Price.treeView1.SelectedNode = node;
            Until(() => Price.LoadPrice);
            Pump(50);
        }

        public TreeNode Node(string store, string child = null)
        {
            TreeNode parent = Price.treeView1.Nodes.Cast<TreeNode>().Single(n => n.Text.Trim() == store);
            // Store nodes are matched after trimming their text, child nodes only by exact text.
            return child == null ? parent : parent.Nodes.Cast<TreeNode>().Single(n => n.Text == child);
        }
    }
}
