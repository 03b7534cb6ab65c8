/*
 * Runs a batch pass over a list of document paths and also stamps text onto PDF pages and raster
 * images. ConvertDocuments walks documentFiles and works out a source root for each file. It
 * rebuilds the file's relative folder chain under the destination text box path and passes the
 * file to ConvertDocument. It then deletes temp files, shows summary boxes on the UI thread and
 * opens Explorer. The loop shares state with the rest of the form, including stopRequested,
 * strSourceDirectory, currentFileName, addWatermark and ExportMode. Tree helpers build a node
 * rooted at the machine name and read checked file paths back from it, and the handlers cover
 * drag-and-drop, help and the process button.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;

#pragma warning disable 435
namespace DJVUMigrator
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region methods
        /// <summary>
        /// Opens src with PdfReader and writes a stamped copy to dest only when addWatermark is
        /// set; otherwise the reader is just opened and closed. Any exception is swallowed, so the
        /// caller gets no signal of failure.
        /// </summary>
        public void manipulatePdf(string src, string dest)
        {
            try
            {
                PdfReader reader = new PdfReader(src);
                int pages = reader.NumberOfPages;
                if (this.addWatermark == true)
                {
                    PdfStamper stamper = new PdfStamper(reader,
                    new System.IO.FileStream(dest, System.IO.FileMode.Create));
                    // iTextSharp numbers pages from 1, so the loop runs from 1 to NumberOfPages
                    // inclusive.
                    for (int p = 1; p <= pages; p++)
                    {
                        Font FONT = new Font(iTextSharp.text.Font.TIMES_ROMAN, 40);
                        // The size takes page rotation into account, so half the width and height
                        // is the centre of the page as displayed; a 612 by 792 page gives (306,
                        // 396).
                        Rectangle pageSize = reader.GetPageSizeWithRotation(p);
                        Phrase phrase = new Phrase("Fabrikam Studio", FONT);
                        PdfContentByte over = stamper.GetOverContent(p);
                        phrase = new Phrase("ШТАМП", FONT);

                        // SaveState and RestoreState bracket the opacity and fill colour so they
                        // do not carry over to later drawing on this page's over layer.
                        over.SaveState();
                        PdfGState state = new PdfGState();
                        // A fill opacity of 0.8 draws the centred phrase at 80 percent opacity
                        // over the page content.
                        state.FillOpacity = 0.8F;
                        over.SetGState(state);

                        over.SetColorFill(iTextSharp.text.BaseColor.Blue);
                        ColumnText.ShowTextAligned(over, Element.ALIGN_CENTER, phrase, pageSize.Width / 2, pageSize.Height / 2, 0);

                        over.RestoreState();

                        // The under layer is painted beneath the existing page content, so page
                        // content can hide what is drawn here.
                        PdfContentByte under = stamper.GetUnderContent(p);
                        // The font has to be set on the content byte before ShowTextAligned can
                        // emit text; Helvetica with WinAnsi encoding is a standard PDF font, so it
                        // is not embedded.
                        under.SetFontAndSize(BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, BaseFont.NOT_EMBEDDED), 40);

                        PdfGState gstate = new PdfGState();
                        gstate.FillOpacity = 0.4f;
                        under.SetGState(gstate);
                        under.SetColorFill(iTextSharp.text.BaseColor.Blue);
                        // BeginText and EndText must wrap the text-showing operators in the
                        // content stream.
                        under.BeginText();

                        // The last argument rotates the text 45 degrees about the page centre.
                        under.ShowTextAligned(
                        iTextSharp.text.Element.ALIGN_CENTER, "",
                        pageSize.Width / 2,
                        pageSize.Height / 2,
                        45);
                        under.EndText();
                    }
                    // Closing the stamper writes the output PDF and closes the FileStream it was
                    // given.
                    stamper.Close();
                }
                reader.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Loads the image at fs and draws watermarkText twice with a translucent brush. It saves
        /// the result to outputFile as JPEG, GIF, BMP, PNG or TIFF for iImageType 0 to 4; any other
        /// value saves nothing. Exceptions are swallowed.
        /// </summary>
        public void AddWatermark(string fs,string watermarkText, string outputFile, int iImageType)
        {
            try
            {
                System.Drawing.Image img = System.Drawing.Image.FromFile(fs);
                // Create new font.
                System.Drawing.Font drawFont = new System.Drawing.Font("Arial", 40, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
                // An alpha of 100 out of 255 makes the text about 39 percent opaque.
                System.Drawing.Color brushesColor = System.Drawing.Color.FromArgb(100, 0x45, 0x27, 0xEF);
                System.Drawing.Point location = new System.Drawing.Point(10, 30);
                // The first copy starts at (10, 30) and the second at x 20, halfway down; a 600
                // pixel tall image puts it at y 300, measured to the top of the text.
                System.Drawing.Point location2 = new System.Drawing.Point(20, img.Height / 2);
                System.Drawing.SolidBrush brushes2 = new System.Drawing.SolidBrush(brushesColor);
                System.Drawing.Graphics g = null;
                try
                {
                    // Graphics.FromImage throws for indexed pixel formats. The fallback copies the
                    // pixels into a new Bitmap that can be drawn on and disposes the original.
                    g = System.Drawing.Graphics.FromImage(img);
                }
                catch
                {
                    System.Drawing.Image img2 = img;
                    img = new System.Drawing.Bitmap(img.Width, img.Height);
                    g = System.Drawing.Graphics.FromImage(img);
                    g.DrawImage(img2, new System.Drawing.Rectangle(0, 0, img.Width, img.Height),
                      0, 0, img.Width,
                      img.Height, System.Drawing.GraphicsUnit.Pixel);
                    img2.Dispose();
                }
                // Draw string onto the image.
                g.DrawString(watermarkText, drawFont, brushes2, location);
                g.DrawString(watermarkText, drawFont, brushes2, location2);
                // The Graphics is disposed before saving so all drawing is finished on the image.
                g.Dispose();
                if (iImageType == 0)
                {
                    img.Save(outputFile, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                else if (iImageType == 1)
                    img.Save(outputFile, System.Drawing.Imaging.ImageFormat.Gif);
                else if (iImageType == 2)
                    img.Save(outputFile, System.Drawing.Imaging.ImageFormat.Bmp);
                else if (iImageType == 3) //PNG
                    img.Save(outputFile, System.Drawing.Imaging.ImageFormat.Png);
                else if (iImageType == 4)
                    img.Save(outputFile, System.Drawing.Imaging.ImageFormat.Tiff);

                img.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each path in documentFiles gets its destination folder rebuilt and is then passed to
        /// ConvertDocument. A failure on one file is swallowed and the loop continues.
        /// </summary>
        private void ConvertDocuments()
        {
            try
            {
                // PdfFocus is created only for export modes 1 to 4. If construction fails, the
                // error is swallowed and pdfFocus keeps its earlier value.
                if (this.ExportMode == 1 || this.ExportMode == 2 || this.ExportMode == 3 || this.ExportMode == 4)
                {
                    try
                    {
                        this.pdfFocus = new SautinSoft.PdfFocus();
                        this.pdfFocus.Serial = "YOUR-PDFFOCUS-SERIAL";
                    }
                    catch
                    {
                    }
                }

                String strMsg ;
                // intBaseDirLength is the count of leading characters of each file path that are
                // cut off to get its path relative to the source root.
                int intBaseDirLength = strSourceDirectory.Length;
                int intIndex = 0;
                for (int intCnt = 0; intCnt < this.documentFiles.Count; intCnt++)
                {
                    try
                    {
                        // The stop flag is checked only at the start of each file, so a stop takes
                        // effect between files after the current conversion returns.
                        if (this.stopRequested == true)
                            break;
                        try
                        {
                            // With no output prefix, the root is recomputed per file: it is the
                            // text before "R.F." (searched from index 3), or else the first three
                            // characters. For "D:\a\R.F.x\f.djvu" the root is "D:\a\" with length
                            // 5.
                            if (this.outputPrefix.Length == 0)
                            {
                                int rf = documentFiles[intCnt].IndexOf("R.F.", 3);
                                if (rf != -1)
                                {
                                    strSourceDirectory = documentFiles[intCnt].Substring(0, rf);
                                    intBaseDirLength = strSourceDirectory.Length;
                                }
                                else
                                {
                                    strSourceDirectory = documentFiles[intCnt].Substring(0, 3);
                                    intBaseDirLength = strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }

                        string strTmpFileName = string.Empty;
                        // currentFileName receives the file name with its extension.
                        intIndex = documentFiles[intCnt].LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                        if (intIndex != -1)
                        {
                            strTmpFileName = documentFiles[intCnt].Substring(intIndex + 1);
                            currentFileName = strTmpFileName;
                            intIndex = strTmpFileName.LastIndexOf('.');
                            if (intIndex != -1)
                                strTmpFileName = strTmpFileName.Substring(0, intIndex);
                        }

                        String strOutputDir = string.Empty;
                        String strStripDir = string.Empty;
                        // The output base is the destination plus the root's last segment; a root
                        // of "D:\scans" gives "dest\scans". Errors while creating that folder are
                        // swallowed.
                        intIndex = strSourceDirectory.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                        if (intIndex != -1)
                        {
                            strStripDir = strSourceDirectory.Substring(intIndex + 1);
                            strOutputDir = strStripDir;
                            try
                            {

                                strOutputDir = destinationTextBox.Text + System.IO.Path.DirectorySeparatorChar + strOutputDir;
                                if (!Directory.Exists(strOutputDir))
                                    Directory.CreateDirectory(strOutputDir);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // With no separator in the root, the file's folders are built directly
                            // under the destination.
                            strOutputDir = destinationTextBox.Text;
                        }

                        // For "D:\scans\x\y\f.djvu" with a root of length 8, this yields
                        // "x\y\f.djvu", from which the loop below appends x and then y.
                        string strDestDirName = documentFiles[intCnt].Substring(intBaseDirLength).TrimStart(System.IO.Path.DirectorySeparatorChar);
                        intIndex = strSourceDirectory.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                        if (intIndex != -1)
                        {

                            // This walks the relative path one folder segment at a time. Each
                            // segment is appended to strOutputDir and created if absent, until only the
                            // file name is left, so strOutputDir ends as the output folder. It only runs
                            // when the base directory contains a backslash.
                            while (intIndex != -1)
                            {
                                intIndex = strDestDirName.IndexOf(System.IO.Path.DirectorySeparatorChar);
                                if (intIndex != -1)
                                {
                                    string FolderName = strDestDirName.Substring(0, intIndex);
                                    if (!Directory.Exists(strOutputDir + System.IO.Path.DirectorySeparatorChar + FolderName))
                                    {
                                        strOutputDir = strOutputDir + System.IO.Path.DirectorySeparatorChar + FolderName;
                                        Directory.CreateDirectory(strOutputDir);
                                    }
                                    else
                                        strOutputDir = strOutputDir + System.IO.Path.DirectorySeparatorChar + FolderName;
                                    strDestDirName = strDestDirName.Remove(0, intIndex + 1);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        
                        try
                        {
                            // ConvertDocument receives the file index, export mode, final output
                            // folder and full source path; its failures are swallowed so the loop
                            // moves on.
                            ConvertDocument(intCnt, this.ExportMode, strOutputDir, documentFiles[intCnt]);
                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                    }
                }

                // The summary wording depends on whether the loop ended through a stop request.
                if (this.stopRequested == true)
                    strMsg = "Command Interrupted Successfully!";
                else
                    strMsg = "Command Completed Successfully!";
                
                strMsg += " \nDestination directory is : " + this.destinationTextBox.Text.Trim();
                
                string string_path_dest_dir = this.destinationTextBox.Text;
                // Temp files are deleted once, after every file has been handled and before any
                // box is shown.
                DeleteTempFiles();

                // The boxes open on the UI thread, since a modal box disables the other windows
                // from the thread that shows it.
                this.Invoke(new Func<string, string, System.Windows.Forms.DialogResult>(TopMostMessageBox.Show), strMsg, this.appTitle);

                // A second box is shown after the summary when watermarking was on.
                if (this.addWatermark == true)
                {
                    strMsg = "";
                    this.Invoke(new Func<string, string, System.Windows.Forms.DialogResult>(TopMostMessageBox.Show), strMsg, this.appTitle);
                }
                // Explorer is opened only if the destination exists, and the path is quoted so
                // spaces survive argument parsing.
                if (Directory.Exists(string_path_dest_dir))
                {
                    Process.Start("explorer", "\"" + string_path_dest_dir + "\"");
                }
            }
            catch (System.Exception ex)
            {
                // Catches errors outside the per-file handlers, such as from Invoke or
                // Process.Start, and shows them without going through Invoke.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        #endregion methods

        #region eventsprocessing's
        /// <summary>
        /// On Yes, selectedIndex is decremented before DoWorkPDF runs, so a value of 5 passes 4 and
        /// leaves the field at 4.
        /// </summary>
        private void OnRegeneratePdfClick(object sender, System.EventArgs e)
        {
            string msg1 = "Do you want to generate PDF files with these null Pages again?";
            MessageBoxButtons buttons1 = MessageBoxButtons.YesNo;
            DialogResult result1 = MessageBox.Show(msg1, this.appTitle, buttons1, MessageBoxIcon.Question);
            if (result1 == DialogResult.Yes)
            {
                selectedIndex--;
                DoWorkPDF(selectedIndex);
            }
        }

        private void OnHelpLinkClick(object sender, System.EventArgs e)
        {
            // A bare file name is resolved against the working directory and opened with the
            // application associated with its type.
            ProcessStartInfo psi = new ProcessStartInfo("Help.rtf");
            System.Diagnostics.Process.Start(psi);
        }

        #endregion

        #region backgroundCode

        /// <summary>
        /// Builds a root named after the machine with one child for the source directory, whose Tag
        /// holds the path. That child gets a "Source" child so the tree shows it as expandable. The
        /// machine-name root is why GetCheckedFilePaths strips that prefix.
        /// </summary>
        private void BuildTree()
        {
            rootNode = new TreeNode(Environment.MachineName, 0, 0);

            TreeNode gNode = new TreeNode(sourceDirectoryTextBox.Text, 2, 2);
            gNode.Tag = sourceDirectoryTextBox.Text;
            TreeNode dragNode = gNode;
            dragNode.Text = sourceDirectoryTextBox.Text;
            TreeNode subDragNode = dragNode.Nodes.Add("Source");
            int idx = rootNode.Nodes.Add(dragNode);

            // Invoke runs AddRootNode on the thread that owns the form's handle and blocks until
            // it returns.
            object objInvoker = this.Invoke(new System.Windows.Forms.MethodInvoker(AddRootNode));
        }
        /// <summary>
        /// This recursively collects checked nodes. The machine-name prefix and the " [N Pages]"
        /// label are stripped, and the result is kept only if it is not a directory. A path that
        /// does not exist makes File.GetAttributes throw out of this method.
        /// </summary>
        private List<string> GetCheckedFilePaths(TreeNodeCollection nodes)
        {
            List<string> lst = new List<string>();

            if (nodes != null)
            {
                foreach (TreeNode item in nodes)
                {
                    if (item.Checked)
                    {
                        string strHost = Environment.MachineName + System.IO.Path.DirectorySeparatorChar;
                        // FullPath joins node texts starting at the machine-name root; for
                        // "PC\D:\scans\f.djvu [12 Pages]" the replace and the substring below
                        // leave "D:\scans\f.djvu".
                        string strDirPath = item.FullPath.Replace(strHost, "");

                        try
                        {
                            // A node without a page-count label makes Substring throw, and the catch
                            // then leaves the path unchanged.
                            strDirPath = strDirPath.Substring(0, strDirPath.LastIndexOf(" ["));
                        }
                        catch
                        {

                        }

                        System.IO.FileAttributes attr = System.IO.File.GetAttributes(strDirPath);
                        // The Directory flag is tested bitwise because the attributes can combine
                        // several flags.
                        if ((attr & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory)
                            lst.Add(strDirPath);
                    }
                    // Children are searched whether or not their parent is checked, so checked
                    // files under unchecked folders are still found.
                    lst.AddRange(GetCheckedFilePaths(item.Nodes));
                }
            }
            return lst;
        }


        #endregion

        #region Designer code

        /// <summary>
        /// The components container is disposed only on an explicit Dispose, not from a finalizer,
        /// while the base class is always called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 

        #region Eventhandlers

        private void OnFormShown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Exactly one dropped item is accepted and its trimmed path goes into the user setting; it
        /// reaches disk only if the settings are saved.
        /// </summary>
        private void OnDragDropFolder(object sender, DragEventArgs e)
        {
            string[] folders = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            if (folders.Length != 1)
            {
                MessageBox.Show(this, Embedded.UiMessages.error_only_one_folder);
            }
            else
            {
                DJVUMigrator.Properties.Settings.Default.last_used_directory = folders[0].Trim();
            }
        }

        /// <summary>
        /// Only file-drop data gets the Copy effect; other data gets None, so it cannot be dropped
        /// here.
        /// </summary>
        private void OnDragEnterFolder(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// RunConversion starts only when CheckInputs returns true.
        /// </summary>
        private void OnProcessButtonClick(object sender, EventArgs e)
        {
            bool inputsValid = CheckInputs();
            if (inputsValid)
                RunConversion();
        }

        #endregion
    }
}
