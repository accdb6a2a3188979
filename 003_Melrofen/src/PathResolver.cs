using System;
using System.IO;

internal static class PathResolver
{
    /// <summary>
    /// The trailing folders and file name that both paths share, such as "x\f.txt" for "C:\a\x\f.txt"
    /// and "D:\b\x\f.txt"; with one side null, the other's file name.
    /// </summary>
    public static string RelativePath(string left, string right)
    {
        if (left == null || right == null)
        {
            return Path.GetFileName(left ?? right);
        }
        char[] separators = new char[] { '\\', '/' };
        string[] leftParts = left.Split(separators);
        string[] rightParts = right.Split(separators);
        int shared = 0;
        while (shared < leftParts.Length && shared < rightParts.Length
            && string.Equals(leftParts[leftParts.Length - 1 - shared], rightParts[rightParts.Length - 1 - shared], StringComparison.OrdinalIgnoreCase))
        {
            shared++;
        }
        return string.Join(Path.DirectorySeparatorChar.ToString(), leftParts, leftParts.Length - shared, shared);
    }
}
