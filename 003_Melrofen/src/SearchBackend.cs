/*
 * Builds the main window, which puts two rich text editors side by side under a menu whose items
 * load files, run a comparison, and open the option, colour, export, folder and about dialogs. A
 * comparison runs as follows. Compare shows a modal ProgressForm that is given StartCompare.
 * StartCompare reads the editors into a DownloadSettings and starts a worker thread. That thread
 * stores an ExportSession in activeJob and runs it, and Compare reads the job's report once the
 * dialog closes. The settings dialogs read their values from AppSettings and write them back only
 * on OK. The folder window's choices are kept in fields, so it reopens as it was left.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The main window: the original text and the modified one side by side. It compares them into a
/// report, opens the settings dialogs and the folder comparison, and builds the settings of every
/// comparison from AppSettings.
/// </summary>
internal class SearchBackend : Form
{
    /// <summary>
    /// Written by the worker thread in CompareWorker and read on the window's thread in Compare
    /// after the dialog closes, so it is volatile. It is null outside a comparison, because
    /// Compare's finally clears it.
    /// </summary>
    private volatile DiffReportBase activeJob;
    /// <summary>
    /// Non-null only while Compare runs, which is what IsReady reports. CompareWorker passes it to
    /// the job.
    /// </summary>
    private volatile ProgressForm progressForm;
    private SearchForm searchForm;
    /// <summary>
    /// The next four fields hold the folder window's state. They start from AppSettings in the
    /// constructor, are updated by its callbacks, and are handed back to it each time it opens.
    /// Nothing here writes them back to AppSettings.
    /// </summary>
    private bool includeSubDir;
    private Options.Mode viewMode;
    private string leftFolder;
    private string rightFolder;
    /// <summary>
    /// Holds the options of the last export configuration dialog closed with OK, and stays null
    /// until then.
    /// </summary>
    private DiffOptions exportOptions;
    private IContainer components;
    private MenuStrip menu;
    private SplitContainer editors;
    private RichTextBox originalEditor;
    private RichTextBox modifiedEditor;

    /// <summary>
    /// The signature of the callback through which the folder window reports its subfolder and view
    /// choices.
    /// </summary>
    public delegate void OptionChangedHandler(bool includeSubDir, Options.Mode mode);

    /// <summary>
    /// The signature of the callback through which the folder window reports its two folders.
    /// </summary>
    public delegate void PathPairHandler(string left, string right);

    public SearchBackend()
    {
        // Builds the controls before the folder state is loaded. No other setting is cached here,
        // because each comparison reads AppSettings afresh.
        InitializeComponent();
        includeSubDir = AppSettings.IncludeSubDir;
        viewMode = AppSettings.ViewMode;
        leftFolder = AppSettings.Directory1;
        rightFolder = AppSettings.Directory2;
    }

    /// <summary>
    /// The settings of one comparison, in the order of the DownloadSettings constructor. With
    /// fromEditors the two texts are the editors'; otherwise the caller sets them.
    /// </summary>
    public DownloadSettings CreateDownloadSettings(bool fromEditors, string relativePath)
    {
        // The arguments are positional and many share a type, so swapping two bools or two colours
        // still compiles but changes the comparison. With fromEditors false both texts are null,
        // and callers set OriginalText and ModifiedText afterwards, as the tests do.
        return new DownloadSettings(fromEditors ? originalEditor.Text : null, fromEditors ? modifiedEditor.Text : null,
            AppSettings.ShowDiffsTogether, AppSettings.LineNumbering, AppSettings.OutputSpacing, AppSettings.LookForMoves,
            AppSettings.MinAdjacentMatchesForMove, AppSettings.AlgorithmLevel, AppSettings.CompareDirShow,
            AppSettings.ShowIdenticalParagraphs, AppSettings.NumberLinesOfContext, AppSettings.IgnoreCase,
            AppSettings.UseVerticalFrames, AppSettings.UseStrikeThru, AppSettings.UseLineUnder, AppSettings.DeletedColor,
            AppSettings.AddedColor, AppSettings.MovedUpColor, AppSettings.MovedDownColor, AppSettings.NotChangedColor,
            AppSettings.LocalReorderColor1, AppSettings.LocalReorderColor2, AppSettings.LineNumberColor,
            AppSettings.BackgroundColor, relativePath, null);
    }

    /// <summary>
    /// False while this window runs a comparison of its own.
    /// </summary>
    public bool IsReady()
    {
        // True before any comparison and again after Compare's finally has cleared the dialog.
        return progressForm == null;
    }

    /// <summary>
    /// Commits an edit in progress in this window before the folder window runs a comparison.
    /// </summary>
    public void PrepareExport()
    {
        // Validate commits the focused control's pending edit, so the folder window compares with
        // current values.
        Validate();
    }

    /// <summary>
    /// Runs the comparison of the two editors under the progress dialog, as SearchForm.Export runs
    /// the comparison of a file pair, and reports a failure, a cancellation or an error.
    /// </summary>
    private void Compare()
    {
        try
        {
            // ShowDialog blocks this method until the dialog closes. The job itself runs on the
            // thread started by StartCompare.
            progressForm = new ProgressForm { ActionInvoker = new MethodInvoker(StartCompare) };
            progressForm.ShowDialog(this);
            // If the dialog closes before the worker has assigned activeJob, nothing is reported.
            if (activeJob != null)
            {
                DiffReportBase.Utilities result = activeJob.Report;
                // The checks run in order: an unfinished job is reported first, then an aborted
                // one, then a failed one. A finished job that did not fail shows no message.
                if (!activeJob.IsFinished)
                {
                    CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text123));
                }
                else if (result.Aborted)
                {
                    CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text124));
                }
                else if (result.Failed)
                {
                    // The message joins the error's type, message and stack trace with two
                    // separator texts.
                    CharClassifier.ShowMessage(string.Concat(result.ErrorType, ResourceText.GetText(19757), result.ErrorMessage, ResourceText.GetText(19746), result.StackTrace));
                }
            }
        }
        catch (Exception ex)
        {
            // Catches exceptions raised on this thread, such as from creating or showing the
            // dialog. Errors inside the job come back through its report instead.
            CharClassifier.ShowMessage(string.Concat(ex.GetType().ToString(), ResourceText.GetText(19757), ex.Message, ResourceText.GetText(19746), ex.StackTrace));
        }
        finally
        {
            progressForm.Dispose();
            // Clearing both fields makes IsReady true again, so the next comparison starts clean.
            progressForm = null;
            activeJob = null;
        }
    }

    public void StartCompare()
    {
        CharClassifier.Reset();
        // The editors' texts are read here, before the thread starts, so the worker only sees the
        // settings object and never touches the controls.
        DownloadSettings settings = CreateDownloadSettings(true, null);
        // A new thread runs each comparison. IsBackground is not set, so the thread keeps the
        // process alive until the job returns.
        new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(CompareWorker)).Start(settings);
    }

    public void CompareWorker(object settings)
    {
        // activeJob is assigned on the worker thread, and the dialog is passed to Start.
        activeJob = new ExportSession((DownloadSettings)settings);
        activeJob.Start(progressForm);
    }

    private void ShowPageOptions()
    {
        // The dialog opens with the current nine values. Only OK writes them back, so Cancel
        // leaves AppSettings unchanged.
        using (PageOptionsForm form = new PageOptionsForm(AppSettings.OutputSpacing, AppSettings.LookForMoves, AppSettings.MinAdjacentMatchesForMove, AppSettings.AlgorithmLevel, AppSettings.CompareDirShow, AppSettings.ShowDiffsTogether, AppSettings.NumberLinesOfContext, AppSettings.IgnoreCase, AppSettings.UseVerticalFrames))
        {
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                AppSettings.OutputSpacing = form.OutputSpacing;
                AppSettings.LookForMoves = form.LookForMoves;
                AppSettings.MinAdjacentMatchesForMove = form.MinAdjacentMatchesForMove;
                AppSettings.AlgorithmLevel = form.AlgorithmLevel;
                AppSettings.CompareDirShow = form.CompareDirShow;
                AppSettings.ShowDiffsTogether = form.ShowDiffsTogether;
                AppSettings.NumberLinesOfContext = form.NumberLinesOfContext;
                AppSettings.IgnoreCase = form.IgnoreCase;
                AppSettings.UseVerticalFrames = form.UseVerticalFrames;
            }
        }
    }

    private void ShowColorOptions()
    {
        // The same pattern with the eleven colour and decoration settings.
        using (ColorOptionsForm form = new ColorOptionsForm(AppSettings.UseStrikeThru, AppSettings.UseLineUnder, AppSettings.DeletedColor, AppSettings.AddedColor, AppSettings.MovedUpColor, AppSettings.MovedDownColor, AppSettings.NotChangedColor, AppSettings.LocalReorderColor1, AppSettings.LocalReorderColor2, AppSettings.LineNumberColor, AppSettings.BackgroundColor))
        {
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                AppSettings.UseStrikeThru = form.UseStrikeThru;
                AppSettings.UseLineUnder = form.UseLineUnder;
                AppSettings.DeletedColor = form.DeletedColor;
                AppSettings.AddedColor = form.AddedColor;
                AppSettings.MovedUpColor = form.MovedUpColor;
                AppSettings.MovedDownColor = form.MovedDownColor;
                AppSettings.NotChangedColor = form.NotChangedColor;
                AppSettings.LocalReorderColor1 = form.LocalReorderColor1;
                AppSettings.LocalReorderColor2 = form.LocalReorderColor2;
                AppSettings.LineNumberColor = form.LineNumberColor;
                AppSettings.BackgroundColor = form.BackgroundColor;
            }
        }
    }

    private void ShowExportOptions()
    {
        // The dialog always starts from the Default report style, not from the last accepted
        // exportOptions.
        using (ExportConfigurationForm form = new ExportConfigurationForm(DiffOptions.ReportStyle.Default))
        {
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                exportOptions = form.Options;
            }
        }
    }

    /// <summary>
    /// Opens the folder window, or brings it to the front; it reports its choices back through the
    /// two handlers, so it opens again as it was left.
    /// </summary>
    private void ShowFolders()
    {
        // At most one folder window is open at a time. OnFoldersClosed clears the field, so the
        // next call creates a new window with the saved state.
        if (searchForm == null)
        {
            searchForm = new SearchForm(new MethodInvoker(OnFoldersClosed), includeSubDir, viewMode, leftFolder, rightFolder, new OptionChangedHandler(OnFolderOptionChanged), new PathPairHandler(OnFoldersChanged), this);
            searchForm.Show(this);
        }
        searchForm.Activate();
    }

    private void OnFoldersClosed()
    {
        searchForm = null;
    }

    private void OnFolderOptionChanged(bool subDirectories, Options.Mode mode)
    {
        includeSubDir = subDirectories;
        viewMode = mode;
    }

    private void OnFoldersChanged(string left, string right)
    {
        leftFolder = left;
        rightFolder = right;
    }

    private void ShowAbout()
    {
        using (AboutForm form = new AboutForm())
        {
            form.ShowDialog(this);
        }
    }

    private void Editor_DragEnter(object sender, DragEventArgs e)
    {
        // Only file drops are accepted, and as a copy. Any other data shows the no-drop cursor.
        e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
    }

    private void Editor_DragDrop(object sender, DragEventArgs e)
    {
        string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
        // Only the first dropped file is loaded, into the editor that received the drop. Other
        // files are ignored.
        FileDialogLoader.LoadFileIntoEditor((RichTextBox)sender, files[0]);
    }

    private void SearchBackend_FormClosed(object sender, FormClosedEventArgs e)
    {
        // On close, the whole reports root is removed when the setting asks for it.
        if (AppSettings.DeleteTempFilesOnExit)
        {
            DirectoryHelper.TryDeleteDirectory(new DirectoryInfo(CharClassifier.GetReportsRoot()));
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Each command is a top-level menu item whose click runs the handler.
    /// </summary>
    private void AddCommand(string text, EventHandler handler)
    {
        menu.Items.Add(new ToolStripMenuItem(text, null, handler));
    }

    /// <summary>
    /// The tests find commands by their visible text, so changing a menu text changes what they
    /// click. Both editors accept file drops and do not wrap lines. The editors split the window at
    /// half its width.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        menu = new MenuStrip();
        editors = new SplitContainer();
        originalEditor = new RichTextBox();
        modifiedEditor = new RichTextBox();
        editors.Panel1.SuspendLayout();
        editors.Panel2.SuspendLayout();
        editors.SuspendLayout();
        SuspendLayout();
        AddCommand(StringTable.PassThrough(StringTable.Text036), (s, e) => FileDialogLoader.ShowOpenDialogAndLoad(originalEditor, true));
        AddCommand(StringTable.PassThrough(StringTable.Text037), (s, e) => FileDialogLoader.ShowOpenDialogAndLoad(modifiedEditor, false));
        AddCommand(StringTable.PassThrough(StringTable.Text016), (s, e) => Compare());
        AddCommand(ResourceText.GetText(19683), (s, e) => ShowFolders());
        AddCommand(StringTable.PassThrough(StringTable.Text132), (s, e) => ShowPageOptions());
        AddCommand(StringTable.PassThrough(StringTable.Text038), (s, e) => ShowColorOptions());
        AddCommand(StringTable.PassThrough(StringTable.Text067), (s, e) => ShowExportOptions());
        AddCommand("?", (s, e) => ShowAbout());
        menu.Dock = DockStyle.Top;
        menu.Name = "menu";
        editors.Dock = DockStyle.Fill;
        editors.Name = "editors";
        editors.Panel1.Controls.Add(originalEditor);
        editors.Panel2.Controls.Add(modifiedEditor);
        foreach (RichTextBox editor in new RichTextBox[] { originalEditor, modifiedEditor })
        {
            editor.AllowDrop = true;
            editor.Dock = DockStyle.Fill;
            editor.WordWrap = false;
            editor.DragEnter += new DragEventHandler(Editor_DragEnter);
            editor.DragDrop += new DragEventHandler(Editor_DragDrop);
        }
        originalEditor.Name = "originalEditor";
        modifiedEditor.Name = "modifiedEditor";
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(784, 564);
        editors.Size = new Size(784, 540);
        editors.SplitterDistance = 392;
        Controls.Add(editors);
        Controls.Add(menu);
        MainMenuStrip = menu;
        MinimumSize = new Size(640, 480);
        Name = "SearchBackend";
        StartPosition = FormStartPosition.CenterScreen;
        Text = Application.ProductName;
        FormClosed += new FormClosedEventHandler(SearchBackend_FormClosed);
        editors.Panel1.ResumeLayout(false);
        editors.Panel2.ResumeLayout(false);
        editors.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
