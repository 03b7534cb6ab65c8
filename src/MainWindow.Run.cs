using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace DJVUMigrator
{
    public partial class MainWindow : Form
    {
        private bool webOptimization;
        private bool addWatermark;
        private bool stopRequested;
        private bool fileSelectionMode;
        private bool userConfirmed;
        private int ExportMode;
        private int selectedIndex;
        private string strSourceDirectory = string.Empty;
        private string outputPrefix = string.Empty;
        private string currentFileName = string.Empty;
        private string selectedPath = string.Empty;
        private string appTitle = Txt.cTitle_Message;
        private List<string> documentFiles = new List<string>();
        private TreeNode rootNode;
        private TreeNode currentNode;
        private SautinSoft.PdfFocus pdfFocus;

        public MainWindow()
        {
            InitializeComponent();
            // Mono's data binding misses a change of the setting, so the source box follows it
            // here: at start and whenever a drop changes it.
            sourceDirectoryTextBox.Text = Properties.Settings.Default.last_used_directory;
            Properties.Settings.Default.PropertyChanged += OnSettingChanged;
            Disposed += delegate { Properties.Settings.Default.PropertyChanged -= OnSettingChanged; };
        }

        private void OnSettingChanged(object sender, PropertyChangedEventArgs e)
        {
            sourceDirectoryTextBox.Text = Properties.Settings.Default.last_used_directory;
        }

        /// <summary>
        /// Adds a node under parent, or at the root when it is null, and leaves it in
        /// currentNode. FillTree and ScanDirectory call it through Invoke.
        /// </summary>
        public void AddNode(TreeNode parent, string text, int image, int selectedImage)
        {
            TreeNode node = new TreeNode(text, image, selectedImage);
            if (parent == null)
                fileTreeView.Nodes.Add(node);
            else
                parent.Nodes.Add(node);
            currentNode = node;
        }

        private void OnStartClick(object sender, EventArgs e)
        {
            if (fileSelectionMode == false)
                strSourceDirectory = sourceDirectoryTextBox.Text;
            OnConfirmClick(sender, e);
            loadingGroupBox.Visible = true;
            fillTreeWorker.RunWorkerAsync();
        }

        private bool CheckInputs()
        {
            if (sourceDirectoryTextBox.Text.Trim().Length == 0 || destinationTextBox.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please choose a source and a destination folder.", appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Collects the documents to convert and the chosen options, then runs ConvertDocuments
        /// on the conversion worker. The outputs mirror the source folder under the destination.
        /// </summary>
        private void RunConversion()
        {
            if (fileSelectionMode == true)
                documentFiles = new List<string>(openFileDialog.FileNames);
            else
                documentFiles = GetCheckedFilePaths(fileTreeView.Nodes);
            outputPrefix = strSourceDirectory;
            ExportMode = formatComboBox.SelectedIndex;
            webOptimization = webOptimizationCheckBox.Checked;
            addWatermark = watermarkCheckBox.Checked;
            stopRequested = false;
            cAbort = false;
            conversionWorker.RunWorkerAsync();
        }

        private void OnConversionDoWork(object sender, DoWorkEventArgs e)
        {
            ConvertDocuments();
        }

        /// <summary>
        /// The run stops before the next document, and Exec stops waiting on the optimiser.
        /// </summary>
        private void OnStopClick(object sender, EventArgs e)
        {
            stopRequested = true;
            cAbort = true;
        }

        /// <summary>
        /// Shows which document, and which page when TotalFrames is above 0, is being converted.
        /// selectedIndex keeps the document's number for Regenerate PDF.
        /// </summary>
        private void UpdateProgress(int Total, int TotalFrames)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ProgressHandler(this.UpdateProgress), new object[] { Total, TotalFrames });
                return;
            }
            selectedIndex = Total;
            progressBar.Maximum = Math.Max(documentFiles.Count, Total);
            progressBar.Value = Total;
            string text = "Document " + Total + " of " + progressBar.Maximum;
            if (TotalFrames > 0)
                text += ", page " + TotalFrames;
            progressLabel.Text = text;
        }

        private void RunBackgroundOperation(string title, string command, bool checkOutput)
        {
            WriteLog(title + command);
            Exec(Properties.Settings.Default.converter_path, command, checkOutput);
        }

        private void WriteLog(string line)
        {
            if (line != null)
                File.AppendAllText(Path.Combine(Path.GetTempPath(), "DJVUMigrator.log"), line + Environment.NewLine);
        }

        /// <summary>Removes the fixed temp files that ConvertDocument leaves.</summary>
        private void DeleteTempFiles()
        {
            foreach (string file in Directory.GetFiles(Path.GetTempPath(), "tempFile.*"))
                File.Delete(file);
        }

        /// <summary>Makes the PDF of one document of the last run again, in the destination.</summary>
        private void DoWorkPDF(int index)
        {
            if (index >= 0 && index < documentFiles.Count)
                ConvertDocument(index, 0, destinationTextBox.Text, documentFiles[index]);
        }
    }
}
