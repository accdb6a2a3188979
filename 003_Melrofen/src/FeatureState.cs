/// <summary>
/// Вспомогательный класс
/// </summary>
internal class FeatureState
{
    public static bool IsEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    /// <summary>
    /// Process-wide switch that starts as true, and any caller can change it through IsEnabled.
    /// </summary>
    private static bool enabled = true;

    private FeatureState()
    {
    }
}
