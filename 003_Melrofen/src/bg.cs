/// <summary>
/// Addresses and constants of the licence service. The addresses point at this machine, where no
/// licence service answers, so every request is refused.
/// </summary>
internal static class bg
{
    private const string Service = "http://localhost/textdiff/";

    public static string auu()
    {
        return Service + "activate/";
    }

    public static string auv()
    {
        return Service + "challenge/";
    }

    public static string auw()
    {
        return Service + "report/";
    }

    public static int auz()
    {
        return 1;
    }

    public static int aux()
    {
        return 1;
    }

    public static string auy()
    {
        return "1";
    }
}
