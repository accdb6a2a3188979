using System.Numerics;

/// <summary>
/// Converts digit strings (DigitCodec digits) between bases.
/// </summary>
internal static class cc
{
    public static string bbm(string x, int fromBase, int toBase)
    {
        BigInteger value = 0;
        foreach (char c in x)
        {
            value = value * fromBase + DigitCodec.CharToDigit(c);
        }
        return BaseConverter.ConvertToBase(value.ToString(), toBase);
    }
}
