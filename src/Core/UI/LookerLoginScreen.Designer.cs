namespace GalsaVo.Core.UI {
    partial class LookerLoginScreen {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // components is never assigned in InitializeComponent, so it stays null and this check
            // keeps Dispose from throwing.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the base Form always does its own cleanup.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LookerLoginScreen));
            this.button_lookerLogin_ok = new System.Windows.Forms.Button();
            this.button_lookerLogin_cancel = new System.Windows.Forms.Button();
            this.groupBox_powerBiLoginOptions = new System.Windows.Forms.GroupBox();
            this.groupBox_credentialLogin = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textbox_clientId = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textbox_clientSecret = new System.Windows.Forms.TextBox();
            this.button_lookerLogin_login = new System.Windows.Forms.Button();
            this.label_lookerConnectionStatus = new System.Windows.Forms.Label();
            this.pictureBox19 = new System.Windows.Forms.PictureBox();
            this.groupBox_powerBiLoginOptions.SuspendLayout();
            this.groupBox_credentialLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).BeginInit();
            this.SuspendLayout();
            // 
            // button_lookerLogin_ok
            // 
            this.button_lookerLogin_ok.BackColor = System.Drawing.Color.White;
            this.button_lookerLogin_ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_lookerLogin_ok.ForeColor = System.Drawing.Color.Black;
            this.button_lookerLogin_ok.Location = new System.Drawing.Point(325, 338);
            this.button_lookerLogin_ok.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button_lookerLogin_ok.Name = "button_lookerLogin_ok";
            this.button_lookerLogin_ok.Size = new System.Drawing.Size(128, 30);
            this.button_lookerLogin_ok.TabIndex = 55;
            this.button_lookerLogin_ok.Text = "OK";
            this.button_lookerLogin_ok.UseVisualStyleBackColor = false;
            this.button_lookerLogin_ok.Click += new System.EventHandler(this.button_lookerLogin_ok_Click);
            // 
            // button_lookerLogin_cancel
            // 
            this.button_lookerLogin_cancel.BackColor = System.Drawing.Color.White;
            this.button_lookerLogin_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_lookerLogin_cancel.ForeColor = System.Drawing.Color.Black;
            this.button_lookerLogin_cancel.Location = new System.Drawing.Point(12, 338);
            this.button_lookerLogin_cancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button_lookerLogin_cancel.Name = "button_lookerLogin_cancel";
            this.button_lookerLogin_cancel.Size = new System.Drawing.Size(128, 30);
            this.button_lookerLogin_cancel.TabIndex = 54;
            this.button_lookerLogin_cancel.Text = "Cancel";
            this.button_lookerLogin_cancel.UseVisualStyleBackColor = false;
            this.button_lookerLogin_cancel.Click += new System.EventHandler(this.button_lookerLogin_cancel_Click);
            // 
            // groupBox_powerBiLoginOptions
            // 
            this.groupBox_powerBiLoginOptions.Controls.Add(this.groupBox_credentialLogin);
            this.groupBox_powerBiLoginOptions.Controls.Add(this.button_lookerLogin_login);
            this.groupBox_powerBiLoginOptions.Location = new System.Drawing.Point(13, 51);
            this.groupBox_powerBiLoginOptions.Name = "groupBox_powerBiLoginOptions";
            this.groupBox_powerBiLoginOptions.Size = new System.Drawing.Size(441, 260);
            this.groupBox_powerBiLoginOptions.TabIndex = 56;
            this.groupBox_powerBiLoginOptions.TabStop = false;
            // 
            // groupBox_credentialLogin
            // 
            this.groupBox_credentialLogin.Controls.Add(this.label5);
            this.groupBox_credentialLogin.Controls.Add(this.textbox_clientId);
            this.groupBox_credentialLogin.Controls.Add(this.label6);
            this.groupBox_credentialLogin.Controls.Add(this.textbox_clientSecret);
            this.groupBox_credentialLogin.Location = new System.Drawing.Point(34, 35);
            this.groupBox_credentialLogin.Name = "groupBox_credentialLogin";
            this.groupBox_credentialLogin.Size = new System.Drawing.Size(358, 143);
            this.groupBox_credentialLogin.TabIndex = 45;
            this.groupBox_credentialLogin.TabStop = false;
            this.groupBox_credentialLogin.Text = "Looker Login (Service Account)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(35, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 16);
            this.label5.TabIndex = 38;
            this.label5.Text = "Client ID :";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textbox_clientId
            // 
            this.textbox_clientId.BackColor = System.Drawing.Color.White;
            this.textbox_clientId.ForeColor = System.Drawing.Color.Black;
            this.textbox_clientId.Location = new System.Drawing.Point(100, 50);
            this.textbox_clientId.Name = "textbox_clientId";
            this.textbox_clientId.Size = new System.Drawing.Size(236, 21);
            this.textbox_clientId.TabIndex = 37;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 87);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(82, 16);
            this.label6.TabIndex = 39;
            this.label6.Text = "Client Secret :";
            // 
            // textbox_clientSecret
            // 
            this.textbox_clientSecret.BackColor = System.Drawing.Color.White;
            this.textbox_clientSecret.ForeColor = System.Drawing.Color.Black;
            this.textbox_clientSecret.Location = new System.Drawing.Point(100, 84);
            this.textbox_clientSecret.Name = "textbox_clientSecret";
            this.textbox_clientSecret.PasswordChar = '*';
            this.textbox_clientSecret.Size = new System.Drawing.Size(236, 21);
            this.textbox_clientSecret.TabIndex = 41;
            // 
            // button_lookerLogin_login
            // 
            this.button_lookerLogin_login.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_lookerLogin_login.ForeColor = System.Drawing.Color.Black;
            this.button_lookerLogin_login.Location = new System.Drawing.Point(156, 202);
            this.button_lookerLogin_login.Name = "button_lookerLogin_login";
            this.button_lookerLogin_login.Size = new System.Drawing.Size(117, 33);
            this.button_lookerLogin_login.TabIndex = 43;
            this.button_lookerLogin_login.Text = "Login";
            this.button_lookerLogin_login.UseVisualStyleBackColor = false;
            this.button_lookerLogin_login.Click += new System.EventHandler(this.button_lookerLogin_login_Click);
            // 
            // label_lookerConnectionStatus
            // 
            this.label_lookerConnectionStatus.AutoSize = true;
            this.label_lookerConnectionStatus.Location = new System.Drawing.Point(136, 20);
            this.label_lookerConnectionStatus.Name = "label_lookerConnectionStatus";
            this.label_lookerConnectionStatus.Size = new System.Drawing.Size(184, 16);
            this.label_lookerConnectionStatus.TabIndex = 52;
            this.label_lookerConnectionStatus.Text = "Status : Not connected to Looker";
            // 
            // pictureBox19
            // 
            this.pictureBox19.Image = global::GalsaVo.Properties.Resources.looker_icon_large;
            this.pictureBox19.Location = new System.Drawing.Point(366, 11);
            this.pictureBox19.Name = "pictureBox19";
            this.pictureBox19.Size = new System.Drawing.Size(88, 34);
            this.pictureBox19.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox19.TabIndex = 57;
            this.pictureBox19.TabStop = false;
            // 
            // LookerLoginScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(466, 396);
            this.Controls.Add(this.pictureBox19);
            this.Controls.Add(this.button_lookerLogin_ok);
            this.Controls.Add(this.label_lookerConnectionStatus);
            this.Controls.Add(this.button_lookerLogin_cancel);
            this.Controls.Add(this.groupBox_powerBiLoginOptions);
            this.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "LookerLoginScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BIConnector - Looker Authentication";
            this.groupBox_powerBiLoginOptions.ResumeLayout(false);
            this.groupBox_credentialLogin.ResumeLayout(false);
            this.groupBox_credentialLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_lookerLogin_ok;
        private System.Windows.Forms.Button button_lookerLogin_cancel;
        private System.Windows.Forms.GroupBox groupBox_powerBiLoginOptions;
        private System.Windows.Forms.GroupBox groupBox_credentialLogin;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textbox_clientId;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textbox_clientSecret;
        /// <summary>
        /// Starts as "Not connected"; the login handler replaces it with Connected or Offline.
        /// </summary>
        private System.Windows.Forms.Label label_lookerConnectionStatus;
        private System.Windows.Forms.Button button_lookerLogin_login;
        private System.Windows.Forms.PictureBox pictureBox19;
    }
}
