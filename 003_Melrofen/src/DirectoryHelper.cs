/*
 * Creates a fresh numbered output folder inside a per-day container under the reports root, then
 * optionally prunes dated folders older than two weeks. CreateNumberedDirectory creates missing
 * folders, takes the next number from GetUnusedId, and calls DeleteOldFolders, which removes each
 * expired folder through TryDeleteDirectory.
 */
using System;
using System.IO;

sealed class DirectoryHelper
{
    private DirectoryHelper()
    {
    }

    /// <summary>
    /// Recursive: true when every file in the whole tree starts with "~". An empty directory, or
    /// one holding only empty subfolders, also counts as removable.
    /// </summary>
    public static bool IsRemovable(DirectoryInfo directory)
    {
        foreach (FileInfo file in directory.GetFiles())
        {
            if (file.Name.StartsWith("~"))
            {
                continue;
            }

            return false;
        }

        foreach (DirectoryInfo subdirectory in directory.GetDirectories())
        {
            if (!IsRemovable(subdirectory))
            {
                return false;
            }
        }

        return true;
    }

    public static DirectoryInfo CreateNumberedDirectory(bool deleteOld, DiffReportBase report)
    {
        string parentDirectory = CharClassifier.GetReportsRoot();
        DirectoryInfo root = new DirectoryInfo(parentDirectory);

        if (!root.Exists)
        {
            root.Create();
        }

        string containerPath = parentDirectory + "\\" + CharClassifier.GetTodayFolderName();
        DirectoryInfo container = new DirectoryInfo(containerPath);

        if (!container.Exists)
        {
            container.Create();
        }

        int id = GetUnusedId(container);
        string path = containerPath + "\\" + id;
        DirectoryInfo result = new DirectoryInfo(path);

        result.Create();

        // Pruning scans the root's direct children, which are the day containers, not the numbered
        // folders inside them.
        if (deleteOld)
        {
            DeleteOldFolders(root, report);
        }

        return result;
    }

    /// <summary>
    /// Returns one above the largest purely numeric child name. With "0", "3" and "old" present the
    /// result is 4; with no numeric names it is 0.
    /// </summary>
    private static int GetUnusedId(DirectoryInfo directory)
    {
        int result = -1;

        foreach (DirectoryInfo subdirectory in directory.GetDirectories())
        {
            string name = subdirectory.Name;
            int id;
            if (!int.TryParse(name, out id))
            {
                continue;
            }

            if (id <= result)
            {
                continue;
            }

            result = id;
        }

        return result + 1;
    }

    private static void DeleteOldFolders(DirectoryInfo directory, DiffReportBase report)
    {
        DirectoryInfo[] subdirectories = directory.GetDirectories();
        int index = 1;

        foreach (DirectoryInfo subdirectory in subdirectories)
        {
            if (report != null)
            {
                // Percent done by position: the 2nd of 4 folders reports 200 / 4 = 50.
                report.Notify(StringTable.PassThrough(StringTable.Text052), index++ * 100 / subdirectories.Length);
            }

            DateTime folderDate = CharClassifier.ParseFolderDate(subdirectory.Name);

            // MinValue marks a name that is not a date. Such folders are kept, as are future-dated
            // ones.
            if (folderDate == DateTime.MinValue)
            {
                continue;
            }

            DateTime utcNow = DateTime.UtcNow;

            if (utcNow < folderDate)
            {
                continue;
            }

            TimeSpan span = utcNow.Subtract(folderDate);

            // Only folders more than 14 whole days old are deleted; exactly 14 days is kept.
            if (span.Days <= 14)
            {
                continue;
            }

            TryDeleteDirectory(subdirectory);
        }
    }

    /// <summary>
    /// Deletes recursively and ignores any exception, so one locked folder does not stop the
    /// caller.
    /// </summary>
    public static void TryDeleteDirectory(DirectoryInfo directory)
    {
        try
        {
            directory.Delete(true);
        }
        catch (System.Threading.ThreadAbortException)
        {
        }
        catch
        {
        }
    }
}
