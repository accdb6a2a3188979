/// <summary>
/// AppSettings.LineNumbering, kept as its stored int.
/// </summary>
internal enum DownloadInfo
{
}
