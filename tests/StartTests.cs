using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Runs Program.Main, closing every window it opens, and returns the windows in order.
    /// </summary>
    private static List<string> Start()
    {
        MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
        return TestSupport.RunWithForms(() => main.Invoke(null, null), form => form.Close());
    }

    /// <summary>
    /// The trial state as TrialManager reads it: the usage flag and the start date, MMddyyyy in
    /// base 62.
    /// </summary>
    private static void WriteTrialStart(DateTime start)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPathProvider.bbj()))
        {
            key.SetValue(ResourceText.bxq(51854), "1");
            key.SetValue(ResourceText.bxq(51849), IdCodec.EncodeBase62(start.ToString("MMddyyyy", CultureInfo.InvariantCulture)));
        }
    }

    [Fact]
    public void FirstStartShowsTheDragHelpThenTheMainWindow()
    {
        TestSupport.ClearRegistry();
        Assert.Equal(new[] { "DragHelpForm", "SearchBackend" }, Start());
    }

    [Theory]
    [InlineData(-40, new[] { "DragHelpForm" })]
    [InlineData(-5, new[] { "DragHelpForm", "SearchBackend" })]
    public void ExpiredTrialEndsTheProgramBeforeTheMainWindow(int startDays, string[] windows)
    {
        TestSupport.ClearRegistry();
        WriteTrialStart(DateTime.UtcNow.AddDays(startDays));
        Assert.Equal(windows, Start());
    }

    [Fact]
    public void SecondStartFindsTheFirstAndOpensOnlyItsMainWindow()
    {
        TestSupport.ClearRegistry();
        // This test process is not the instance: a real first start is, in a process of its own.
        MiscFuncs.InstanceListener?.Stop();
        MiscFuncs.InstanceListener = null;
        using (Process first = Process.Start("mono", "\"" + typeof(Program).Assembly.Location + "\""))
        {
            try
            {
                for (int i = 0; i < 300 && !SingleInstanceApp.IsInstanceRunning(); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal(new[] { "SearchBackend" }, Start());
            }
            finally
            {
                first.Kill();
                first.WaitForExit();
            }
        }
    }
}
