/// <summary>
/// Three-valued setting (AppSettings.CompareDirShow, PageOptionsForm.CompareDirShow). HtmlSourceWriter
/// reads the first two as Always and Never; NoLastModifyTime is the "neither" case of both readers.
/// </summary>
internal enum DownloadHandler
{
    Mirror = 0,
    Depth = 1,
    NoLastModifyTime = 2,
    Always = Mirror,
    Never = Depth,
}
