// Stand-in for the vendor's System Clone tool (see SystemClone.csproj): one window, one label.
using System;
using System.Drawing;
using System.Windows.Forms;

static class SystemClone
{
    [STAThread]
    static void Main()
    {
        var form = new Form { Text = "System Clone", ClientSize = new Size(600, 400) };
        form.Controls.Add(new Label { Text = "System Clone", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        Application.Run(form);
    }
}
