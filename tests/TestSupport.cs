using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The tests share the registry and the report folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class TestSupport
{
    /// <summary>
    /// Clears the settings and the trial state, then starts the trial as the program does at start.
    /// </summary>
    public static void StartTrial()
    {
        ClearRegistry();
        TrialManager.CheckLicense();
    }

    public static void ClearRegistry()
    {
        Registry.CurrentUser.DeleteSubKeyTree(CharClassifier.GetSettingsKeyPath(), false);
        Registry.LocalMachine.DeleteSubKeyTree(CharClassifier.GetSettingsKeyPath(), false);
    }

    /// <summary>
    /// Runs the action on this thread and hands every form that becomes visible meanwhile, once, to
    /// onShown; returns the names of their types in the order they appeared.
    /// </summary>
    public static List<string> RunWithForms(Action action, Action<Form> onShown)
    {
        List<Form> seen = new List<Form>();
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f)).ToList())
                {
                    seen.Add(form);
                    onShown(form);
                }
            };
            timer.Start();
            action();
        }
        return seen.Select(f => f.GetType().Name).ToList();
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static void Click(Form form, string text)
    {
        Field<MenuStrip>(form, "menu").Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
    }

    /// <summary>
    /// The newest report folder, ending with a separator.
    /// </summary>
    public static string LatestReport()
    {
        string container = Path.Combine(CharClassifier.GetReportsRoot(), CharClassifier.GetTodayFolderName());
        return Directory.GetDirectories(container).OrderBy(d => int.Parse(Path.GetFileName(d))).Last() + Path.DirectorySeparatorChar;
    }
}
