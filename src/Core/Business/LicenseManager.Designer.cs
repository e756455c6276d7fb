namespace GalsaVo.Core.Business
{
    partial class LicenseManager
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
            this.label_licenseManager_key = new System.Windows.Forms.Label();
            this.textBox_licenseManager_key = new System.Windows.Forms.TextBox();
            this.button_licenseManager_activate = new System.Windows.Forms.Button();
            this.button_licenseManager_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_licenseManager_key
            // 
            this.label_licenseManager_key.AutoSize = true;
            this.label_licenseManager_key.Location = new System.Drawing.Point(12, 15);
            this.label_licenseManager_key.Name = "label_licenseManager_key";
            this.label_licenseManager_key.Size = new System.Drawing.Size(75, 13);
            this.label_licenseManager_key.TabIndex = 0;
            this.label_licenseManager_key.Text = "License Key :";
            // 
            // textBox_licenseManager_key
            // 
            this.textBox_licenseManager_key.Location = new System.Drawing.Point(95, 12);
            this.textBox_licenseManager_key.Name = "textBox_licenseManager_key";
            this.textBox_licenseManager_key.Size = new System.Drawing.Size(280, 20);
            this.textBox_licenseManager_key.TabIndex = 1;
            // 
            // button_licenseManager_activate
            // 
            this.button_licenseManager_activate.Location = new System.Drawing.Point(219, 45);
            this.button_licenseManager_activate.Name = "button_licenseManager_activate";
            this.button_licenseManager_activate.Size = new System.Drawing.Size(75, 23);
            this.button_licenseManager_activate.TabIndex = 2;
            this.button_licenseManager_activate.Text = "Activate";
            this.button_licenseManager_activate.UseVisualStyleBackColor = true;
            this.button_licenseManager_activate.Click += new System.EventHandler(this.button_licenseManager_activate_Click);
            // 
            // button_licenseManager_close
            // 
            this.button_licenseManager_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_licenseManager_close.Location = new System.Drawing.Point(300, 45);
            this.button_licenseManager_close.Name = "button_licenseManager_close";
            this.button_licenseManager_close.Size = new System.Drawing.Size(75, 23);
            this.button_licenseManager_close.TabIndex = 3;
            this.button_licenseManager_close.Text = "Close";
            this.button_licenseManager_close.UseVisualStyleBackColor = true;
            // 
            // LicenseManager
            // 
            this.AcceptButton = this.button_licenseManager_activate;
            this.CancelButton = this.button_licenseManager_close;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 80);
            this.Controls.Add(this.button_licenseManager_close);
            this.Controls.Add(this.button_licenseManager_activate);
            this.Controls.Add(this.textBox_licenseManager_key);
            this.Controls.Add(this.label_licenseManager_key);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BI Connector License";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_licenseManager_key;
        private System.Windows.Forms.TextBox textBox_licenseManager_key;
        private System.Windows.Forms.Button button_licenseManager_activate;
        private System.Windows.Forms.Button button_licenseManager_close;
    }
}
