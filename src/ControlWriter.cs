/*
 * Redirects TextWriter output into a Windows Forms TextBox by appending each written character or
 * string to its text; a null string appends nothing, and ASCII is the reported encoding.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
/*
 * Output for console
 */
public class ControlWriter : TextWriter
{
    private TextBox textbox;
    public ControlWriter(TextBox textbox)
    {
        this.textbox = textbox;
    }

    public override void Write(char value)
    {
        textbox.AppendText(value.ToString());
    }

    public override void Write(string value)
    {
        textbox.AppendText(value ?? string.Empty);
    }
    public override Encoding Encoding
    {
        get { return Encoding.ASCII; }
    }
}
