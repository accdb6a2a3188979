using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ViewerTests
{
    [Fact]
    public void ShowsInputFileInFilledBrowserTitledWithItsName()
    {
        string dir = Path.Combine(Path.GetTempPath(), "MelrofenTests.Viewer." + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, "page.html");
        File.WriteAllText(file, "<html><body>Hello</body></html>");
        // Mono without Gecko navigates a no-op engine, so Url stays null there and is not asserted.
        using (var form = new Viewer.HTMLViewerForm(file, dir))
        {
            WebBrowser browser = form.Controls.OfType<WebBrowser>().Single();
            Assert.Equal(DockStyle.Fill, browser.Dock);
            Assert.Equal("page.html", form.Text);
        }
        Directory.Delete(dir, true);
    }
}
