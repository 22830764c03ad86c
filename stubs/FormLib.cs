// Stand-in for the handheld's FormLib library. FullScreen(true) makes the form cover the whole
// screen with no border; FullScreen(false) leaves it a normal window.
using System.Windows.Forms;

namespace FormLib
{
    public class FormLib
    {
        Form form;

        public FormLib(Form form, object program)
        {
            this.form = form;
        }

        public void FullScreen(bool full)
        {
            if (full)
            {
                form.FormBorderStyle = FormBorderStyle.None;
                form.Bounds = Screen.PrimaryScreen.Bounds;
            }
        }
    }
}
