/*
 * A fixed dialog, centred on screen, whose one button closes it with OK on Enter or Escape.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shown at start: files can be dragged onto the two texts of the main window to load them.
/// </summary>
internal class DragHelpForm : Form
{
    private Label helpLabel;
    private Button okButton;

    public DragHelpForm()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        helpLabel = new Label();
        okButton = new Button();
        SuspendLayout();
        helpLabel.Location = new Point(12, 12);
        helpLabel.Name = "helpLabel";
        helpLabel.Size = new Size(300, 40);
        helpLabel.Text = "Drag a file onto the original or the modified text to load it there.";
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(125, 60);
        okButton.Name = "okButton";
        okButton.Size = new Size(75, 23);
        okButton.Text = StringTable.PassThrough(StringTable.Text001);
        AcceptButton = okButton;
        CancelButton = okButton;
        ClientSize = new Size(324, 95);
        Controls.Add(helpLabel);
        Controls.Add(okButton);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DragHelpForm";
        StartPosition = FormStartPosition.CenterScreen;
        Text = Application.ProductName;
        ResumeLayout(false);
    }
}
