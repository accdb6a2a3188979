/*
 * Displays the input file in a browser docked to fill the window, titled with the file's name;
 * InitializeComponent must run first so the browser exists.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Viewer {
	/// <summary>
	/// Shows the input HTML file in a WebBrowser control filling the window.
	/// </summary>
	internal class HTMLViewerForm : Form {
		private IContainer components;
		private WebBrowser browser;
		private string outputPath;

		public HTMLViewerForm(string inputFile, string outputPath) {
			InitializeComponent();
			this.outputPath = outputPath;
			Text = Path.GetFileName(inputFile);
			// GetFullPath gives an absolute path, as Uri requires.
			browser.Navigate(new Uri(Path.GetFullPath(inputFile)));
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new Container();
			browser = new WebBrowser();
			SuspendLayout();
			// 
			// browser
			// 
			browser.Dock = DockStyle.Fill;
			browser.Name = "browser";
			browser.TabIndex = 0;
			// 
			// HTMLViewerForm
			// 
			ClientSize = new System.Drawing.Size(800, 600);
			Controls.Add(browser);
			Name = "HTMLViewerForm";
			ResumeLayout(false);
		}
	}
}
