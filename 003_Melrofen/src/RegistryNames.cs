/// <summary>
/// Exposes registry-related strings: fixed paths and a value suffix, loaded once by the static
/// constructor, plus labels and texts fetched from ResourceText on every call.
/// </summary>
internal sealed class RegistryNames
{
	public const int Threshold = 14;

	public static readonly string PrimaryKeyPath;

	public static readonly string SecondaryKeyPath;

	public static readonly string ValueName;

	public static readonly string ValueSuffix;

	private RegistryNames()
	{
	}

	public static string GetRootKeyName()
	{
		return ResourceText.bxq(16345);
	}

	public static string GetSubKeyName()
	{
		return ResourceText.bxq(16286);
	}

	public static string GetValueLabel()
	{
		return ResourceText.bxq(16219);
	}

	public static string GetDataLabel()
	{
		return ResourceText.bxq(16228);
	}

	public static string GetHeaderText()
	{
		return ResourceText.bxq(16156);
	}

	public static string GetFooterText()
	{
		return ResourceText.bxq(16137);
	}

	static RegistryNames()
	{
		RegistryNames.PrimaryKeyPath = ResourceText.bxq(16134);
		// SecondaryKeyPath and ValueName are read from the same resource index, so they hold equal
		// strings.
		RegistryNames.SecondaryKeyPath = ResourceText.bxq(16181);
		RegistryNames.ValueName = ResourceText.bxq(16181);
		RegistryNames.ValueSuffix = ResourceText.bxq(16087);
	}
}
