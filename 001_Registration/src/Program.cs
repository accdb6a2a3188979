/*
 * Sets one string value under the local machine registry from three command-line arguments: subkey
 * path, value name and value data. Each argument is trimmed and loses one pair of enclosing double
 * quotes before the subkey is opened or created and the value set. Exceptions are swallowed, so
 * the program exits silently whether or not the write succeeded.
 */
using System;
using System.Windows.Forms;

namespace Registration {
    static class Program {

        #region Public Static Methods

        [STAThread]
        public static void Main(string[] args) {
            try {
                WriteToLocalMachineOfRegistry(args);
            } catch {
            }
        }

        #endregion

        #region Private Static Methods

        private static void WriteToLocalMachineOfRegistry(string[] args) {
            // Any argument count other than exactly three writes nothing.
            if (args != null && args.Length == 3) {
                string registryKey = RemoveOutermostDoubleQuotesAndTrim(args[0]);
                string registryName = RemoveOutermostDoubleQuotesAndTrim(args[1]);
                string registryValue = RemoveOutermostDoubleQuotesAndTrim(args[2]);
                WriteRegistrationCodeToRegistry(registryKey, registryName, registryValue);
            }
        }

        private static void WriteRegistrationCodeToRegistry(
            string registryKey, string registryName, string registryValue) {
            Microsoft.Win32.RegistryKey key = null;
            try {
                // CreateSubKey opens an existing key or creates it, so SetValue overwrites any
                // existing value of that name.
                key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(registryKey);
                if (key != null) {
                    key.SetValue(registryName, registryValue);
                }
            } catch {
            } finally {
                if (key != null) {
                    key.Close();
                }
            }
        }

        private static string RemoveOutermostDoubleQuotesAndTrim(string s) {
            s = s.Trim();
            int length = s.Length;
            // The length check keeps a lone quote; for example, ' "a b" ' becomes 'a b'.
            if ((length >= 2) && (s[0] == '\"') && (s[length - 1] == '\"')) {
                s = s.Substring(1, length - 2);
            }
            return s.Trim();
        }

        #endregion

    }
}
