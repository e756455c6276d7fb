// Stand-in for the AutoClosingMessageBox library, which is not served here: a message box that closes
// itself after a timeout and then returns the default result.
using System.Collections.Generic;
using System.Windows.Forms;

namespace AutoClosingMessageBox
{
    public class AutoClosingMessageBox
    {
        public static DialogResult Show(string text, string caption, int timeout, MessageBoxButtons buttons, DialogResult defaultResult)
        {
            using (Form box = new Form())
            using (Timer timer = new Timer())
            {
                box.Text = caption;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterScreen;
                box.MinimizeBox = false;
                box.MaximizeBox = false;
                box.ClientSize = new System.Drawing.Size(420, 140);

                FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
                List<DialogResult> results = ButtonResults(buttons);
                for (int i = results.Count - 1; i >= 0; i--)
                {
                    // The buttons are captioned with the enum names, such as "Retry", and the box
                    // has a fixed size. This differs from MessageBox, which the library uses,
                    // where the system supplies the button captions and sizes the box to fit the
                    // text.
                    buttonPanel.Controls.Add(new Button { Text = results[i].ToString(), DialogResult = results[i] });
                }
                box.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, Padding = new Padding(12) });
                box.Controls.Add(buttonPanel);

                timer.Interval = timeout;
                timer.Tick += (s, e) => { timer.Stop(); box.DialogResult = defaultResult; };
                box.Shown += (s, e) => timer.Start();
                return box.ShowDialog();
            }
        }

        private static List<DialogResult> ButtonResults(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new List<DialogResult> { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new List<DialogResult> { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel: return new List<DialogResult> { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new List<DialogResult> { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel: return new List<DialogResult> { DialogResult.Retry, DialogResult.Cancel };
                default: return new List<DialogResult> { DialogResult.OK };
            }
        }
    }
}

namespace GalsaVo
{
    /// <summary>
    /// Inside the GalsaVo namespaces the name AutoClosingMessageBox would otherwise find the namespace of that
    /// name before the class, so AutoClosingMessageBox.Show(...) is given the class here.
    /// </summary>
    internal class AutoClosingMessageBox : global::AutoClosingMessageBox.AutoClosingMessageBox
    {
    }
}
