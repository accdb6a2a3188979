/*
 * Sets up WinForms and runs SearchBackend as the main form, but when no other instance is detected
 * it first calls MiscFuncs.StartClientServer, shows DragHelpForm and may return early.
 */
using System;
using System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        if (!SingleInstanceApp.IsInstanceRunning())
        {
            MiscFuncs.StartClientServer();
            ShowDragHelpForm();
            if (ShouldQuit())
            {
                return;
            }
        }
        Application.Run(new SearchBackend());
    }

    /// <summary>
    /// Main returns early only when no instance is detected again and TrialManager.CheckLicense
    /// returns true.
    /// </summary>
    private static bool ShouldQuit()
    {
        return !SingleInstanceApp.IsInstanceRunning() && TrialManager.CheckLicense();
    }

    private static void ShowDragHelpForm()
    {
        using (DragHelpForm form = new DragHelpForm())
        {
            form.ShowDialog();
        }
    }
}
