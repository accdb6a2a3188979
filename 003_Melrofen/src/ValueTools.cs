using System.IO;

internal static class ValueTools
{
    /// <summary>
    /// Copies a file over any file at the target; false when the copy fails.
    /// </summary>
    public static bool CopyFile(string from, string to)
    {
        try
        {
            File.Copy(from, to, true);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
