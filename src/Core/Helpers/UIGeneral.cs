/*
 * Wraps MessageBox for two uses: a Yes/No question whose result is true only when Yes is chosen,
 * and an OK box with a warning icon that uses "Attention Required" as its caption unless another
 * caption is given.
 */
using System.Windows.Forms;

namespace GalsaVo.Core.Helpers
{
    class UIGeneral
    {
        public static bool showConfirmationDialogueBox(string caption, string message)
        {
            DialogResult dialogResult = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Starts false, so any result other than Yes also gives false.
            bool ret = false;
            if (dialogResult == DialogResult.Yes)
            {
                ret = true;
            }
            else if (dialogResult == DialogResult.No)
            {
                ret = false;
            }
            return ret;
        }

        public static void DisplayInfo(string message)
        {
            MessageBox.Show(message, "Attention Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void DisplayInfo(string caption, string message)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
