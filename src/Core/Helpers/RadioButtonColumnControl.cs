using System.Windows.Forms;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// Makes a radio button of a grid column a choice of at most one: a click checks it and clears the
    /// other radio buttons of the same column, and a click on the checked one clears it.
    /// </summary>
    public class RadioButtonColumnControl
    {
        public void RegisterRadioButtonColumnControl(RadioButton radioButton)
        {
            radioButton.AutoCheck = false;
            radioButton.Click += (sender, e) =>
            {
                // Mono's own click handling has already flipped a radio button whose AutoCheck is off.
                bool check = System.Type.GetType("Mono.Runtime") == null ? !radioButton.Checked : radioButton.Checked;
                TableLayoutPanel panel = radioButton.Parent as TableLayoutPanel;
                if (check && panel != null)
                {
                    foreach (Control control in panel.Controls)
                    {
                        if (control is RadioButton && control != radioButton && panel.GetColumn(control) == panel.GetColumn(radioButton))
                        {
                            ((RadioButton)control).Checked = false;
                        }
                    }
                }
                radioButton.Checked = check;
            };
        }
    }
}
