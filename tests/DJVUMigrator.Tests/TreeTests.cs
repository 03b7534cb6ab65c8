/*
 * UI tests that drive the migrator window end to end: they fill the source box by typing, browsing
 * or dropping, press Start or Process, wait for the named background worker, then check the tree
 * text, the converted PDFs or the saved setting. Library builds one small fixture folder for most
 * tests, Lines turns the tree into indented strings, and Choose answers the file dialog from a
 * second thread because the browse click blocks the test thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DJVUMigrator.Tests
{
    /// <summary>Filling the tree from a folder or from chosen files, and dropping a folder.</summary>
    public class TreeTests
    {
        /// <summary>
        /// Builds a fixture with a readable book at the top, an empty folder and a subfolder with
        /// another book, so tests see both levels and a folder with no documents.
        /// </summary>
        private static string Library()
        {
            string source = Files.NewFolder("library");
            File.Copy(Files.Book, Path.Combine(source, "book.djvu"));
            Directory.CreateDirectory(Path.Combine(source, "empty"));
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.Copy(Files.Book, Path.Combine(source, "sub", "other.djvu"));
            return source;
        }

        /// <summary>
        /// Walks depth first, two spaces per level, so a tree of machine, source and book gives
        /// "machine", "  source", "    book.djvu".
        /// </summary>
        private static List<string> Lines(TreeNodeCollection nodes, string indent = "")
        {
            List<string> lines = new List<string>();
            foreach (TreeNode node in nodes)
            {
                lines.Add(indent + node.Text);
                lines.AddRange(Lines(node.Nodes, indent + "  "));
            }
            return lines;
        }

        /// <summary>
        /// Returns the tree only after the fill worker has finished; the answer decides how the
        /// confirmation asked on Start is handled, and Start must hide its own button once the fill
        /// is done.
        /// </summary>
        private static List<string> Start(string source, string answer)
        {
            using (Window window = new Window())
            {
                window.Get<TextBox>("sourceDirectoryTextBox").Text = source;
                using (new Dialogs(answer))
                {
                    window.Click("startButton");
                    window.WaitFor("fillTreeWorker");
                }
                Assert.False(window.Get<Button>("startButton").Visible);
                return Lines(window.Get<TreeView>("fileTreeView").Nodes);
            }
        }

        [Fact]
        public void StartListsTheDocumentsOfEveryLevelWithTheirPageCounts()
        {
            string source = Library();
            // A document that cannot be read is listed without a page count.
            File.WriteAllText(Path.Combine(source, "broken.djvu"), "not a DjVu document");
            // The empty folder has no entry, so only folders that hold documents appear, after the
            // files of their level.
            Assert.Equal(new[] { Environment.MachineName, "  " + source, "    book.djvu [2 Pages]", "    broken.djvu", "    sub", "      other.djvu [2 Pages]" }, Start(source, "Yes"));
        }

        [Fact]
        public void StartWithoutConfirmationListsTheFolderOnly()
        {
            string source = Library();
            // Answering No leaves the source node without children, not even the top-level book.
            Assert.Equal(new[] { Environment.MachineName, "  " + source }, Start(source, "No"));
        }

        [Fact]
        public void BrowseThenStartListsTheChosenFilesAndProcessConvertsThem()
        {
            string source = Library();
            File.Copy(Files.Book, Path.Combine(source, "third.djvu"));
            using (Window window = new Window())
            {
                OpenFileDialog dialog = window.Get<OpenFileDialog>("openFileDialog");
                dialog.InitialDirectory = source;
                // Quoted names select several files at once, and this must be set up before the
                // click because the dialog blocks until answered.
                Choose(dialog, "\"book.djvu\" \"third.djvu\"");
                window.Click("browseButton");
                Assert.Equal(source, window.Get<TextBox>("sourceDirectoryTextBox").Text);
                using (new Dialogs("Yes"))
                {
                    window.Click("startButton");
                    window.WaitFor("fillTreeWorker");
                }
                // Files chosen by browsing show without their extension, and other.djvu in sub is
                // absent because it was not chosen.
                Assert.Equal(new[] { Environment.MachineName, "  " + source, "    book [2 Pages]", "    third [2 Pages]" }, Lines(window.Get<TreeView>("fileTreeView").Nodes));

                // Process converts the chosen files.
                string destination = Files.NewFolder("converted");
                window.Get<TextBox>("destinationTextBox").Text = destination;
                using (new Dialogs("OK"))
                {
                    window.Click("processButton");
                    window.WaitFor("conversionWorker");
                }
                // Only the two chosen files are converted, and they land in a library folder
                // inside the destination.
                Assert.Equal(new[] { "book.pdf", "third.pdf" }, Directory.GetFiles(Path.Combine(destination, "library")).Select(Path.GetFileName).OrderBy(n => n));
            }
        }

        [Fact]
        public void ProcessAfterBrowseKeepsTheFolderThatFollowsTheBase()
        {
            // Without Start the base is the path up to an "R.F." folder, which ends in a separator.
            string source = Files.NewFolder("R.F.");
            File.Copy(Files.Book, Path.Combine(source, "book.djvu"));
            string destination = Files.NewFolder("converted");
            using (Window window = new Window())
            {
                OpenFileDialog dialog = window.Get<OpenFileDialog>("openFileDialog");
                dialog.InitialDirectory = source;
                Choose(dialog, "book.djvu");
                window.Click("browseButton");
                window.Get<TextBox>("destinationTextBox").Text = destination;
                using (new Dialogs("OK"))
                {
                    window.Click("processButton");
                    window.WaitFor("conversionWorker");
                }
            }
            Assert.True(File.Exists(Path.Combine(destination, "R.F.", "book.pdf")));
        }

        /// <summary>Types the names into the file dialog once it shows, and presses its Open button.</summary>
        private static void Choose(OpenFileDialog dialog, string names)
        {
            // The dialog's form, name box and Open button are read from non-public instance fields
            // of FileDialog.
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            // A background thread cannot keep the test process alive if the dialog never shows.
            new Thread(() =>
            {
                Form form;
                // Polls every 50 ms until the form exists, is visible and has a handle, since
                // BeginInvoke needs a handle.
                while ((form = (Form)typeof(FileDialog).GetField("form", flags).GetValue(dialog)) == null || !form.Visible || !form.IsHandleCreated)
                    Thread.Sleep(50);
                ComboBox name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog);
                Button open = (Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog);
                // The text is set and Open pressed on the form's own thread, not on this polling
                // thread.
                form.BeginInvoke(new MethodInvoker(() => { name.Text = names; open.PerformClick(); }));
            }) { IsBackground = true }.Start();
        }

        [Fact]
        public void DroppingOneFolderShowsItAndDroppingTwoSetsNothing()
        {
            string source = Library();
            using (Window window = new Window())
            {
                TextBox box = window.Get<TextBox>("sourceDirectoryTextBox");
                window.Call("OnDragDropFolder", box, Drop(source));
                Assert.Equal(source, box.Text);
                Assert.Equal(source, Properties.Settings.Default.last_used_directory);
                using (Dialogs dialogs = new Dialogs("OK"))
                {
                    // Dropping two folders must show the one-folder error exactly once and leave
                    // the box and the saved setting unchanged.
                    window.Call("OnDragDropFolder", box, Drop(source + "/sub", source + "/empty"));
                    Assert.Equal(new[] { Embedded.UiMessages.error_only_one_folder }, dialogs.Texts);
                }
                Assert.Equal(source, box.Text);
                Assert.Equal(source, Properties.Settings.Default.last_used_directory);
            }
        }

        private static DragEventArgs Drop(params string[] paths)
        {
            // The drop carries the paths in the FileDrop format, with no keys held, position zero
            // and Copy as both the allowed and the current effect.
            return new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
        }
    }
}
