namespace GalsaVo.Core.UI
{
    partial class ToolOptionSettingsScreen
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
            this.tableLayoutPanel_settings = new System.Windows.Forms.TableLayoutPanel();
            this.panel_settings_buttons = new System.Windows.Forms.Panel();
            this.button_settings_save = new System.Windows.Forms.Button();
            this.button_settings_close = new System.Windows.Forms.Button();
            this.panel_settings_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_settings
            // 
            this.tableLayoutPanel_settings.AutoSize = true;
            this.tableLayoutPanel_settings.ColumnCount = 2;
            this.tableLayoutPanel_settings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel_settings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_settings.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_settings.Name = "tableLayoutPanel_settings";
            this.tableLayoutPanel_settings.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel_settings.TabIndex = 0;
            // 
            // panel_settings_buttons
            // 
            this.panel_settings_buttons.Controls.Add(this.button_settings_save);
            this.panel_settings_buttons.Controls.Add(this.button_settings_close);
            this.panel_settings_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_settings_buttons.Name = "panel_settings_buttons";
            this.panel_settings_buttons.Size = new System.Drawing.Size(620, 40);
            this.panel_settings_buttons.TabIndex = 1;
            // 
            // button_settings_save
            // 
            this.button_settings_save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_settings_save.Location = new System.Drawing.Point(452, 8);
            this.button_settings_save.Name = "button_settings_save";
            this.button_settings_save.Size = new System.Drawing.Size(75, 23);
            this.button_settings_save.TabIndex = 0;
            this.button_settings_save.Text = "Save";
            this.button_settings_save.UseVisualStyleBackColor = true;
            this.button_settings_save.Click += new System.EventHandler(this.button_settings_save_Click);
            // 
            // button_settings_close
            // 
            this.button_settings_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_settings_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_settings_close.Location = new System.Drawing.Point(533, 8);
            this.button_settings_close.Name = "button_settings_close";
            this.button_settings_close.Size = new System.Drawing.Size(75, 23);
            this.button_settings_close.TabIndex = 1;
            this.button_settings_close.Text = "Close";
            this.button_settings_close.UseVisualStyleBackColor = true;
            // 
            // ToolOptionSettingsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_settings_close;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(620, 400);
            this.Controls.Add(this.tableLayoutPanel_settings);
            this.Controls.Add(this.panel_settings_buttons);
            this.Name = "ToolOptionSettingsScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.panel_settings_buttons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_settings;
        private System.Windows.Forms.Panel panel_settings_buttons;
        private System.Windows.Forms.Button button_settings_save;
        private System.Windows.Forms.Button button_settings_close;
    }
}
