// Stand-in for the handheld's Hardware library. The backlight belongs to the device: here it is
// only switched in name. The Today screen hides the program, as minimizing its open forms does.
using System.Windows.Forms;

namespace System
{
    public class Hardware
    {
        public void GCCollect()
        {
            GC.Collect();
        }

        public string NetVersion
        {
            get { return Environment.Version.ToString(); }
        }

        public void BackLightOn()
        {
        }

        public void BackLightNormal()
        {
        }

        public void ShowTodayScreen()
        {
            foreach (Form form in Application.OpenForms)
            {
                form.WindowState = FormWindowState.Minimized;
            }
        }
    }
}
