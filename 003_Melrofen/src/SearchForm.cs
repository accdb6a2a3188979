/// <summary>
/// Shows a window that compares two folders, lists the scanned entries as a tree, and opens a text
/// comparison for a chosen entry. CompareFolders checks and saves the two paths and clears the
/// shared entry collections. It then runs a DirectoryScanner on a worker thread while a modal
/// ProgressForm is shown, and the job's report decides between an error message and PopulateTree.
/// BuildTree turns the flat entries list into nested folder nodes, filtered by the mode box and the
/// subdirectory box, with text columns padded to match the header label. Double-click or Enter on
/// an entry reads both files and runs an ExportSession the same way through a second modal
/// ProgressForm.
/// </summary>
internal class SearchForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Combo box positions, matching the order in which ApplyTexts adds the two items; SelectMode
    /// relies on this by casting the mode enum straight to an index.
    /// </summary>
    private const int AllEntriesModeIndex = 0;
    private const int DifferencesModeIndex = 1;
    /// <summary>
    /// Written on the worker thread by RunLoad or ExportWorker and read on the UI thread after the
    /// modal dialog returns, hence volatile; cleared in the finally blocks so each run starts
    /// without a stale job.
    /// </summary>
    private volatile DiffReportBase activeJob;
    /// <summary>
    /// Exists only while a comparison or export dialog is open; the worker passes it to the job's
    /// Start so the job can report to that dialog.
    /// </summary>
    private volatile ProgressForm progressForm;
    /// <summary>
    /// Flat list passed to the DirectoryScanner and later walked by BuildTree; it is cleared and
    /// reused rather than replaced, so the scanner and the tree share one instance.
    /// </summary>
    private volatile System.Collections.Generic.List<FileEntry> entries;
    /// <summary>
    /// Passed to the scanner together with entries and cleared alongside it by ResetResults.
    /// </summary>
    private volatile System.Collections.Generic.Dictionary<int, FileEntry> entryIndex;
    /// <summary>
    /// True once PopulateTree has run; option handlers use it to decide whether to rebuild the
    /// tree, and the text boxes use it to decide whether there is anything to clear.
    /// </summary>
    private bool resultsLoaded;
    /// <summary>
    /// Records whether the last successful scan was made with subdirectories, so re-enabling the
    /// box can reuse the data or must rescan.
    /// </summary>
    private bool loadedWithSubDirs;
    private System.Windows.Forms.MethodInvoker closedCallback;
    private SearchBackend.OptionChangedHandler optionChanged;
    private SearchBackend.PathPairHandler foldersChanged;
    private SearchBackend mainWindow;
    /// <summary>
    /// The three export fields carry Export's arguments to StartExport, because the ProgressForm
    /// action is a parameterless MethodInvoker.
    /// </summary>
    private string exportLeftText;
    private string exportRightText;
    private string exportRelativePath;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel folderTable;
    private System.Windows.Forms.Label leftFolderLabel;
    private System.Windows.Forms.Label rightFolderLabel;
    private System.Windows.Forms.TextBox leftFolderTextBox;
    private System.Windows.Forms.Button leftBrowseButton;
    private System.Windows.Forms.Button compareButton;
    private System.Windows.Forms.TextBox rightFolderTextBox;
    private System.Windows.Forms.Button rightBrowseButton;
    private System.Windows.Forms.ImageList nodeImageList;
    private System.Windows.Forms.FlowLayoutPanel optionsPanel;
    private System.Windows.Forms.ComboBox modeComboBox;
    private System.Windows.Forms.CheckBox includeSubDirCheckBox;
    private System.Windows.Forms.Button collapseButton;
    private System.Windows.Forms.Button expandButton;
    private System.Windows.Forms.TreeView resultTree;
    private System.Windows.Forms.TableLayoutPanel headerPanel;
    private System.Windows.Forms.Label headerLabel;
    /// <summary>
    /// Order matters here: InitializeComponent must create the controls before anything else
    /// touches them, and ApplyTexts must add the two combo items before SelectMode sets an index.
    /// Setting an index with no items throws ArgumentOutOfRangeException.
    /// </summary>
    public SearchForm(System.Windows.Forms.MethodInvoker onClosed, bool includeSubDir, Options.Mode mode, string leftFolder, string rightFolder, SearchBackend.OptionChangedHandler optionHandler, SearchBackend.PathPairHandler folderHandler, SearchBackend
        mainWindow)
    {
        entries = new System.Collections.Generic.List<FileEntry>(1024);
        entryIndex = new System.Collections.Generic.Dictionary<int, FileEntry>(2048);
        closedCallback = onClosed;
        optionChanged = optionHandler;
        foldersChanged = folderHandler;
        this.mainWindow = mainWindow;
        // Builds all controls and wires their events, so every later assignment in the constructor
        // can raise those handlers.
        InitializeComponent();
        ApplyTexts();
        // Reads resultTree.Font as set by InitializeComponent and derives both fonts from it.
        InitializeHeader();
        // If this changes the box, IncludeSubDirCheckBox_CheckedChanged runs now; the combo box
        // still has index -1, so it writes AppSettings but skips optionChanged, and it returns
        // early because nothing is loaded.
        includeSubDirCheckBox.Checked = includeSubDir;
        // These assignments raise TextChanged, and ResetResults(false) does nothing while
        // resultsLoaded is false.
        leftFolderTextBox.Text = leftFolder;
        rightFolderTextBox.Text = rightFolder;
        // Raises ModeComboBox_SelectedIndexChanged, which writes AppSettings.ViewMode and calls
        // optionChanged with the subdirectory value set just above.
        SelectMode(mode);
    }

    /// <summary>
    /// Clears the tree and both entry collections. Without force it only acts after a tree has been
    /// shown, so typing in a folder box before any comparison costs nothing.
    /// </summary>
    private void ResetResults(bool force)
    {
        if (!resultsLoaded && !force)
        {
            return;
        }

        resultsLoaded = false;
        resultTree.Nodes.Clear();
        entries.Clear();
        entryIndex.Clear();
    }

    /// <summary>
    /// Expands the whole tree; the same call serves PopulateTree and the expand button.
    /// </summary>
    private void ExpandNodes(System.Windows.Forms.TreeNodeCollection nodes, bool all)
    {
        resultTree.ExpandAll();
    }

    /// <summary>
    /// Collapses every node in the tree.
    /// </summary>
    private void CollapseNodes(System.Windows.Forms.TreeNodeCollection nodes, bool all)
    {
        resultTree.CollapseAll();
    }

    private void PopulateTree()
    {
        try
        {
            // Set before building, so the flag is already true if BuildTree throws part way.
            resultsLoaded = true;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // BeginUpdate stops the control from repainting for every added node; the finally
            // block always pairs it with EndUpdate and restores the cursor.
            resultTree.BeginUpdate();
            resultTree.Nodes.Clear();
            BuildTree();
            ExpandNodes(resultTree.Nodes, false);
        }
        finally
        {
            resultTree.EndUpdate();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// Rebuilds the whole tree from entries on each call; the folders map is local, so folder nodes
    /// are recreated every time rather than kept between calls.
    /// </summary>
    private void BuildTree()
    {
        System.Windows.Forms.TreeNode node;
        System.Collections.Generic.Dictionary<string, TreeNodeEntry> folders;
        folders = new System.Collections.Generic.Dictionary<string, TreeNodeEntry>();
        foreach (FileEntry entry in entries)
        {
            // Keeps only entries of kind Unmatched, plus directories of any kind; every other
            // entry is skipped here.
            if (entry.Kind != FileEntry.EntryKind.Unmatched && !entry.IsDirectory)
            {
                continue;
            }

            // The mode and subdirectory filters apply at display time only, so changing either can
            // rebuild from the same entries without rescanning. Example: with differences mode
            // selected, an Identical directory is skipped; with the box unchecked, any entry of
            // Depth 1 or more is skipped.
            if ((!IsAllEntriesMode() && entry.Kind == FileEntry.EntryKind.Identical) || (!includeSubDirCheckBox.Checked && entry.Depth > 0))
            {
                continue;
            }

            System.Windows.Forms.TreeNodeCollection parentNodes;
            // Creates or reuses the folder nodes for the entry's path segments and returns the
            // collection the entry's own node goes into.
            parentNodes = GetParentNodes(entry, folders);
            if (entry.Kind != FileEntry.EntryKind.Unmatched)
            {
                // For matched kinds, entry supplies the left columns and path while its Parent
                // supplies the right ones.
                FileEntry counterpart = entry.Parent;
                node = parentNodes.Add(FormatNodeText(entry.Name, entry.KindLabel, entry.ModifiedText, counterpart.ModifiedText, entry.HumanSize, counterpart.HumanSize));
                node.Tag = new NodeTag(entry.Path, counterpart.Path);
            }
            else if (entry.IsDirectory)
            {
                node = parentNodes.Add(FormatNodeText(entry.Name, entry.KindLabel, entry.ModifiedText, null, entry.HumanSize, null));
                node.Tag = new NodeTag(entry.Path, null);
            }
            else
            {
                node = parentNodes.Add(FormatNodeText(entry.Name, entry.KindLabel, null, entry.ModifiedText, null, entry.HumanSize));
                node.Tag = new NodeTag(null, entry.Path);
            }

            // Image 1 marks entry nodes; folder segment nodes created by GetParentNodes use image
            // 0.
            node.SelectedImageIndex = node.ImageIndex = 1;
            ApplyNodeColor(node, entry.IsDirectory, entry.Kind);
        }
    }

    /// <summary>
    /// Builds one row of padded text columns whose widths (35, 12, 20, 20, 18, then unpadded) match
    /// those used in InitializeHeader. A missing value is replaced by the resource text 19828.
    /// Example: name "a.txt" (5 chars) gets 30 spaces, so the kind column starts at position 35.
    /// </summary>
    private string FormatNodeText(string name, string kindLabel, string leftModified, string rightModified, string leftSize, string rightSize)
    {
        System.Text.StringBuilder text;
        text = new System.Text.StringBuilder(128);
        text.Append(name);
        // A name of 35 characters or more gets only two spaces, so the later columns of that row
        // shift right by the overflow.
        if (name.Length < 35)
        {
            text.Append(' ', 35 - name.Length);
        }
        else
        {
            text.Append(' ', 2);
        }

        text.Append(kindLabel);
        if (kindLabel.Length < 12)
        {
            text.Append(' ', 12 - kindLabel.Length);
        }

        if (leftModified != null)
        {
            text.Append(leftModified);
            if (leftModified.Length < 20)
            {
                text.Append(' ', 20 - leftModified.Length);
            }
        }
        else
        {
            text.Append(ResourceText.GetText(19828));
            text.Append(' ', 20 - ResourceText.GetText(19828).Length);
        }

        if (rightModified != null)
        {
            text.Append(rightModified);
            if (rightModified.Length < 20)
            {
                text.Append(' ', 20 - rightModified.Length);
            }
        }
        else
        {
            text.Append(ResourceText.GetText(19828));
            text.Append(' ', 20 - ResourceText.GetText(19828).Length);
        }

        if (leftSize != null)
        {
            text.Append(leftSize);
            if (leftSize.Length < 18)
            {
                text.Append(' ', 18 - leftSize.Length);
            }
        }
        else
        {
            text.Append(ResourceText.GetText(19828));
            // This padding is clamped at zero; the two modified-date placeholders above are not.
            text.Append(' ', System.Math.Max(0, 18 - ResourceText.GetText(19828).Length));
        }

        // The last column has no padding, as nothing follows it.
        if (rightSize != null)
        {
            text.Append(rightSize);
        }
        else
        {
            text.Append(ResourceText.GetText(19828));
        }

        return text.ToString();
    }

    /// <summary>
    /// Picks the text colour by kind. Unmatched directories and other unmatched entries get
    /// different colours, and any kind not listed throws ApplicationFailureException.
    /// </summary>
    private void ApplyNodeColor(System.Windows.Forms.TreeNode node, bool isDirectory, FileEntry.EntryKind kind)
    {
        switch (kind)
        {
            case FileEntry.EntryKind.Identical:
            {
                node.ForeColor = System.Drawing.Color.Black;
                break;
            }

            case FileEntry.EntryKind.Different:
            {
                node.ForeColor = System.Drawing.Color.Purple;
                break;
            }

            case FileEntry.EntryKind.Undetermined:
            {
                node.ForeColor = System.Drawing.Color.Orange;
                break;
            }

            case FileEntry.EntryKind.Unmatched:
            {
                if (isDirectory)
                {
                    node.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    node.ForeColor = System.Drawing.Color.Green;
                }

                break;
            }

            default:
            {
                throw new ApplicationFailureException(ResourceText.GetText(19823));
            }
        }
    }

    /// <summary>
    /// Walks entry.Segments from the root, using the nested folders maps to find an existing node
    /// for each segment or create one. It returns the child collection of the last segment, or the
    /// root collection if there are none. Example: segments ["a","b"] then ["a","c"] make one "a"
    /// node holding "b" and "c".
    /// </summary>
    private System.Windows.Forms.TreeNodeCollection GetParentNodes(FileEntry entry, System.Collections.Generic.Dictionary<string, TreeNodeEntry> folders)
    {
        TreeNodeEntry folder;
        System.Windows.Forms.TreeNodeCollection nodes;
        nodes = resultTree.Nodes;
        foreach (string segment in entry.Segments)
        {
            System.Windows.Forms.TreeNode folderNode;
            if (folders.TryGetValue(segment, out folder))
            {
                // Descend into the existing folder's own map and node collection, so the same name
                // under different parents stays separate.
                folders = folder.Children;
                nodes = folder.Node.Nodes;
            }
            else
            {
                // New folder nodes carry no Tag, so OpenSelectedEntry ignores them when they are
                // selected.
                folderNode = nodes.Add(segment);
                folderNode.ForeColor = System.Drawing.Color.Black;
                folderNode.SelectedImageIndex = folderNode.ImageIndex = 0;
                folder = new TreeNodeEntry(folderNode);
                folders.Add(segment, folder);
                folders = folder.Children;
                nodes = folderNode.Nodes;
            }
        }

        return nodes;
    }

    /// <summary>
    /// Builds the column header from the same widths as FormatNodeText and gives the tree and the
    /// header the same font and size (base size + 2), so the header lines up with the row text.
    /// </summary>
    private void InitializeHeader()
    {
        System.Drawing.Font baseFont;
        baseFont = resultTree.Font;
        resultTree.Font = new System.Drawing.Font(ResourceText.GetText(19718), baseFont.Size + 2f, baseFont.Style, baseFont.Unit);
        resultTree.ForeColor = System.Drawing.Color.Black;
        headerLabel.Font = new System.Drawing.Font(ResourceText.GetText(19718), baseFont.Size + 2f, baseFont.Style, baseFont.Unit);
        // The name column starts with a resource prefix and pads the whole string to 35.
        string nameColumn = ResourceText.GetText(19762) + StringTable.PassThrough(StringTable.Text029).PadRight(35);
        string kindColumn = StringTable.PassThrough(StringTable.Text030).PadRight(12);
        string leftModifiedColumn = StringTable.PassThrough(StringTable.Text031).PadRight(20);
        string rightModifiedColumn = StringTable.PassThrough(StringTable.Text032).PadRight(20);
        string leftSizeColumn = StringTable.PassThrough(StringTable.Text033).PadRight(18);
        // The last header column is left unpadded, as in FormatNodeText.
        string rightSizeColumn = StringTable.PassThrough(StringTable.Text034);
        System.Text.StringBuilder header;
        header = new System.Text.StringBuilder(nameColumn.Length + kindColumn.Length + leftModifiedColumn.Length + rightModifiedColumn.Length + leftSizeColumn.Length + rightSizeColumn.Length);
        header.Append(nameColumn);
        header.Append(kindColumn);
        header.Append(leftModifiedColumn);
        header.Append(rightModifiedColumn);
        header.Append(leftSizeColumn);
        header.Append(rightSizeColumn);
        headerLabel.Text = header.ToString();
    }

    /// <summary>
    /// Tells BuildTree whether Identical entries should be shown.
    /// </summary>
    private bool IsAllEntriesMode()
    {
        return modeComboBox.SelectedIndex == AllEntriesModeIndex;
    }

    private void SelectMode(Options.Mode mode)
    {
        // DropDownList prevents typed text, so SelectedIndex always refers to one of the added
        // items or -1.
        modeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        modeComboBox.SelectedIndex = (int)mode;
    }

    /// <summary>
    /// Applies display texts and also adds the two mode items; the item order defines
    /// AllEntriesModeIndex and DifferencesModeIndex.
    /// </summary>
    private void ApplyTexts()
    {
        leftFolderLabel.Text = StringTable.PassThrough(StringTable.Text012);
        rightFolderLabel.Text = StringTable.PassThrough(StringTable.Text013);
        leftBrowseButton.Text = StringTable.PassThrough(StringTable.Text014);
        compareButton.Text = StringTable.PassThrough(StringTable.Text016);
        rightBrowseButton.Text = StringTable.PassThrough(StringTable.Text015);
        modeComboBox.Items.Add(StringTable.PassThrough(StringTable.Text024));
        modeComboBox.Items.Add(StringTable.PassThrough(StringTable.Text025));
        includeSubDirCheckBox.Text = StringTable.PassThrough(StringTable.Text026);
        expandButton.Text = StringTable.PassThrough(StringTable.Text027);
        collapseButton.Text = StringTable.PassThrough(StringTable.Text028);
    }

    /// <summary>
    /// Shows a folder picker and copies the chosen path into the text box. This raises TextChanged
    /// and so clears shown results; the dialog is disposed on every path out.
    /// </summary>
    private void BrowseFolder(System.Windows.Forms.TextBox target, string description)
    {
        System.Windows.Forms.FolderBrowserDialog dialog;
        dialog = new System.Windows.Forms.FolderBrowserDialog();
        try
        {
            dialog.Description = description;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // If setting the text fails, a message is shown instead of letting the
                    // exception escape.
                    target.Text = dialog.SelectedPath;
                }
                catch
                {
                    CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text005));
                }
            }
        }
        finally
        {
            if (dialog != null)
            {
                dialog.Dispose();
            }
        }
    }

    /// <summary>
    /// Resolves a path through DirectoryInfo, so a relative path resolves against the current
    /// directory. Input the constructor rejects, such as an empty string, returns null instead of
    /// throwing.
    /// </summary>
    private string GetFullPath(string path)
    {
        string fullPath;
        fullPath = null;
        try
        {
            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(path);
            fullPath = directory.FullName;
        }
        catch
        {
            fullPath = null;
        }

        return fullPath;
    }

    /// <summary>
    /// Returns true when either folder cannot be resolved or does not exist, after showing one
    /// message. The left folder is checked first, so only the first problem found is reported.
    /// </summary>
    private bool HasInvalidFolders()
    {
        bool failed;
        failed = false;
        try
        {
            string leftFolder = leftFolderTextBox.Text.Trim();
            string rightFolder = rightFolderTextBox.Text.Trim();
            leftFolder = GetFullPath(leftFolder);
            rightFolder = GetFullPath(rightFolder);
            if (leftFolder == null)
            {
                CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text006));
                return true;
            }

            if (rightFolder == null)
            {
                CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text007));
                return true;
            }

            // GetFullPath only resolves the text; existence is checked separately here.
            if (!System.IO.Directory.Exists(leftFolder))
            {
                CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text006));
                return true;
            }

            if (!System.IO.Directory.Exists(rightFolder))
            {
                CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text007));
                return true;
            }
        }
        catch (System.Exception ex)
        {
            CharClassifier.ShowMessage(ex.Message);
            failed = true;
        }

        return failed;
    }

    /// <summary>
    /// Started as the ProgressForm's action, so the scan runs on its own thread while the modal
    /// dialog stays responsive.
    /// </summary>
    public void LoadInBackground()
    {
        System.Threading.Thread worker = new System.Threading.Thread(new System.Threading.ThreadStart(RunLoad));
        worker.Start();
    }

    /// <summary>
    /// Runs on the worker thread. It passes the shared entry collections and the current
    /// subdirectory setting to the scanner, then starts it with the open progress dialog.
    /// </summary>
    public void RunLoad()
    {
        string leftFolder = GetFullPath(leftFolderTextBox.Text.Trim());
        string rightFolder = GetFullPath(rightFolderTextBox.Text.Trim());
        activeJob = new DirectoryScanner(leftFolder, rightFolder, entries, entryIndex, includeSubDirCheckBox.Checked);
        activeJob.Start(progressForm);
    }

    /// <summary>
    /// Persists the trimmed text as typed, not the resolved full path, and reports the pair through
    /// foldersChanged.
    /// </summary>
    private void SaveFolders()
    {
        string leftFolder = leftFolderTextBox.Text.Trim();
        string rightFolder = rightFolderTextBox.Text.Trim();
        AppSettings.Directory1 = leftFolder;
        AppSettings.Directory2 = rightFolder;
        foldersChanged.Invoke(leftFolder, rightFolder);
    }

    /// <summary>
    /// Runs one full comparison: it checks the folders, saves them, clears old results, runs the
    /// scan behind a modal ProgressForm and then reads the job's report. The outer finally disposes
    /// the dialog and clears activeJob on every path, including exceptions.
    /// </summary>
    private void CompareFolders()
    {
        if (HasInvalidFolders())
        {
            return;
        }

        SaveFolders();
        try
        {
            DiffReportBase.Utilities result;
            try
            {
                // Forced clear so the scanner starts from empty collections even if no tree was
                // loaded yet.
                ResetResults(true);
                progressForm = new ProgressForm { ActionInvoker = new System.Windows.Forms.MethodInvoker(LoadInBackground) };
                progressForm.ShowDialog();
                // A null job means the worker never created one, and nothing is reported.
                if (activeJob != null)
                {
                    if (!activeJob.IsFinished)
                    {
                        CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text123));
                    }
                    else
                    {
                        result = activeJob.Report;
                        if (result.Aborted)
                        {
                            CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text124));
                        }
                        else
                        {
                            if (result.Failed)
                            {
                                CharClassifier.ShowMessage(string.Concat(new string[] { result.ErrorType, ResourceText.GetText(19752), result.ErrorMessage, ResourceText.GetText(19754), result.StackTrace }));
                            }
                            else
                            {
                                // Recorded only on success, for
                                // IncludeSubDirCheckBox_CheckedChanged to decide whether a rescan
                                // is needed.
                                loadedWithSubDirs = includeSubDirCheckBox.Checked;
                                PopulateTree();
                            }

                            // The log is shown after a failure as well as after success, but not
                            // after an abort.
                            if (result.Log != null)
                            {
                                CharClassifier.ShowReport(result.Log);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                CharClassifier.ShowMessage(string.Concat(new string[] { ex.GetType().ToString(), ResourceText.GetText(19752), ex.Message, ResourceText.GetText(19754), ex.StackTrace }));
            }
        }
        finally
        {
            if (progressForm != null)
            {
                progressForm.Dispose();
            }

            progressForm = null;
            activeJob = null;
        }
    }

    /// <summary>
    /// Runs as the export ProgressForm's action. It builds DownloadSettings from mainWindow and the
    /// texts stashed by Export, then hands them to a worker thread as its start parameter.
    /// </summary>
    public void StartExport()
    {
        DownloadSettings settings;
        System.Threading.Thread worker;
        CharClassifier.Reset();
        settings = mainWindow.CreateDownloadSettings(false, exportRelativePath);
        settings.OriginalText = exportLeftText;
        settings.ModifiedText = exportRightText;
        worker = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ExportWorker));
        worker.Start(settings);
    }

    /// <summary>
    /// Runs on the worker thread; it stores the session in activeJob so Export can read its report
    /// after the dialog closes.
    /// </summary>
    public void ExportWorker(object settings)
    {
        activeJob = new ExportSession((DownloadSettings)settings);
        activeJob.Start(progressForm);
    }

    /// <summary>
    /// Runs an export with the same dialog-and-report pattern as CompareFolders but never touches
    /// the tree. The arguments are stored in fields because StartExport takes none.
    /// </summary>
    private void Export(string leftText, string rightText, string relativePath)
    {
        try
        {
            DiffReportBase.Utilities result;
            try
            {
                mainWindow.PrepareExport();
                exportLeftText = leftText;
                exportRightText = rightText;
                exportRelativePath = relativePath;
                progressForm = new ProgressForm { ActionInvoker = new System.Windows.Forms.MethodInvoker(StartExport) };
                progressForm.ShowDialog();
                if (activeJob != null)
                {
                    if (!activeJob.IsFinished)
                    {
                        CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text123));
                    }
                    else
                    {
                        result = activeJob.Report;
                        if (result.Aborted)
                        {
                            CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text124));
                        }
                        else
                        {
                            if (result.Failed)
                            {
                                CharClassifier.ShowMessage(string.Concat(new string[] { result.ErrorType, ResourceText.GetText(19757), result.ErrorMessage, ResourceText.GetText(19746), result.StackTrace }));
                            }

                            if (result.Log != null)
                            {
                                CharClassifier.ShowReport(result.Log);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                CharClassifier.ShowMessage(string.Concat(new string[] { ex.GetType().ToString(), ResourceText.GetText(19757), ex.Message, ResourceText.GetText(19746), ex.StackTrace }));
            }
        }
        finally
        {
            if (progressForm != null)
            {
                progressForm.Dispose();
            }

            progressForm = null;
            activeJob = null;
        }
    }

    /// <summary>
    /// Returns the text from the last dot to the end, dot included, or null when there is no dot or
    /// nothing follows it. Example: "file.txt" gives ".txt" and "file." gives null.
    /// </summary>
    private string GetExtension(string path)
    {
        if (path == null)
        {
            return null;
        }

        int dotIndex = path.LastIndexOf('.');
        int length = path.Length - dotIndex;
        if (dotIndex == -1)
        {
            return null;
        }

        if (length < 2)
        {
            return null;
        }

        return path.Substring(dotIndex, length);
    }

    /// <summary>
    /// An extension from either side found in the secondary table makes the pair not comparable.
    /// One found in the tertiary table also sets isRestricted; the tertiary loop runs even after a
    /// secondary match. Matching ignores case, and a null path contributes no extension.
    /// </summary>
    private bool IsComparable(string leftPath, string rightPath, out bool isRestricted)
    {
        bool comparable = true;
        isRestricted = false;
        try
        {
            string leftExtension = GetExtension(leftPath);
            string rightExtension = GetExtension(rightPath);
            int secondaryCount = HtmlTemplates.SecondaryLookupTable.Length;
            int tertiaryCount = HtmlTemplates.TertiaryLookupTable.Length;
            for (int i = 0; i < secondaryCount; i++)
            {
                string extension = HtmlTemplates.SecondaryLookupTable[i];
                if ((leftExtension != null && leftExtension.Equals(extension, System.StringComparison.OrdinalIgnoreCase)) ||
                    (rightExtension != null && rightExtension.Equals(extension, System.StringComparison.OrdinalIgnoreCase)))
                {
                    comparable = false;
                    break;
                }
            }

            for (int i = 0; i < tertiaryCount; i++)
            {
                string extension = HtmlTemplates.TertiaryLookupTable[i];
                if ((leftExtension != null && leftExtension.Equals(extension, System.StringComparison.OrdinalIgnoreCase)) ||
                    (rightExtension != null && rightExtension.Equals(extension, System.StringComparison.OrdinalIgnoreCase)))
                {
                    isRestricted = true;
                    comparable = false;
                    break;
                }
            }
        }
        catch
        {
        }

        return comparable;
    }

    /// <summary>
    /// Opens the selected entry: it checks readiness and selection, applies the extension rules,
    /// reads whichever files exist and passes both texts to Export. Folder nodes have no Tag and do
    /// nothing.
    /// </summary>
    private void OpenSelectedEntry()
    {
        if (!mainWindow.IsReady())
        {
            return;
        }

        System.Windows.Forms.TreeNode node = resultTree.SelectedNode;
        if (node == null || node.Tag == null)
        {
            return;
        }

        NodeTag tag = (NodeTag)node.Tag;
        string leftPath = tag.LeftPath;
        string rightPath = tag.RightPath;
        // A side with no path stays as an empty string, so an unmatched entry compares against
        // empty text.
        string leftContent = "";
        string rightContent = "";
        bool isRestricted;
        bool comparable = IsComparable(leftPath, rightPath, out isRestricted);
        // A restricted extension shows the AboutForm instead of comparing, and the form is
        // disposed when it closes.
        if (isRestricted)
        {
            using (AboutForm aboutForm = new AboutForm())
            {
                aboutForm.ShowDialog();
            }

            return;
        }

        if (!comparable)
        {
            CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text035));
            return;
        }

        // Computed from both paths, either of which may be null for unmatched entries.
        string relativePath = PathResolver.RelativePath(leftPath, rightPath);
        if (leftPath != null)
        {
            leftContent = FileDialogLoader.ReadFileText(leftPath);
        }

        if (rightPath != null)
        {
            rightContent = FileDialogLoader.ReadFileText(rightPath);
        }

        Export(leftContent, rightContent, relativePath);
    }

    private void CompareButton_Click(object sender, System.EventArgs e)
    {
        CompareFolders();
    }

    private void LeftBrowseButton_Click(object sender, System.EventArgs e)
    {
        BrowseFolder(leftFolderTextBox, StringTable.PassThrough(StringTable.Text017));
    }

    private void RightBrowseButton_Click(object sender, System.EventArgs e)
    {
        BrowseFolder(rightFolderTextBox, StringTable.PassThrough(StringTable.Text018));
    }

    /// <summary>
    /// Editing either folder drops the current results, since they no longer match the text shown.
    /// </summary>
    private void LeftFolderTextBox_TextChanged(object sender, System.EventArgs e)
    {
        ResetResults(false);
    }

    private void RightFolderTextBox_TextChanged(object sender, System.EventArgs e)
    {
        ResetResults(false);
    }

    /// <summary>
    /// Reports the close to the owner through the callback given to the constructor.
    /// </summary>
    private void SearchForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
    {
        closedCallback.Invoke();
    }

    private void ModeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        int index = modeComboBox.SelectedIndex;
        // Only the two known positions are saved and reported; -1, which the box can hold before
        // an item is chosen, is skipped.
        if (index == AllEntriesModeIndex || modeComboBox.SelectedIndex == DifferencesModeIndex)
        {
            AppSettings.ViewMode = (Options.Mode)modeComboBox.SelectedIndex;
            optionChanged.Invoke(includeSubDirCheckBox.Checked, (Options.Mode)modeComboBox.SelectedIndex);
        }

        // The mode is only a display filter, so rebuilding from the existing entries is enough.
        if (resultsLoaded)
        {
            PopulateTree();
        }
    }

    /// <summary>
    /// Saves the setting and then refreshes the results. Turning subdirectories off, or turning
    /// them on when the last scan already included them, only rebuilds the tree. Turning them on
    /// after a scan without them runs a new comparison, since deeper entries were never scanned.
    /// </summary>
    private void IncludeSubDirCheckBox_CheckedChanged(object sender, System.EventArgs e)
    {
        AppSettings.IncludeSubDir = includeSubDirCheckBox.Checked;
        int index = modeComboBox.SelectedIndex;
        if (index == AllEntriesModeIndex || modeComboBox.SelectedIndex == DifferencesModeIndex)
        {
            optionChanged.Invoke(includeSubDirCheckBox.Checked, (Options.Mode)modeComboBox.SelectedIndex);
        }

        // With nothing loaded there is no tree to refresh.
        if (!resultsLoaded)
        {
            return;
        }

        if (!includeSubDirCheckBox.Checked || loadedWithSubDirs)
        {
            PopulateTree();
            return;
        }

        CompareFolders();
    }

    private void ExpandButton_Click(object sender, System.EventArgs e)
    {
        try
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            ExpandNodes(resultTree.Nodes, true);
        }
        finally
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }

    private void CollapseButton_Click(object sender, System.EventArgs e)
    {
        try
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            CollapseNodes(resultTree.Nodes, true);
        }
        finally
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// Double-click and Enter both lead to OpenSelectedEntry, with a wait cursor for the file
    /// reads.
    /// </summary>
    private void ResultTree_DoubleClick(object sender, System.EventArgs e)
    {
        try
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            OpenSelectedEntry();
        }
        finally
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }

    private void ResultTree_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        // Only Enter opens the entry; other keys keep their default tree behaviour.
        if (e.KeyChar == '\r')
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                OpenSelectedEntry();
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Disposes the container holding the image list, then the form's own controls through the base
    /// class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out the controls. The folder table puts the two text boxes in the
    /// percentage columns, with the browse and compare buttons in auto-size columns between them.
    /// The options panel flows right to left. The tree fills the area left below the folder table,
    /// options panel and header, stacked at y = 0, 50, 79 and 92. Image list entries 0 and 1 are
    /// the folder and entry images used by BuildTree and GetParentNodes.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources;
        components = new System.ComponentModel.Container();
        resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
        folderTable = new System.Windows.Forms.TableLayoutPanel();
        leftFolderLabel = new System.Windows.Forms.Label();
        rightFolderLabel = new System.Windows.Forms.Label();
        leftFolderTextBox = new System.Windows.Forms.TextBox();
        leftBrowseButton = new System.Windows.Forms.Button();
        compareButton = new System.Windows.Forms.Button();
        rightFolderTextBox = new System.Windows.Forms.TextBox();
        rightBrowseButton = new System.Windows.Forms.Button();
        nodeImageList = new System.Windows.Forms.ImageList(components);
        optionsPanel = new System.Windows.Forms.FlowLayoutPanel();
        modeComboBox = new System.Windows.Forms.ComboBox();
        includeSubDirCheckBox = new System.Windows.Forms.CheckBox();
        collapseButton = new System.Windows.Forms.Button();
        expandButton = new System.Windows.Forms.Button();
        resultTree = new System.Windows.Forms.TreeView();
        headerPanel = new System.Windows.Forms.TableLayoutPanel();
        headerLabel = new System.Windows.Forms.Label();
        folderTable.SuspendLayout();
        optionsPanel.SuspendLayout();
        headerPanel.SuspendLayout();
        this.SuspendLayout();
        folderTable.AutoSize = true;
        folderTable.ColumnCount = 5;
        folderTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.81482f));
        folderTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        folderTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        folderTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.18518f));
        folderTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        folderTable.Controls.Add(leftFolderLabel, 0, 0);
        folderTable.Controls.Add(rightFolderLabel, 3, 0);
        folderTable.Controls.Add(leftFolderTextBox, 0, 1);
        folderTable.Controls.Add(leftBrowseButton, 1, 1);
        folderTable.Controls.Add(compareButton, 2, 1);
        folderTable.Controls.Add(rightFolderTextBox, 3, 1);
        folderTable.Controls.Add(rightBrowseButton, 4, 1);
        folderTable.Dock = System.Windows.Forms.DockStyle.Top;
        folderTable.Location = new System.Drawing.Point(0, 0);
        folderTable.Name = ResourceText.GetText(19342);
        folderTable.RowCount = 2;
        folderTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
        folderTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
        folderTable.Size = new System.Drawing.Size(784, 50);
        folderTable.TabIndex = 0;
        leftFolderLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        leftFolderLabel.AutoSize = true;
        leftFolderLabel.Location = new System.Drawing.Point(8, 8);
        leftFolderLabel.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
        leftFolderLabel.Name = ResourceText.GetText(19266);
        leftFolderLabel.Size = new System.Drawing.Size(214, 13);
        leftFolderLabel.TabIndex = 0;
        leftFolderLabel.Text = ResourceText.GetText(19314);
        rightFolderLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        rightFolderLabel.AutoSize = true;
        rightFolderLabel.Location = new System.Drawing.Point(479, 8);
        rightFolderLabel.Margin = new System.Windows.Forms.Padding(8, 8, 8, 0);
        rightFolderLabel.Name = ResourceText.GetText(19520);
        rightFolderLabel.Size = new System.Drawing.Size(215, 13);
        rightFolderLabel.TabIndex = 4;
        rightFolderLabel.Text = ResourceText.GetText(19568);
        leftFolderTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        leftFolderTextBox.Location = new System.Drawing.Point(8, 25);
        leftFolderTextBox.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
        leftFolderTextBox.Name = ResourceText.GetText(19308);
        leftFolderTextBox.Size = new System.Drawing.Size(214, 20);
        leftFolderTextBox.TabIndex = 1;
        leftFolderTextBox.TextChanged += new System.EventHandler(LeftFolderTextBox_TextChanged);
        leftBrowseButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
        leftBrowseButton.AutoSize = true;
        leftBrowseButton.Location = new System.Drawing.Point(233, 24);
        leftBrowseButton.Name = ResourceText.GetText(19218);
        leftBrowseButton.Size = new System.Drawing.Size(75, 23);
        leftBrowseButton.TabIndex = 2;
        leftBrowseButton.Text = ResourceText.GetText(19607);
        leftBrowseButton.UseVisualStyleBackColor = true;
        leftBrowseButton.Click += new System.EventHandler(LeftBrowseButton_Click);
        compareButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
        compareButton.AutoSize = true;
        compareButton.Location = new System.Drawing.Point(335, 24);
        compareButton.Margin = new System.Windows.Forms.Padding(24, 3, 24, 3);
        compareButton.Name = ResourceText.GetText(19599);
        compareButton.Size = new System.Drawing.Size(112, 23);
        compareButton.TabIndex = 3;
        compareButton.Text = ResourceText.GetText(19474);
        compareButton.UseVisualStyleBackColor = true;
        compareButton.Click += new System.EventHandler(CompareButton_Click);
        rightFolderTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        rightFolderTextBox.Location = new System.Drawing.Point(479, 25);
        rightFolderTextBox.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
        rightFolderTextBox.Name = ResourceText.GetText(19461);
        rightFolderTextBox.Size = new System.Drawing.Size(215, 20);
        rightFolderTextBox.TabIndex = 5;
        rightFolderTextBox.TextChanged += new System.EventHandler(RightFolderTextBox_TextChanged);
        rightBrowseButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
        rightBrowseButton.AutoSize = true;
        rightBrowseButton.Location = new System.Drawing.Point(706, 24);
        rightBrowseButton.Name = ResourceText.GetText(19446);
        rightBrowseButton.Size = new System.Drawing.Size(75, 23);
        rightBrowseButton.TabIndex = 6;
        rightBrowseButton.Text = ResourceText.GetText(19499);
        rightBrowseButton.UseVisualStyleBackColor = true;
        rightBrowseButton.Click += new System.EventHandler(RightBrowseButton_Click);
        nodeImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject(ResourceText.GetText(19491));
        nodeImageList.TransparentColor = System.Drawing.Color.Transparent;
        nodeImageList.Images.SetKeyName(0, ResourceText.GetText(19412));
        nodeImageList.Images.SetKeyName(1, ResourceText.GetText(19396));
        optionsPanel.AutoSize = true;
        optionsPanel.Controls.Add(modeComboBox);
        optionsPanel.Controls.Add(includeSubDirCheckBox);
        optionsPanel.Controls.Add(collapseButton);
        optionsPanel.Controls.Add(expandButton);
        optionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
        optionsPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
        optionsPanel.Location = new System.Drawing.Point(0, 50);
        optionsPanel.Name = ResourceText.GetText(19388);
        optionsPanel.Size = new System.Drawing.Size(784, 29);
        optionsPanel.TabIndex = 2;
        modeComboBox.FormattingEnabled = true;
        modeComboBox.Location = new System.Drawing.Point(631, 3);
        modeComboBox.Name = ResourceText.GetText(19254);
        modeComboBox.Size = new System.Drawing.Size(150, 21);
        modeComboBox.TabIndex = 3;
        modeComboBox.SelectedIndexChanged += new System.EventHandler(ModeComboBox_SelectedIndexChanged);
        includeSubDirCheckBox.AutoSize = true;
        includeSubDirCheckBox.Location = new System.Drawing.Point(494, 3);
        includeSubDirCheckBox.Name = ResourceText.GetText(19163);
        includeSubDirCheckBox.Size = new System.Drawing.Size(131, 17);
        includeSubDirCheckBox.TabIndex = 4;
        includeSubDirCheckBox.Text = ResourceText.GetText(19638);
        includeSubDirCheckBox.UseVisualStyleBackColor = true;
        includeSubDirCheckBox.CheckedChanged += new System.EventHandler(IncludeSubDirCheckBox_CheckedChanged);
        collapseButton.AutoSize = true;
        collapseButton.Location = new System.Drawing.Point(394, 3);
        collapseButton.Name = ResourceText.GetText(19550);
        collapseButton.Size = new System.Drawing.Size(94, 23);
        collapseButton.TabIndex = 5;
        collapseButton.Text = ResourceText.GetText(19744);
        collapseButton.UseVisualStyleBackColor = true;
        collapseButton.Click += new System.EventHandler(CollapseButton_Click);
        expandButton.AutoSize = true;
        expandButton.Location = new System.Drawing.Point(298, 3);
        expandButton.Name = ResourceText.GetText(19670);
        expandButton.Size = new System.Drawing.Size(90, 23);
        expandButton.TabIndex = 6;
        expandButton.Text = ResourceText.GetText(19424);
        expandButton.UseVisualStyleBackColor = true;
        expandButton.Click += new System.EventHandler(ExpandButton_Click);
        resultTree.Dock = System.Windows.Forms.DockStyle.Fill;
        resultTree.ImageIndex = 0;
        resultTree.ImageList = nodeImageList;
        resultTree.Location = new System.Drawing.Point(0, 92);
        resultTree.Name = ResourceText.GetText(19344);
        resultTree.SelectedImageIndex = 0;
        resultTree.Size = new System.Drawing.Size(784, 472);
        resultTree.TabIndex = 3;
        resultTree.DoubleClick += new System.EventHandler(ResultTree_DoubleClick);
        resultTree.KeyPress += new System.Windows.Forms.KeyPressEventHandler(ResultTree_KeyPress);
        headerPanel.AutoSize = true;
        headerPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        headerPanel.ColumnCount = 1;
        headerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        headerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
        headerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
        headerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
        headerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
        headerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
        headerPanel.Controls.Add(headerLabel, 0, 0);
        headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
        headerPanel.Location = new System.Drawing.Point(0, 79);
        headerPanel.Name = ResourceText.GetText(19363);
        headerPanel.RowCount = 1;
        headerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
        headerPanel.Size = new System.Drawing.Size(784, 13);
        headerPanel.TabIndex = 4;
        headerLabel.AutoSize = true;
        headerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        headerLabel.Location = new System.Drawing.Point(3, 0);
        headerLabel.Name = ResourceText.GetText(19212);
        headerLabel.Size = new System.Drawing.Size(778, 13);
        headerLabel.TabIndex = 0;
        headerLabel.Text = ResourceText.GetText(19554);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(784, 564);
        this.Controls.Add(resultTree);
        this.Controls.Add(headerPanel);
        this.Controls.Add(optionsPanel);
        this.Controls.Add(folderTable);
        Icon = (System.Drawing.Icon)resources.GetObject(ResourceText.GetText(19557));
        this.MinimumSize = new System.Drawing.Size(640, 480);
        this.Name = ResourceText.GetText(19706);
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = ResourceText.GetText(19683);
        FormClosed += new System.Windows.Forms.FormClosedEventHandler(SearchForm_FormClosed);
        folderTable.ResumeLayout(false);
        folderTable.PerformLayout();
        optionsPanel.ResumeLayout(false);
        optionsPanel.PerformLayout();
        headerPanel.ResumeLayout(false);
        headerPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// One folder node in the tree plus a map from child segment name to its entry. GetParentNodes
    /// uses this map to reuse existing folder nodes while walking a path.
    /// </summary>
    private sealed class TreeNodeEntry
    {
        public System.Windows.Forms.TreeNode Node;
        public System.Collections.Generic.Dictionary<string, TreeNodeEntry>
            Children = new System.Collections.Generic.Dictionary<string, TreeNodeEntry>();
        public TreeNodeEntry(System.Windows.Forms.TreeNode node)
        {
            Node = node;
        }

        /// <summary>
        /// Dictionary.Add throws if the name is already present.
        /// </summary>
        public void AddChild(string name, TreeNodeEntry child)
        {
            Children.Add(name, child);
        }
    }

    /// <summary>
    /// Stored in each entry node's Tag and read back by OpenSelectedEntry. One of the two paths is
    /// null for unmatched entries, and both are set for matched kinds.
    /// </summary>
    private sealed class NodeTag
    {
        public string LeftPath;
        public string RightPath;
        public NodeTag(string leftPath, string rightPath)
        {
            LeftPath = leftPath;
            RightPath = rightPath;
        }
    }
}
