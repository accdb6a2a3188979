/*
 * Stores user preferences as named values under a per-user registry key whose path comes from
 * CharClassifier.GetSettingsKeyPath, exposing each as a static property that opens the key on
 * every get and every set, with nothing cached. Each property pairs a value name with a fallback
 * and routes to the GetValue/SetValue overload for its type: strings stay strings, ints become
 * registry numbers, bools are written as text, and the other types are cast to and from int. Every
 * read and write swallows exceptions, so a missing key, a wrongly typed value or an access failure
 * gives the fallback on read and drops the value on write.
 */
using System;
using Microsoft.Win32;

internal class AppSettings
{
    /// <summary>
    /// Value names inside the settings key; renaming one orphans whatever was saved under the old
    /// name, so that setting reverts to its fallback for existing users.
    /// </summary>
    private const String ShowDiffsTogetherKey = "ShowDiffsTogether";
    private const String ShowIdenticalParagraphsKey = "ShowIdenticalParagraphs";
    private const String AlgorithmLevelKey = "AlgorithmLevel";
    private const String LookForMovesKey = "LookForMoves";
    private const String MinAdjacentMatchesForMoveKey = "MinAdjacentMatchesForMove";
    private const String OutputSpacingKey = "OutputSpacing";
    private const String LineNumberingKey = "LineNumbering";
    private const String IgnoreCaseKey = "IgnoreCase";
    private const String NumberLinesOfContextKey = "NumberLinesOfContext";
    private const String UseVerticalFramesKey = "UseVerticalFrames";
    private const String DeleteTempFilesOnExitKey = "DeleteTempFilesOnExit";
    private const String LastTempDelRequestDateKey = "LastTempDelRequestDate";
    private const String UseStrikeThruKey = "UseStrikeThru";
    private const String UseLineUnderKey = "UseLineUnder";
    private const String DeletedColorKey = "DeletedColor";
    private const String AddedColorKey = "AddedColor";
    private const String MovedUpColorKey = "MovedUpColor";
    private const String MovedDownColorKey = "MovedDownColor";
    private const String NotChangedColorKey = "NotChangedColor";
    private const String LocalReorderColor1Key = "LocalReorderColor1";
    private const String LocalReorderColor2Key = "LocalReorderColor2";
    private const String LineNumberColorKey = "LineNumberColor";
    private const String BackgroundColorKey = "BackgroundColor";
    private const String IncludeSubDirKey = "IncludeSubDir";
    private const String CompareDirShowKey = "CompareDirShow";
    private const String Directory1Key = "Directory1";
    private const String Directory2Key = "Directory2";

    /// <summary>
    /// Fallbacks handed to GetValue, returned when the key or value is absent, has the wrong
    /// registry type or cannot be read.
    /// </summary>
    private const bool DefaultShowDiffsTogether = true;
    private const int DefaultOutputDisplay = 0;
    private const int DefaultAlgorithmLevel = 1;
    private const bool DefaultLookForMoves = true;
    private const int DefaultMinAdjacentMatchesForMove = 5;
    private const int DefaultMaxMovePutBackEffort = 2;
    private const int DefaultOutputSpacing = 2;
    private const bool DefaultLineNumbering = false;
    private const int DefaultNumberLinesOfContext = 4;
    private const bool DefaultUseVerticalFrames = true;
    private const bool DefaultDeleteTempFilesOnExit = true;
    private const bool DefaultUseStrikeThru = true;
    private const bool DefaultUseLineUnder = true;
    private const int DefaultDeletedColor = 128;
    private const int DefaultAddedColor = 4227072;
    private const int DefaultMovedUpColor = 8404992;
    private const int DefaultMovedDownColor = 8421504;
    private const int DefaultNotChangedColor = 0;
    private const int DefaultLocalReorderColor1 = 14481663;
    private const int DefaultLocalReorderColor2 = 16775408;
    private const int DefaultLineNumberColor = 13499135;
    private const int DefaultBackgroundColor = 16777215;
    private const bool DefaultIncludeSubDir = true;
    private const int DefaultCompareDirShow = 0;
    private const String DefaultDirectory1 = "";
    private const String DefaultDirectory2 = "";

    /// <summary>
    /// No instance can be created from outside, so the class is reached only through its static
    /// members.
    /// </summary>
    private AppSettings()
    {
    }

    public static bool ShowDiffsTogether
    {
        get
        {
            return GetValue(ShowDiffsTogetherKey, DefaultShowDiffsTogether);
        }
        set
        {
            SetValue(ShowDiffsTogetherKey, value);
        }
    }

    public static bool ShowIdenticalParagraphs
    {
        get
        {
            return GetValue(ShowIdenticalParagraphsKey, DefaultShowDiffsTogether);
        }
        set
        {
            SetValue(ShowIdenticalParagraphsKey, value);
        }
    }

    /// <summary>
    /// Colors are kept as plain registry numbers; whatever int is stored comes back with no range
    /// check, and the fallback applies only when the value is missing or not a number.
    /// </summary>
    public static int DeletedColor
    {
        get
        {
            return GetValue(DeletedColorKey, DefaultDeletedColor);
        }
        set
        {
            SetValue(DeletedColorKey, value);
        }
    }
    public static int AddedColor
    {
        get
        {
            return GetValue(AddedColorKey, DefaultAddedColor);
        }
        set
        {
            SetValue(AddedColorKey, value);
        }
    }
    public static int MovedUpColor
    {
        get
        {
            return GetValue(MovedUpColorKey, DefaultMovedUpColor);
        }
        set
        {
            SetValue(MovedUpColorKey, value);
        }
    }
    public static int MovedDownColor
    {
        get
        {
            return GetValue(MovedDownColorKey, DefaultMovedDownColor);
        }
        set
        {
            SetValue(MovedDownColorKey, value);
        }
    }
    public static int NotChangedColor
    {
        get
        {
            return GetValue(NotChangedColorKey, DefaultNotChangedColor);
        }
        set
        {
            SetValue(NotChangedColorKey, value);
        }
    }
    public static int LocalReorderColor1
    {
        get
        {
            return GetValue(LocalReorderColor1Key, DefaultLocalReorderColor1);
        }
        set
        {
            SetValue(LocalReorderColor1Key, value);
        }
    }
    public static int LocalReorderColor2
    {
        get
        {
            return GetValue(LocalReorderColor2Key, DefaultLocalReorderColor2);
        }
        set
        {
            SetValue(LocalReorderColor2Key, value);
        }
    }
    public static int LineNumberColor
    {
        get
        {
            return GetValue(LineNumberColorKey, DefaultLineNumberColor);
        }
        set
        {
            SetValue(LineNumberColorKey, value);
        }
    }
    public static int BackgroundColor
    {
        get
        {
            return GetValue(BackgroundColorKey, DefaultBackgroundColor);
        }
        set
        {
            SetValue(BackgroundColorKey, value);
        }
    }

    /// <summary>
    /// The value is persisted as its underlying int, and the cast back does not check that the
    /// number names a defined member, so any stored int becomes an Options.Mode value; with nothing
    /// usable stored the result is the member whose value is 0.
    /// </summary>
    public static Options.Mode ViewMode
    {
        get
        {
            return (Options.Mode)GetValue("ViewMode", 0);
        }
        set
        {
            SetValue("ViewMode", (int)value);
        }
    }

    /// <summary>
    /// Same int round trip as ViewMode; when unset the getter yields the ColorMode whose value is
    /// 2.
    /// </summary>
    public static ColorMode AlgorithmLevel
    {
        get
        {
            return (ColorMode)GetValue(AlgorithmLevelKey, 2);
        }
        set
        {
            SetValue(AlgorithmLevelKey, (int)value);
        }
    }

    public static bool LookForMoves
    {
        get
        {
            return GetValue(LookForMovesKey, DefaultLookForMoves);
        }
        set
        {
            SetValue(LookForMovesKey, value);
        }
    }

    /// <summary>
    /// No bounds are enforced here: zero or a negative number stored in the registry comes back
    /// unchanged.
    /// </summary>
    public static int MinAdjacentMatchesForMove
    {
        get
        {
            return GetValue(MinAdjacentMatchesForMoveKey, DefaultMinAdjacentMatchesForMove);
        }
        set
        {
            SetValue(MinAdjacentMatchesForMoveKey, value);
        }
    }

    /// <summary>
    /// Same int round trip as ViewMode, giving the DownloadStatus value 1 when nothing usable is
    /// stored.
    /// </summary>
    public static DownloadStatus OutputSpacing
    {
        get
        {
            return (DownloadStatus)GetValue(OutputSpacingKey, 1);
        }
        set
        {
            SetValue(OutputSpacingKey, (int)value);
        }

    }

    public static DownloadInfo LineNumbering
    {
        get
        {
            return (DownloadInfo)GetValue(LineNumberingKey, 0);
        }
        set
        {
            SetValue(LineNumberingKey, (int)value);
        }
    }

    public static bool IgnoreCase
    {
        get
        {
            return GetValue(IgnoreCaseKey, false);
        }
        set
        {
            SetValue(IgnoreCaseKey, value);
        }
    }

    public static int NumberLinesOfContext
    {
        get
        {
            return GetValue(NumberLinesOfContextKey, DefaultNumberLinesOfContext);
        }
        set
        {
            SetValue(NumberLinesOfContextKey, value);
        }
    }

    public static bool UseVerticalFrames
    {
        get
        {
            return GetValue(UseVerticalFramesKey, DefaultUseVerticalFrames);
        }
        set
        {
            SetValue(UseVerticalFramesKey, value);
        }
    }

    public static bool DeleteTempFilesOnExit
    {
        get
        {
            return GetValue(DeleteTempFilesOnExitKey, DefaultDeleteTempFilesOnExit);
        }
        set
        {
            SetValue(DeleteTempFilesOnExitKey, value);
        }
    }
    public static bool UseStrikeThru
    {
        get
        {
            return GetValue(UseStrikeThruKey, DefaultUseStrikeThru);
        }
        set
        {
            SetValue(UseStrikeThruKey, value);
        }
    }

    public static bool UseLineUnder
    {
        get
        {
            return GetValue(UseLineUnderKey, DefaultUseLineUnder);
        }
        set
        {
            SetValue(UseLineUnderKey, value);
        }
    }

    /// <summary>
    /// Kept as free text; because the fallback is empty and GetValue maps a stored empty string to
    /// the fallback, a cleared value and one never set read the same.
    /// </summary>
    public static String LastTempDelRequestDate
    {
        get
        {
            return GetValue(LastTempDelRequestDateKey, "");
        }
        set
        {
            SetValue(LastTempDelRequestDateKey, value);
        }
    }

    public static Boolean IncludeSubDir
    {
        get
        {
            return GetValue(IncludeSubDirKey, DefaultIncludeSubDir);
        }
        set
        {
            SetValue(IncludeSubDirKey, value);
        }
    }

    /// <summary>
    /// Same int round trip as ViewMode, giving the DownloadHandler value 2 when nothing usable is
    /// stored.
    /// </summary>
    public static DownloadHandler CompareDirShow
    {
        get
        {
            return (DownloadHandler)GetValue(CompareDirShowKey, 2);
        }
        set
        {
            SetValue(CompareDirShowKey, (int)value);
        }
    }

    /// <summary>
    /// An empty fallback means no directory is remembered; a stored empty string reads back as this
    /// same fallback.
    /// </summary>
    public static String Directory1
    {
        get
        {
            return GetValue(Directory1Key, DefaultDirectory1);
        }
        set
        {
            SetValue(Directory1Key, value);
        }
    }

    public static String Directory2
    {
        get
        {
            return GetValue(Directory2Key, DefaultDirectory2);
        }
        set
        {
            SetValue(Directory2Key, value);
        }
    }

    /// <summary>
    /// Opens the key read-only on each call and returns the stored text. A non-string value, an
    /// empty string, a missing key and any exception all leave defaultValue. Example: if Directory1
    /// holds the number 5, stored is a boxed int, the is-String test fails and the empty fallback
    /// is returned.
    /// </summary>
    private static String GetValue(String name, String defaultValue)
    {
        String result = defaultValue;
        try
        {
            String keyPath = CharClassifier.GetSettingsKeyPath();
            // OpenSubKey returns null rather than throwing when the key has never been created, so
            // before any setter runs every getter returns its fallback without writing anything.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (key != null)
                {
                    // Passing defaultValue here covers a key that exists but lacks this particular
                    // value.
                    object stored = key.GetValue(name, defaultValue);
                    if (stored is String)
                    {
                        result = (String)stored;
                        // An empty stored string is treated like a missing one.
                        if (result == String.Empty)
                        {
                            result = defaultValue;
                        }
                    }
                }
            }
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// CreateSubKey opens the key for writing and creates it if needed, so the first setter call of
    /// any setting brings the key into being. Failures are discarded, so the caller cannot tell
    /// whether the value was saved.
    /// </summary>
    private static void SetValue(String name, String value)
    {
        try
        {
            String keyPath = CharClassifier.GetSettingsKeyPath();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                if (key != null)
                {
                    key.SetValue(name, value);
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Reads a number value. The unboxing cast needs the stored object to be exactly an int; a
    /// string or other type throws, and the empty catch turns that into defaultValue. Example:
    /// MinAdjacentMatchesForMove absent gives 5 through the default passed to key.GetValue, and
    /// stored as the string "7" it also gives 5 because the cast fails.
    /// </summary>
    private static int GetValue(String name, int defaultValue)
    {
        int result = defaultValue;
        try
        {
            String keyPath = CharClassifier.GetSettingsKeyPath();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (key != null)
                {
                    result = (int)key.GetValue(name, defaultValue);
                }
            }
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// Passing an int makes the registry store a number, which is what the int reader's cast
    /// expects; a name written through the string or bool overload would make later int reads fall
    /// back.
    /// </summary>
    private static void SetValue(String name, int value)
    {
        try
        {
            String keyPath = CharClassifier.GetSettingsKeyPath();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                if (key != null)
                {
                    key.SetValue(name, value);
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Bools are kept as text and parsed back. A stored number makes the string cast throw, and
    /// text bool.Parse rejects makes it throw; either way the empty catch leaves defaultValue.
    /// Example: UseStrikeThru stored as "yes" reads as true, its fallback.
    /// </summary>
    private static bool GetValue(String name, bool defaultValue)
    {
        bool result = defaultValue;
        try
        {
            String keyPath = CharClassifier.GetSettingsKeyPath();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (key != null)
                {
                    // defaultValue.ToString() gives "True" or "False", so an absent value parses
                    // straight back to the fallback.
                    String text = (String)key.GetValue(name, defaultValue.ToString());
                    result = bool.Parse(text);
                }
            }
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// Writes "True" or "False", the text the bool reader parses.
    /// </summary>
    private static void SetValue(String name, bool value)
    {
        try
        {
            String keyPath = CharClassifier.GetSettingsKeyPath();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                if (key != null)
                {
                    key.SetValue(name, value.ToString());
                }
            }
        }
        catch
        {
        }
    }
}
