/*
 * A modal options dialog that takes nine settings in its constructor, shows each one on a radio
 * button, checkbox or spinner, and hands them back through read-only properties in the same types
 * once the dialog closes. The constructor must call InitializeComponent first so the controls
 * exist, then LocalizeTexts to replace the designer captions, and only then apply the incoming
 * values. UpdateIgnoreDiffControls enables the spinner and its two labels only when the checkbox
 * is ticked and the first compare radio is not selected. It runs at the end of the constructor and
 * again from four CheckedChanged handlers. OK and Cancel set DialogResult and are bound to Enter
 * and Escape.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

class PageOptionsForm : Form
{
    private IContainer components = null;
    private CheckBox addModifyTimeCheck;
    private Button okButton;
    private Button cancelButton;
    private GroupBox compareWayGroup;
    private RadioButton ignoreFileExtRadio;
    private RadioButton ignoreFileSizeRadio;
    private RadioButton ignoreNameCaseRadio;
    private Label normalLabel;
    private Label sameFileOnlyLabel;
    private CheckBox minIgnoreDiffCheck;
    private Label minIgnoreDiffLabel;
    private NumericUpDown minIgnoreDiffNum;
    private Label maxIgnoreDiffSizeLabel;
    private GroupBox fileOpGroup;
    private GroupBox fileOpTypeGroup;
    private RadioButton printResultRadio;
    private RadioButton copyRadio;
    private RadioButton generateCopyScriptRadio;
    private GroupBox copyModelGroup;
    private RadioButton noLastModifyTimeRadio;
    private RadioButton depthRadio;
    private RadioButton mirrorRadio;
    private GroupBox fileAttrGroup;
    private RadioButton ignoreFileAttrRadio;
    private RadioButton compareFileAttrRadio;
    private GroupBox lastModifyGroup;
    private Label modifyTimeLabel;
    private NumericUpDown modifyTimeNum;
    private CheckBox renameDirFileCheck;

    /// <summary>
    /// Maps the three compare radios back to the enum in a fixed priority order. If the constructor
    /// received a value missing from its switch, no radio in the group is checked, and this getter
    /// then returns CompareText.
    /// </summary>
    public DownloadStatus OutputSpacing
    {
        get
        {
            if (this.ignoreNameCaseRadio.Checked)
            {
                return DownloadStatus.IgnoreNameCase;
            }
            if (this.ignoreFileSizeRadio.Checked)
            {
                return DownloadStatus.IgnoreFileSize;
            }
            return DownloadStatus.CompareText;
        }
    }

    public bool LookForMoves
    {
        get
        {
            return this.minIgnoreDiffCheck.Checked;
        }
    }

    /// <summary>
    /// Read even when the spinner is disabled; pair it with LookForMoves to decide whether it
    /// applies. The cast is exact because the spinner holds whole numbers only.
    /// </summary>
    public int MinAdjacentMatchesForMove
    {
        get
        {
            return (int) this.minIgnoreDiffNum.Value;
        }
    }

    /// <summary>
    /// Same pattern as OutputSpacing: if neither of the first two radios is checked, including when
    /// none is, the result is PrintResult.
    /// </summary>
    public ColorMode AlgorithmLevel
    {
        get
        {
            if (this.generateCopyScriptRadio.Checked)
            {
                return ColorMode.GenerateCopyScript;
            }
            if (this.copyRadio.Checked)
            {
                return ColorMode.CopyFiles;
            }
            return ColorMode.PrintResult;
        }
    }

    /// <summary>
    /// If neither mirrorRadio nor depthRadio is checked, this returns NoLastModifyTime.
    /// </summary>
    public DownloadHandler CompareDirShow
    {
        get
        {
            if (this.mirrorRadio.Checked)
            {
                return DownloadHandler.Mirror;
            }
            if (this.depthRadio.Checked)
            {
                return DownloadHandler.Depth;
            }
            return DownloadHandler.NoLastModifyTime;
        }
    }

    /// <summary>
    /// The constructor sets both radios of this pair, so false here means ignoreFileAttrRadio is
    /// the checked one.
    /// </summary>
    public bool ShowDiffsTogether
    {
        get
        {
            return this.compareFileAttrRadio.Checked;
        }
    }

    /// <summary>
    /// Always between 1 and 1000, because the spinner keeps its Value within its Minimum and
    /// Maximum.
    /// </summary>
    public int NumberLinesOfContext
    {
        get
        {
            return (int) this.modifyTimeNum.Value;
        }
    }

    public bool IgnoreCase
    {
        get
        {
            return this.addModifyTimeCheck.Checked;
        }
    }

    public bool UseVerticalFrames
    {
        get
        {
            return this.renameDirFileCheck.Checked;
        }
    }

    public PageOptionsForm(DownloadStatus outputSpacing, bool lookForMoves, int minAdjacentMatchesForMove, ColorMode algorithmLevel, DownloadHandler compareDirShow, bool showDiffsTogether, int numberLinesOfContext, bool ignoreCase, bool useVerticalFrames)
    {
        this.InitializeComponent();
        this.LocalizeTexts();
        // An enum value not listed in a switch leaves every radio in that group unchecked; the
        // matching getter then reports its fallback.
        switch (outputSpacing)
        {
            case DownloadStatus.IgnoreNameCase:
                this.ignoreNameCaseRadio.Checked = true;
                break;
            case DownloadStatus.IgnoreFileSize:
                this.ignoreFileSizeRadio.Checked = true;
                break;
            case DownloadStatus.CompareText:
                this.ignoreFileExtRadio.Checked = true;
                break;
        }
        switch (algorithmLevel)
        {
            case ColorMode.GenerateCopyScript:
                this.generateCopyScriptRadio.Checked = true;
                break;
            case ColorMode.CopyFiles:
                this.copyRadio.Checked = true;
                break;
            case ColorMode.PrintResult:
                this.printResultRadio.Checked = true;
                break;
        }
        switch (compareDirShow)
        {
            case DownloadHandler.Mirror:
                this.mirrorRadio.Checked = true;
                break;
            case DownloadHandler.Depth:
                this.depthRadio.Checked = true;
                break;
            case DownloadHandler.NoLastModifyTime:
                this.noLastModifyTimeRadio.Checked = true;
                break;
        }
        // Both radios are set explicitly, so exactly one of the pair is checked for either value
        // of showDiffsTogether.
        this.compareFileAttrRadio.Checked = showDiffsTogether;
        this.ignoreFileAttrRadio.Checked = !showDiffsTogether;
        // Assigning a NumericUpDown.Value outside Minimum..Maximum throws, so the value is
        // range-checked first. This spinner allows 1..1000: 1000 is kept, while 0 or 5000 fall
        // back to 1.
        if (((decimal) numberLinesOfContext <= this.modifyTimeNum.Maximum) && ((decimal) numberLinesOfContext >= this.modifyTimeNum.Minimum))
        {
            this.modifyTimeNum.Value = (decimal) numberLinesOfContext;
        }
        else
        {
            this.modifyTimeNum.Value = new decimal(1);
        }
        this.minIgnoreDiffCheck.Checked = lookForMoves;
        // This spinner sets only Minimum = 1, so Maximum keeps the NumericUpDown default of 100.
        // For example, 250 or 0 becomes 1.
        if (((decimal) minAdjacentMatchesForMove <= this.minIgnoreDiffNum.Maximum) && ((decimal) minAdjacentMatchesForMove >= this.minIgnoreDiffNum.Minimum))
        {
            this.minIgnoreDiffNum.Value = (decimal) minAdjacentMatchesForMove;
        }
        else
        {
            this.minIgnoreDiffNum.Value = new decimal(1);
        }
        this.addModifyTimeCheck.Checked = ignoreCase;
        this.renameDirFileCheck.Checked = useVerticalFrames;
        // Runs unconditionally because CheckedChanged does not fire when a value is assigned
        // unchanged, for example a checkbox that is already false. Without this call the enabled
        // state could stay at its designer default.
        this.UpdateIgnoreDiffControls();
    }

    /// <summary>
    /// Overwrites the captions set in InitializeComponent, so it must run after that method.
    /// Calling it earlier would hit null fields.
    /// </summary>
    private void LocalizeTexts()
    {
        this.Text = StringTable.PassThrough(StringTable.Text132);
        this.okButton.Text = StringTable.PassThrough(StringTable.Text001);
        this.cancelButton.Text = StringTable.PassThrough(StringTable.Text002);
        this.compareWayGroup.Text = StringTable.PassThrough(StringTable.Text133);
        this.normalLabel.Text = StringTable.PassThrough(StringTable.Text134);
        this.ignoreNameCaseRadio.Text = StringTable.PassThrough(StringTable.Text135);
        this.ignoreFileSizeRadio.Text = StringTable.PassThrough(StringTable.Text136);
        this.ignoreFileExtRadio.Text = StringTable.PassThrough(StringTable.Text137);
        this.sameFileOnlyLabel.Text = StringTable.PassThrough(StringTable.Text138);
        this.minIgnoreDiffCheck.Text = StringTable.PassThrough(StringTable.Text139);
        this.maxIgnoreDiffSizeLabel.Text = StringTable.PassThrough(StringTable.Text140);
        this.minIgnoreDiffLabel.Text = StringTable.PassThrough(StringTable.Text141);
        this.fileOpGroup.Text = StringTable.PassThrough(StringTable.Text144);
        this.fileOpTypeGroup.Text = StringTable.PassThrough(StringTable.Text145);
        this.generateCopyScriptRadio.Text = StringTable.PassThrough(StringTable.Text146);
        this.copyRadio.Text = StringTable.PassThrough(StringTable.Text147);
        this.printResultRadio.Text = StringTable.PassThrough(StringTable.Text148);
        this.copyModelGroup.Text = StringTable.PassThrough(StringTable.Text149);
        this.mirrorRadio.Text = StringTable.PassThrough(StringTable.Text150);
        this.depthRadio.Text = StringTable.PassThrough(StringTable.Text151);
        this.noLastModifyTimeRadio.Text = StringTable.PassThrough(StringTable.Text152);
        this.fileAttrGroup.Text = StringTable.PassThrough(StringTable.Text153);
        this.compareFileAttrRadio.Text = StringTable.PassThrough(StringTable.Text154);
        this.ignoreFileAttrRadio.Text = StringTable.PassThrough(StringTable.Text155);
        this.lastModifyGroup.Text = StringTable.PassThrough(StringTable.Text156);
        this.modifyTimeLabel.Text = StringTable.PassThrough(StringTable.Text157);
        this.addModifyTimeCheck.Text = StringTable.PassThrough(StringTable.Text142);
        this.renameDirFileCheck.Text = StringTable.PassThrough(StringTable.Text143);
    }

    /// <summary>
    /// Two conditions decide the state. With the name-case radio selected, the controls are always
    /// disabled. Otherwise they follow the checkbox: checked with the file-size radio selected
    /// gives enabled, and unchecked gives disabled. The spinner's value is left untouched, so
    /// MinAdjacentMatchesForMove still reports it.
    /// </summary>
    private void UpdateIgnoreDiffControls()
    {
        bool enabled;
        if (this.ignoreNameCaseRadio.Checked)
        {
            enabled = false;
        }
        else
        {
            if (!this.minIgnoreDiffCheck.Checked)
            {
                enabled = false;
            }
            else
            {
                enabled = true;
            }
        }
        this.maxIgnoreDiffSizeLabel.Enabled = enabled;
        this.minIgnoreDiffNum.Enabled = enabled;
        this.minIgnoreDiffLabel.Enabled = enabled;
    }

    /// <summary>
    /// Releases the components container, when one exists, before the base form disposes its child
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if ((disposing && (this.components != null)))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every control, nests them in their group boxes, sets the spinner limits and wires
    /// the four CheckedChanged handlers. Layout and the spinners' initialization stay suspended
    /// until the whole tree is built, and the form icon is loaded from the form's resources.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(PageOptionsForm));
        this.addModifyTimeCheck = new CheckBox();
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.compareWayGroup = new GroupBox();
        this.maxIgnoreDiffSizeLabel = new Label();
        this.minIgnoreDiffLabel = new Label();
        this.minIgnoreDiffNum = new NumericUpDown();
        this.sameFileOnlyLabel = new Label();
        this.minIgnoreDiffCheck = new CheckBox();
        this.ignoreFileExtRadio = new RadioButton();
        this.ignoreFileSizeRadio = new RadioButton();
        this.ignoreNameCaseRadio = new RadioButton();
        this.normalLabel = new Label();
        this.fileOpGroup = new GroupBox();
        this.lastModifyGroup = new GroupBox();
        this.modifyTimeNum = new NumericUpDown();
        this.modifyTimeLabel = new Label();
        this.fileAttrGroup = new GroupBox();
        this.ignoreFileAttrRadio = new RadioButton();
        this.compareFileAttrRadio = new RadioButton();
        this.copyModelGroup = new GroupBox();
        this.noLastModifyTimeRadio = new RadioButton();
        this.depthRadio = new RadioButton();
        this.mirrorRadio = new RadioButton();
        this.fileOpTypeGroup = new GroupBox();
        this.printResultRadio = new RadioButton();
        this.copyRadio = new RadioButton();
        this.generateCopyScriptRadio = new RadioButton();
        this.renameDirFileCheck = new CheckBox();
        this.compareWayGroup.SuspendLayout();
        this.minIgnoreDiffNum.BeginInit();
        this.fileOpGroup.SuspendLayout();
        this.lastModifyGroup.SuspendLayout();
        this.modifyTimeNum.BeginInit();
        this.fileAttrGroup.SuspendLayout();
        this.copyModelGroup.SuspendLayout();
        this.fileOpTypeGroup.SuspendLayout();
        this.SuspendLayout();
        this.addModifyTimeCheck.AutoSize = true;
        this.addModifyTimeCheck.Location = new Point(12, 432);
        this.addModifyTimeCheck.Name = "addModifyTimeCheck";
        this.addModifyTimeCheck.Size = new Size(166, 0x11);
        this.addModifyTimeCheck.TabIndex = 1;
        this.addModifyTimeCheck.Text = "Add last modify file time";
        this.addModifyTimeCheck.UseVisualStyleBackColor = true;
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(0x11e, 0x21b);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(0x4b, 0x17);
        this.okButton.TabIndex = 4;
        this.okButton.Text = "OK";
        this.okButton.UseVisualStyleBackColor = true;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(0x16f, 0x21b);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new Size(0x4b, 0x17);
        this.cancelButton.TabIndex = 5;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.compareWayGroup.Controls.Add(this.maxIgnoreDiffSizeLabel);
        this.compareWayGroup.Controls.Add(this.minIgnoreDiffLabel);
        this.compareWayGroup.Controls.Add(this.minIgnoreDiffNum);
        this.compareWayGroup.Controls.Add(this.sameFileOnlyLabel);
        this.compareWayGroup.Controls.Add(this.minIgnoreDiffCheck);
        this.compareWayGroup.Controls.Add(this.ignoreFileExtRadio);
        this.compareWayGroup.Controls.Add(this.ignoreFileSizeRadio);
        this.compareWayGroup.Controls.Add(this.ignoreNameCaseRadio);
        this.compareWayGroup.Controls.Add(this.normalLabel);
        this.compareWayGroup.Location = new Point(12, 12);
        this.compareWayGroup.Name = "compareWayGroup";
        this.compareWayGroup.Size = new Size(0x159, 0x194);
        this.compareWayGroup.TabIndex = 0;
        this.compareWayGroup.TabStop = false;
        this.compareWayGroup.Text = "Compare way";
        this.maxIgnoreDiffSizeLabel.Location = new Point(7, 0x113);
        this.maxIgnoreDiffSizeLabel.Name = "maxIgnoreDiffSizeLabel";
        this.maxIgnoreDiffSizeLabel.Size = new Size(0x14c, 0x34);
        this.maxIgnoreDiffSizeLabel.TabIndex = 6;
        this.maxIgnoreDiffSizeLabel.Text = "Ignore DIR/FILE which has different size if their size difference is larger than value (0 = not ignore) ";
        this.minIgnoreDiffLabel.AutoSize = true;
        this.minIgnoreDiffLabel.Location = new Point(0x39, 0x158);
        this.minIgnoreDiffLabel.Name = "minIgnoreDiffLabel";
        this.minIgnoreDiffLabel.Size = new Size(0x109, 13);
        this.minIgnoreDiffLabel.TabIndex = 8;
        this.minIgnoreDiffLabel.Text = "KB if their difference is larger than millisecond";
        this.minIgnoreDiffNum.Location = new Point(7, 0x156);
        this.minIgnoreDiffNum.Name = "minIgnoreDiffTimeNum";
        this.minIgnoreDiffNum.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.minIgnoreDiffNum.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.minIgnoreDiffNum.Size = new Size(0x2c, 20);
        this.minIgnoreDiffNum.TabIndex = 7;
        this.sameFileOnlyLabel.AutoEllipsis = true;
        this.sameFileOnlyLabel.Location = new Point(7, 0xaf);
        this.sameFileOnlyLabel.Name = "sameFileOnlyLabel";
        this.sameFileOnlyLabel.Size = new Size(0x14c, 0x3d);
        this.sameFileOnlyLabel.TabIndex = 4;
        this.sameFileOnlyLabel.Text = "Treat DIR/FILE which path and name both same are the same DIR/FILE even if their compare content way are different. ";
        this.minIgnoreDiffCheck.AutoSize = true;
        this.minIgnoreDiffCheck.Location = new Point(7, 0xef);
        this.minIgnoreDiffCheck.Name = "minIgnoreDiffCheck";
        this.minIgnoreDiffCheck.Size = new Size(0xad, 0x11);
        this.minIgnoreDiffCheck.TabIndex = 5;
        this.minIgnoreDiffCheck.Text = "Ignore DIR/FILE which has different size if their";
        this.minIgnoreDiffCheck.UseVisualStyleBackColor = true;
        this.minIgnoreDiffCheck.CheckedChanged += new EventHandler(this.minIgnoreDiffCheck_CheckedChanged);
        this.ignoreFileExtRadio.AutoSize = true;
        this.ignoreFileExtRadio.Location = new Point(7, 0x77);
        this.ignoreFileExtRadio.Name = "ignorFileExtRadio";
        this.ignoreFileExtRadio.Size = new Size(0x77, 0x11);
        this.ignoreFileExtRadio.TabIndex = 3;
        this.ignoreFileExtRadio.TabStop = true;
        this.ignoreFileExtRadio.Text = "Compare text file";
        this.ignoreFileExtRadio.UseVisualStyleBackColor = true;
        this.ignoreFileExtRadio.CheckedChanged += new EventHandler(this.ignoreFileExtRadio_CheckedChanged);
        this.ignoreFileSizeRadio.AutoSize = true;
        this.ignoreFileSizeRadio.Location = new Point(7, 0x57);
        this.ignoreFileSizeRadio.Name = "ignorFileSizeRadio";
        this.ignoreFileSizeRadio.Size = new Size(0x55, 0x11);
        this.ignoreFileSizeRadio.TabIndex = 2;
        this.ignoreFileSizeRadio.TabStop = true;
        this.ignoreFileSizeRadio.Text = "Ignore file size";
        this.ignoreFileSizeRadio.UseVisualStyleBackColor = true;
        this.ignoreFileSizeRadio.CheckedChanged += new EventHandler(this.ignoreFileSizeRadio_CheckedChanged);
        this.ignoreNameCaseRadio.AutoSize = true;
        this.ignoreNameCaseRadio.Location = new Point(7, 0x37);
        this.ignoreNameCaseRadio.Name = "ignoreNoNameCaseRadio";
        this.ignoreNameCaseRadio.Size = new Size(0x85, 0x11);
        this.ignoreNameCaseRadio.TabIndex = 1;
        this.ignoreNameCaseRadio.TabStop = true;
        this.ignoreNameCaseRadio.Text = "No name case sensitive";
        this.ignoreNameCaseRadio.UseVisualStyleBackColor = true;
        this.ignoreNameCaseRadio.CheckedChanged += new EventHandler(this.ignoreNameCaseRadio_CheckedChanged);
        this.normalLabel.AutoSize = true;
        this.normalLabel.Location = new Point(7, 0x19);
        this.normalLabel.Name = "normalRadioLabel";
        this.normalLabel.Size = new Size(210, 13);
        this.normalLabel.TabIndex = 0;
        this.normalLabel.Text = "Normal (same name and content as same DIR/FILE)";
        this.fileOpGroup.Controls.Add(this.lastModifyGroup);
        this.fileOpGroup.Controls.Add(this.fileAttrGroup);
        this.fileOpGroup.Controls.Add(this.copyModelGroup);
        this.fileOpGroup.Controls.Add(this.fileOpTypeGroup);
        this.fileOpGroup.Location = new Point(0x175, 12);
        this.fileOpGroup.Name = "fileOpGroup";
        this.fileOpGroup.Size = new Size(0x159, 0x1f7);
        this.fileOpGroup.TabIndex = 3;
        this.fileOpGroup.TabStop = false;
        this.fileOpGroup.Text = "File operator to execute";
        this.lastModifyGroup.Controls.Add(this.modifyTimeNum);
        this.lastModifyGroup.Controls.Add(this.modifyTimeLabel);
        this.lastModifyGroup.Location = new Point(6, 0x174);
        this.lastModifyGroup.Name = "lastModifyGroup";
        this.lastModifyGroup.Size = new Size(0x14c, 0x6f);
        this.lastModifyGroup.TabIndex = 3;
        this.lastModifyGroup.TabStop = false;
        this.lastModifyGroup.Text = "Last modify time";
        this.modifyTimeNum.Location = new Point(13, 0x43);
        this.modifyTimeNum.Name = "modifyTimeNum";
        this.modifyTimeNum.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
        this.modifyTimeNum.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.modifyTimeNum.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.modifyTimeNum.Size = new Size(0x3a, 20);
        this.modifyTimeNum.TabIndex = 1;
        this.modifyTimeLabel.AutoEllipsis = true;
        this.modifyTimeLabel.Location = new Point(10, 0x10);
        this.modifyTimeLabel.Name = "modifyTimeLabel";
        this.modifyTimeLabel.Size = new Size(0x138, 0x30);
        this.modifyTimeLabel.TabIndex = 0;
        this.modifyTimeLabel.Text = "Two same DIR/FILE are the same even if their last modify times are different within value millisecond only.";
        this.fileAttrGroup.Controls.Add(this.ignoreFileAttrRadio);
        this.fileAttrGroup.Controls.Add(this.compareFileAttrRadio);
        this.fileAttrGroup.Location = new Point(6, 270);
        this.fileAttrGroup.Name = "fileAttrGroup";
        this.fileAttrGroup.Size = new Size(0x14c, 0x57);
        this.fileAttrGroup.TabIndex = 2;
        this.fileAttrGroup.TabStop = false;
        this.fileAttrGroup.Text = "File attribute(s) to take care";
        this.ignoreFileAttrRadio.AutoSize = true;
        this.ignoreFileAttrRadio.Location = new Point(15, 0x2d);
        this.ignoreFileAttrRadio.Name = "ignoreFileAttrRadio";
        this.ignoreFileAttrRadio.Size = new Size(0x7e, 0x11);
        this.ignoreFileAttrRadio.TabIndex = 1;
        this.ignoreFileAttrRadio.TabStop = true;
        this.ignoreFileAttrRadio.Text = "Ignore file attribute";
        this.ignoreFileAttrRadio.UseVisualStyleBackColor = true;
        this.compareFileAttrRadio.AutoSize = true;
        this.compareFileAttrRadio.Location = new Point(15, 0x16);
        this.compareFileAttrRadio.Name = "cmpFileAttrRadio";
        this.compareFileAttrRadio.Size = new Size(0x115, 0x11);
        this.compareFileAttrRadio.TabIndex = 0;
        this.compareFileAttrRadio.TabStop = true;
        this.compareFileAttrRadio.Text = "Handle DIR/FILE which have different file attribute as same DIR/File";
        this.compareFileAttrRadio.UseVisualStyleBackColor = true;
        this.copyModelGroup.Controls.Add(this.noLastModifyTimeRadio);
        this.copyModelGroup.Controls.Add(this.depthRadio);
        this.copyModelGroup.Controls.Add(this.mirrorRadio);
        this.copyModelGroup.Location = new Point(6, 0x97);
        this.copyModelGroup.Name = "copyModelGroup";
        this.copyModelGroup.Size = new Size(0x14d, 0x68);
        this.copyModelGroup.TabIndex = 1;
        this.copyModelGroup.TabStop = false;
        this.copyModelGroup.Text = "Copy model";
        this.noLastModifyTimeRadio.AutoSize = true;
        this.noLastModifyTimeRadio.Location = new Point(0x11, 0x41);
        this.noLastModifyTimeRadio.Name = "copyModeNoLastModifyTimeRadio";
        this.noLastModifyTimeRadio.Size = new Size(0x88, 0x11);
        this.noLastModifyTimeRadio.TabIndex = 2;
        this.noLastModifyTimeRadio.TabStop = true;
        this.noLastModifyTimeRadio.Text = "Copy and not to resume last modify time";
        this.noLastModifyTimeRadio.UseVisualStyleBackColor = true;
        this.depthRadio.AutoSize = true;
        this.depthRadio.Location = new Point(0x11, 0x2a);
        this.depthRadio.Name = "copyModelDepthRadio";
        this.depthRadio.Size = new Size(0x36, 0x11);
        this.depthRadio.TabIndex = 1;
        this.depthRadio.TabStop = true;
        this.depthRadio.Text = "Depth";
        this.depthRadio.UseVisualStyleBackColor = true;
        this.mirrorRadio.AutoSize = true;
        this.mirrorRadio.Location = new Point(0x11, 0x13);
        this.mirrorRadio.Name = "copyModelMirrorRadio";
        this.mirrorRadio.Size = new Size(0x3a, 0x11);
        this.mirrorRadio.TabIndex = 0;
        this.mirrorRadio.TabStop = true;
        this.mirrorRadio.Text = "Mirror";
        this.mirrorRadio.UseVisualStyleBackColor = true;
        this.fileOpTypeGroup.Controls.Add(this.printResultRadio);
        this.fileOpTypeGroup.Controls.Add(this.copyRadio);
        this.fileOpTypeGroup.Controls.Add(this.generateCopyScriptRadio);
        this.fileOpTypeGroup.Location = new Point(6, 0x19);
        this.fileOpTypeGroup.Name = "fileOpTypeGroup";
        this.fileOpTypeGroup.Size = new Size(0x14d, 0x6f);
        this.fileOpTypeGroup.TabIndex = 0;
        this.fileOpTypeGroup.TabStop = false;
        this.fileOpTypeGroup.Text = "Type";
        this.printResultRadio.AutoSize = true;
        this.printResultRadio.Location = new Point(0x11, 0x41);
        this.printResultRadio.Name = "opTypePrintResultRadio";
        this.printResultRadio.Size = new Size(0x88, 0x11);
        this.printResultRadio.TabIndex = 2;
        this.printResultRadio.TabStop = true;
        this.printResultRadio.Text = "Generate compare report";
        this.printResultRadio.UseVisualStyleBackColor = true;
        this.copyRadio.AutoSize = true;
        this.copyRadio.Location = new Point(0x11, 0x2a);
        this.copyRadio.Name = "opTypeCopyRadio";
        this.copyRadio.Size = new Size(0x5c, 0x11);
        this.copyRadio.TabIndex = 1;
        this.copyRadio.TabStop = true;
        this.copyRadio.Text = "Copy DIR/FILE";
        this.copyRadio.UseVisualStyleBackColor = true;
        this.generateCopyScriptRadio.AutoSize = true;
        this.generateCopyScriptRadio.Location = new Point(0x11, 0x13);
        this.generateCopyScriptRadio.Name = "opTypeGenerateCopyScriptRadio";
        this.generateCopyScriptRadio.Size = new Size(0xf6, 0x11);
        this.generateCopyScriptRadio.TabIndex = 0;
        this.generateCopyScriptRadio.TabStop = true;
        this.generateCopyScriptRadio.Text = "Generate files copy script for Linux/Unix";
        this.generateCopyScriptRadio.UseVisualStyleBackColor = true;
        this.renameDirFileCheck.AutoSize = true;
        this.renameDirFileCheck.Location = new Point(12, 0x1d3);
        this.renameDirFileCheck.Name = "renameDirFileCheck";
        this.renameDirFileCheck.Size = new Size(0xa1, 0x11);
        this.renameDirFileCheck.TabIndex = 2;
        this.renameDirFileCheck.Text = "Consider file path and name to compare";
        this.renameDirFileCheck.UseVisualStyleBackColor = true;
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        base.ClientSize = new Size(0x2d8, 0x23e);
        base.Controls.Add(this.renameDirFileCheck);
        base.Controls.Add(this.fileOpGroup);
        base.Controls.Add(this.addModifyTimeCheck);
        base.Controls.Add(this.compareWayGroup);
        base.Controls.Add(this.cancelButton);
        base.Controls.Add(this.okButton);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        base.Icon = (Icon) resources.GetObject("$this.Icon");
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "textDiffSettingForm";
        base.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Setting";
        this.compareWayGroup.ResumeLayout(false);
        this.compareWayGroup.PerformLayout();
        this.minIgnoreDiffNum.EndInit();
        this.fileOpGroup.ResumeLayout(false);
        this.lastModifyGroup.ResumeLayout(false);
        this.modifyTimeNum.EndInit();
        this.fileAttrGroup.ResumeLayout(false);
        this.fileAttrGroup.PerformLayout();
        this.copyModelGroup.ResumeLayout(false);
        this.copyModelGroup.PerformLayout();
        this.fileOpTypeGroup.ResumeLayout(false);
        this.fileOpTypeGroup.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Each handler only recomputes the enabled state from the current control values, so running
    /// it extra times is harmless.
    /// </summary>
    private void minIgnoreDiffCheck_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateIgnoreDiffControls();
    }

    /// <summary>
    /// A radio switch raises CheckedChanged on both the radio being cleared and the one being set,
    /// so one click can trigger two recomputations.
    /// </summary>
    private void ignoreNameCaseRadio_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateIgnoreDiffControls();
    }

    private void ignoreFileSizeRadio_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateIgnoreDiffControls();
    }

    private void ignoreFileExtRadio_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateIgnoreDiffControls();
    }
}
