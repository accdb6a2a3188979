/*
 * Enforces a trial period by keeping two values under a per-user registry key named by
 * RegistryPathProvider.bbj: the latest UTC time the program has seen, and a count of grace-period
 * launches. Both public checks call RecordTimestamp first, which moves the stored time forward to
 * now but never back, so turning the clock back does not lower it. CheckLicense compares that
 * stored time with TrialManager.GetExpiryDate. After expiry it shows a grace message and raises
 * the count while fewer than 10 are used, then shows an expired message. Registry and parse errors
 * are swallowed, so a failure ends in false.
 */
using System;
using System.Text;

internal class LicenseRegistry
{
	private const string TagThree = "t3";
	private const string TagFour = "t4";
	private const int MaxUses = 10;

	/// <summary>
	/// Private so the class is used only through its static members.
	/// </summary>
	private LicenseRegistry()
	{
	}

	/// <summary>
	/// Returns true only when the stored time is past the expiry date and no grace uses remain. For
	/// example, with 10 uses recorded, GetRemainingUses gives 0, so the expired message is shown
	/// and true is returned. Any exception before that point yields false.
	/// </summary>
	public static bool CheckLicense()
	{
		bool result = false;
		bool flag = false;
		try
		{
			// Runs before the read so the comparison sees the later of the stored time and the
			// current UTC time.
			LicenseRegistry.RecordTimestamp();
			if (LicenseRegistry.HasTimestamp())
			{
				string text = LicenseRegistry.ReadTimestamp();
				if (text != null)
				{
					DateTime d = LicenseRegistry.ParseTimestamp(text);
					DateTime t = TrialManager.GetExpiryDate();
					if (d > t)
					{
						flag = true;
					}
				}
			}
			if (flag)
			{
				if (LicenseRegistry.GetRemainingUses() > 0)
				{
					CharClassifier.ShowMessage(LicenseRegistry.BuildGraceMessage());
					LicenseRegistry.IncrementUseCount();
				}
				else
				{
					CharClassifier.ShowMessage(LicenseRegistry.BuildExpiredMessage());
					result = true;
				}
			}
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// Performs the same stored-time check as CheckLicense, but against a caller-supplied moment,
	/// and without messages or use counting.
	/// </summary>
	public static bool IsTimestampAfter(DateTime x)
	{
		bool result = false;
		try
		{
			LicenseRegistry.RecordTimestamp();
			if (LicenseRegistry.HasTimestamp())
			{
				string text = LicenseRegistry.ReadTimestamp();
				if (text != null)
				{
					DateTime d = LicenseRegistry.ParseTimestamp(text);
					if (d > x)
					{
						result = true;
					}
				}
			}
		}
		catch
		{
		}
		return result;
	}

	private static string BuildExpiredMessage()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(ResourceText.bxq(8342));
		stringBuilder.Append(ResourceText.bxq(8368));
		stringBuilder.Append(ResourceText.bxq(8385));
		return stringBuilder.ToString();
	}

	private static string BuildGraceMessage()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// The number 30 is passed as the single format argument of the first fragment.
		stringBuilder.AppendFormat(ResourceText.bxq(8290), 30);
		stringBuilder.Append(ResourceText.bxq(8373));
		stringBuilder.Append(ResourceText.bxq(8280));
		stringBuilder.Append(ResourceText.bxq(8285));
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Computes 10 minus the recorded count. For example, a count of 3 leaves 7. If GetUseCount
	/// throws, the full 10 is returned.
	/// </summary>
	private static int GetRemainingUses()
	{
		int result = 10;
		try
		{
			int num = LicenseRegistry.GetUseCount();
			result = 10 - num;
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// A missing count starts at 1; otherwise the stored count is read and written back one higher.
	/// </summary>
	private static void IncrementUseCount()
	{
		try
		{
			if (!LicenseRegistry.HasUseCount())
			{
				LicenseRegistry.WriteUseCount(1);
			}
			else
			{
				int value = LicenseRegistry.ReadUseCount();
				LicenseRegistry.WriteUseCount(value + 1);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// When no count is stored, this writes 0 so a value exists for later reads, and it returns 0.
	/// </summary>
	private static int GetUseCount()
	{
		int result = 0;
		try
		{
			if (!LicenseRegistry.HasUseCount())
			{
				LicenseRegistry.WriteUseCount(0);
			}
			else
			{
				result = LicenseRegistry.ReadUseCount();
			}
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// Returns -1 when the key or the value is absent; otherwise the stored text is decoded by
	/// IdCodec.ParseScaledId.
	/// </summary>
	private static int ReadUseCount()
	{
		int result = -1;
		Microsoft.Win32.RegistryKey registryKey = null;
		try
		{
			string name = RegistryPathProvider.bbj();
			registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(name);
			if (registryKey != null)
			{
				string text = (string)registryKey.GetValue(ResourceText.bxq(8235));
				if (text != null)
				{
					result = IdCodec.ParseScaledId(text);
				}
			}
		}
		catch
		{
		}
		finally
		{
			if (registryKey != null)
			{
				registryKey.Close();
			}
		}
		return result;
	}

	private static bool HasUseCount()
	{
		bool result = false;
		Microsoft.Win32.RegistryKey registryKey = null;
		try
		{
			string name = RegistryPathProvider.bbj();
			registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(name);
			if (registryKey != null)
			{
				object value = registryKey.GetValue(ResourceText.bxq(8232));
				// Only a non-empty string counts as present; a missing value or a value of any
				// other registry type gives false.
				if (value is string)
				{
					string text = (string)value;
					if (text != string.Empty)
					{
						result = true;
					}
				}
			}
		}
		catch
		{
		}
		finally
		{
			if (registryKey != null)
			{
				registryKey.Close();
			}
		}
		return result;
	}

	/// <summary>
	/// The count is encoded by IdCodec.FormatScaledId before storing. CreateSubKey makes the key if
	/// it does not exist yet.
	/// </summary>
	private static void WriteUseCount(int x)
	{
		string name = null;
		Microsoft.Win32.RegistryKey registryKey = null;
		try
		{
			string value = IdCodec.FormatScaledId(x);
			name = RegistryPathProvider.bbj();
			registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(name);
			if (registryKey != null)
			{
				registryKey.SetValue(ResourceText.bxq(8237), value);
			}
		}
		catch
		{
		}
		finally
		{
			if (registryKey != null)
			{
				registryKey.Close();
			}
		}
	}

	private static string ReadTimestamp()
	{
		string result = null;
		Microsoft.Win32.RegistryKey registryKey = null;
		try
		{
			string name = RegistryPathProvider.bbj();
			registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(name);
			if (registryKey != null)
			{
				result = (string)registryKey.GetValue(ResourceText.bxq(8226));
				// An empty string is returned unchanged and fails later in ParseTimestamp, where
				// the caller's catch handles it.
				if (result != null && result != string.Empty)
				{
					result = IdCodec.Base62ToBase10Padded14(result);
				}
			}
		}
		catch
		{
			// Any read or decode failure reports the timestamp as absent.
			result = null;
		}
		finally
		{
			if (registryKey != null)
			{
				registryKey.Close();
			}
		}
		return result;
	}

	/// <summary>
	/// Writes the current UTC time only when it is later than the stored time, so the stored value
	/// only moves forward.
	/// </summary>
	public static void RecordTimestamp()
	{
		string name = null;
		Microsoft.Win32.RegistryKey registryKey = null;
		try
		{
			DateTime d = DateTime.UtcNow;
			string text;
			if (LicenseRegistry.HasTimestamp())
			{
				try
				{
					text = LicenseRegistry.ReadTimestamp();
					if (text != null)
					{
						DateTime d2 = LicenseRegistry.ParseTimestamp(text);
						// If the clock reads at or before the stored time, the stored time is kept
						// as is.
						if (d <= d2)
						{
							return;
						}
					}
				}
				catch
				{
				}
			}
			string text2 = LicenseRegistry.FormatTimestamp(d);
			text2 = IdCodec.Base10ToBase62(text2);
			name = RegistryPathProvider.bbj();
			registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(name);
			if (registryKey != null)
			{
				registryKey.SetValue(ResourceText.bxq(8231), text2);
			}
		}
		catch
		{
		}
		finally
		{
			if (registryKey != null)
			{
				registryKey.Close();
			}
		}
	}

	private static bool HasTimestamp()
	{
		bool result = false;
		Microsoft.Win32.RegistryKey registryKey = null;
		try
		{
			string name = RegistryPathProvider.bbj();
			registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(name);
			if (registryKey != null)
			{
				object value = registryKey.GetValue(ResourceText.bxq(8228));
				if (value is string)
				{
					string text = (string)value;
					if (text != string.Empty)
					{
						result = true;
					}
				}
			}
		}
		catch
		{
		}
		finally
		{
			if (registryKey != null)
			{
				registryKey.Close();
			}
		}
		return result;
	}

	/// <summary>
	/// Builds a 14-character MMddyyyyHHmmss string with each field zero-padded. For example, month
	/// 3 becomes "03".
	/// </summary>
	private static string FormatTimestamp(DateTime x)
	{
		int month = x.Month;
		int day = x.Day;
		int year = x.Year;
		int hour = x.Hour;
		int minute = x.Minute;
		int second = x.Second;
		string text = month.ToString().PadLeft(2, '0');
		string text2 = day.ToString().PadLeft(2, '0');
		string text3 = year.ToString().PadLeft(4, '0');
		string text4 = hour.ToString().PadLeft(2, '0');
		string text5 = minute.ToString().PadLeft(2, '0');
		string text6 = second.ToString().PadLeft(2, '0');
		StringBuilder stringBuilder = new StringBuilder(14);
		stringBuilder.Append(text);
		stringBuilder.Append(text2);
		stringBuilder.Append(text3);
		stringBuilder.Append(text4);
		stringBuilder.Append(text5);
		stringBuilder.Append(text6);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Reads fields at the fixed offsets written by FormatTimestamp. Input that is too short or not
	/// numeric throws, and callers catch this.
	/// </summary>
	private static DateTime ParseTimestamp(string x)
	{
		int month = int.Parse(x.Substring(0, 2));
		int day = int.Parse(x.Substring(2, 2));
		int year = int.Parse(x.Substring(4, 4));
		int hour = int.Parse(x.Substring(8, 2));
		int minute = int.Parse(x.Substring(10, 2));
		int second = int.Parse(x.Substring(12, 2));
		return new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);
	}
}
