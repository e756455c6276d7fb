namespace GalsaVo.Core.UI.Popups
{
    partial class GeneralDataGridViewDisplay
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label_generalDataGridView_title = new System.Windows.Forms.Label();
            this.dataGridView_generalDataGridView_data = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_generalDataGridView_data)).BeginInit();
            this.SuspendLayout();
            // 
            // label_generalDataGridView_title
            // 
            this.label_generalDataGridView_title.Dock = System.Windows.Forms.DockStyle.Top;
            this.label_generalDataGridView_title.Name = "label_generalDataGridView_title";
            this.label_generalDataGridView_title.Padding = new System.Windows.Forms.Padding(6);
            this.label_generalDataGridView_title.Size = new System.Drawing.Size(700, 28);
            this.label_generalDataGridView_title.TabIndex = 0;
            // 
            // dataGridView_generalDataGridView_data
            // 
            this.dataGridView_generalDataGridView_data.AllowUserToAddRows = false;
            this.dataGridView_generalDataGridView_data.AllowUserToDeleteRows = false;
            this.dataGridView_generalDataGridView_data.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_generalDataGridView_data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_generalDataGridView_data.Name = "dataGridView_generalDataGridView_data";
            this.dataGridView_generalDataGridView_data.ReadOnly = true;
            this.dataGridView_generalDataGridView_data.TabIndex = 1;
            // 
            // GeneralDataGridViewDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 400);
            this.Controls.Add(this.dataGridView_generalDataGridView_data);
            this.Controls.Add(this.label_generalDataGridView_title);
            this.Name = "GeneralDataGridViewDisplay";
            this.Shown += new System.EventHandler(this.GeneralDataGridViewDisplay_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_generalDataGridView_data)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label_generalDataGridView_title;
        private System.Windows.Forms.DataGridView dataGridView_generalDataGridView_data;
    }
}
