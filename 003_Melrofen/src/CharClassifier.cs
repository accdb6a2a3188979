using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Static helpers shared by the comparison, the report writers and the windows: character classes,
/// HTML text output, folders, settings key and message boxes.
/// </summary>
internal static class CharClassifier
{
    private const string ReportFolderFormat = "yyyyMMdd";
    private static Dictionary<int, string> trails = new Dictionary<int, string>();

    public static void ShowMessage(string text)
    {
        MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    public static void ShowReport(string text)
    {
        MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    public static DialogResult bme(string text, string caption)
    {
        return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
    }

    /// <summary>
    /// Forgets the trails built by LineBreakTrail, before a new report is written.
    /// </summary>
    public static void Reset()
    {
        lock (trails)
        {
            trails.Clear();
        }
    }

    /// <summary>
    /// Line terminators end a segment's tag; everything else belongs to its gap or word run.
    /// </summary>
    public static bool IsSeparator(char c)
    {
        return c == '\n' || c == '\r' || c == '\f' || c == '\u0085' || c == '\u2028' || c == '\u2029';
    }

    /// <summary>
    /// True for the characters that must be encoded in HTML; a segment without any is written raw.
    /// </summary>
    public static bool NeedsHtmlEncoding(char c)
    {
        return c == HtmlTemplates.AmpersandChar || c == HtmlTemplates.LessThanChar || c == HtmlTemplates.GreaterThanChar;
    }

    /// <summary>
    /// Counts line breaks in count characters from start; "\r\n" counts once.
    /// </summary>
    public static int CountLineBreaks(char[] text, int start, int count)
    {
        int breaks = 0;
        for (int i = start; i < start + count; i++)
        {
            char c = text[i];
            if (c == '\r' && i + 1 < start + count && text[i + 1] == '\n')
            {
                continue;
            }
            if (c == '\n' || c == '\r' || c == '\u0085' || c == '\u2028' || c == '\u2029')
            {
                breaks++;
            }
        }
        return breaks;
    }

    public static int ComputeCapacity(int count)
    {
        return count < 16 ? 16 : count;
    }

    /// <summary>
    /// A root path without trailing separators, so its depth counts only its own folders.
    /// </summary>
    public static string TrimTrailingSeparators(string path)
    {
        return path.TrimEnd('\\');
    }

    /// <summary>
    /// Writes a segment's gap: spaces stay visible as non-breaking spaces, a tab as one indent.
    /// </summary>
    public static void WriteGap(StreamWriter writer, char[] text, int start, int count)
    {
        for (int i = start; i < start + count; i++)
        {
            if (text[i] == ' ')
            {
                writer.Write(HtmlTemplates.NonBreakingSpace);
            }
            else if (text[i] == '\t')
            {
                writer.Write(HtmlTemplates.IndentSpaces);
            }
            else
            {
                WriteHtmlEncoded(writer, text, i, 1);
            }
        }
    }

    /// <summary>
    /// Writes text with the HTML characters encoded.
    /// </summary>
    public static void WriteHtmlEncoded(StreamWriter writer, char[] text, int start, int count)
    {
        for (int i = start; i < start + count; i++)
        {
            switch (text[i])
            {
                case HtmlTemplates.AmpersandChar:
                    writer.Write(HtmlTemplates.EncodedAmpersand);
                    break;
                case HtmlTemplates.LessThanChar:
                    writer.Write(HtmlTemplates.EncodedLessThan);
                    break;
                case HtmlTemplates.GreaterThanChar:
                    writer.Write(HtmlTemplates.EncodedGreaterThan);
                    break;
                default:
                    writer.Write(text[i]);
                    break;
            }
        }
    }

    /// <summary>
    /// The trail of count line breaks written after a section.
    /// </summary>
    public static string LineBreakTrail(int count)
    {
        lock (trails)
        {
            string trail;
            if (!trails.TryGetValue(count, out trail))
            {
                trail = new StringBuilder().Insert(0, HtmlTemplates.LineBreakTag, count).ToString();
                trails.Add(count, trail);
            }
            return trail;
        }
    }

    public static StreamWriter CreateUtf8Writer(string path)
    {
        return new StreamWriter(path, false, Encoding.UTF8);
    }

    /// <summary>
    /// The program's folder, ending with a separator.
    /// </summary>
    public static string GetProgramFolder()
    {
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        return folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// The folder under the temp folder that holds the report folders.
    /// </summary>
    public static string GetReportsRoot()
    {
        return Path.Combine(Path.GetTempPath(), typeof(CharClassifier).Assembly.GetName().Name);
    }

    /// <summary>
    /// Today's container folder name; ParseFolderDate reads the date back from it.
    /// </summary>
    public static string GetTodayFolderName()
    {
        return DateTime.UtcNow.ToString(ReportFolderFormat, CultureInfo.InvariantCulture);
    }

    public static DateTime ParseFolderDate(string folderName)
    {
        DateTime date;
        if (DateTime.TryParseExact(folderName, ReportFolderFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
        {
            return date;
        }
        return DateTime.MinValue;
    }

    public static string GetVersionText()
    {
        return typeof(CharClassifier).Assembly.GetName().Version.ToString();
    }

    public static string GetSettingsKeyPath()
    {
        return @"Software\Melrofen\TextDiff";
    }
}
