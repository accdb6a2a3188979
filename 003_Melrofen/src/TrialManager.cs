using System;
using Microsoft.Win32;

/// <summary>
/// Zawiera funkcje do obsługi daty wygaśnięcia licencji na aplikację
/// UWAGA: do poprawnego działania wymaga ustawionej daty w komputerze
/// </summary>
internal class TrialManager
{
    ///<summary>
    ///Okres funkcjonowania programu, na podstawie którego generowana jest data wygaśnięcia licencji na program
    ///</summary>
    public const int TrialDays = 30;
    public const int RetryCount = 8;
    private const string DateSuffix = "t1";

    /// <summary>
    /// The private constructor keeps the class from being created; all members are static.
    /// </summary>
    private TrialManager()
    {
    }

    ///<summary>
    ///Zwraca datę wygaśnięcia licencji w formacie DateTime
    ///UWAGA: do poprawnego działania wymaga ustawionej daty w komputerze
    ///</summary>
    public static DateTime GetExpiryDate()
    {
        // The current UTC time is the fallback result when no start date can be read or parsing
        // throws.
        DateTime expiryDate = DateTime.UtcNow;
        try
        {
            // Called first so that on first use the start date gets written before it is read back
            // below.
            CheckLicense();
            if (WasUsed())
            {
                string startText = ReadStartDate();
                if (startText != null)
                    expiryDate = ParseDate(startText).AddDays(TrialDays);
            }
        }
        catch (Exception) { }
        return expiryDate;
    }

    ///<summary>
    ///Zwraca datę wygaśnięcia licencji w formacie tekstowym - dla wyświetlenia
    ///Uwaga: do poprawnego działania wymaga ustawienia daty w komputerze
    ///</summary>
    public static string GetExpiryText()
    {
        DateTime startDate, expiryDate;
        // Resource text is the fallback shown when no start date is available or any step throws.
        string expiryText = ResourceText.bxq(51940);
        try
        {
            CheckLicense();
            if (WasUsed())
            {
                string startText = ReadStartDate();
                if (startText != null)
                {
                    startDate = ParseDate(startText);
                    expiryDate = startDate.AddDays(29);
                    expiryText = expiryDate.ToString(ResourceText.bxq(51869));
                }
            }
        }
        catch (Exception) { }
        return expiryText;
    }

    ///<summary>
    ///Sprawdza zapisaną datę rozpoczęcia pracy z programem
    ///Jeżeli program nie był jeszcze używany, zapisuje datę rozpoczęcia pracy
    ///</summary>
    public static bool CheckLicense()
    {
        bool result = true;
        try
        {
            if (WasUsed())
            {
                string startText = ReadStartDate();
                if (startText != null)
                {
                    DateTime startDate = ParseDate(startText);
                    // Result stays true when the stored date text is missing, as only a parsed
                    // start date is checked here.
                    if (ca.bbh(startDate))
                    {
                        result = false;
                        FlagSource.awu();
                    }
                }
            }
            else
            {
                // A first run stores today as the start date and still returns false and raises
                // the flag, so the result is false both on first use and when the check on the
                // stored date fails.
                SaveStartDate();
                result = false;
                FlagSource.awu();
            }
        }
        catch (Exception) { }
        return result;
    }

    ///<summary>
    ///Zwraca dzisiejszą datę w formacie tekstowym (miesiąc, dzień, rok)
    ///</summary>
    private static string GetTodayText()
    {
        int day, month, year;
        string dayText, monthText, yearText, result;
        DateTime today = DateTime.UtcNow;
        day = today.Day;
        month = today.Month;
        year = today.Year;
        // Fixed widths keep the text at exactly 8 characters in the month, day, year order that
        // ParseDate expects; 5 March 2024 gives "03052024".
        dayText = day.ToString().PadLeft(2, '0');
        monthText = month.ToString().PadLeft(2, '0');
        yearText = year.ToString().PadLeft(4, '0');
        result = monthText + dayText + yearText;
        return result;
    }

    ///<summary>
    ///Odczytuje datę z podanego tekstu i konstruuje z niej obiekt DateTime
    ///</summary>
    private static DateTime ParseDate(string text)
    {
        int day, month, year;
        DateTime date;
        // Expects the 8-character MMddyyyy layout written by GetTodayText; shorter text throws
        // from Substring, and an impossible date throws from the DateTime constructor.
        month = int.Parse(text.Substring(0, 2));
        day = int.Parse(text.Substring(2, 2));
        year = int.Parse(text.Substring(4, 4));
        date = new DateTime(year, month, day);
        return date;
    }

    ///<summary>
    /// Jest to funkcja pomocnicza dla CheckLicense()
    /// Pozwala sprawdzić datę, niezależnie, czy jest zapisana w HKLM, czy w HKCU; zwraca wcześniejszą z nich
    /// </summary>
    private static String ReadStartDate()
    {
        String machineText = ReadStoredDate(true);
        String userText = ReadStoredDate(false);
        // A null or empty value from either hive counts as absent, so a single usable date is
        // returned as it is, and null comes back only when neither hive holds one.
        bool machineValid = machineText != null && machineText != String.Empty;
        bool userValid = userText != null && userText != String.Empty;
        if (!machineValid)
            return userText;
        if (!userValid)
            return machineText;
        // When both hives hold a date, the earlier one wins, so a later date written in one hive
        // cannot push the trial start forward.
        DateTime machineDate = ParseDate(machineText);
        DateTime userDate = ParseDate(userText);
        if (machineDate < userDate)
            return machineText;
        else
            return userText;
    }

    ///<summary>
    /// Odczytuje datę rozpoczęcia funkcjonowania oprogramowania z rejestru HKLM,
    /// jeżeli parametrem jest "false" to z HKCU
    /// </summary>
    /// <param name="localMachine">
    /// True odczytuje z HKLM, False z HKCU
    /// </param>
    private static string ReadStoredDate(bool localMachine)
    {
        string result = null;
        string storedText;
        RegistryKey key = null;
        try
        {
            string keyPath = RegistryPathProvider.bbj();
            // Both hives are opened read-only under the same key path, so this method never
            // creates the key.
            if (localMachine == true)
                key = Registry.LocalMachine.OpenSubKey(keyPath, false);
            else
                key = Registry.CurrentUser.OpenSubKey(keyPath, false);
            if (key == null)
                return result;
            storedText = (string)key.GetValue(ResourceText.bxq(51849));
            result = storedText;
            // Only non-empty values are decoded; an empty string is returned unchanged so
            // ReadStartDate can treat it as absent.
            if (storedText != null && storedText != string.Empty)
                result = IdCodec.Base62ToBase10Padded8(storedText);
        }
        catch (Exception)
        {
            result = null;
        }
        finally
        {
            if (key != null)
                key.Close();
        }
        return result;
    }

    ///<summary>
    /// Sprawdza, czy program był już używany
    /// </summary>
    private static bool WasUsed()
    {
        bool used = false;
        bool machineUsed = ReadUsageFlag(true);
        // The current user hive is checked only when the machine hive holds no usage flag.
        if (machineUsed == false)
            used = ReadUsageFlag(false);
        else
            used = true;

        return used;
    }

    ///<summary>
    /// Odczytuje z rejestru flagę użycia programu
    /// Zwraca true, jeżeli program był już używany
    /// </summary>
    /// <param name="localMachine">
    /// true - odczyt z LocalMachine, false - odczyt z CurrentUser
    /// </param>
    private static bool ReadUsageFlag(bool localMachine)
    {
        bool used = false;
        RegistryKey key = null;
        try
        {
            string keyPath = RegistryPathProvider.bbj();
            if (localMachine == true)
                key = Registry.LocalMachine.OpenSubKey(keyPath, false);
            else
                key = Registry.CurrentUser.OpenSubKey(keyPath, false);
            if (key == null)
                return used;
            object value = key.GetValue(ResourceText.bxq(51854));
            // A missing value, or one stored with a non-string registry type, counts as not used.
            if (!(value is string))
                return used;
            string flag = (string)value;
            if (flag != string.Empty)
                used = true;
        }
        catch { }
        finally
        {
            if (key != null)
                key.Close();
        }
        return used;
    }

    ///<summary>
    /// Zapisuje do rejestru w HKLM, a jeśli się nie uda - w HKCU, datę rozpoczęcia pracy z oprogramowaniem
    /// </summary>
    private static void SaveStartDate()
    {
        // HKLM usually needs elevated rights; when that write fails, the date goes to HKCU so a
        // standard user still gets a start date.
        if (WriteStartDate(true) == false)
            WriteStartDate(false);
    }

    ///<summary>
    /// Pomocnicza funkcja zapisująca datę w rejestrze
    /// </summary>
    /// <param name="localMachine">
    /// true - zapis w HKLM, false - zapis w HKCU
    /// </param>
    private static bool WriteStartDate(bool localMachine)
    {
        string keyPath;
        bool saved = false;
        RegistryKey key = null;
        try
        {
            string todayText = GetTodayText();
            if (localMachine == true)
            {
                keyPath = RegistryPathProvider.bbj();
                // CreateSubKey opens the key if it exists, so an existing key is reused rather
                // than failing.
                key = Registry.LocalMachine.CreateSubKey(keyPath);
            }
            else
            {
                keyPath = RegistryPathProvider.bbj();
                key = Registry.CurrentUser.CreateSubKey(keyPath);
            }
            if (key == null)
                return saved;
            // The MMddyyyy text is stored Base62-encoded, and ReadStoredDate decodes it back to
            // the padded 8-digit form.
            key.SetValue(ResourceText.bxq(51843), IdCodec.EncodeBase62(todayText));
            saved = true;
        }
        catch { }
        finally
        {
            if (key != null)
                key.Close();
        }
        return saved;
    }
}
