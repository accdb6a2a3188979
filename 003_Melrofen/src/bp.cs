/*
 * Builds a fixed-size dialog with four text boxes, in the order address, user, password and
 * domain, and an OK and a Cancel button. The properties read the boxes' text after the dialog
 * closes.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Asks for the proxy used to reach the licence service: address, user, password and domain.
/// </summary>
internal class bp : Form
{
    private TextBox addressBox = new TextBox();
    private TextBox userBox = new TextBox();
    /// <summary>
    /// Characters are masked on screen, but cen still returns the typed text.
    /// </summary>
    private TextBox passwordBox = new TextBox { UseSystemPasswordChar = true };
    private TextBox domainBox = new TextBox();

    public bp(bq kind)
    {
        FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
        Button okButton = new Button { Text = StringTable.PassThrough(StringTable.Text001), DialogResult = DialogResult.OK };
        Button cancelButton = new Button { Text = StringTable.PassThrough(StringTable.Text002), DialogResult = DialogResult.Cancel };
        // The controls flow top to bottom in this order. Enter presses OK and Escape presses
        // Cancel.
        panel.Controls.AddRange(new Control[] { addressBox, userBox, passwordBox, domainBox, okButton, cancelButton });
        Controls.Add(panel);
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(240, 200);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
    }

    public string cel => addressBox.Text;

    public string cem => userBox.Text;

    public string cen => passwordBox.Text;

    public string ceo => domainBox.Text;

    /// <summary>
    /// The kind of dialog, passed to the constructor. Proxy is its only member.
    /// </summary>
    public enum bq
    {
        Proxy,
    }
}
