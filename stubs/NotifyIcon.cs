// Stand-in for the handheld's NotifyIconNS.NotifyIcon, the program's icon in the tray. It hands
// on to System.Windows.Forms.NotifyIcon and raises Click with itself as the sender.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NotifyIconNS
{
    public class NotifyIcon : IDisposable
    {
        System.Windows.Forms.NotifyIcon icon = new System.Windows.Forms.NotifyIcon();

        public event EventHandler Click;

        public NotifyIcon()
        {
            icon.Click += delegate(object sender, EventArgs e) { if (Click != null) Click(this, e); };
        }

        public void Add()
        {
            icon.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            icon.Visible = true;
        }

        public void Dispose()
        {
            icon.Dispose();
        }
    }
}
