namespace DJVUMigrator
{
    partial class MainWindow
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sourceLabel = new System.Windows.Forms.Label();
            this.sourceDirectoryTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.startButton = new System.Windows.Forms.Button();
            this.destinationLabel = new System.Windows.Forms.Label();
            this.destinationTextBox = new System.Windows.Forms.TextBox();
            this.fileTreeView = new System.Windows.Forms.TreeView();
            this.loadingGroupBox = new System.Windows.Forms.GroupBox();
            this.loadingLabel = new System.Windows.Forms.Label();
            this.formatLabel = new System.Windows.Forms.Label();
            this.formatComboBox = new System.Windows.Forms.ComboBox();
            this.webOptimizationCheckBox = new System.Windows.Forms.CheckBox();
            this.watermarkCheckBox = new System.Windows.Forms.CheckBox();
            this.cbxOptimiseFileSize = new System.Windows.Forms.CheckBox();
            this.rbImageCompression = new System.Windows.Forms.RadioButton();
            this.tbxImageCompression = new System.Windows.Forms.TrackBar();
            this.nbValueImageSize = new System.Windows.Forms.NumericUpDown();
            this.rbBackgroundImageCompression = new System.Windows.Forms.RadioButton();
            this.tbxBackgroundImageCompression = new System.Windows.Forms.TextBox();
            this.resolutionLabel = new System.Windows.Forms.Label();
            this.nbValueResolution = new System.Windows.Forms.NumericUpDown();
            this.advancedCheckBox = new System.Windows.Forms.CheckBox();
            this.advancedPanel = new System.Windows.Forms.Panel();
            this.numericRadioButton = new System.Windows.Forms.RadioButton();
            this.firstNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.secondNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.customRadioButton = new System.Windows.Forms.RadioButton();
            this.customTextBox = new System.Windows.Forms.TextBox();
            this.noneRadioButton = new System.Windows.Forms.RadioButton();
            this.processButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.regenerateButton = new System.Windows.Forms.Button();
            this.helpLinkLabel = new System.Windows.Forms.LinkLabel();
            this.progressLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.fillTreeWorker = new System.ComponentModel.BackgroundWorker();
            this.conversionWorker = new System.ComponentModel.BackgroundWorker();
            this.loadingGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbxImageCompression)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbValueImageSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbValueResolution)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.firstNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // sourceLabel
            // 
            this.sourceLabel.AutoSize = true;
            this.sourceLabel.Location = new System.Drawing.Point(12, 15);
            this.sourceLabel.Name = "sourceLabel";
            this.sourceLabel.Text = "Source folder:";
            // 
            // sourceDirectoryTextBox
            // 
            this.sourceDirectoryTextBox.AllowDrop = true;
            this.sourceDirectoryTextBox.Location = new System.Drawing.Point(130, 12);
            this.sourceDirectoryTextBox.Name = "sourceDirectoryTextBox";
            this.sourceDirectoryTextBox.Size = new System.Drawing.Size(450, 20);
            this.sourceDirectoryTextBox.TabIndex = 0;
            this.sourceDirectoryTextBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDropFolder);
            this.sourceDirectoryTextBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnterFolder);
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(590, 10);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(100, 24);
            this.browseButton.TabIndex = 1;
            this.browseButton.Text = "Browse...";
            this.browseButton.Click += new System.EventHandler(this.OnBrowseClick);
            // 
            // startButton
            // 
            this.startButton.Location = new System.Drawing.Point(700, 10);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(100, 24);
            this.startButton.TabIndex = 2;
            this.startButton.Text = "Start";
            this.startButton.Click += new System.EventHandler(this.OnStartClick);
            // 
            // destinationLabel
            // 
            this.destinationLabel.AutoSize = true;
            this.destinationLabel.Location = new System.Drawing.Point(12, 47);
            this.destinationLabel.Name = "destinationLabel";
            this.destinationLabel.Text = "Destination folder:";
            // 
            // destinationTextBox
            // 
            this.destinationTextBox.Location = new System.Drawing.Point(130, 44);
            this.destinationTextBox.Name = "destinationTextBox";
            this.destinationTextBox.Size = new System.Drawing.Size(450, 20);
            this.destinationTextBox.TabIndex = 3;
            // 
            // fileTreeView
            // 
            this.fileTreeView.CheckBoxes = true;
            this.fileTreeView.Location = new System.Drawing.Point(12, 80);
            this.fileTreeView.Name = "fileTreeView";
            this.fileTreeView.PathSeparator = System.IO.Path.DirectorySeparatorChar.ToString();
            this.fileTreeView.Size = new System.Drawing.Size(420, 420);
            this.fileTreeView.TabIndex = 4;
            // 
            // loadingGroupBox
            // 
            this.loadingGroupBox.Controls.Add(this.loadingLabel);
            this.loadingGroupBox.Location = new System.Drawing.Point(62, 240);
            this.loadingGroupBox.Name = "loadingGroupBox";
            this.loadingGroupBox.Size = new System.Drawing.Size(320, 70);
            this.loadingGroupBox.Text = "Loading";
            this.loadingGroupBox.Visible = false;
            // 
            // loadingLabel
            // 
            this.loadingLabel.AutoSize = true;
            this.loadingLabel.Location = new System.Drawing.Point(16, 32);
            this.loadingLabel.Name = "loadingLabel";
            this.loadingLabel.Text = "Reading the documents, please wait...";
            // 
            // formatLabel
            // 
            this.formatLabel.AutoSize = true;
            this.formatLabel.Location = new System.Drawing.Point(445, 83);
            this.formatLabel.Name = "formatLabel";
            this.formatLabel.Text = "Save as:";
            // 
            // formatComboBox
            // 
            this.formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.formatComboBox.Items.AddRange(new object[] {
            "PDF (.pdf)",
            "Word (.docx)",
            "Excel workbook (.xlsx)",
            "Excel sheet (.xlsx)",
            "HTML (.html)",
            "JPEG images (.jpg)",
            "GIF images (.gif)",
            "BMP images (.bmp)",
            "PNG images (.png)",
            "TIFF (.tiff)",
            "PSD images (.psd)"});
            this.formatComboBox.Location = new System.Drawing.Point(520, 80);
            this.formatComboBox.Name = "formatComboBox";
            this.formatComboBox.SelectedIndex = 0;
            this.formatComboBox.Size = new System.Drawing.Size(280, 21);
            this.formatComboBox.TabIndex = 5;
            // 
            // webOptimizationCheckBox
            // 
            this.webOptimizationCheckBox.AutoSize = true;
            this.webOptimizationCheckBox.Location = new System.Drawing.Point(448, 115);
            this.webOptimizationCheckBox.Name = "webOptimizationCheckBox";
            this.webOptimizationCheckBox.TabIndex = 6;
            this.webOptimizationCheckBox.Text = "Web optimization";
            // 
            // watermarkCheckBox
            // 
            this.watermarkCheckBox.AutoSize = true;
            this.watermarkCheckBox.Location = new System.Drawing.Point(620, 115);
            this.watermarkCheckBox.Name = "watermarkCheckBox";
            this.watermarkCheckBox.TabIndex = 7;
            this.watermarkCheckBox.Text = "Add watermark";
            // 
            // cbxOptimiseFileSize
            // 
            this.cbxOptimiseFileSize.AutoSize = true;
            this.cbxOptimiseFileSize.Location = new System.Drawing.Point(448, 147);
            this.cbxOptimiseFileSize.Name = "cbxOptimiseFileSize";
            this.cbxOptimiseFileSize.TabIndex = 8;
            this.cbxOptimiseFileSize.Text = "Optimise file size";
            // 
            // rbImageCompression
            // 
            this.rbImageCompression.AutoSize = true;
            this.rbImageCompression.Checked = true;
            this.rbImageCompression.Location = new System.Drawing.Point(465, 180);
            this.rbImageCompression.Name = "rbImageCompression";
            this.rbImageCompression.TabIndex = 9;
            this.rbImageCompression.TabStop = true;
            this.rbImageCompression.Text = "Image compression";
            // 
            // tbxImageCompression
            // 
            this.tbxImageCompression.Location = new System.Drawing.Point(610, 172);
            this.tbxImageCompression.Minimum = 1;
            this.tbxImageCompression.Maximum = 10;
            this.tbxImageCompression.Name = "tbxImageCompression";
            this.tbxImageCompression.Size = new System.Drawing.Size(120, 45);
            this.tbxImageCompression.TabIndex = 10;
            this.tbxImageCompression.Value = 5;
            // 
            // nbValueImageSize
            // 
            this.nbValueImageSize.Location = new System.Drawing.Point(735, 178);
            this.nbValueImageSize.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nbValueImageSize.Name = "nbValueImageSize";
            this.nbValueImageSize.Size = new System.Drawing.Size(65, 20);
            this.nbValueImageSize.TabIndex = 11;
            this.nbValueImageSize.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // rbBackgroundImageCompression
            // 
            this.rbBackgroundImageCompression.AutoSize = true;
            this.rbBackgroundImageCompression.Location = new System.Drawing.Point(465, 222);
            this.rbBackgroundImageCompression.Name = "rbBackgroundImageCompression";
            this.rbBackgroundImageCompression.TabIndex = 12;
            this.rbBackgroundImageCompression.Text = "Background compression";
            // 
            // tbxBackgroundImageCompression
            // 
            this.tbxBackgroundImageCompression.Location = new System.Drawing.Point(650, 220);
            this.tbxBackgroundImageCompression.Name = "tbxBackgroundImageCompression";
            this.tbxBackgroundImageCompression.Size = new System.Drawing.Size(150, 20);
            this.tbxBackgroundImageCompression.TabIndex = 13;
            // 
            // resolutionLabel
            // 
            this.resolutionLabel.AutoSize = true;
            this.resolutionLabel.Location = new System.Drawing.Point(465, 256);
            this.resolutionLabel.Name = "resolutionLabel";
            this.resolutionLabel.Text = "Resolution (dpi):";
            // 
            // nbValueResolution
            // 
            this.nbValueResolution.Location = new System.Drawing.Point(650, 253);
            this.nbValueResolution.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.nbValueResolution.Minimum = new decimal(new int[] { 25, 0, 0, 0 });
            this.nbValueResolution.Name = "nbValueResolution";
            this.nbValueResolution.Size = new System.Drawing.Size(80, 20);
            this.nbValueResolution.TabIndex = 14;
            this.nbValueResolution.Value = new decimal(new int[] { 300, 0, 0, 0 });
            // 
            // advancedCheckBox
            // 
            this.advancedCheckBox.AutoSize = true;
            this.advancedCheckBox.Location = new System.Drawing.Point(448, 290);
            this.advancedCheckBox.Name = "advancedCheckBox";
            this.advancedCheckBox.TabIndex = 15;
            this.advancedCheckBox.Text = "Advanced";
            this.advancedCheckBox.CheckedChanged += new System.EventHandler(this.OnAdvancedCheckedChanged);
            // 
            // advancedPanel
            // 
            this.advancedPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.advancedPanel.Controls.Add(this.numericRadioButton);
            this.advancedPanel.Controls.Add(this.firstNumericUpDown);
            this.advancedPanel.Controls.Add(this.secondNumericUpDown);
            this.advancedPanel.Controls.Add(this.customRadioButton);
            this.advancedPanel.Controls.Add(this.customTextBox);
            this.advancedPanel.Controls.Add(this.noneRadioButton);
            this.advancedPanel.Enabled = false;
            this.advancedPanel.Location = new System.Drawing.Point(445, 315);
            this.advancedPanel.Name = "advancedPanel";
            this.advancedPanel.Size = new System.Drawing.Size(355, 105);
            this.advancedPanel.TabIndex = 16;
            // 
            // numericRadioButton
            // 
            this.numericRadioButton.AutoSize = true;
            this.numericRadioButton.Location = new System.Drawing.Point(10, 10);
            this.numericRadioButton.Name = "numericRadioButton";
            this.numericRadioButton.Text = "Numeric";
            this.numericRadioButton.CheckedChanged += new System.EventHandler(this.OnNumericModeChecked);
            // 
            // firstNumericUpDown
            // 
            this.firstNumericUpDown.Enabled = false;
            this.firstNumericUpDown.Location = new System.Drawing.Point(100, 9);
            this.firstNumericUpDown.Name = "firstNumericUpDown";
            this.firstNumericUpDown.Size = new System.Drawing.Size(70, 20);
            // 
            // secondNumericUpDown
            // 
            this.secondNumericUpDown.Enabled = false;
            this.secondNumericUpDown.Location = new System.Drawing.Point(180, 9);
            this.secondNumericUpDown.Name = "secondNumericUpDown";
            this.secondNumericUpDown.Size = new System.Drawing.Size(70, 20);
            // 
            // customRadioButton
            // 
            this.customRadioButton.AutoSize = true;
            this.customRadioButton.Location = new System.Drawing.Point(10, 42);
            this.customRadioButton.Name = "customRadioButton";
            this.customRadioButton.Text = "Custom";
            this.customRadioButton.CheckedChanged += new System.EventHandler(this.OnCustomModeChecked);
            // 
            // customTextBox
            // 
            this.customTextBox.Enabled = false;
            this.customTextBox.Location = new System.Drawing.Point(100, 41);
            this.customTextBox.Name = "customTextBox";
            this.customTextBox.Size = new System.Drawing.Size(240, 20);
            // 
            // noneRadioButton
            // 
            this.noneRadioButton.AutoSize = true;
            this.noneRadioButton.Checked = true;
            this.noneRadioButton.Location = new System.Drawing.Point(10, 74);
            this.noneRadioButton.Name = "noneRadioButton";
            this.noneRadioButton.TabStop = true;
            this.noneRadioButton.Text = "None";
            this.noneRadioButton.CheckedChanged += new System.EventHandler(this.OnNoneModeChecked);
            // 
            // processButton
            // 
            this.processButton.Location = new System.Drawing.Point(445, 435);
            this.processButton.Name = "processButton";
            this.processButton.Size = new System.Drawing.Size(110, 28);
            this.processButton.TabIndex = 17;
            this.processButton.Text = "Process";
            this.processButton.Click += new System.EventHandler(this.OnProcessButtonClick);
            // 
            // stopButton
            // 
            this.stopButton.Location = new System.Drawing.Point(565, 435);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(110, 28);
            this.stopButton.TabIndex = 18;
            this.stopButton.Text = "Stop";
            this.stopButton.Click += new System.EventHandler(this.OnStopClick);
            // 
            // regenerateButton
            // 
            this.regenerateButton.Location = new System.Drawing.Point(685, 435);
            this.regenerateButton.Name = "regenerateButton";
            this.regenerateButton.Size = new System.Drawing.Size(115, 28);
            this.regenerateButton.TabIndex = 19;
            this.regenerateButton.Text = "Regenerate PDF";
            this.regenerateButton.Click += new System.EventHandler(this.OnRegeneratePdfClick);
            // 
            // helpLinkLabel
            // 
            this.helpLinkLabel.AutoSize = true;
            this.helpLinkLabel.Location = new System.Drawing.Point(445, 480);
            this.helpLinkLabel.Name = "helpLinkLabel";
            this.helpLinkLabel.TabIndex = 20;
            this.helpLinkLabel.TabStop = true;
            this.helpLinkLabel.Text = "Help";
            this.helpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHelpLinkClick);
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.Location = new System.Drawing.Point(12, 512);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Text = "Ready";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 535);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(788, 23);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "DjVu documents (*.djvu)|*.djvu";
            this.openFileDialog.Multiselect = true;
            this.openFileDialog.Title = "Choose DjVu documents";
            // 
            // fillTreeWorker
            // 
            this.fillTreeWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnFillTreeDoWork);
            // 
            // conversionWorker
            // 
            this.conversionWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnConversionDoWork);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(812, 570);
            this.Controls.Add(this.loadingGroupBox);
            this.Controls.Add(this.sourceLabel);
            this.Controls.Add(this.sourceDirectoryTextBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.destinationLabel);
            this.Controls.Add(this.destinationTextBox);
            this.Controls.Add(this.fileTreeView);
            this.Controls.Add(this.formatLabel);
            this.Controls.Add(this.formatComboBox);
            this.Controls.Add(this.webOptimizationCheckBox);
            this.Controls.Add(this.watermarkCheckBox);
            this.Controls.Add(this.cbxOptimiseFileSize);
            this.Controls.Add(this.rbImageCompression);
            this.Controls.Add(this.tbxImageCompression);
            this.Controls.Add(this.nbValueImageSize);
            this.Controls.Add(this.rbBackgroundImageCompression);
            this.Controls.Add(this.tbxBackgroundImageCompression);
            this.Controls.Add(this.resolutionLabel);
            this.Controls.Add(this.nbValueResolution);
            this.Controls.Add(this.advancedCheckBox);
            this.Controls.Add(this.advancedPanel);
            this.Controls.Add(this.processButton);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.regenerateButton);
            this.Controls.Add(this.helpLinkLabel);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DJVU Migrator";
            this.Shown += new System.EventHandler(this.OnFormShown);
            this.loadingGroupBox.ResumeLayout(false);
            this.loadingGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbxImageCompression)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbValueImageSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbValueResolution)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.firstNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label sourceLabel;
        private System.Windows.Forms.TextBox sourceDirectoryTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Label destinationLabel;
        private System.Windows.Forms.TextBox destinationTextBox;
        private System.Windows.Forms.TreeView fileTreeView;
        private System.Windows.Forms.GroupBox loadingGroupBox;
        private System.Windows.Forms.Label loadingLabel;
        private System.Windows.Forms.Label formatLabel;
        private System.Windows.Forms.ComboBox formatComboBox;
        private System.Windows.Forms.CheckBox webOptimizationCheckBox;
        private System.Windows.Forms.CheckBox watermarkCheckBox;
        private System.Windows.Forms.CheckBox cbxOptimiseFileSize;
        private System.Windows.Forms.RadioButton rbImageCompression;
        private System.Windows.Forms.TrackBar tbxImageCompression;
        private System.Windows.Forms.NumericUpDown nbValueImageSize;
        private System.Windows.Forms.RadioButton rbBackgroundImageCompression;
        private System.Windows.Forms.TextBox tbxBackgroundImageCompression;
        private System.Windows.Forms.Label resolutionLabel;
        private System.Windows.Forms.NumericUpDown nbValueResolution;
        private System.Windows.Forms.CheckBox advancedCheckBox;
        private System.Windows.Forms.Panel advancedPanel;
        private System.Windows.Forms.RadioButton numericRadioButton;
        private System.Windows.Forms.NumericUpDown firstNumericUpDown;
        private System.Windows.Forms.NumericUpDown secondNumericUpDown;
        private System.Windows.Forms.RadioButton customRadioButton;
        private System.Windows.Forms.TextBox customTextBox;
        private System.Windows.Forms.RadioButton noneRadioButton;
        private System.Windows.Forms.Button processButton;
        private System.Windows.Forms.Button stopButton;
        private System.Windows.Forms.Button regenerateButton;
        private System.Windows.Forms.LinkLabel helpLinkLabel;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.ComponentModel.BackgroundWorker fillTreeWorker;
        private System.ComponentModel.BackgroundWorker conversionWorker;
    }
}
