/*
 * Builds the main window's file tree of DjVu documents on a background worker and handles the
 * form's option controls. OnBrowseClick switches to file-selection mode. OnFillTreeDoWork runs
 * FillTree on the worker. FillTree either walks the source folder through the recursive
 * ScanDirectory or lists the files picked in the dialog, labelling each document with its page
 * count. Every node is created on the UI thread through a synchronous Invoke of AddNode, and the
 * caller then reads currentNode to get the new parent. UpdateTreeView marshals itself to the UI
 * thread to sort, expand and select the result, and it clears userConfirmed, which the directory
 * scan needs set to keep going.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DJVUMigrator
{
    /// <summary>
    /// Removes the checkbox from a single tree node by talking to the native tree-view control
    /// directly. It sets the node's state image index to zero, which the control draws as no state
    /// image.
    /// </summary>
    public static class TreeViewExtensions
    {
        /// <summary>
        /// TVIF_STATE tells the control that only State and StateMask in the item struct are
        /// meaningful, so the other fields are ignored.
        /// </summary>
        private const int TVIF_STATE = 0x8;
        /// <summary>
        /// Bits 12 to 15 of an item's state hold the state image index; masking them limits the
        /// change to the checkbox image.
        /// </summary>
        private const int TVIS_STATEIMAGEMASK = 0xF000;
        private const int TV_FIRST = 0x1100;
        /// <summary>
        /// TV_FIRST + 63 is the wide-character set-item message, which matches the Unicode string
        /// marshalling that CharSet.Auto selects on current Windows.
        /// </summary>
        private const int TVM_SETITEM = TV_FIRST + 63;

        /// <summary>
        /// Field order must match the native TVITEM layout, because the control reads the struct by
        /// position through the pointer SendMessage passes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
        private struct TreeViewItemInfo
        {
            public int Mask;
            public IntPtr ItemHandle;
            public int State;
            public int StateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public String TextPointer;
            public int TextMaxLength;
            public int ImageIndex;
            public int SelectedImageIndex;
            public int ChildCount;
            public IntPtr LParam;
        }

        /// <summary>
        /// Passing the struct by ref makes the marshaller hand the control a pointer to a native
        /// copy.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TreeViewItemInfo lParam);

        /// <summary>
        /// The node must already have a handle and belong to a TreeView, since node.TreeView.Handle
        /// is dereferenced; the message's return value is not checked.
        /// </summary>
        public static void HideCheckBox(this TreeNode node)
        {
            TreeViewItemInfo tvItem = new TreeViewItemInfo();
            tvItem.ItemHandle = node.Handle;
            tvItem.Mask = TVIF_STATE;
            tvItem.StateMask = TVIS_STATEIMAGEMASK;
            // With StateMask covering only the state-image bits, a State of 0 sets the image index
            // to 0 and leaves selection and expansion bits untouched.
            tvItem.State = 0;
            SendMessage(node.TreeView.Handle, TVM_SETITEM, IntPtr.Zero, ref tvItem);
        }
    }
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region Form Events.
        /// <summary>
        /// Matches AddNode. The object[] passed to Invoke must keep this order: parent node, text,
        /// image index, selected image index.
        /// </summary>
        public delegate void AddNodeHandler(TreeNode parent, string text, int image, int selectedImage);

        /// <summary>
        /// Shows a message box above other windows by giving it an owner form that is made TopMost
        /// first; the one- and two-argument overloads default to an empty title and an OK button.
        /// </summary>
        public static class TopMostMessageBox
        {
            public static DialogResult Show(string message)
            {
                return Show(message, string.Empty, MessageBoxButtons.OK);
            }

            public static DialogResult Show(string message, string title)
            {
                return Show(message, title, MessageBoxButtons.OK);
            }

            public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
            {
                // The 1x1 owner only exists to carry the TopMost setting to the modal box.
                Form form = new Form();
                form.Size = new Size(1, 1);
                form.StartPosition = FormStartPosition.Manual;
                Rectangle rect = SystemInformation.VirtualScreen;
                form.Location = new Point(rect.Bottom + 10, rect.Right + 10);
                // The owner is shown, focused and raised before MessageBox.Show, so the box opens
                // in front with its owner.
                form.Show();
                form.Focus();
                form.BringToFront();
                form.TopMost = true;
                DialogResult dialogResult = MessageBox.Show(form, message, title, buttons);
                // MessageBox.Show blocks until the user answers, so the owner can be disposed
                // right after it returns.
                form.Dispose(); //clean up resource
                return dialogResult;
            }
        }

        /// <summary>
        /// Runs on the background worker thread, so every node is added through a synchronous
        /// Invoke. currentNode is read only after that Invoke returns, once AddNode has run on the UI
        /// thread. The tree is the machine name (image 0), then the source folder (image 2), then
        /// documents (image 25).
        /// </summary>
        public void FillTree()
        {
            // Any exception here ends the fill silently, and UpdateTreeView is then not reached,
            // so the loading box stays as it was.
            try
            {
                // fileSelectionMode is set to true by OnBrowseClick; while it is false, the whole
                // source folder is scanned.
                if (fileSelectionMode == false)
                {
                    this.fileTreeView.Invoke(new AddNodeHandler(this.AddNode), new object[] { null, System.Environment.MachineName, 0, 0 });
                    TreeNode machineNode = this.currentNode;
                    this.fileTreeView.Invoke(new AddNodeHandler(this.AddNode), new object[] { machineNode, strSourceDirectory, 2, 2 });
                    TreeNode Node = this.currentNode;
                    
                    // ScanDirectory adds documents and DjVu-bearing subfolders beneath the source
                    // node, and stops early if userConfirmed is false.
                    ScanDirectory(strSourceDirectory, Node);
                    UpdateTreeView();   
                }
                else
                {
                    string strFile = string.Empty;

                    // An empty selection adds no nodes and skips UpdateTreeView.
                    string[] fileNames = openFileDialog.FileNames;
                    int totalNofiles = fileNames.Length;

                    if (fileNames.Length > 0)
                    {
                        // The folder is taken from the first chosen file, for example
                        // "C:\Books\a.djvu" gives "C:\Books". Every selected file is listed under
                        // that one folder node.
                        int slash = fileNames[0].LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                        // With no separator in the path, no nodes are added, but selectedPath is
                        // still set and UpdateTreeView still runs.
                        if (slash != -1)
                        {
                            strSourceDirectory = fileNames[0].Substring(0, slash);
                            this.fileTreeView.Invoke(new AddNodeHandler(this.AddNode), new object[] { null, System.Environment.MachineName, 0, 0 });
                            TreeNode driveNode = this.currentNode;
                            this.fileTreeView.Invoke(new AddNodeHandler(this.AddNode), new object[] { driveNode, strSourceDirectory, 2, 2 });
                            TreeNode Node = this.currentNode;
                            
                            
                            for (int intIndex = 0; intIndex < totalNofiles; intIndex++)
                            {
                                strFile = fileNames[intIndex];

                                string strProcess = string.Empty;

                                // If the path has no separator, strProcess stays empty, and the
                                // node gets an empty label.
                                int indexLocation = strFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar);

                                if (indexLocation != -1)
                                {
                                    strProcess = strFile.Substring(indexLocation + 1);
                                }

                                // The check is case-sensitive, so "book.djvu" becomes "book" but
                                // "BOOK.DJVU" stays as it is. Replace removes every ".djvu" in the
                                // name, so "a.djvu.djvu" becomes "a".
                                if (strProcess.Length > 5)
                                {
                                    string strSubString = strProcess.Substring(strProcess.Length - 5, 5);
                                    if (strSubString == ".djvu")
                                        strProcess = strProcess.Replace(".djvu","");
                                }

                                string pages = string.Empty;

                                try
                                {
                                    // The cast throws for a file that loads as a different image
                                    // type, and a corrupt file throws on Load. The empty catch
                                    // then leaves the label without a page count.
                                    Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strFile);

                                    Aspose.Imaging.FileFormats.Djvu.DjvuPage[] page = image.Pages;
                                    int pageLength = page.Length;
                                    image.Dispose();

                                    if (pageLength > 0)
                                    {
                                        // A 12-page "book" is labelled "book [12 Pages]"; a
                                        // zero-page result adds no suffix.
                                        pages = pageLength.ToString() + " Pages";
                                        strProcess = strProcess + " [" + pages + "]";
                                    }
                                }
                                catch
                                {
                                }

                                // Image 25 marks a document leaf; the node is added whether or not
                                // the page count was found.
                                this.fileTreeView.Invoke(new AddNodeHandler(this.AddNode), new object[] { Node, strProcess, 25, 25 });
                            }

                            
                        }

                        this.selectedPath = openFileDialog.FileName;

                        UpdateTreeView();
                    }

                    
                }

            }
            catch (System.Exception)
            {
            }
        }
        
        private delegate void UpdateTreeViewHandler();

        /// <summary>
        /// If it is called from the worker, it re-enters itself on the UI thread through the form's
        /// synchronous Invoke, so the worker waits until the tree is final.
        /// </summary>
        private void UpdateTreeView()
        {
            try
            {
                if (!this.fileTreeView.InvokeRequired)
                {
                    startButton.Visible = false;
                    // Clearing userConfirmed means a later directory scan adds nothing until
                    // OnConfirmClick sets it again.
                    userConfirmed = false;
                    loadingGroupBox.Visible = false;

                    // With no custom sorter, Sort orders sibling nodes by their text, so folders
                    // and documents end up mixed alphabetically.
                    this.fileTreeView.Sort();
                    if (this.fileTreeView.Nodes.Count > 0)
                    {
                        // The first root is the machine-name node, so selectedPath becomes its
                        // FullPath; an empty tree falls back to the source folder.
                        this.selectedPath = this.fileTreeView.Nodes[0].FullPath;
                        this.fileTreeView.ExpandAll();
                        this.fileTreeView.SelectedNode = this.fileTreeView.Nodes[0];
                        this.fileTreeView.Focus();
                    }
                    else
                    {
                        this.selectedPath = strSourceDirectory;
                        this.fileTreeView.ExpandAll();
                        this.fileTreeView.Focus();
                    }
                }
                else
                {
                    UpdateTreeViewHandler method = new UpdateTreeViewHandler(this.UpdateTreeView);
                    base.Invoke(method, new object[0]);
                }
            }
            catch
            {
            }
        }
        public delegate void _FillTree();
        private delegate void ActionHandler();
        private delegate void CallbackHandler();
        private delegate void ProgressHandler(int Total, int TotalFrames);
        private delegate void ScreenHandler(int iScreenNo);
        private delegate void TotalHandler(int Total);

        /// <summary>
        /// The exception is swallowed, so the worker reports completion with no error to its
        /// RunWorkerCompleted handler.
        /// </summary>
        private void OnFillTreeDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                FillTree();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A non-cancelled dialog switches to file-selection mode, and the text box shows the
        /// folder of the first chosen file. The tree itself is only built later by FillTree.
        /// </summary>
        private void OnBrowseClick(object sender, System.EventArgs e)
        {
            try
            {
                DialogResult dialog = this.openFileDialog.ShowDialog();
                if (dialog != DialogResult.Cancel)
                {
                    fileSelectionMode = true;
                    
                    string[] fileNames = openFileDialog.FileNames;

                    if (fileNames.Length > 0)
                    {
                        int slash = fileNames[0].LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                        if (slash != -1)
                        {
                            string dirName = fileNames[0].Substring(0, slash);
                            sourceDirectoryTextBox.Text = dirName;
                        }
                    }
                }
            }
            catch
            {
                // A failure while browsing only hides the loading box.
                this.loadingGroupBox.Visible = false;
            }
        }

        
        #endregion Form Events.
        /// <summary>
        /// A Yes answer sets userConfirmed, which ScanDirectory checks before each file and folder.
        /// Without it, a directory scan stops at its first item.
        /// </summary>
        private void OnConfirmClick(object sender, System.EventArgs e)
        {
            string message = "Would  you like to select specifice DJVU Files?";
            string caption = appTitle;
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result;

            result = System.Windows.Forms.MessageBox.Show(message, caption, buttons, MessageBoxIcon.Question);
            if (result == System.Windows.Forms.DialogResult.Yes)
                userConfirmed = true;
            else
                userConfirmed = false;
        }
        /// <summary>
        /// The advanced panel's enabled state simply follows the checkbox.
        /// </summary>
        private void OnAdvancedCheckedChanged(object sender, EventArgs e)
        {
            if (advancedCheckBox.Checked)
            {
                advancedPanel.Enabled = true;
            }
            else
            {
                advancedPanel.Enabled = false;
            }
        }
        /// <summary>
        /// Numeric mode uses the two spinners and disables the custom text box.
        /// </summary>
        private void OnNumericModeChecked(object sender, System.EventArgs e)
        {
            firstNumericUpDown.Enabled = true;
            secondNumericUpDown.Enabled = true;
            customTextBox.Enabled = false;

        }
        /// <summary>
        /// Custom mode uses only the text box.
        /// </summary>
        private void OnCustomModeChecked(object sender, System.EventArgs e)
        {
            firstNumericUpDown.Enabled = false;
            secondNumericUpDown.Enabled = false;
            customTextBox.Enabled = true;
        }
        /// <summary>
        /// None mode disables all three inputs.
        /// </summary>
        private void OnNoneModeChecked(object sender, System.EventArgs e)
        {
            firstNumericUpDown.Enabled = false;
            secondNumericUpDown.Enabled = false;
            customTextBox.Enabled = false;
        }
        /// <summary>
        /// rootNode must have at least one child, or the Nodes[0] lookup on its children throws.
        /// </summary>
        private void AddRootNode()
        {
            fileTreeView.Nodes.Add(rootNode);
            fileTreeView.Nodes[0].Expand();
            fileTreeView.Nodes[0].Nodes[0].Expand();
        }
        /// <summary>
        /// Works in two passes: first it adds the folder's own .djvu files as leaves (image 25),
        /// then it adds a folder node (image 2) for each subfolder that holds a .djvu file at any
        /// depth and recurses into it. Subfolders with no DjVu files are left out of the tree.
        /// </summary>
        private void ScanDirectory(string strSourceDirectory, TreeNode treeNode)
        {
            try
            {
                string strPath = string.Empty;

                // Only the top level is listed here; deeper files are handled by the recursion
                // below.
                string[] mainFileNames = System.IO.Directory.GetFiles(strSourceDirectory, "*.djvu", System.IO.SearchOption.TopDirectoryOnly);
                for (int i = 0; i < mainFileNames.Length; i++)
                {
                    // When userConfirmed turns false, this level stops. Each caller up the
                    // recursion also checks it before its next item, so the whole scan winds down.
                    if (userConfirmed == false)
                        break;

                    strPath = mainFileNames[i];

                    // Look for the .djvu file in the first level of a folder.
                    if (strPath.ToLower().EndsWith(@".djvu"))
                    {
                        string strProcess = string.Empty;

                        int indexLocation = strPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                        
                        if (indexLocation != -1)
                        {
                            strProcess = strPath.Substring(indexLocation + 1);
                        }

                        string pages = string.Empty;

                        try
                        {
                            // The page count works as in FillTree: a load failure leaves the plain
                            // file name, and the extension is kept here.
                            Aspose.Imaging.FileFormats.Djvu.DjvuImage image = (Aspose.Imaging.FileFormats.Djvu.DjvuImage)Aspose.Imaging.Image.Load(strPath);

                            Aspose.Imaging.FileFormats.Djvu.DjvuPage[] page = image.Pages;
                            int pageLength = page.Length;
                            image.Dispose();

                            if (pageLength > 0)
                            {
                                pages = pageLength.ToString() + " Pages";
                                strProcess = strProcess + " [" + pages + "]";
                            }
                        }
                        catch
                        {
                        }
                        
                        // Invoke blocks until the node exists on the UI thread, so nodes appear in
                        // scan order.
                        this.fileTreeView.Invoke(new AddNodeHandler(this.AddNode), new object[] { treeNode, strProcess, 25, 25 });
                    }
                }

                strPath = string.Empty;

                // Now we're going to look for each subfolder and get all .djvu files from the subfolders.
                string[] subDirName = System.IO.Directory.GetDirectories(strSourceDirectory, "*.*", System.IO.SearchOption.TopDirectoryOnly);
                for (int intSubDir = 0; intSubDir < subDirName.Length; intSubDir++)
                {
                    if (userConfirmed == false)
                        break;

                    strPath = subDirName[intSubDir];
                    
                    string curFolderName = string.Empty;

                    // The folder's own name becomes the label, for example "C:\Books\Vol1" gives
                    // "Vol1".
                    int slashLocation = strPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);

                    if (slashLocation != -1)
                    {
                        curFolderName = strPath.Substring(slashLocation + 1);
                    }

                    try
                    {
                        // An inaccessible folder anywhere in this subtree makes the search throw.
                        // The catch below skips only this subfolder, and the loop goes on to the
                        // next.
                        string[] subFileNames = System.IO.Directory.GetFiles(strPath, "*.djvu", System.IO.SearchOption.AllDirectories);
                        if (subFileNames.Length > 0)
                        {
                            // The loop only needs one match to prove the subtree is worth showing,
                            // so it breaks at the first .djvu file.
                            bool boolFound = false;
                            for (int i = 0; i < subFileNames.Length; i++)
                            {
                                if (userConfirmed == false)
                                    break;

                                string temp = subFileNames[i];

                                // Look for the .djvu file in any sub level of a folder.
                                if (temp.ToLower().EndsWith(@".djvu"))
                                {
                                    boolFound = true;
                                    break;
                                }
                            }

                            if (boolFound == true)
                            {
                                // The new folder node is read back from currentNode and becomes
                                // the parent for the recursive call.
                                this.fileTreeView.Invoke(new AddNodeHandler(this.AddNode), new object[] { treeNode, curFolderName, 2, 2 });
                                TreeNode Node = this.currentNode;
                                
                                ScanDirectory(strPath, Node);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
    }
}
