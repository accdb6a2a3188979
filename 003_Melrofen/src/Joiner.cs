using System.Numerics;

/// <summary>
/// Adds decimal digit strings; an empty string counts as zero, and zero comes back empty.
/// </summary>
internal static class Joiner
{
    public static string Add(string x, string y)
    {
        BigInteger sum = BigInteger.Parse(DigitCodec.EnsureNonEmpty(x)) + BigInteger.Parse(DigitCodec.EnsureNonEmpty(y));
        return DigitCodec.TrimLeadingCharacters(sum.ToString());
    }
}
