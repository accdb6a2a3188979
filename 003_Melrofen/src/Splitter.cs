using System.Numerics;

/// <summary>
/// Divides decimal digit strings; an empty string counts as zero, and zero comes back empty.
/// </summary>
internal static class Splitter
{
    public static string Divide(string x, string y, out string remainder)
    {
        BigInteger rest;
        BigInteger quotient = BigInteger.DivRem(BigInteger.Parse(DigitCodec.EnsureNonEmpty(x)), BigInteger.Parse(DigitCodec.EnsureNonEmpty(y)), out rest);
        remainder = DigitCodec.TrimLeadingCharacters(rest.ToString());
        return DigitCodec.TrimLeadingCharacters(quotient.ToString());
    }
}
