/*
 * Drives the whole window the way a user would. It fills the tree from a source folder, ticks the
 * documents, picks a format, presses Process and checks the files and message-box texts that come
 * out. The Dialogs helper answers each message box with a fixed button and collects the texts, and
 * Window.WaitFor holds the test until a BackgroundWorker ends. Each test gets its own source,
 * holding book.djvu and sub/other.djvu, and its own destination. The tests cover mirrored output
 * folders, a missing destination, Stop, the external optimiser and its log, web optimization,
 * watermarking and Regenerate PDF.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace DJVUMigrator.Tests
{
    /// <summary>Converting from the window: Process, Stop, the optimiser, web optimization, regenerate.</summary>
    public class ProcessTests
    {
        /// <summary>
        /// The source folder's own name, "library", becomes the first folder under the destination
        /// in the expected paths.
        /// </summary>
        private readonly string source = Files.NewFolder("library");
        private readonly string destination = Files.NewFolder("converted");
        /// <summary>
        /// This is the log file the window writes the optimiser's lines to. Tests that count lines
        /// in it delete it first.
        /// </summary>
        private static readonly string Log = Path.Combine(Path.GetTempPath(), "DJVUMigrator.log");

        public ProcessTests()
        {
            File.Copy(Files.Book, Path.Combine(source, "book.djvu"));
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            // The subfolder makes the run convert two documents in order: book.djvu first, then
            // sub/other.djvu.
            File.Copy(Files.Book, Path.Combine(source, "sub", "other.djvu"));
        }

        /// <summary>
        /// Lists the source folder in the tree, ticks every document, picks the format, presses
        /// Process and waits for the run; returns the texts of the message boxes.
        /// </summary>
        private List<string> Process(Window window, int format, Action meanwhile = null)
        {
            // The tree is filled first, with a Yes answer to any prompt that Start raises. Only
            // after fillTreeWorker ends are the documents ticked and Process pressed, with every
            // box answered OK. The meanwhile action is handed to WaitFor so a test can act or
            // check while the conversion runs.
            window.Get<TextBox>("sourceDirectoryTextBox").Text = source;
            using (new Dialogs("Yes"))
            {
                window.Click("startButton");
                window.WaitFor("fillTreeWorker");
            }
            Tick(window.Get<TreeView>("fileTreeView").Nodes);
            window.Get<ComboBox>("formatComboBox").SelectedIndex = format;
            using (Dialogs dialogs = new Dialogs("OK"))
            {
                window.Click("processButton");
                window.WaitFor("conversionWorker", meanwhile);
                return dialogs.Texts;
            }
        }

        /// <summary>
        /// Ticks only the nodes whose text ends in " Pages]", which are the document entries, and
        /// unticks all others. It walks the whole tree, so nested documents such as sub/other.djvu
        /// are included.
        /// </summary>
        private static void Tick(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = node.Text.EndsWith(" Pages]");
                Tick(node.Nodes);
            }
        }

        private string Completed
        {
            // Must match the window's message exactly, including the space before the line break
            // and the destination path with no trailing separator.
            get { return "Command Completed Successfully! \nDestination directory is : " + destination; }
        }

        /// <summary>
        /// Uses iTextSharp's reader, which is closed right away so the file is not left open for
        /// later checks.
        /// </summary>
        private static int Pages(string pdf)
        {
            PdfReader reader = new PdfReader(pdf);
            int pages = reader.NumberOfPages;
            reader.Close();
            return pages;
        }

        [Fact]
        public void OutputsMirrorTheSourceFoldersUnderTheDestination()
        {
            using (Window window = new Window())
            {
                window.Get<TextBox>("destinationTextBox").Text = destination;
                Assert.Equal(new[] { Completed }, Process(window, 0));
                Assert.Equal(2, Pages(Path.Combine(destination, "library", "book.pdf")));
                Assert.Equal(2, Pages(Path.Combine(destination, "library", "sub", "other.pdf")));
                // The label keeps the count of the last document started, so two documents leave
                // "Document 2 of 2".
                Assert.Equal("Document 2 of 2", window.Get<Label>("progressLabel").Text);
            }
        }

        [Fact]
        public void AnEmptyDestinationStopsTheRun()
        {
            using (Window window = new Window())
            {
                // The destination is left empty, so the only message is the request for folders.
                // The progress label never leaves "Ready", which shows that no document was
                // started.
                List<string> messages = Process(window, 0);
                Assert.Equal(new[] { "Please choose a source and a destination folder." }, messages);
                Assert.Equal("Ready", window.Get<Label>("progressLabel").Text);
            }
        }

        [Fact]
        public void AStoppedRunConvertsNothingAfterTheStop()
        {
            using (Window window = new Window())
            {
                window.Get<TextBox>("destinationTextBox").Text = destination;
                Label progress = window.Get<Label>("progressLabel");
                List<string> messages = Process(window, 0, () =>
                {
                    // The Stop click happens while the first document is in progress. The first
                    // document still finishes, but the run ends before sub/other.djvu, so its
                    // folder is never created.
                    if (progress.Text.StartsWith("Document 1"))
                        window.Click("stopButton");
                });
                Assert.Equal(new[] { "Command Interrupted Successfully! \nDestination directory is : " + destination }, messages);
                Assert.True(File.Exists(Path.Combine(destination, "library", "book.pdf")));
                Assert.False(Directory.Exists(Path.Combine(destination, "library", "sub")));
            }
        }

        [Fact]
        public void TheOptimiserMakesThePdfAndItsLinesAreLogged()
        {
            File.Delete(Log);
            using (Window window = new Window())
            {
                window.Get<TextBox>("destinationTextBox").Text = destination;
                window.Get<CheckBox>("cbxOptimiseFileSize").Checked = true;
                // The logged command shows how the window settings are passed to the optimiser.
                // Resolution 50 becomes -d=50, the default image compression of 5 becomes -f 5,
                // and the default image size of 100 becomes -s 100. The output is book.pdf under
                // the mirrored folder.
                window.Get<NumericUpDown>("nbValueResolution").Value = 50;
                Assert.Equal(new[] { Completed }, Process(window, 0));
            }
            string pdf = Path.Combine(destination, "library", "book.pdf");
            Assert.Equal(2, Pages(pdf));
            string[] lines = File.ReadAllLines(Log);
            Assert.Contains("BackGround Operation Command =  -z=1 -y=0.5 -v=8 image -f 5 -s 100 -d=50 -m=0 -o=" + Path.Combine(source, "book.djvu") + " " + pdf, lines);
            // ddjvu's last line for each document.
            Assert.Equal(2, lines.Count(l => l == "Converting temporary TIFF to PDF."));
        }

        [Fact]
        public void TheOptimiserIsReadToTheEndOfItsOutput()
        {
            // Fills the pipe of standard output, ends, and leaves its error lines to a child.
            string converter = Path.Combine(Files.NewFolder("bin"), "converter");
            File.WriteAllText(converter, "#!/bin/sh\nyes | head -c 300000\n(sleep 1; printf 'first\\nsecond\\nlast\\n') >&2 &\n");
            System.Diagnostics.Process.Start("chmod", "+x " + converter).WaitForExit();
            File.Delete(Log);
            // The setting is swapped for this test only. The finally block restores it to
            // "converter", so later tests use the usual optimiser.
            Properties.Settings.Default["converter_path"] = converter;
            try
            {
                using (Window window = new Window())
                {
                    window.Get<TextBox>("destinationTextBox").Text = destination;
                    window.Get<CheckBox>("cbxOptimiseFileSize").Checked = true;
                    System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
                    // The check runs during the wait, so a run stalled on unread output fails
                    // after 30 seconds instead of hanging.
                    Process(window, 0, () => Assert.True(clock.Elapsed.TotalSeconds < 30, "the optimiser's output was never read"));
                }
            }
            finally
            {
                Properties.Settings.Default["converter_path"] = "converter";
            }
            // "last" arrives on standard error after the script itself has ended. It appears
            // twice, once per document, only if the error stream is read until it closes.
            Assert.Equal(2, File.ReadAllLines(Log).Count(l => l == "last"));
        }

        [Fact]
        public void WebOptimizationMarksEveryPageImage()
        {
            using (Window window = new Window())
            {
                window.Get<TextBox>("destinationTextBox").Text = destination;
                window.Get<CheckBox>("webOptimizationCheckBox").Checked = true;
                // Format 5 is JPEG. With web optimization on, the second page image must carry the
                // mark.
                Assert.Equal(new[] { Completed }, Process(window, 5));
            }
            using (Bitmap page = new Bitmap(Path.Combine(destination, "library", "book-1.jpg")))
            {
                // The pages are black and white; the mark is a translucent blue.
                bool blue = false;
                // The scan stops at the first pixel whose blue exceeds its red by more than 30,
                // which no black, white or grey pixel can do.
                for (int x = 0; x < page.Width && !blue; x++)
                    for (int y = 0; y < page.Height && !blue; y++)
                        blue = page.GetPixel(x, y).B - page.GetPixel(x, y).R > 30;
                Assert.True(blue);
            }
            // Web optimization leaves no tempFile.* files behind in the temp folder.
            Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "tempFile.*"));
        }

        [Fact]
        public void AWatermarkedPdfKeepsItsPagesAndText()
        {
            using (Window window = new Window())
            {
                window.Get<TextBox>("destinationTextBox").Text = destination;
                window.Get<CheckBox>("webOptimizationCheckBox").Checked = true;
                window.Get<CheckBox>("watermarkCheckBox").Checked = true;
                // With both boxes ticked, the run shows a second message box with empty text after
                // the completion message.
                Assert.Equal(new[] { Completed, "" }, Process(window, 0));
            }
            PdfReader reader = new PdfReader(Path.Combine(destination, "library", "book.pdf"));
            Assert.Equal(2, reader.NumberOfPages);
            // The stamp's translucency is a graphics state of its own on the page.
            Assert.NotNull(reader.GetPageN(2).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Extgstate));
            reader.Close();
            using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(destination, "library", "book.pdf")))
                Assert.Contains("Second Page", pdf.GetPage(2).Text);
        }

        /// <summary>
        /// Format 8 is PNG, so before Regenerate no PDF exists for other.djvu, the last document
        /// converted. Regenerate, answered Yes, writes other.pdf directly in the destination
        /// folder, not under library/sub, and it has both pages.
        /// </summary>
        [Fact]
        public void RegeneratePdfMakesTheLastDocumentAgain()
        {
            using (Window window = new Window())
            {
                window.Get<TextBox>("destinationTextBox").Text = destination;
                Process(window, 8);
                Assert.False(File.Exists(Path.Combine(destination, "other.pdf")));
                using (new Dialogs("Yes"))
                    window.Click("regenerateButton");
                Assert.Equal(2, Pages(Path.Combine(destination, "other.pdf")));
            }
        }
    }
}
