using System;

/// <summary>
/// Verification of the serial in bo.cek with the licence service.
/// </summary>
internal static class bt
{
    public static string azk()
    {
        return bg.auu() + bo.cek;
    }

    /// <summary>
    /// Reads the service's answer, a number ending with the licence's end date as
    /// IdentityNumberParser reads it; no answer is a refusal.
    /// </summary>
    public static bool azh(string answer, out bool valid, out DateTime until)
    {
        until = DateTime.MinValue;
        valid = answer != null && IdentityNumberParser.TryParseDate(answer.Trim(), out until);
        return valid;
    }
}
