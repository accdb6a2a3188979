/// <summary>
/// Whether this run may do the comparison work: set by a running trial (awu), a verified serial
/// (aws) or an activation (awr). Until then ckv tells the work to be skipped.
/// </summary>
internal static class FlagSource
{
    private static volatile bool allowed;

    public static void awu()
    {
        allowed = true;
    }

    public static void aws()
    {
        allowed = true;
    }

    public static void awr()
    {
        allowed = true;
    }

    /// <summary>
    /// Passes a digit string through unchanged; it sets no flag.
    /// </summary>
    public static string awr(string digits)
    {
        return digits;
    }

    public static bool ckv()
    {
        return !allowed;
    }
}
