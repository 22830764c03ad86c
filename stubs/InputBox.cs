// Stand-in for the handheld's ControlsExDevice.InputBox: a modal dialog with a prompt, a text
// box, OK and Cancel.
using System.Drawing;
using System.Windows.Forms;

namespace ControlsExDevice
{
    public class InputBox
    {
        // The text on OK; "" on Cancel or close.
        public string Show(string prompt, string title, string defaultText, int x, int y)
        {
            using (Form form = new Form())
            {
                Label label = new Label();
                label.Text = prompt;
                label.SetBounds(8, 8, 224, 40);
                TextBox text = new TextBox();
                text.Text = defaultText;
                text.SetBounds(8, 52, 224, 22);
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(76, 82, 75, 24);
                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(157, 82, 75, 24);
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(x, y);
                form.ClientSize = new Size(240, 114);
                form.Controls.AddRange(new Control[] { label, text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? text.Text : "";
            }
        }
    }
}
