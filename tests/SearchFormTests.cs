/*
 * Opens the folder window twice from the main window's menu, fills in folders and options in the
 * first, and checks that the second shows them and that AppSettings holds them. RunWithForms hands
 * each form that becomes visible to a callback that collects the SearchForm windows into a list,
 * and the action waits on that list's count with WaitFor.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class SearchFormTests
{
    /// <summary>
    /// Pumps messages until the condition holds or ten seconds pass; on timeout it returns quietly,
    /// so the next index into windows throws instead.
    /// </summary>
    private static void WaitFor(System.Func<bool> condition)
    {
        System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < 10000)
        {
            // Pumping lets the RunWithForms timer tick, which is what adds each newly opened
            // window to the list.
            Application.DoEvents();
        }
    }

    [Fact]
    public void FolderWindowSavesItsFoldersAndOptionsAndOpensAgainWithThem()
    {
        TestSupport.ClearRegistry();
        List<SearchForm> windows = new List<SearchForm>();
        object[] again = null;
        using (SearchBackend backend = new SearchBackend())
        {
            TestSupport.RunWithForms(() =>
            {
                backend.Show();
                TestSupport.Click(backend, ResourceText.GetText(19683));
                WaitFor(() => windows.Count == 1);
                TestSupport.Field<TextBox>(windows[0], "leftFolderTextBox").Text = "/tmp/left";
                TestSupport.Field<TextBox>(windows[0], "rightFolderTextBox").Text = "/tmp/right";
                // Compare saves the folders first; the scan that follows cannot run on this machine.
                typeof(SearchForm).GetMethod("SaveFolders", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(windows[0], null);
                // Index 1 is expected back as Options.Mode.On in AppSettings.ViewMode.
                TestSupport.Field<ComboBox>(windows[0], "modeComboBox").SelectedIndex = 1;
                TestSupport.Field<CheckBox>(windows[0], "includeSubDirCheckBox").Checked = false;
                windows[0].Close();
                TestSupport.Click(backend, ResourceText.GetText(19683));
                WaitFor(() => windows.Count == 2);
                again = new object[]
                {
                    TestSupport.Field<TextBox>(windows[1], "leftFolderTextBox").Text, TestSupport.Field<TextBox>(windows[1], "rightFolderTextBox").Text,
                    TestSupport.Field<ComboBox>(windows[1], "modeComboBox").SelectedIndex, TestSupport.Field<CheckBox>(windows[1], "includeSubDirCheckBox").Checked,
                };
                windows[1].Close();
            }, form =>
            {
                // The main window itself also passes through here and is skipped.
                if (form is SearchForm)
                {
                    windows.Add((SearchForm)form);
                }
            });
        }
        Assert.Equal(new object[] { "/tmp/left", "/tmp/right", 1, false }, again);
        Assert.Equal(new object[] { "/tmp/left", "/tmp/right", Options.Mode.On, false },
            new object[] { AppSettings.Directory1, AppSettings.Directory2, AppSettings.ViewMode, AppSettings.IncludeSubDir });
    }
}
