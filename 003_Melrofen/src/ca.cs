using System;

/// <summary>
/// Trial and licence arithmetic.
/// </summary>
internal static class ca
{
    /// <summary>
    /// True while the trial that started on the given day still runs.
    /// </summary>
    public static bool bbh(DateTime start)
    {
        return DateTime.UtcNow < start.AddDays(TrialManager.TrialDays);
    }

    /// <summary>
    /// The answer the licence service must give to a challenge of four numbers.
    /// </summary>
    public static int bbh(int first, int second, int third, int fourth)
    {
        return first * second + third * fourth;
    }
}
