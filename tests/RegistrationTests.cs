/*
 * Runs the Registration program against HKEY_LOCAL_MACHINE. It checks that three arguments write a
 * trimmed value, and that two arguments write nothing.
 */
using Microsoft.Win32;
using Xunit;

public class RegistrationTests
{
    private static object Read(string key, string name)
    {
        using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key))
        {
            return k == null ? null : k.GetValue(name);
        }
    }

    [Fact]
    public void WritesTrimmedValueUnderLocalMachineOnlyForThreeArguments()
    {
        string key = @"Software\MelrofenTests\Registration";
        Registry.LocalMachine.DeleteSubKeyTree(key, false);
        // Spaces and double quotes are trimmed from the name and the value, so " \" Name \" "
        // stores "value" under Name.
        Registration.Program.Main(new[] { "Software\\MelrofenTests\\Registration", " \" Name \" ", "\"value\"" });
        Assert.Equal("value", Read(key, "Name"));
        Registration.Program.Main(new[] { key, "Other" });
        Assert.Null(Read(key, "Other"));
        Registry.LocalMachine.DeleteSubKeyTree(key, false);
    }
}
