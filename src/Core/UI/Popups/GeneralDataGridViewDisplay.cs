using System;
using System.Collections;
using System.Windows.Forms;

namespace GalsaVo.Core.UI.Popups
{
    /// <summary>
    /// Shows a list in a grid, one column per public property of its items, under a title. The loading text
    /// is shown until the grid is filled.
    /// </summary>
    public partial class GeneralDataGridViewDisplay : Form
    {
        private readonly IList list;
        private readonly string title;

        public GeneralDataGridViewDisplay(IList list, string title, string loadingText)
        {
            InitializeComponent();
            this.list = list;
            this.title = title;
            Text = title;
            label_generalDataGridView_title.Text = loadingText;
        }

        private void GeneralDataGridViewDisplay_Shown(object sender, EventArgs e)
        {
            dataGridView_generalDataGridView_data.DataSource = list;
            label_generalDataGridView_title.Text = title;
        }
    }
}
