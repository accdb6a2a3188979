/// <summary>
/// The registry key, under HKEY_LOCAL_MACHINE and HKEY_CURRENT_USER, that holds the trial state.
/// </summary>
internal static class RegistryPathProvider
{
    public static string bbj()
    {
        return CharClassifier.GetSettingsKeyPath();
    }
}
