/// <summary>
/// Stand-in for the obfuscator's runtime, which runs method bodies that were moved out of the
/// program. Those bodies are not part of this source, so the stand-in runs none of them and
/// returns null.
/// </summary>
internal static class Runtime2
{
    public static object brr(int token, object instance, object[] args)
    {
        return null;
    }
}
