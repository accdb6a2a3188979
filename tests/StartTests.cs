using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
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
}
