/*
 * Runs the comparison engine directly on the test thread, without the main window's dialog and
 * thread. Each test writes a report and checks its HTML pages and summary for the markers of
 * changed, unchanged and moved text. The last test runs a job on a second thread with a dialog
 * that is already closed, and checks that the job ends as aborted. Settings go through the global
 * AppSettings before each Compare, because CreateDownloadSettings reads them there.
 */
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;
using Xunit;

public class ExportSessionTests
{
    private const string Original = "The cat sat on the mat.\nThis line stays.\nA line that moves.\n";
    private const string Modified = "A line that moves.\nThe dog sat on the mat.\nThis line stays.\nA new line.\n";
    // Markup of the ResourceText stand-in: the anchor of a difference, the text styles with and
    // without decoration, the shading of a moved run and the end of a run.
    private static readonly string Anchor = ResourceText.bxq(28719);
    private static readonly string Style = ResourceText.bxq(28870);
    private static readonly string Decorated = ResourceText.bxq(28898);
    private static readonly string Shaded = ResourceText.bxq(28965);
    private static readonly string RunEnd = ResourceText.bxq(28699);

    /// <summary>
    /// Compares as SearchForm.StartExport and ExportWorker do and returns the report folder.
    /// </summary>
    private static string Compare(string original, string modified, out DiffReportBase.Utilities result)
    {
        // The window is created only to build settings, exactly as the main window does.
        using (SearchBackend backend = new SearchBackend())
        {
            CharClassifier.Reset();
            // Passing false leaves both texts null, so the next two lines supply them.
            DownloadSettings settings = backend.CreateDownloadSettings(false, "pair.txt");
            settings.OriginalText = original;
            settings.ModifiedText = modified;
            ExportSession job = new ExportSession(settings);
            // A null progress dialog means no cancellation can come in. The report is read once
            // Start returns on this thread.
            job.Start(null);
            result = job.Report;
        }
        return TestSupport.LatestReport();
    }

    private static int Differences(string folder)
    {
        // Counts the lines in the report's summary file that consist of exactly one marker text.
        return Regex.Matches(File.ReadAllText(folder + ResourceText.bxq(29171)), "^" + ResourceText.bxq(17434) + "$", RegexOptions.Multiline).Count;
    }

    [Fact]
    public void MarksChangedWordsNewLineAndMovedLineOnTheirPages()
    {
        TestSupport.StartTrial();
        AppSettings.ShowDiffsTogether = false;
        AppSettings.LookForMoves = true;
        // A minimum of one adjacent match lets the single moved line count as a move.
        AppSettings.MinAdjacentMatchesForMove = 1;
        DiffReportBase.Utilities result;
        string folder = Compare(Original, Modified, out result);
        string original = File.ReadAllText(folder + HtmlTemplates.OriginalFileName);
        string modified = File.ReadAllText(folder + HtmlTemplates.ModifiedFileName);
        // Only the changed word is marked, and the rest of the line appears in the plain style.
        Assert.Contains(Anchor + Decorated + "cat", original);
        Assert.Contains(Anchor + Decorated + "dog", modified);
        Assert.DoesNotContain("dog", original);
        Assert.Contains(Style + "sat on the mat.", original);
        Assert.Contains(Style + "This line stays.", original);
        Assert.Contains(Style + "This line stays.", modified);
        Assert.Contains(Anchor + Decorated + "A new line.", modified);
        // A moved line is shaded on both pages, ahead of its difference anchor.
        Assert.Contains(Shaded + Anchor + Decorated + "A line that moves.", original);
        Assert.Contains(Shaded + Anchor + Decorated + "A line that moves.", modified);
        Assert.Equal(5, Differences(folder));
        Assert.Contains(HtmlTemplates.OriginalFileName, File.ReadAllText(folder + HtmlTemplates.IndexFileName));
    }

    [Fact]
    public void MoveShorterThanTheMinimumRunIsNotMarkedAsMoved()
    {
        TestSupport.StartTrial();
        AppSettings.ShowDiffsTogether = false;
        // With a minimum of two, the one-line move is too short. The marked run then starts at
        // "line", without its first word.
        AppSettings.MinAdjacentMatchesForMove = 2;
        DiffReportBase.Utilities result;
        string folder = Compare(Original, Modified, out result);
        string original = File.ReadAllText(folder + HtmlTemplates.OriginalFileName);
        Assert.DoesNotContain(Shaded, original);
        Assert.Contains(Anchor + Decorated + "line that moves.", original);
    }

    [Fact]
    public void EqualTextsOnTheCompositePageHaveNoDifferencesAndAreWrittenOnce()
    {
        TestSupport.StartTrial();
        DiffReportBase.Utilities result;
        string folder = Compare(Original, Original, out result);
        string composite = File.ReadAllText(folder + HtmlTemplates.CompositeFileName);
        Assert.Equal(0, Differences(folder));
        Assert.DoesNotContain(Anchor, composite);
        // Equal texts on the composite page are written once, not once for each side.
        Assert.Single(Regex.Matches(composite, "This line stays"));
        Assert.Contains(StringTable.Text082, File.ReadAllText(folder + ResourceText.bxq(29171)));
    }

    [Fact]
    public void IgnoredCaseLeavesOnlyACaseDifference()
    {
        TestSupport.StartTrial();
        AppSettings.IgnoreCase = true;
        DiffReportBase.Utilities result;
        // The texts differ only in case, so ignoring case leaves no differences.
        string folder = Compare("Hello world.\n", "hello World.\n", out result);
        Assert.Equal(0, Differences(folder));
        Assert.Contains(StringTable.Text083, File.ReadAllText(folder + ResourceText.bxq(29171)));
    }

    [Fact]
    public void ComparesCharacterByCharacterWhenTheSettingsSaySo()
    {
        TestSupport.StartTrial();
        AppSettings.ShowDiffsTogether = false;
        // This spacing mode compares character by character. "cat" against "cut" marks just "a"
        // and "u", which gives two differences.
        AppSettings.OutputSpacing = DownloadStatus.IgnoreWhitespace;
        DiffReportBase.Utilities result;
        string folder = Compare("A cat.\n", "A cut.\n", out result);
        Assert.Contains(Anchor + Decorated + "a" + RunEnd, File.ReadAllText(folder + HtmlTemplates.OriginalFileName));
        Assert.Contains(Anchor + Decorated + "u" + RunEnd, File.ReadAllText(folder + HtmlTemplates.ModifiedFileName));
        Assert.Equal(2, Differences(folder));
    }

    [Fact]
    public void EmptySideIsRejectedAsAFailure()
    {
        TestSupport.StartTrial();
        DiffReportBase.Utilities result;
        // An empty original text makes the job fail with ApplicationFailureException instead of
        // writing a report.
        Compare("", Modified, out result);
        Assert.True(result.Failed);
        Assert.Equal(typeof(ApplicationFailureException).ToString(), result.ErrorType);
        Assert.Equal(ResourceText.bxq(7293), result.ErrorMessage);
    }

    [Fact]
    public void CancelStopsTheThreadThatRunsTheJobNotTheOneThatCreatedIt()
    {
        TestSupport.StartTrial();
        using (SearchBackend backend = new SearchBackend())
        using (ProgressForm progress = new ProgressForm())
        {
            DownloadSettings settings = backend.CreateDownloadSettings(false, "pair.txt");
            settings.OriginalText = Original;
            settings.ModifiedText = Modified;
            ExportSession job = new ExportSession(settings);
            // Closing the dialog before the job has started asks it to cancel as soon as it does.
            progress.Show();
            progress.Close();
            // The job runs on a thread other than the one that created it and the dialog. It still
            // ends as aborted.
            Thread worker = new Thread(() => job.Start(progress));
            worker.Start();
            worker.Join();
            Assert.True(job.Report.Aborted);
        }
    }
}
