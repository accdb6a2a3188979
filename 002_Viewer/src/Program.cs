/*
 * Checks the command-line arguments, strips one pair of surrounding double quotes from each, and
 * runs an HTML viewer form with the input file and an optional output path, which stays empty when
 * only one argument is given.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Viewer {
	static class Program {
		[STAThread]
		static void Main(string[] args) {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			string iFile = "";
			string oPath = "";

			/* SANITY CHECK */
			if (args == null || args.Length == 0 || args.Length > 2) {
				// Zero or more than two arguments stop here, before any form opens.
				MessageBox.Show("Invalid number of arguments!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			/* PARSE ARGS */
			iFile = args[0];
			iFile = RemoveOutermostDoubleQuotesAndTrim(iFile);
			if (args.Length > 1) { 
				oPath = args[1]; // any second argument should contain an output path
				oPath = RemoveOutermostDoubleQuotesAndTrim(oPath);
			}

			/* VIEWER */
			Application.Run(new HTMLViewerForm(iFile, oPath));
		}

		private static string RemoveOutermostDoubleQuotesAndTrim(string s) {
			s = s.Trim();
			var sLen = s.Length;
			// Example: a string of two spaces, then "a b" in quotes, then a space, trims to length
			// 5 and becomes a b; a lone quote character is left unchanged.
			if (sLen >= 2 && s[0] == '\"' && s[sLen - 1] == '\"') {
				s = s.Substring(1, (sLen -2));
			}
			// Trims again to remove spaces that were inside the quotes.
			return s.Trim();
		} //RemoveOutermostDoubleQuotesAndTrim

		private class ViewerException : ApplicationException {
			public ViewerException(string message) : base(message) { }
		}
	}
}
