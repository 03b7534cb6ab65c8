using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace DJVUMigrator.Tests
{
    /// <summary>
    /// A shown MainWindow whose private controls, fields and methods the tests reach by name.
    /// </summary>
    internal sealed class Window : IDisposable
    {
        public readonly MainWindow Form = new MainWindow();

        public Window()
        {
            // A control touched from another thread throws, as on Windows, instead of racing.
            Control.CheckForIllegalCrossThreadCalls = true;
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name)
        {
            return (T)Field(name).GetValue(Form);
        }

        public void Set(string name, object value)
        {
            Field(name).SetValue(Form, value);
        }

        public object Call(string name, params object[] arguments)
        {
            return typeof(MainWindow).GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, arguments);
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        /// <summary>
        /// Pumps the window's messages until the named background worker is done, calling
        /// meanwhile, when given, after each round.
        /// </summary>
        public void WaitFor(string worker, Action meanwhile = null)
        {
            BackgroundWorker background = Get<BackgroundWorker>(worker);
            do
            {
                Application.DoEvents();
                if (meanwhile != null)
                    meanwhile();
                Thread.Sleep(10);
            }
            while (background.IsBusy);
            Application.DoEvents();
        }

        private static FieldInfo Field(string name)
        {
            return typeof(MainWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }

    /// <summary>
    /// While it lives, answers every message box that opens, on any thread, with the button
    /// named, and keeps the texts of the boxes in order.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly string answer;
        private readonly Thread watcher;
        private volatile bool done;

        public Dialogs(string answer)
        {
            this.answer = answer;
            watcher = new Thread(Watch) { IsBackground = true };
            watcher.Start();
        }

        private void Watch()
        {
            List<Form> answered = new List<Form>();
            while (!done)
            {
                Thread.Sleep(50);
                try
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (box.GetType().Name != "MessageBoxForm" || answered.Contains(box) || !box.IsHandleCreated)
                            continue;
                        Button[] buttons = (Button[])box.GetType().GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                        Button button = buttons.FirstOrDefault(b => b != null && b.Text.Replace("&", "") == answer) ?? buttons.First(b => b != null);
                        lock (Texts)
                            Texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        answered.Add(box);
                        box.BeginInvoke(new MethodInvoker(button.PerformClick));
                    }
                }
                catch (InvalidOperationException)
                {
                    // The list of open forms changed while it was read: look again.
                }
            }
        }

        public void Dispose()
        {
            done = true;
            watcher.Join();
        }
    }

    /// <summary>A new empty folder under the temp folder, and the test DjVu files.</summary>
    internal static class Files
    {
        public static readonly string Book = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "book.djvu");

        public static string NewFolder(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "djvum-" + Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
