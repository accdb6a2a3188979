/*
 * Activates and checks licenses through web requests. Activate first queries the server directly,
 * and a success reply only counts once a random numeric challenge is answered correctly. An
 * unrecognised reply can lead, with the user's consent, to a dialog whose four values are stored
 * in static fields and sent with the retried request and with later SendReport calls.
 * IsValidSerial checks a serial's layout offline, then passes its decoded parts to VerifyParts,
 * which also needs a server reply that bt.azh accepts.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Windows.Forms;

    internal class LicenseManager
    {
        private const int RequestTimeout = 30000;
        private const string TrueText = "true";
        private const string FalseText = "false";
        private const string YesText = "Y";
        private const int LengthFieldSize = 3;
        private const int MinSerialLength = 7;
        private const int LengthBase = 18;
        private const int FirstPartBase = 17;
        private const int SecondPartBase = 15;
        private const string CenturyText = "20";
        private const string OneText = "1";
        /// <summary>
        /// Created on the first GetInstance call and reused after that. The private constructor
        /// leaves GetInstance as the only way to obtain an instance.
        /// </summary>
        private static LicenseManager instance;
        /// <summary>
        /// These values are static, so every instance shares them. They persist until ClearSettings
        /// runs or a new dialog result replaces them, and SendReport sends whatever they hold, null
        /// included.
        /// </summary>
        private static string registrationValue1;
        private static string registrationValue2;
        private static string registrationValue3;
        private static string registrationValue4;

        public static LicenseManager GetInstance()
        {
            if (LicenseManager.instance == null)
                LicenseManager.instance = new LicenseManager();
            return LicenseManager.instance;
        }

        private LicenseManager()
        {
        }

        /// <summary>
        /// Returns "30", which is RequestTimeout's 30000 milliseconds expressed in seconds.
        /// </summary>
        public static string GetDefaultTimeout()
        {
            return 30.ToString();
        }

        public void ClearSettings()
        {
            LicenseManager.registrationValue1 = (string) null;
            LicenseManager.registrationValue2 = (string) null;
            LicenseManager.registrationValue3 = (string) null;
            LicenseManager.registrationValue4 = (string) null;
        }

        /// <summary>
        /// The serial is trimmed and uppercased. Index 1 holds the part length and indices 2 to 4
        /// hold the encoded value, followed from index 5 by two parts of that length, so the total
        /// must be 5 plus twice the part length. For example, a part length of 3 needs 11
        /// characters, with the first part at indices 5 to 7 and the second at 8 to 10. Any
        /// exception on the way yields false.
        /// </summary>
        public static bool IsValidSerial(string x)
        {
            bool flag = false;
            x = x.Trim().ToUpper();
            try
            {
                int length = x.Length;
                // Seven is the shortest length the layout allows: five header characters plus one
                // character for each part.
                if (length < 7)
                    return false;
                if (!x.StartsWith(ResourceText.bxq(15604)))
                    return false;
                string lengthText = x.Substring(1, 1);
                string encodedValue = x.Substring(2, 3);
                int partLength = LicenseManager.ParseBase18(lengthText);
                string value = LicenseManager.ConvertBase18(encodedValue);
                int expectedLength = 5 + partLength + partLength;
                if (length != expectedLength)
                    return false;
                int firstStart = 5;
                int secondStart = firstStart + partLength;
                string firstPart = x.Substring(firstStart, partLength);
                string secondPart = x.Substring(secondStart, partLength);
                string first = LicenseManager.ConvertBase17(firstPart);
                string second = LicenseManager.ConvertBase15(secondPart);
                if (!LicenseManager.VerifyParts(first, value, second))
                    return false;
                flag = true;
            }
            catch
            {
            }

            return flag;
        }

        /// <summary>
        /// x is the first part, y is the encoded value and z is the second part. A result of -1
        /// against either threshold rejects. Otherwise z and the Joiner.Add sum of x and y go
        /// through Splitter.Divide, and its result plus the out value rest is stored in bo.cek
        /// before the download. The check passes only if bt.azh accepts the downloaded text, and
        /// then FlagSource.aws is called.
        /// </summary>
        private static bool VerifyParts(string x, string y, string z)
        {
            if (DigitCodec.CompareNumericStrings(y, ResourceText.bxq(15594)) == -1)
                return false;
            if (DigitCodec.CompareNumericStrings(x, ResourceText.bxq(15599)) == -1)
                return false;
            string joined = Joiner.Add(x, y);
            string rest;
            string value = Splitter.Divide(z, joined, out rest);
            value = Joiner.Add(value, rest);
            bo.cek = value;
            string data = WebFetcher.DownloadStringDefault(bt.azk());
            bool flag;
            DateTime dateTime;
            if (!bt.azh(data, out flag, out dateTime))
                return false;
            FlagSource.aws();
            return true;
        }

        /// <summary>
        /// The code is normalised the same way as in Activate and appended to the address. The
        /// reply is discarded.
        /// </summary>
        public void SendReport(string x)
        {
            x = x.Trim().ToUpper();
            WebFetcher.DownloadStringWithProxy(bg.auw() + ResourceText.bxq(15597) + x, 30000, LicenseManager.registrationValue1, LicenseManager.registrationValue2, LicenseManager.registrationValue3, LicenseManager.registrationValue4);
        }

        /// <summary>
        /// Sends four random numbers to the server and succeeds only if the reply parses to the
        /// same integer that ca.bbh computes from those numbers locally.
        /// </summary>
        private bool CheckServerChallenge()
        {
            int first;
            int second;
            int third;
            int fourth;
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                first = LicenseManager.NextChallengeValue(random);
                second = LicenseManager.NextChallengeValue(random);
                third = LicenseManager.NextChallengeValue(random);
                fourth = LicenseManager.NextChallengeValue(random);
            }

            string toKenContent = string.Format(ResourceText.bxq(15591), (object) first.ToString(), (object) second.ToString(), (object) third.ToString(), (object) fourth.ToString());
            string x = WebFetcher.DownloadString(bg.auv() + toKenContent, 30000, (WebProxy) null);
            if (x != null)
                x = x.Trim();
            // The value stays -1 when the reply is null or not a number, because int.Parse then
            // throws and the exception is swallowed.
            int answer = -1;
            try
            {
                answer = int.Parse(x);
            }
            catch
            {
            }

            return answer == ca.bbh(first, second, third, fourth);
        }

        /// <summary>
        /// Reads four random bytes as an unsigned integer and maps it into the range 10 to 30. For
        /// example, 100 % 21 is 16, which gives 26.
        /// </summary>
        private static int NextChallengeValue(RandomNumberGenerator random)
        {
            byte[] buffer = new byte[4];
            random.GetBytes(buffer);
            return 10 + (int) (BitConverter.ToUInt32(buffer, 0) % 21u);
        }

        /// <summary>
        /// On return, y is false after a success or after a reply that matches a known rejection
        /// string. It is true when the user declines the dialog route, cancels the dialog, or the
        /// proxied reply is not recognised.
        /// </summary>
        public bool Activate(string x, out bool y)
        {
            string str1 = (string) null;
            // Clearing first keeps registration values from an earlier attempt from being reused
            // unless the dialog supplies new ones.
            this.ClearSettings();
            y = false;
            x = x.Trim().ToUpper();
            str1 = WebFetcher.DownloadString(string.Concat(bg.auu(), ResourceText.bxq(15551), x), 30000, (WebProxy) null);
            if (str1 != null)
                str1 = str1.Trim();
            // The comparison ignores case. A null reply from a failed download matches neither
            // string and falls through to the prompt.
            if (string.Compare(str1, ResourceText.bxq(15537), true) == 0)
            {
                // A success reply still fails here if the challenge does not match, returning
                // false with y left false.
                if (!this.CheckServerChallenge())
                    return false;
                FlagSource.awr();
                return true;
            }

            if (string.Compare(str1, ResourceText.bxq(15540), true) == 0)
                return false;
            DialogResult dialogResult = CharClassifier.bme(bu.azt(), ResourceText.bxq(15534));
            if (dialogResult == DialogResult.Yes)
                return this.ActivateWithDialog(x, out y);
            y = true;
            return false;
        }

        private bool ActivateWithDialog(string x, out bool y)
        {
            y = false;
            using (bp dialog = new bp(default(bp.bq)))
            {
                DialogResult dialogResult = dialog.ShowDialog();
                if (dialogResult != DialogResult.OK)
                {
                    y = true;
                    return false;
                }

                // The values are stored before the request, so the retried activation and any
                // later SendReport both use them.
                LicenseManager.registrationValue1 = dialog.cel;
                LicenseManager.registrationValue2 = dialog.cem;
                LicenseManager.registrationValue3 = dialog.cen;
                LicenseManager.registrationValue4 = dialog.ceo;
                string str = WebFetcher.DownloadStringWithProxy(bg.auu() + ResourceText.bxq(15451) + x, 30000, LicenseManager.registrationValue1, LicenseManager.registrationValue2, LicenseManager.registrationValue3, LicenseManager.registrationValue4);
                if (str != null)
                    str = str.Trim();
                // Replies are matched as in Activate: the success string calls FlagSource.awr, the
                // rejection string returns false, and anything else, null included, sets y.
                if (string.Compare(str, ResourceText.bxq(15453), true) == 0)
                {
                    FlagSource.awr();
                    return true;
                }

                if (string.Compare(str, ResourceText.bxq(15440), true) == 0)
                    return false;
                y = true;
                return false;
            }
        }

        /// <summary>
        /// int.Parse throws unless cc.bbm returns a plain integer, and IsValidSerial catches that
        /// as an invalid serial.
        /// </summary>
        private static int ParseBase18(string x)
        {
            string s = cc.bbm(x, 18, 10);
            return int.Parse(s);
        }

        private static string ConvertBase18(string x)
        {
            return cc.bbm(x, 18, 10);
        }

        private static string ConvertBase17(string x)
        {
            return cc.bbm(x, 17, 10);
        }

        private static string ConvertBase15(string x)
        {
            return cc.bbm(x, 15, 10);
        }
    }
