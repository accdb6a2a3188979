/// <summary>
/// Stand-in for the program's hidden string table. The real text is hidden from a reader and is not
/// decoded here: each member returns a neutral placeholder made from its own argument, the key's
/// decimal digits or the name it was given.
/// </summary>
internal static class ResourceText
{
    public static string bxq(int key)
    {
        return key.ToString();
    }

    public static string GetText(int key)
    {
        return key.ToString();
    }

    public static string GetString(int key)
    {
        return key.ToString();
    }

    public static string Get(int key)
    {
        return key.ToString();
    }

    public static string GetResource(string name)
    {
        return name;
    }
}
