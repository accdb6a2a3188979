/*
 * Represents one file or folder under a scanned root. At construction it parses the path into a
 * title relative to the root, a lowercase sort key, a depth below the root, the folder segments
 * and the leaf name, and it formats a scaled size string. ParseDepth computes the rootDepth that
 * callers pass in for entries under a root, and ParsePath uses it to cut off the leading
 * components. Entries order by depth and then by sort key, and both hashing and equality go
 * through the sort key. ContentsMatch compares two entries byte by byte in fixed-size chunks.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;

internal sealed class FileEntry : IComparable<FileEntry>, IEquatable<FileEntry>
{
 /// Item type
   public enum EntryKind : int
   {
      Unspecified = 0,
      Primary     = 1,
      Secondary   = 2,
      Tertiary    = 3,
      // The names the folder window and the scanner use.
      Unmatched    = Unspecified,
      /// <summary>
      /// Each alias shares a base value, so Different and Modified, and Undetermined and Failed,
      /// cannot be told apart once stored; KindLabel switches only on the four base values.
      /// </summary>
      Identical    = Primary,
      Different    = Secondary,
      Modified     = Secondary,
      Undetermined = Tertiary,
      Failed       = Tertiary,
   }

/// Sizes
   const long Kilobyte       = 1024L;
   const long Megabyte       = 1024L * 1024L;
   const long Gigabyte       = 1024L * 1024L * 1024L;
   /// <summary>
   /// Each limit is 1024 times the unit used below it, so sizes under 1 MiB show in bytes, under 1
   /// GiB in kilobytes, under 1 TiB in megabytes, and anything larger in gigabytes.
   /// </summary>
   const long BytesLimit     = 1024L * 1024L;
   const long KilobytesLimit = 1024L * 1024L * 1024L;
   const long MegabytesLimit = 1024L * 1024L * 1024L * 1024L;

/// Members
   private FileEntry  parent;
   private EntryKind  kind;
   private string     path;
   private long       size;
   private DateTime   modified;
   private string     humanSize;
   private int        rootDepth;
   private bool       isDirectory;
   private int        priority;
   private string     title;
   private int        depth;
   private string     name;
   private string     sortKey;
   private bool       hashComputed;
   private int        hashCode;
   /// <summary>
   /// Initialised here because ParsePath fills it from inside the constructor.
   /// </summary>
   private List<string> segments = new List<string>();

 /// Constructor
   public FileEntry(bool isDirectory, int priority, string path, long size, DateTime modified, int rootDepth)
   {
    this.isDirectory = isDirectory;
    this.priority    = priority;
    this.path        = path.Trim();
    this.size        = size;
    this.modified    = modified;
    this.rootDepth   = rootDepth;
    // ParsePath throws on a malformed path, so no entry exists without title, depth, name and
    // sortKey set.
    this.ParsePath();
    this.FormatHumanSize();
   }

/// Properties
   public FileEntry Parent
   {
      get  {  return  parent; }
      set  {  parent =  value; }
   }

   public EntryKind Kind
   {
      get  {  return  kind; }
      set  {  kind =    value; }
   }

   public string Path
   {
      get
      {
         return path;
      }
   }

   public long Size
   {
      get
      {
         return size;
      }
   }

   public string SizeText
   {
      get
      {
         return (string.Concat (size.ToString (ResourceText.bxq (18961)), ResourceText.bxq (18966)));
      }
   }

   public string HumanSize
   {
      get
      {
         return humanSize;
      }
   }

   public string ModifiedText
   {
      get
      {
         return modified.ToString (ResourceText.bxq (18959));
      }
   }

   public string Title
   {
      get
      {
         return title;
      }
   }

   public int Depth
   {
      get
      {
         return depth;
      }
   }

   public List<string>  Segments
   {
    get {  return  segments; }
   }

   public string Name
   {
      get
      {
         return name;
      }
   }

   public bool IsDirectory
   {
      get  {  return isDirectory; }
   }

   public int Priority
   {
      get
      {
         return priority;
      }
   }

   public string KindLabel
   {
      get
      {
         switch (kind)
         {
            case    EntryKind.Unspecified:  return (isDirectory ? StringTable.PassThrough (StringTable.Text022) : StringTable.PassThrough (StringTable.Text023));
            case    EntryKind.Primary:      return StringTable.PassThrough (StringTable.Text019);
            case    EntryKind.Secondary:    return StringTable.PassThrough (StringTable.Text020);
            case    EntryKind.Tertiary:     return StringTable.PassThrough (StringTable.Text021);
         }

         // Reached only for an integer outside the four base values, since the aliases share those
         // values.
         throw new ApplicationFailureException (ResourceText.bxq (18957));
      }
   }

/// <summary>
/// Compare the contents of this file with another.
/// </summary>
///
/// Returns false if the files differ, true if they are the same.
/// The flag is set when the comparison could not be completed.
   public bool ContentsMatch (FileEntry other, out bool failed, byte[] bufferA, byte[] bufferB, DiffReportBase report)
   {
    int        countA = 0, countB = 0;
    int        indexA = 0, indexB = 0;
    long       position = 0;
    FileStream streamA = null;
    FileStream streamB = null;
    string     progress = null;

    failed = false;

    // Different lengths return false with failed left false, and neither file is opened.
    if (size != other.size)
    {
     return  (false);
    }

    // Progress is reported only for files over 512000 bytes, and only when a report sink is given.
    if ((report != null) && (size > 512000L))
    {
     progress = string.Format (StringTable.PassThrough (StringTable.Text062), name);
    }

    try
    {
     streamA = FileContentReader.OpenFileStream (path);
     streamB = FileContentReader.OpenFileStream (other.path);
     // Both buffers must hold at least 51200 bytes. A read may return fewer bytes, so each count
     // and index tracks its own buffer.
     countA  = streamA.Read (bufferA, 0, 51200);
     countB  = streamB.Read (bufferB, 0, 51200);
     indexA  = 0;
     indexB  = 0;
     position = 0;

     while ((countA != 0) || (countB != 0))
     {
      // One stream ended while the other still had data, so the comparison is marked as failed.
      if ((countA == 0) || (countB == 0))
      {
       failed = true;
       return (false);
      }

      if (progress != null)
      {
       report.ReportProgress (progress, (int)position, (int)size);
      }

      // Compares as many bytes as both buffers still hold. For example, with 51200 and 30000 left,
      // 30000 are compared, countA keeps 21200, and only buffer B is refilled.
      for (int count = ((countA < countB) ? (countA) : (countB)); count-- > 0; )
      {
       position++;
       countA--;
       countB--;

       if (bufferA[indexA++] != bufferB[indexB++])
       {
        return  (false);
       }
      }

      if (countA == 0)
      {
       countA = streamA.Read (bufferA, 0, 51200);
       indexA = 0;
      }

      if (countB == 0)
      {
       countB = streamB.Read (bufferB, 0, 51200);
       indexB = 0;
      }
     }

     // Both streams ended together but at a byte count other than the recorded size. The method
     // still returns true here and from the catch-all below, so callers must read failed before
     // trusting the result.
     if (position != size)
     {
      failed = true;
     }
    }
    catch (ThreadAbortException)
    {
      // Keeps thread aborts out of the catch-all below, which otherwise only marks the comparison
      // as failed.
      throw;
    }
    catch
    {
     failed = true;
    }
    finally
    {
     // Runs on every exit, including the early returns inside the loop.
     if (streamA != null)
     {
      streamA.Close ();
     }

     if (streamB != null)
     {
      streamB.Close ();
     }
    }

    return (true);
   }

   public override int GetHashCode()
   {
    if (hashComputed == false)
    {
     // Cached on first call. sortKey is set once in the constructor, so the cached value stays
     // consistent with Equals.
     hashCode = sortKey.GetHashCode();
     hashComputed = true;
    }

    return (hashCode);
   }

   public int CompareTo(FileEntry rhs)
   {
    // Shallower entries sort first, and the title only breaks ties within one depth.
    if (depth > rhs.depth)
    {
     return  1;
    }
    else if (depth < rhs.depth)
    {
     return  -1;
    }

    // Culture-sensitive comparison of the lowercased titles.
    return (sortKey.CompareTo(rhs.sortKey));
   }

   public bool Equals(FileEntry rhs)
   {
    // A cheap reject before the string comparison.
    if (GetHashCode() != rhs.GetHashCode())
      return  false;

    return  CompareTo(rhs) == 0;
   }

/// <summary>
/// Scan file name.
/// </summary>
///
/// Build the title and the list of path components below the root depth.
   private void ParsePath()
   {
    StringBuilder  titleText, segment;
    int            start, length, separators, lastSeparator, i;

 /// Skip past drive or unc path prefix to first path component. Then split.
      start = FindPrefixEnd(path);

      // The first component must start with a separator, so a bare prefix or a path without one
      // directly after its prefix throws.
      if ((start == -1) || (path[start] != '\\'))
      {
       throw new ApplicationFailureException (ResourceText.bxq (18994));
      }

      length        = path.Length;
      titleText     = new StringBuilder ();
      segment       = new StringBuilder ();
      separators    = 0;
      lastSeparator = -2;

      for (i = start; i < length; i++)
      {
       char  c = path[i];

       // Characters count only after rootDepth separators have passed. For example, with rootDepth
       // 2 and "\a\b\c.txt" after the prefix, the title becomes "b\c.txt", segments gets "b",
       // separators ends at 3, and depth is 1.
       if (rootDepth - separators < 1)
       {
        if (c != '\\')
        {
         segment.Append (c);
        }
        else
        {
         // A segment is stored only when a separator closes it, so the leaf name never enters
         // segments.
         segments.Add (segment.ToString ());
         segment.Length = 0;
        }

        titleText.Append (c);
       }

       if (c == '\\')
       {
          separators++;
          lastSeparator = i;
       }
      }

    title   = titleText.ToString();
    sortKey = title.ToLower();
    depth   = separators - rootDepth;

    // A trailing separator would leave the name empty, so it is rejected.
    if (lastSeparator == length - 1)
    {
     throw new ApplicationFailureException (ResourceText.bxq (18890));
    }

    // The character at start is a separator, so lastSeparator is always set by this point.
    name = path.Substring (lastSeparator + 1, length - (lastSeparator + 1));
   }

   private void FormatHumanSize()
   {
    if (size < BytesLimit)
    {
     humanSize = size.ToString (ResourceText.bxq (18933)) + ResourceText.bxq (18922);
    }
    else if (size < KilobytesLimit)
    {
     // For example, 5000000 bytes is at least BytesLimit and below KilobytesLimit, so it shows as
     // 5000000 / 1024 = 4882 with the kilobyte suffix; integer division truncates.
     humanSize = (size / Kilobyte).ToString (ResourceText.bxq (18933)) + ResourceText.bxq (18915);
    }
    else if (size < MegabytesLimit)
    {
     humanSize = (size / Megabyte).ToString (ResourceText.bxq (18933)) + ResourceText.bxq (18919);
    }
    else
    {
     humanSize = (size / Gigabyte).ToString (ResourceText.bxq (18933)) + ResourceText.bxq (18843);
    }
   }

/// <summary>
/// Find the index of the first separator after the \\host prefix of a unc path,
/// or of the first character after the drive prefix of any other path.
/// </summary><param name="path">Input name.</param>
///
/// <returns>The index found, or -1 if there is none.</returns>
///
   private static int FindPrefixEnd (string path)
   {
    int  length = path.Length;
    int  result = -1;
    int  colon;

    // For this prefix, the search runs from index 3 for the separator that ends the host. A
    // separator at index 2 means an empty host and throws.
    if (path.StartsWith (ResourceText.bxq (18847)))
    {
     if ((length < 3) || (path[2] == '\\'))
     {
      throw new ApplicationFailureException (ResourceText.bxq (18844));
     }

     for (int i = 3; i < length; i++)
     {
      if (path[i] == '\\')
      {
       result = i;
       break;
      }
     }

     return (result);
    }

    if (length < 2)
    {
     throw new ApplicationFailureException (ResourceText.bxq (18879));
    }

    colon = path.IndexOf (ResourceText.bxq (18850));

    if (colon == -1)
    {
     throw new ApplicationFailureException (ResourceText.bxq (18848));
    }

    // When the marker is the last character, result stays -1 and ParseDepth treats the path as a
    // bare prefix.
    if (colon != length - 1)
    {
     result = colon + 1;
    }

    return (result);
   }

   public static int ParseDepth (string path)
   {
    int  start;
    int  count;

    path  = path.Trim();
    // Trailing separators are trimmed so that a root given with or without one gets the same
    // depth.
    path  = CharClassifier.TrimTrailingSeparators (path);
    start = FindPrefixEnd (path);

    if (start == -1)
    {
     // A bare prefix has depth 1, so entries directly under it keep their first component in the
     // title.
     return  (1);
    }

    count = 0;

    for (int i = start; i < path.Length; i++)
    {
     if (path[i] == '\\')
     {
      count++;
     }
    }

    // Counts separators plus one. A root of "\a" after the prefix gives 2, which matches the trace
    // in ParsePath, where the title starts after the second separator.
    return (count + 1);
   }
}
