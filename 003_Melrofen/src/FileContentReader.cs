using System;
using System.IO;

/// <summary>
/// This class contains methods for dealing with input
/// and output.
/// </summary>
internal static class FileContentReader
{
    /// <summary>
    /// Does the path end with the rich text extension?
    /// </summary>
    /// <param name="filePath">
    /// The path of the file.
    /// </param>
    /// <returns>
    /// TRUE or FALSE.
    /// </returns>
    public static bool HasRichTextExtension(string filePath)
    {
        // A null path throws here rather than returning false.
        return filePath.EndsWith(ResourceText.GetResource("kb_7"), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Does the path end with one of the known suffixes?
    /// </summary>
    /// <param name="filePath">
    /// The path of the file.
    /// </param>
    /// <returns>
    /// TRUE or FALSE.
    /// </returns>
    public static bool EndsWithAnyKnownSuffix(string filePath)
    {
        // An empty lookup table makes every path return false.
        int count = HtmlTemplates.PrimaryLookupTable.Length;

        for (int i = 0; i < count; i++)
        {
            string search = HtmlTemplates.PrimaryLookupTable[i];

            // Matching ignores case, so a path with the suffix in upper case still counts; the
            // first match in table order returns at once.
            if (filePath.EndsWith(search, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Get the content of the file as a string.
    /// </summary>
    /// <param name="filePath">
    /// The path of the file.
    /// </param>
    /// <returns>
    /// The content of the file.
    /// </returns>
    public static string ReadFileText(string filePath)
    {
        // The reader stays null until it opens, so the finally block only closes a reader that was
        // actually created; a missing file throws to the caller.
        StreamReader sr = null;

        string returnValue = null;

        try
        {
            sr = OpenTextReader(filePath);

            returnValue = sr.ReadToEnd();
        }
        finally
        {
            if (sr != null)
            {
                sr.Close();
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Get the file stream from the path.
    /// </summary>
    /// <param name="filePath">
    /// The path of the file.
    /// </param>
    /// <returns>
    /// A FileStream.
    /// </returns>
    public static FileStream OpenFileStream(string filePath)
    {
        // DevNote: 50k buffer.
        return new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 51200);
    }

    /// <summary>
    /// Get a StreamReader from a file path.
    /// </summary>
    /// <param name="filePath">
    /// The path of the file.
    /// </param>
    /// <returns>
    /// A StreamReader.
    /// </returns>
    public static StreamReader OpenTextReader(string filePath)
    {
        // DevNote: 50k buffer.
        FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 51200);

        // The true argument makes StreamReader look for a byte order mark and pick the encoding
        // from it, falling back to UTF-8 when none is found.
        return new StreamReader(fs, true);
    }

    /// <summary>
    /// Get a content string from a file path
    /// and the temporary directory.
    /// </summary>
    /// <param name="filePath">
    /// The path of the file.
    /// </param>
    /// <returns>
    /// The content of the file.
    /// </returns>
    public static string ReadFileFromDataFolder(string filePath)
    {
        string returnValue = null;

        DirectoryInfo dir = DirectoryHelper.CreateNumberedDirectory(false, null);

        string tempFilePath = (dir.FullName + ResourceText.GetResource("kb_14"));

        try
        {
            // Copy to the temporary directory.
            bool success = ValueTools.CopyFile(filePath, tempFilePath);

            if (success)
            {
                // Read all of the text into the returnValue.
                returnValue = ReadFileText(tempFilePath);
            }
            else
            {
                // A failed copy shows an error and leaves the return value null, so callers must
                // handle a null result as well as an empty string.
                CharClassifier.ShowMessage(StringTable.PassThrough(StringTable.Text004));
            }
        }
        finally
        {
            // The scratch folder is removed whether the copy or read succeeded or threw, so the
            // temporary copy never outlives this call.
            if (dir != null)
            {
                DirectoryHelper.TryDeleteDirectory(dir);
            }
        }

        return returnValue;
    }
}
