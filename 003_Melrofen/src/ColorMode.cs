/// <summary>
/// Three-valued setting (AppSettings.AlgorithmLevel, PageOptionsForm.AlgorithmLevel). HtmlSourceWriter reads
/// the first two as Always and Never; PrintResult is the "neither" case of both readers.
/// </summary>
internal enum ColorMode
{
    GenerateCopyScript = 0,
    CopyFiles = 1,
    PrintResult = 2,
    Always = GenerateCopyScript,
    Never = CopyFiles,
}
