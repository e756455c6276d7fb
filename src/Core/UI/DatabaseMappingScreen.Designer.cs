namespace GalsaVo.Core.UI
{
    public partial class DatabaseMappingScreen : System.Windows.Forms.Form
    {
        private static System.Collections.Generic.Dictionary<string, int> repeatingColumnCountIndexes
             = new System.Collections.Generic.Dictionary<string, int>();

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.MenuStrip menuStrip_qlikSQLTableMapper;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem closeWithoutSavingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl_qlikSQlTableMapper;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button button_msSqlServer_getParams;
        private System.Windows.Forms.Button button_msSQLServer_LoadQVDtoDB;
        private System.Windows.Forms.Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseMappingScreen));
            this.menuStrip_qlikSQLTableMapper = new System.Windows.Forms.MenuStrip();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeWithoutSavingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl_qlikSQlTableMapper = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.button_msSqlServer_getParams = new System.Windows.Forms.Button();
            this.button_msSQLServer_LoadQVDtoDB = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.menuStrip_qlikSQLTableMapper.SuspendLayout();
            this.tabControl_qlikSQlTableMapper.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip_qlikSQLTableMapper
            // 
            this.menuStrip_qlikSQLTableMapper.BackColor = System.Drawing.Color.White;
            this.menuStrip_qlikSQLTableMapper.Font = new System.Drawing.Font("Century Gothic", 8.25F);
            this.menuStrip_qlikSQLTableMapper.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip_qlikSQLTableMapper.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.menuStrip_qlikSQLTableMapper.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_qlikSQLTableMapper.Name = "menuStrip_qlikSQLTableMapper";
            this.menuStrip_qlikSQLTableMapper.Padding = new System.Windows.Forms.Padding(9, 2, 0, 2);
            this.menuStrip_qlikSQLTableMapper.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menuStrip_qlikSQLTableMapper.Size = new System.Drawing.Size(1779, 30);
            this.menuStrip_qlikSQLTableMapper.TabIndex = 1;
            this.menuStrip_qlikSQLTableMapper.Text = "menuStrip1";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.saveAllToolStripMenuItem,
            this.loadDataToolStripMenuItem,
            this.toolStripSeparator1,
            this.closeWithoutSavingToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.optionsToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(76, 23);
            this.optionsToolStripMenuItem.Text = "Options";
            this.optionsToolStripMenuItem.Visible = false;
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(15, 32, 39);
            this.saveToolStripMenuItem.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(235, 26);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // saveAllToolStripMenuItem
            // 
            this.saveAllToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(15, 32, 39);
            this.saveAllToolStripMenuItem.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.saveAllToolStripMenuItem.Name = "saveAllToolStripMenuItem";
            this.saveAllToolStripMenuItem.Size = new System.Drawing.Size(235, 26);
            this.saveAllToolStripMenuItem.Text = "Save All";
            this.saveAllToolStripMenuItem.Click += new System.EventHandler(this.SaveAllToolStripMenuItem_Click);
            // 
            // loadDataToolStripMenuItem
            // 
            this.loadDataToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(15, 32, 39);
            this.loadDataToolStripMenuItem.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.loadDataToolStripMenuItem.Name = "loadDataToolStripMenuItem";
            this.loadDataToolStripMenuItem.Size = new System.Drawing.Size(235, 26);
            this.loadDataToolStripMenuItem.Text = "Load Data";
            this.loadDataToolStripMenuItem.Click += new System.EventHandler(this.LoadDataToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(232, 6);
            // 
            // closeWithoutSavingToolStripMenuItem
            // 
            this.closeWithoutSavingToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(15, 32, 39);
            this.closeWithoutSavingToolStripMenuItem.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.closeWithoutSavingToolStripMenuItem.Name = "closeWithoutSavingToolStripMenuItem";
            this.closeWithoutSavingToolStripMenuItem.Size = new System.Drawing.Size(235, 26);
            this.closeWithoutSavingToolStripMenuItem.Text = "Close without Saving";
            this.closeWithoutSavingToolStripMenuItem.Click += new System.EventHandler(this.CloseWithoutSavingToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(15, 32, 39);
            this.exitToolStripMenuItem.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(235, 26);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // tabControl_qlikSQlTableMapper
            // 
            this.tabControl_qlikSQlTableMapper.Controls.Add(this.tabPage1);
            this.tabControl_qlikSQlTableMapper.Location = new System.Drawing.Point(0, 48);
            this.tabControl_qlikSQlTableMapper.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabControl_qlikSQlTableMapper.Name = "tabControl_qlikSQlTableMapper";
            this.tabControl_qlikSQlTableMapper.SelectedIndex = 0;
            this.tabControl_qlikSQlTableMapper.Size = new System.Drawing.Size(1779, 880);
            this.tabControl_qlikSQlTableMapper.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.AutoScroll = true;
            this.tabPage1.BackColor = System.Drawing.Color.White;
            this.tabPage1.Location = new System.Drawing.Point(4, 28);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPage1.Size = new System.Drawing.Size(1771, 848);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            // 
            // button_msSqlServer_getParams
            // 
            this.button_msSqlServer_getParams.BackColor = System.Drawing.Color.White;
            this.button_msSqlServer_getParams.ForeColor = System.Drawing.Color.Black;
            this.button_msSqlServer_getParams.Location = new System.Drawing.Point(1416, 938);
            this.button_msSqlServer_getParams.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.button_msSqlServer_getParams.Name = "button_msSqlServer_getParams";
            this.button_msSqlServer_getParams.Size = new System.Drawing.Size(160, 46);
            this.button_msSqlServer_getParams.TabIndex = 36;
            this.button_msSqlServer_getParams.Text = "OK";
            this.button_msSqlServer_getParams.UseVisualStyleBackColor = false;
            this.button_msSqlServer_getParams.Click += new System.EventHandler(this.button_msSqlServer_getParams_Click);
            // 
            // button_msSQLServer_LoadQVDtoDB
            // 
            this.button_msSQLServer_LoadQVDtoDB.BackColor = System.Drawing.Color.White;
            this.button_msSQLServer_LoadQVDtoDB.ForeColor = System.Drawing.Color.Black;
            this.button_msSQLServer_LoadQVDtoDB.Location = new System.Drawing.Point(1601, 938);
            this.button_msSQLServer_LoadQVDtoDB.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.button_msSQLServer_LoadQVDtoDB.Name = "button_msSQLServer_LoadQVDtoDB";
            this.button_msSQLServer_LoadQVDtoDB.Size = new System.Drawing.Size(160, 46);
            this.button_msSQLServer_LoadQVDtoDB.TabIndex = 35;
            this.button_msSQLServer_LoadQVDtoDB.Text = "Cancel";
            this.button_msSQLServer_LoadQVDtoDB.UseVisualStyleBackColor = false;
            this.button_msSQLServer_LoadQVDtoDB.Click += new System.EventHandler(this.button_msSQLServer_LoadQVDtoDB_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Century Gothic", 8.25F);
            this.label1.Location = new System.Drawing.Point(576, 11);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(421, 19);
            this.label1.TabIndex = 37;
            this.label1.Text = "Data Load Options - QVD to SQL DataType Mapping Screen";
            // 
            // DatabaseMappingScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1375, 746);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_msSqlServer_getParams);
            this.Controls.Add(this.button_msSQLServer_LoadQVDtoDB);
            this.Controls.Add(this.tabControl_qlikSQlTableMapper);
            this.Controls.Add(this.menuStrip_qlikSQLTableMapper);
            this.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip_qlikSQLTableMapper;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "DatabaseMappingScreen";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BI Connector - SQL Server Load Options";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.QlikSQLTableMapper_Load);
            this.menuStrip_qlikSQLTableMapper.ResumeLayout(false);
            this.menuStrip_qlikSQLTableMapper.PerformLayout();
            this.tabControl_qlikSQlTableMapper.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
