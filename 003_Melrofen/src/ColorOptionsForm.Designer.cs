internal class ColorOptionsForm : System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.CheckBox firstOptionCheckBox;
	private System.Windows.Forms.CheckBox secondOptionCheckBox;
	private System.Windows.Forms.Label firstForeColorLabel;
	private System.Windows.Forms.Button firstForeColorButton;
	private System.Windows.Forms.Label secondForeColorLabel;
	private System.Windows.Forms.Button secondForeColorButton;
	private System.Windows.Forms.Label thirdForeColorLabel;
	private System.Windows.Forms.Button thirdForeColorButton;
	private System.Windows.Forms.Label fourthForeColorLabel;
	private System.Windows.Forms.Button fourthForeColorButton;
	private System.Windows.Forms.Label fifthForeColorLabel;
	private System.Windows.Forms.Button fifthForeColorButton;
	private System.Windows.Forms.Button okButton;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Label firstBackColorLabel;
	private System.Windows.Forms.Button firstBackColorButton;
	private System.Windows.Forms.Label secondBackColorLabel;
	private System.Windows.Forms.Button secondBackColorButton;
	private System.Windows.Forms.Label thirdBackColorLabel;
	private System.Windows.Forms.Button thirdBackColorButton;
	private System.Windows.Forms.Label fourthBackColorLabel;
	private System.Windows.Forms.Button fourthBackColorButton;

	public ColorOptionsForm(bool useStrikeThru, bool useLineUnder, int deletedColor, int addedColor, int movedUpColor, int movedDownColor, int notChangedColor, int localReorderColor1, int localReorderColor2, int lineNumberColor, int backgroundColor)
	{
		InitializeComponent();
		ApplyTexts();
		firstOptionCheckBox.Checked = useStrikeThru;
		secondOptionCheckBox.Checked = useLineUnder;
		SetForeColor(firstForeColorLabel, deletedColor);
		SetForeColor(secondForeColorLabel, addedColor);
		SetForeColor(thirdForeColorLabel, movedUpColor);
		SetForeColor(fourthForeColorLabel, movedDownColor);
		SetForeColor(fifthForeColorLabel, notChangedColor);
		SetBackColor(firstBackColorLabel, localReorderColor1);
		SetBackColor(secondBackColorLabel, localReorderColor2);
		SetBackColor(thirdBackColorLabel, lineNumberColor);
		SetBackColor(fourthBackColorLabel, backgroundColor);
	}

	public bool UseStrikeThru => firstOptionCheckBox.Checked;

	public bool UseLineUnder => secondOptionCheckBox.Checked;

	public int DeletedColor => GetForeColor(firstForeColorLabel);

	public int AddedColor => GetForeColor(secondForeColorLabel);

	public int MovedUpColor => GetForeColor(thirdForeColorLabel);

	public int MovedDownColor => GetForeColor(fourthForeColorLabel);

	public int NotChangedColor => GetForeColor(fifthForeColorLabel);

	public int LocalReorderColor1 => GetBackColor(firstBackColorLabel);

	public int LocalReorderColor2 => GetBackColor(secondBackColorLabel);

	public int LineNumberColor => GetBackColor(thirdBackColorLabel);

	public int BackgroundColor => GetBackColor(fourthBackColorLabel);

	void SetForeColor(System.Windows.Forms.Label label, int color) => label.ForeColor = System.Drawing.ColorTranslator.FromWin32(color);

	int GetForeColor(System.Windows.Forms.Label label) => System.Drawing.ColorTranslator.ToWin32(label.ForeColor);

	void SetBackColor(System.Windows.Forms.Label label, int color) => label.BackColor = System.Drawing.ColorTranslator.FromWin32(color);

	int GetBackColor(System.Windows.Forms.Label label) => System.Drawing.ColorTranslator.ToWin32(label.BackColor);

	void ApplyTexts()
	{
		this.Text = StringTable.PassThrough(StringTable.Text038);
		firstOptionCheckBox.Text = StringTable.PassThrough(StringTable.Text040);
		secondOptionCheckBox.Text = StringTable.PassThrough(StringTable.Text041);
		firstForeColorLabel.Text = StringTable.PassThrough(StringTable.Text042);
		secondForeColorLabel.Text = StringTable.PassThrough(StringTable.Text043);
		thirdForeColorLabel.Text = StringTable.PassThrough(StringTable.Text044);
		fourthForeColorLabel.Text = StringTable.PassThrough(StringTable.Text045);
		fifthForeColorLabel.Text = StringTable.PassThrough(StringTable.Text046);
		firstBackColorLabel.Text = StringTable.PassThrough(StringTable.Text047);
		secondBackColorLabel.Text = StringTable.PassThrough(StringTable.Text048);
		thirdBackColorLabel.Text = StringTable.PassThrough(StringTable.Text049);
		fourthBackColorLabel.Text = StringTable.PassThrough(StringTable.Text050);
		firstForeColorButton.Text = StringTable.PassThrough(StringTable.Text039);
		secondForeColorButton.Text = StringTable.PassThrough(StringTable.Text039);
		thirdForeColorButton.Text = StringTable.PassThrough(StringTable.Text039);
		fourthForeColorButton.Text = StringTable.PassThrough(StringTable.Text039);
		fifthForeColorButton.Text = StringTable.PassThrough(StringTable.Text039);
		firstBackColorButton.Text = StringTable.PassThrough(StringTable.Text039);
		secondBackColorButton.Text = StringTable.PassThrough(StringTable.Text039);
		thirdBackColorButton.Text = StringTable.PassThrough(StringTable.Text039);
		fourthBackColorButton.Text = StringTable.PassThrough(StringTable.Text039);
		okButton.Text = StringTable.PassThrough(StringTable.Text001);
		cancelButton.Text = StringTable.PassThrough(StringTable.Text002);
	}

	void firstForeColorButton_Click(object sender, System.EventArgs e) => PickForeColor(firstForeColorLabel);

	void secondForeColorButton_Click(object sender, System.EventArgs e) => PickForeColor(secondForeColorLabel);

	void thirdForeColorButton_Click(object sender, System.EventArgs e) => PickForeColor(thirdForeColorLabel);

	void fourthForeColorButton_Click(object sender, System.EventArgs e) => PickForeColor(fourthForeColorLabel);

	void fifthForeColorButton_Click(object sender, System.EventArgs e) => PickForeColor(fifthForeColorLabel);

	void firstBackColorButton_Click(object sender, System.EventArgs e) => PickBackColor(firstBackColorLabel);

	void secondBackColorButton_Click(object sender, System.EventArgs e) => PickBackColor(secondBackColorLabel);

	void thirdBackColorButton_Click(object sender, System.EventArgs e) => PickBackColor(thirdBackColorLabel);

	void fourthBackColorButton_Click(object sender, System.EventArgs e) => PickBackColor(fourthBackColorLabel);

	void PickForeColor(System.Windows.Forms.Label label)
	{
		using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog())
		{
			dialog.Color = label.ForeColor;
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				label.ForeColor = dialog.Color;
			}
		}
	}

	void PickBackColor(System.Windows.Forms.Label label)
	{
		using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog())
		{
			dialog.Color = label.BackColor;
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				label.BackColor = dialog.Color;
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorOptionsForm));
		firstOptionCheckBox = new System.Windows.Forms.CheckBox();
		secondOptionCheckBox = new System.Windows.Forms.CheckBox();
		firstForeColorLabel = new System.Windows.Forms.Label();
		firstForeColorButton = new System.Windows.Forms.Button();
		secondForeColorLabel = new System.Windows.Forms.Label();
		secondForeColorButton = new System.Windows.Forms.Button();
		thirdForeColorLabel = new System.Windows.Forms.Label();
		thirdForeColorButton = new System.Windows.Forms.Button();
		fourthForeColorLabel = new System.Windows.Forms.Label();
		fourthForeColorButton = new System.Windows.Forms.Button();
		fifthForeColorLabel = new System.Windows.Forms.Label();
		fifthForeColorButton = new System.Windows.Forms.Button();
		okButton = new System.Windows.Forms.Button();
		cancelButton = new System.Windows.Forms.Button();
		firstBackColorLabel = new System.Windows.Forms.Label();
		firstBackColorButton = new System.Windows.Forms.Button();
		secondBackColorLabel = new System.Windows.Forms.Label();
		secondBackColorButton = new System.Windows.Forms.Button();
		thirdBackColorLabel = new System.Windows.Forms.Label();
		thirdBackColorButton = new System.Windows.Forms.Button();
		fourthBackColorLabel = new System.Windows.Forms.Label();
		fourthBackColorButton = new System.Windows.Forms.Button();
		this.SuspendLayout();

		firstOptionCheckBox.AutoSize = true;
		firstOptionCheckBox.Location = new System.Drawing.Point(9, 12);
		firstOptionCheckBox.Name = ResourceText.GetString(19858);
		firstOptionCheckBox.Size = new System.Drawing.Size(271, 17);
		firstOptionCheckBox.TabIndex = 0;
		firstOptionCheckBox.Text = ResourceText.GetString(20253);
		firstOptionCheckBox.UseVisualStyleBackColor = true;

		secondOptionCheckBox.AutoSize = true;
		secondOptionCheckBox.Location = new System.Drawing.Point(9, 44);
		secondOptionCheckBox.Name = ResourceText.GetString(20186);
		secondOptionCheckBox.Size = new System.Drawing.Size(256, 17);
		secondOptionCheckBox.TabIndex = 1;
		secondOptionCheckBox.Text = ResourceText.GetString(20168);
		secondOptionCheckBox.UseVisualStyleBackColor = true;

		firstForeColorLabel.AutoSize = true;
		firstForeColorLabel.Location = new System.Drawing.Point(9, 77);
		firstForeColorLabel.Name = ResourceText.GetString(20019);
		firstForeColorLabel.Size = new System.Drawing.Size(68, 13);
		firstForeColorLabel.TabIndex = 2;
		firstForeColorLabel.Text = ResourceText.GetString(20014);

		firstForeColorButton.Location = new System.Drawing.Point(150, 72);
		firstForeColorButton.Name = ResourceText.GetString(19928);
		firstForeColorButton.Size = new System.Drawing.Size(75, 23);
		firstForeColorButton.TabIndex = 3;
		firstForeColorButton.Text = ResourceText.GetString(20465);
		firstForeColorButton.UseVisualStyleBackColor = true;
		firstForeColorButton.Click += new System.EventHandler(firstForeColorButton_Click);

		secondForeColorLabel.AutoSize = true;
		secondForeColorLabel.Location = new System.Drawing.Point(9, 110);
		secondForeColorLabel.Name = ResourceText.GetString(20154);
		secondForeColorLabel.Size = new System.Drawing.Size(62, 13);
		secondForeColorLabel.TabIndex = 4;
		secondForeColorLabel.Text = ResourceText.GetString(20114);

		secondForeColorButton.Location = new System.Drawing.Point(150, 105);
		secondForeColorButton.Name = ResourceText.GetString(20110);
		secondForeColorButton.Size = new System.Drawing.Size(75, 23);
		secondForeColorButton.TabIndex = 5;
		secondForeColorButton.Text = ResourceText.GetString(20465);
		secondForeColorButton.UseVisualStyleBackColor = true;
		secondForeColorButton.Click += new System.EventHandler(secondForeColorButton_Click);

		thirdForeColorLabel.AutoSize = true;
		thirdForeColorLabel.Location = new System.Drawing.Point(9, 143);
		thirdForeColorLabel.Name = ResourceText.GetString(20376);
		thirdForeColorLabel.Size = new System.Drawing.Size(57, 13);
		thirdForeColorLabel.TabIndex = 6;
		thirdForeColorLabel.Text = ResourceText.GetString(20363);

		thirdForeColorButton.Location = new System.Drawing.Point(150, 138);
		thirdForeColorButton.Name = ResourceText.GetString(20353);
		thirdForeColorButton.Size = new System.Drawing.Size(75, 23);
		thirdForeColorButton.TabIndex = 7;
		thirdForeColorButton.Text = ResourceText.GetString(20465);
		thirdForeColorButton.UseVisualStyleBackColor = true;
		thirdForeColorButton.Click += new System.EventHandler(thirdForeColorButton_Click);

		fourthForeColorLabel.AutoSize = true;
		fourthForeColorLabel.Location = new System.Drawing.Point(9, 176);
		fourthForeColorLabel.Name = ResourceText.GetString(20463);
		fourthForeColorLabel.Size = new System.Drawing.Size(71, 13);
		fourthForeColorLabel.TabIndex = 8;
		fourthForeColorLabel.Text = ResourceText.GetString(20403);

		fourthForeColorButton.Location = new System.Drawing.Point(150, 171);
		fourthForeColorButton.Name = ResourceText.GetString(20399);
		fourthForeColorButton.Size = new System.Drawing.Size(75, 23);
		fourthForeColorButton.TabIndex = 9;
		fourthForeColorButton.Text = ResourceText.GetString(20465);
		fourthForeColorButton.UseVisualStyleBackColor = true;
		fourthForeColorButton.Click += new System.EventHandler(fourthForeColorButton_Click);

		fifthForeColorLabel.AutoSize = true;
		fifthForeColorLabel.Location = new System.Drawing.Point(9, 209);
		fifthForeColorLabel.Name = ResourceText.GetString(19914);
		fifthForeColorLabel.Size = new System.Drawing.Size(70, 13);
		fifthForeColorLabel.TabIndex = 10;
		fifthForeColorLabel.Text = ResourceText.GetString(19963);

		fifthForeColorButton.Location = new System.Drawing.Point(150, 204);
		fifthForeColorButton.Name = ResourceText.GetString(19958);
		fifthForeColorButton.Size = new System.Drawing.Size(75, 23);
		fifthForeColorButton.TabIndex = 11;
		fifthForeColorButton.Text = ResourceText.GetString(20465);
		fifthForeColorButton.UseVisualStyleBackColor = true;
		fifthForeColorButton.Click += new System.EventHandler(fifthForeColorButton_Click);

		okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		okButton.Location = new System.Drawing.Point(82, 378);
		okButton.Name = ResourceText.GetString(19942);
		okButton.Size = new System.Drawing.Size(75, 23);
		okButton.TabIndex = 20;
		okButton.Text = ResourceText.GetString(19869);
		okButton.UseVisualStyleBackColor = true;

		cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cancelButton.Location = new System.Drawing.Point(163, 378);
		cancelButton.Name = ResourceText.GetString(19983);
		cancelButton.Size = new System.Drawing.Size(75, 23);
		cancelButton.TabIndex = 21;
		cancelButton.Text = ResourceText.GetString(20026);
		cancelButton.UseVisualStyleBackColor = true;

		firstBackColorLabel.AutoSize = true;
		firstBackColorLabel.Location = new System.Drawing.Point(9, 242);
		firstBackColorLabel.Name = ResourceText.GetString(20319);
		firstBackColorLabel.Size = new System.Drawing.Size(104, 13);
		firstBackColorLabel.TabIndex = 12;
		firstBackColorLabel.Text = ResourceText.GetString(20289);

		firstBackColorButton.Location = new System.Drawing.Point(150, 237);
		firstBackColorButton.Name = ResourceText.GetString(20340);
		firstBackColorButton.Size = new System.Drawing.Size(75, 23);
		firstBackColorButton.TabIndex = 13;
		firstBackColorButton.Text = ResourceText.GetString(20465);
		firstBackColorButton.UseVisualStyleBackColor = true;
		firstBackColorButton.Click += new System.EventHandler(firstBackColorButton_Click);

		secondBackColorLabel.AutoSize = true;
		secondBackColorLabel.Location = new System.Drawing.Point(9, 275);
		secondBackColorLabel.Name = ResourceText.GetString(20082);
		secondBackColorLabel.Size = new System.Drawing.Size(104, 13);
		secondBackColorLabel.TabIndex = 14;
		secondBackColorLabel.Text = ResourceText.GetString(20068);

		secondBackColorButton.Location = new System.Drawing.Point(150, 270);
		secondBackColorButton.Name = ResourceText.GetString(20060);
		secondBackColorButton.Size = new System.Drawing.Size(75, 23);
		secondBackColorButton.TabIndex = 15;
		secondBackColorButton.Text = ResourceText.GetString(20465);
		secondBackColorButton.UseVisualStyleBackColor = true;
		secondBackColorButton.Click += new System.EventHandler(secondBackColorButton_Click);

		thirdBackColorLabel.AutoSize = true;
		thirdBackColorLabel.Location = new System.Drawing.Point(9, 308);
		thirdBackColorLabel.Name = ResourceText.GetString(19883);
		thirdBackColorLabel.Size = new System.Drawing.Size(67, 13);
		thirdBackColorLabel.TabIndex = 16;
		thirdBackColorLabel.Text = ResourceText.GetString(19803);

		thirdBackColorButton.Location = new System.Drawing.Point(150, 303);
		thirdBackColorButton.Name = ResourceText.GetString(19799);
		thirdBackColorButton.Size = new System.Drawing.Size(75, 23);
		thirdBackColorButton.TabIndex = 17;
		thirdBackColorButton.Text = ResourceText.GetString(20465);
		thirdBackColorButton.UseVisualStyleBackColor = true;
		thirdBackColorButton.Click += new System.EventHandler(thirdBackColorButton_Click);

		fourthBackColorLabel.AutoSize = true;
		fourthBackColorLabel.Location = new System.Drawing.Point(9, 341);
		fourthBackColorLabel.Name = ResourceText.GetString(20151);
		fourthBackColorLabel.Size = new System.Drawing.Size(65, 13);
		fourthBackColorLabel.TabIndex = 18;
		fourthBackColorLabel.Text = ResourceText.GetString(20135);

		fourthBackColorButton.Location = new System.Drawing.Point(150, 336);
		fourthBackColorButton.Name = ResourceText.GetString(19844);
		fourthBackColorButton.Size = new System.Drawing.Size(75, 23);
		fourthBackColorButton.TabIndex = 19;
		fourthBackColorButton.Text = ResourceText.GetString(20465);
		fourthBackColorButton.UseVisualStyleBackColor = true;
		fourthBackColorButton.Click += new System.EventHandler(fourthBackColorButton_Click);

		AcceptButton = okButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		CancelButton = cancelButton;
		ClientSize = new System.Drawing.Size(321, 413);
		this.Controls.Add(fourthBackColorButton);
		this.Controls.Add(fourthBackColorLabel);
		this.Controls.Add(thirdBackColorButton);
		this.Controls.Add(thirdBackColorLabel);
		this.Controls.Add(secondBackColorButton);
		this.Controls.Add(secondBackColorLabel);
		this.Controls.Add(firstBackColorButton);
		this.Controls.Add(firstBackColorLabel);
		this.Controls.Add(cancelButton);
		this.Controls.Add(okButton);
		this.Controls.Add(fifthForeColorButton);
		this.Controls.Add(fifthForeColorLabel);
		this.Controls.Add(fourthForeColorButton);
		this.Controls.Add(fourthForeColorLabel);
		this.Controls.Add(thirdForeColorButton);
		this.Controls.Add(thirdForeColorLabel);
		this.Controls.Add(secondForeColorButton);
		this.Controls.Add(secondForeColorLabel);
		this.Controls.Add(firstForeColorButton);
		this.Controls.Add(firstForeColorLabel);
		this.Controls.Add(secondOptionCheckBox);
		this.Controls.Add(firstOptionCheckBox);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		Icon = (System.Drawing.Icon)resources.GetObject(ResourceText.GetString(20037));
		MaximizeBox = false;
		MinimizeBox = false;
		this.Name = ResourceText.GetString(19782);
		StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = ResourceText.GetString(19827);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
