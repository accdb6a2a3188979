/// <summary>
/// Holds constants for the update check and download: manifest and installer addresses, installer
/// file name, updater executable and a 30-second timeout.
/// </summary>
internal sealed class UpdateConfig
{
	public const string UpdateManifestUrl = "http://updates.example/textdiffupdates/updates.xml";

	public const string UpdateInstallerUrl = "http://updates.example/textdiffupdates/melrofen-textdiff.msi";

	public const string InstallerFileName = "melrofen-textdiff.msi";

	public const string UpdaterExecutable = "Updater.exe";

	public const int UpdateTimeoutMs = 30000;

	private UpdateConfig()
	{
	}
}
