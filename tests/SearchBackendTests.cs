/*
 * Drives the main window through its menu texts. Each form that opens during the run is handed to
 * a callback, which fills it in, closes it, or counts it. The tests check the reports produced,
 * the settings round trip through the dialogs, and the about box link.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class SearchBackendTests
{
    private static int ReportCount()
    {
        // Counts the report folders under today's folder in the reports root, and gives 0 when
        // that folder does not exist.
        string container = Path.Combine(CharClassifier.GetReportsRoot(), CharClassifier.GetTodayFolderName());
        return Directory.Exists(container) ? Directory.GetDirectories(container).Length : 0;
    }

    [Fact]
    public void ComparesTheEditorsIntoAReportAndRejectsAnEmptyOne()
    {
        TestSupport.StartTrial();
        AppSettings.ShowDiffsTogether = false;
        int messages = 0;
        int reports = -1;
        using (SearchBackend backend = new SearchBackend())
        {
            TestSupport.RunWithForms(() =>
            {
                backend.Show();
                TestSupport.Field<RichTextBox>(backend, "originalEditor").Text = "The cat sat on the mat.\nThis line stays.\n";
                TestSupport.Field<RichTextBox>(backend, "modifiedEditor").Text = "The dog sat on the mat.\nThis line stays.\n";
                TestSupport.Click(backend, StringTable.Text016);
                reports = ReportCount();
                TestSupport.Field<RichTextBox>(backend, "modifiedEditor").Text = "";
                TestSupport.Click(backend, StringTable.Text016);
            }, form =>
            {
                // Any form other than the progress dialog and the main window is counted as a
                // message and closed.
                if (!(form is ProgressForm) && form != backend)
                {
                    messages++;
                    form.Close();
                }
            });
            // The latest report comes from the first comparison. The failed comparison adds no
            // report folder, so the count stays as it was.
            Assert.Contains("dog", File.ReadAllText(TestSupport.LatestReport() + HtmlTemplates.ModifiedFileName));
            Assert.Equal(reports, ReportCount());
            Assert.Equal(2, messages);
        }
    }

    [Fact]
    public void DialogChoicesAreSavedAndComeBackIntoTheDialogs()
    {
        TestSupport.ClearRegistry();
        Color deleted = Color.FromArgb(10, 20, 30);
        using (SearchBackend backend = new SearchBackend())
        {
            PageOptionsForm options = null;
            ColorOptionsForm colours = null;
            object[] optionsAgain = null;
            object[] coloursAgain = null;
            TestSupport.RunWithForms(() =>
            {
                backend.Show();
                TestSupport.Click(backend, StringTable.Text132);
                TestSupport.Click(backend, StringTable.Text038);
                TestSupport.Click(backend, StringTable.Text132);
                TestSupport.Click(backend, StringTable.Text038);
            }, form =>
            {
                if (form is PageOptionsForm && options == null)
                {
                    options = (PageOptionsForm)form;
                    // Through the expected array below, these controls map to OutputSpacing,
                    // LookForMoves, MinAdjacentMatchesForMove, AlgorithmLevel, CompareDirShow,
                    // ShowDiffsTogether, NumberLinesOfContext, IgnoreCase and UseVerticalFrames,
                    // in that order.
                    TestSupport.Field<RadioButton>(form, "ignoreNameCaseRadio").Checked = true;
                    TestSupport.Field<CheckBox>(form, "minIgnoreDiffCheck").Checked = false;
                    TestSupport.Field<NumericUpDown>(form, "minIgnoreDiffNum").Value = 7;
                    TestSupport.Field<RadioButton>(form, "copyRadio").Checked = true;
                    TestSupport.Field<RadioButton>(form, "depthRadio").Checked = true;
                    TestSupport.Field<RadioButton>(form, "ignoreFileAttrRadio").Checked = true;
                    TestSupport.Field<NumericUpDown>(form, "modifyTimeNum").Value = 9;
                    TestSupport.Field<CheckBox>(form, "addModifyTimeCheck").Checked = true;
                    TestSupport.Field<CheckBox>(form, "renameDirFileCheck").Checked = false;
                    form.DialogResult = DialogResult.OK;
                }
                else if (form is ColorOptionsForm && colours == null)
                {
                    colours = (ColorOptionsForm)form;
                    // These map to UseLineUnder and DeletedColor. The colour comes back as its
                    // Win32 value, which is how the test compares it.
                    TestSupport.Field<CheckBox>(form, "secondOptionCheckBox").Checked = false;
                    TestSupport.Field<Label>(form, "firstForeColorLabel").ForeColor = deleted;
                    form.DialogResult = DialogResult.OK;
                }
                else if (form is PageOptionsForm)
                {
                    PageOptionsForm again = (PageOptionsForm)form;
                    optionsAgain = new object[] { again.OutputSpacing, again.LookForMoves, again.MinAdjacentMatchesForMove, again.AlgorithmLevel, again.CompareDirShow, again.ShowDiffsTogether, again.NumberLinesOfContext, again.IgnoreCase, again.UseVerticalFrames };
                    form.Close();
                }
                else if (form is ColorOptionsForm)
                {
                    ColorOptionsForm again = (ColorOptionsForm)form;
                    coloursAgain = new object[] { again.UseLineUnder, again.DeletedColor };
                    form.Close();
                }
            });
            // For example, modifyTimeNum set to 9 comes back as NumberLinesOfContext 9, and
            // addModifyTimeCheck checked comes back as IgnoreCase true.
            Assert.Equal(new object[] { DownloadStatus.IgnoreNameCase, false, 7, ColorMode.CopyFiles, DownloadHandler.Depth, false, 9, true, false }, optionsAgain);
            Assert.Equal(new object[] { false, ColorTranslator.ToWin32(deleted) }, coloursAgain);
            Assert.Equal(DownloadStatus.IgnoreNameCase, AppSettings.OutputSpacing);
            Assert.Equal(7, AppSettings.MinAdjacentMatchesForMove);
            Assert.True(AppSettings.IgnoreCase);
            // A comparison built afterwards carries the saved values, because
            // CreateDownloadSettings reads AppSettings on each call.
            DownloadSettings palette = backend.CreateDownloadSettings(false, null);
            Assert.Equal(ColorTranslator.ToWin32(deleted), palette.DeletedColor);
            Assert.False(palette.UseLineUnder);
            Assert.False(palette.ShowDiffsTogether);
            Assert.Equal(ColorMode.CopyFiles, palette.AlgorithmLevel);
        }
    }

    [Fact]
    public void AboutBoxLinksTheVendorAddress()
    {
        TestSupport.ClearRegistry();
        string link = null;
        using (SearchBackend backend = new SearchBackend())
        {
            TestSupport.RunWithForms(() =>
            {
                backend.Show();
                TestSupport.Click(backend, "?");
            }, form =>
            {
                if (form is AboutForm)
                {
                    LinkLabel label = TestSupport.Field<LinkLabel>(form, "linkLabel");
                    // Takes the part of the label text covered by its first link.
                    link = label.Text.Substring(label.Links[0].Start, label.Links[0].Length);
                    form.Close();
                }
            });
        }
        // The link covers the end of the text, and a space comes before it.
        Assert.EndsWith(" http://vendor.example/", link);
    }
}
