/// <summary>
/// Text of the activation dialogs.
/// </summary>
internal static class bu
{
    public static string azt()
    {
        return "The activation service did not answer. Enter proxy settings and try again?";
    }
}
