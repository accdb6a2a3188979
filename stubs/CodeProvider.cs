using System.IO;

/// <summary>
/// Stand-in for the obfuscator's resource decryptor. It is not a working decoder: it copies nothing
/// and leaves the output empty.
/// </summary>
internal static class CodeProvider
{
    public static void CopyDecoded(Stream input, Stream output)
    {
    }
}
