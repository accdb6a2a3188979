/// <summary>
/// The serial number being verified.
/// </summary>
internal static class bo
{
    public static string cek;
}
