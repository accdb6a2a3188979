internal class ExportConfigurationForm : System.Windows.Forms.Form {
	 private DiffOptions.ReportStyle reportStyle;
	 private System.ComponentModel.IContainer components;
	 private System.Windows.Forms.Label filenameLabel;
	 private System.Windows.Forms.CheckBox externalEncodingCheckBox;
	 private System.Windows.Forms.CheckBox internalEncodingCheckBox;
	 private System.Windows.Forms.CheckBox exportFileCheckBox;
	 private System.Windows.Forms.CheckBox relativeDirectoryCheckBox;
	 private System.Windows.Forms.Button okButton;
	 private System.Windows.Forms.Button cancelButton;
	 public ExportConfigurationForm(DiffOptions.ReportStyle style) {
		  InitializeComponent();
		  reportStyle = style;
		  ApplyTexts();
	 }
	 public DiffOptions Options {
		  get {
				return new DiffOptions(null, externalEncodingCheckBox.Checked, internalEncodingCheckBox.Checked, exportFileCheckBox.Checked, relativeDirectoryCheckBox.Checked, reportStyle, null);
		  }
	 }
	 private void ApplyTexts() {
		  okButton.Text = StringTable.PassThrough(StringTable.Text001);
		  cancelButton.Text = StringTable.PassThrough(StringTable.Text002);
		  filenameLabel.Text = StringTable.PassThrough(StringTable.Text069);
		  if (reportStyle == DiffOptions.ReportStyle.Default) {
				this.Text = StringTable.PassThrough(StringTable.Text067);
				externalEncodingCheckBox.Text = StringTable.PassThrough(StringTable.Text070);
				internalEncodingCheckBox.Text = StringTable.PassThrough(StringTable.Text072);
		  } else {
				this.Text = StringTable.PassThrough(StringTable.Text068);
				externalEncodingCheckBox.Text = StringTable.PassThrough(StringTable.Text071);
				internalEncodingCheckBox.Text = StringTable.PassThrough(StringTable.Text073);
		  }
		  exportFileCheckBox.Text = StringTable.PassThrough(StringTable.Text074);
		  relativeDirectoryCheckBox.Text = StringTable.PassThrough(StringTable.Text075);
	 }
	 protected override void Dispose(bool disposing) {
		  if (disposing && components != null) {
				components.Dispose();
		  }
		  base.Dispose(disposing);
	 }
	 private void InitializeComponent() {
		  var resources = new System.ComponentModel.ComponentResourceManager(typeof (ExportConfigurationForm));
		  filenameLabel = new System.Windows.Forms.Label();
		  externalEncodingCheckBox = new System.Windows.Forms.CheckBox();
		  internalEncodingCheckBox = new System.Windows.Forms.CheckBox();
		  exportFileCheckBox = new System.Windows.Forms.CheckBox();
		  relativeDirectoryCheckBox = new System.Windows.Forms.CheckBox();
		  okButton = new System.Windows.Forms.Button();
		  cancelButton = new System.Windows.Forms.Button();
		  this.SuspendLayout();
		  filenameLabel.AutoEllipsis = true;
		  filenameLabel.Location = new System.Drawing.Point(12, 18);
		  filenameLabel.Name = "filenameLabel";
		  filenameLabel.Size = new System.Drawing.Size(474, 176);
		  filenameLabel.TabIndex = 0;
		  filenameLabel.Text = "Filename";
		  externalEncodingCheckBox.AutoSize = true;
		  externalEncodingCheckBox.Checked = true;
		  externalEncodingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
		  externalEncodingCheckBox.Location = new System.Drawing.Point(15, 227);
		  externalEncodingCheckBox.Name = "externalEncodingCheckBox";
		  externalEncodingCheckBox.Size = new System.Drawing.Size(126, 17);
		  externalEncodingCheckBox.TabIndex = 1;
		  externalEncodingCheckBox.Text = "External encoding";
		  externalEncodingCheckBox.UseVisualStyleBackColor = true;
		  internalEncodingCheckBox.AutoSize = true;
		  internalEncodingCheckBox.Location = new System.Drawing.Point(15, 259);
		  internalEncodingCheckBox.Name = "internalEncodingCheckBox";
		  internalEncodingCheckBox.Size = new System.Drawing.Size(186, 17);
		  internalEncodingCheckBox.TabIndex = 2;
		  internalEncodingCheckBox.Text = "Save external data in internal encoding";
		  internalEncodingCheckBox.UseVisualStyleBackColor = true;
		  exportFileCheckBox.AutoSize = true;
		  exportFileCheckBox.Checked = true;
		  exportFileCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
		  exportFileCheckBox.Location = new System.Drawing.Point(15, 291);
		  exportFileCheckBox.Name = "exportFileCheckBox";
		  exportFileCheckBox.Size = new System.Drawing.Size(83, 17);
		  exportFileCheckBox.TabIndex = 3;
		  exportFileCheckBox.Text = "Export file";
		  exportFileCheckBox.UseVisualStyleBackColor = true;
		  relativeDirectoryCheckBox.AutoSize = true;
		  relativeDirectoryCheckBox.Checked = true;
		  relativeDirectoryCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
		  relativeDirectoryCheckBox.Location = new System.Drawing.Point(15, 323);
		  relativeDirectoryCheckBox.Name = "relativeDirectoryCheckBox";
		  relativeDirectoryCheckBox.Size = new System.Drawing.Size(391, 17);
		  relativeDirectoryCheckBox.TabIndex = 4;
		  relativeDirectoryCheckBox.Text = "Use relative directory where the external file is stored";
		  relativeDirectoryCheckBox.UseVisualStyleBackColor = true;
		  okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		  okButton.Location = new System.Drawing.Point(167, 367);
		  okButton.Name = "okButton";
		  okButton.Size = new System.Drawing.Size(75, 23);
		  okButton.TabIndex = 5;
		  okButton.Text = "OK";
		  okButton.UseVisualStyleBackColor = true;
		  cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		  cancelButton.Location = new System.Drawing.Point(257, 367);
		  cancelButton.Name = "cancelButton";
		  cancelButton.Size = new System.Drawing.Size(75, 23);
		  cancelButton.TabIndex = 6;
		  cancelButton.Text = "Cancel";
		  cancelButton.UseVisualStyleBackColor = true;
		  AcceptButton = okButton;
		  this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
		  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		  CancelButton = cancelButton;
		  ClientSize = new System.Drawing.Size(498, 402);
		  this.Controls.Add(cancelButton);
		  this.Controls.Add(okButton);
		  this.Controls.Add(relativeDirectoryCheckBox);
		  this.Controls.Add(exportFileCheckBox);
		  this.Controls.Add(internalEncodingCheckBox);
		  this.Controls.Add(externalEncodingCheckBox);
		  this.Controls.Add(filenameLabel);
		  FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		  Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
		  MaximizeBox = false;
		  MinimizeBox = false;
		  Name = "ExportConfigurationForm";
		  StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		  this.Text = "Export Options";
		  this.ResumeLayout(false);
		  this.PerformLayout();
	 }
}
internal sealed class DiffOptions {
	 private string fileName;
	 private bool externalEncoding;
	 private bool internalEncoding;
	 private bool exportFile;
	 private bool useRelativeDirectory;
	 private DiffOptions.ReportStyle style;
	 private DiffOptions.TextCallback callback;
	 public string FileName {
		  get {
				return fileName;
		  }
		  set {
				fileName = value;
		  }
	 }
	 public bool ExternalEncoding {
		  get {
				return externalEncoding;
		  }
	 }
	 public bool InternalEncoding {
		  get {
				return internalEncoding;
		  }
	 }
	 public bool ExportFile {
		  get {
				return exportFile;
		  }
	 }
	 public bool UseRelativeDirectory {
		  get {
				return useRelativeDirectory;
		  }
	 }
	 public DiffOptions.ReportStyle Style {
		  get {
				return style;
		  }
	 }
	 public DiffOptions.TextCallback Callback {
		  get {
				return callback;
		  }
		  set {
				callback = value;
		  }
	 }
	 public void ClearFileName() {
		  fileName = null;
	 }
	 public DiffOptions(string fileName, bool externalEncoding, bool internalEncoding, bool exportFile, bool useRelativeDirectory, DiffOptions.ReportStyle style, DiffOptions.TextCallback callback) {
		  this.fileName = fileName;
		  this.externalEncoding = externalEncoding;
		  this.internalEncoding = internalEncoding;
		  this.exportFile = exportFile;
		  this.useRelativeDirectory = useRelativeDirectory;
		  this.style = style;
		  this.callback = callback;
	 }
	 public enum ReportStyle : int {
		  Default = 0,
		  Alternative = 1,
	 }
	 public delegate void TextCallback(string text);
}
