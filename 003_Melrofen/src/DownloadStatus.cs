/// <summary>
/// Three-valued setting (AppSettings.OutputSpacing, PageOptionsForm.OutputSpacing): how differing segments
/// are compared inside. IgnoreWhitespace is an alias of IgnoreNameCase, the character by character
/// comparison: its runs need no separator after them and its whitespace-only runs are shown by
/// background (HtmlSourceWriter), and it has no moves (PageOptionsForm). The other two compare word
/// by word; CompareText also ignores plain spaces when it matches segments.
/// </summary>
internal enum DownloadStatus
{
    IgnoreNameCase = 0,
    IgnoreFileSize = 1,
    CompareText = 2,
    IgnoreWhitespace = IgnoreNameCase,
}
