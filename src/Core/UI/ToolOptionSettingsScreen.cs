/*
 * Builds the Options grid at run time from SETTING_NAMES and reads and writes those fields of
 * Config on Constants.EXTERNAL_CONFIG by reflection. Each text box is named after its field, and
 * Save uses that Name to find the field again.
 */
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GalsaVo.Core.UI
{
    /// <summary>
    /// Options: one text box per setting of Config named below. Save writes them into
    /// Constants.EXTERNAL_CONFIG and saves the config file.
    /// </summary>
    public partial class ToolOptionSettingsScreen : Form
    {
        /// <summary>
        /// Each entry must be a public field of Config, because GetField(string) finds only public
        /// members. A property or a misspelt name makes GetField return null, and the constructor
        /// then throws.
        /// </summary>
        private static readonly string[] SETTING_NAMES =
        {
            "CURRENT_THEME",
            "LIM_POWERBI_ROW_DATA_PUSH_SIZE", "LIM_BATCH_DATA_PUSH_SIZE",
            "QVD_ROOT_EXPORT_FOLDER", "QVD_CSV_EXPORT_FOLDER", "QVD_EXCEL_EXPORT_FOLDER", "QVD_ROOT_ENCRYPTED_FOLDER",
            "API_POWERBI_ROOT", "AZURE_TOKEN_URL", "LOOKER_API_ROOT"
        };

        /// <summary>
        /// Holds the boxes in SETTING_NAMES order; Save relies on each box's Name and not on this
        /// order.
        /// </summary>
        private readonly List<TextBox> settingBoxes = new List<TextBox>();

        public ToolOptionSettingsScreen()
        {
            InitializeComponent();
            foreach (string name in SETTING_NAMES)
            {
                TextBox textBox = new TextBox { Name = name, Dock = DockStyle.Fill };
                // Convert.ToString turns a null field into an empty string, so the box is never
                // given null.
                textBox.Text = Convert.ToString(typeof(Config).GetField(name).GetValue(Constants.EXTERNAL_CONFIG));
                // With two columns, each label and its box fill one row of the table.
                tableLayoutPanel_settings.Controls.Add(new Label { Text = name, AutoSize = true, Anchor = AnchorStyles.Left });
                tableLayoutPanel_settings.Controls.Add(textBox);
                settingBoxes.Add(textBox);
            }
        }

        private void button_settings_save_Click(object sender, EventArgs e)
        {
            try
            {
                // All values are converted before any is set, so a value that is not a number changes nothing.
                List<FieldInfo> fields = settingBoxes.Select(box => typeof(Config).GetField(box.Name)).ToList();
                // For example, "12a" or an empty box for an int field makes ChangeType throw a
                // FormatException, while string fields take the text as it stands.
                List<object> values = settingBoxes.Select((box, i) => Convert.ChangeType(box.Text, fields[i].FieldType)).ToList();
                for (int i = 0; i < fields.Count; i++)
                {
                    fields[i].SetValue(Constants.EXTERNAL_CONFIG, values[i]);
                }
                // If Save throws, the fields set above keep their new values in memory.
                SettingsManager.Save(Constants.EXTERNAL_CONFIG, true);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Settings", "The batch sizes must be whole numbers.");
            }
        }
    }
}
