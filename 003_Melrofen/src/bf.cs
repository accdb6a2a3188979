using System;

internal static class bf
{
    /// <summary>
    /// True when the date has passed.
    /// </summary>
    public static bool aum(DateTime date)
    {
        return date < DateTime.UtcNow;
    }
}
