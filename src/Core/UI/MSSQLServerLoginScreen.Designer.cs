namespace GalsaVo.Core.UI
{
    partial class MSSQLServerLoginScreen
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label_msSqlServerLogin_databaseType = new System.Windows.Forms.Label();
            this.label_msSqlServerLogin_connString = new System.Windows.Forms.Label();
            this.textBox_msSqlServerLogin_connString = new System.Windows.Forms.TextBox();
            this.button_msSqlServerLogin_connect = new System.Windows.Forms.Button();
            this.button_msSqlServerLogin_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_msSqlServerLogin_databaseType
            // 
            this.label_msSqlServerLogin_databaseType.AutoSize = true;
            this.label_msSqlServerLogin_databaseType.Location = new System.Drawing.Point(12, 15);
            this.label_msSqlServerLogin_databaseType.Name = "label_msSqlServerLogin_databaseType";
            this.label_msSqlServerLogin_databaseType.TabIndex = 0;
            // 
            // label_msSqlServerLogin_connString
            // 
            this.label_msSqlServerLogin_connString.AutoSize = true;
            this.label_msSqlServerLogin_connString.Location = new System.Drawing.Point(12, 45);
            this.label_msSqlServerLogin_connString.Name = "label_msSqlServerLogin_connString";
            this.label_msSqlServerLogin_connString.TabIndex = 1;
            this.label_msSqlServerLogin_connString.Text = "Connection String";
            // 
            // textBox_msSqlServerLogin_connString
            // 
            this.textBox_msSqlServerLogin_connString.Location = new System.Drawing.Point(130, 42);
            this.textBox_msSqlServerLogin_connString.Name = "textBox_msSqlServerLogin_connString";
            this.textBox_msSqlServerLogin_connString.Size = new System.Drawing.Size(480, 23);
            this.textBox_msSqlServerLogin_connString.TabIndex = 2;
            // 
            // button_msSqlServerLogin_connect
            // 
            this.button_msSqlServerLogin_connect.Location = new System.Drawing.Point(430, 80);
            this.button_msSqlServerLogin_connect.Name = "button_msSqlServerLogin_connect";
            this.button_msSqlServerLogin_connect.Size = new System.Drawing.Size(85, 28);
            this.button_msSqlServerLogin_connect.TabIndex = 3;
            this.button_msSqlServerLogin_connect.Text = "Connect";
            this.button_msSqlServerLogin_connect.UseVisualStyleBackColor = true;
            this.button_msSqlServerLogin_connect.Click += new System.EventHandler(this.button_msSqlServerLogin_connect_Click);
            // 
            // button_msSqlServerLogin_cancel
            // 
            this.button_msSqlServerLogin_cancel.Location = new System.Drawing.Point(525, 80);
            this.button_msSqlServerLogin_cancel.Name = "button_msSqlServerLogin_cancel";
            this.button_msSqlServerLogin_cancel.Size = new System.Drawing.Size(85, 28);
            this.button_msSqlServerLogin_cancel.TabIndex = 4;
            this.button_msSqlServerLogin_cancel.Text = "Cancel";
            this.button_msSqlServerLogin_cancel.UseVisualStyleBackColor = true;
            this.button_msSqlServerLogin_cancel.Click += new System.EventHandler(this.button_msSqlServerLogin_cancel_Click);
            // 
            // MSSQLServerLoginScreen
            // 
            this.AcceptButton = this.button_msSqlServerLogin_connect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_msSqlServerLogin_cancel;
            this.ClientSize = new System.Drawing.Size(624, 121);
            this.Controls.Add(this.label_msSqlServerLogin_databaseType);
            this.Controls.Add(this.label_msSqlServerLogin_connString);
            this.Controls.Add(this.textBox_msSqlServerLogin_connString);
            this.Controls.Add(this.button_msSqlServerLogin_connect);
            this.Controls.Add(this.button_msSqlServerLogin_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MSSQLServerLoginScreen";
            this.Text = "Database Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_msSqlServerLogin_databaseType;
        private System.Windows.Forms.Label label_msSqlServerLogin_connString;
        private System.Windows.Forms.TextBox textBox_msSqlServerLogin_connString;
        private System.Windows.Forms.Button button_msSqlServerLogin_connect;
        private System.Windows.Forms.Button button_msSqlServerLogin_cancel;
    }
}
