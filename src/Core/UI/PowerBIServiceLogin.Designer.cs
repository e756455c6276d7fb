namespace GalsaVo.Core.UI
{
    partial class PowerBIServiceLogin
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerBIServiceLogin));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox_powerBIServiceLoginMain = new System.Windows.Forms.GroupBox();
            this.button_powerbiservice_signout = new System.Windows.Forms.Button();
            this.groupBox_powerBiLoginOptions = new System.Windows.Forms.GroupBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label_powerBIConnectionStatus = new System.Windows.Forms.Label();
            this.groupBox_servicePrincipalLogin = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.groupBox_credentialLogin = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textbox_appid = new System.Windows.Forms.TextBox();
            this.textbox_clientSecret = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textbox_tenantId = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_powerBIServiceLoginType = new System.Windows.Forms.ComboBox();
            this.btn_settings_connect = new System.Windows.Forms.Button();
            this.btn_settings_save = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.groupBox_powerBIServiceWorkspaceDetails = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBox_msPowerbiService_listOfWorkspaces = new System.Windows.Forms.ComboBox();
            this.dataGridView_workspaceDetails = new System.Windows.Forms.DataGridView();
            this.label8 = new System.Windows.Forms.Label();
            this.listBox_msPowerbiService_listOfWorkspaces = new System.Windows.Forms.ListBox();
            this.button_msSqlServer_getParams = new System.Windows.Forms.Button();
            this.button_msSQLServer_LoadQVDtoDB = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox_powerBIServiceLoginMain.SuspendLayout();
            this.groupBox_powerBiLoginOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.groupBox_servicePrincipalLogin.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox_credentialLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.groupBox_powerBIServiceWorkspaceDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_workspaceDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::GalsaVo.Properties.Resources.connection_failure;
            this.pictureBox1.Location = new System.Drawing.Point(140, 117);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(135, 17);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 44;
            this.pictureBox1.TabStop = false;
            // 
            // button1
            // 
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(282, 115);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(94, 25);
            this.button1.TabIndex = 43;
            this.button1.Text = "Connect";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // groupBox_powerBIServiceLoginMain
            // 
            this.groupBox_powerBIServiceLoginMain.Controls.Add(this.button_powerbiservice_signout);
            this.groupBox_powerBIServiceLoginMain.Controls.Add(this.groupBox_powerBiLoginOptions);
            this.groupBox_powerBIServiceLoginMain.Controls.Add(this.pictureBox2);
            this.groupBox_powerBIServiceLoginMain.Controls.Add(this.groupBox_powerBIServiceWorkspaceDetails);
            this.groupBox_powerBIServiceLoginMain.Location = new System.Drawing.Point(12, 14);
            this.groupBox_powerBIServiceLoginMain.Name = "groupBox_powerBIServiceLoginMain";
            this.groupBox_powerBIServiceLoginMain.Size = new System.Drawing.Size(510, 474);
            this.groupBox_powerBIServiceLoginMain.TabIndex = 46;
            this.groupBox_powerBIServiceLoginMain.TabStop = false;
            this.groupBox_powerBIServiceLoginMain.Text = "Sign-In and Workspace Selections";
            // 
            // button_powerbiservice_signout
            // 
            this.button_powerbiservice_signout.ForeColor = System.Drawing.Color.Black;
            this.button_powerbiservice_signout.Location = new System.Drawing.Point(12, 23);
            this.button_powerbiservice_signout.Name = "button_powerbiservice_signout";
            this.button_powerbiservice_signout.Size = new System.Drawing.Size(113, 28);
            this.button_powerbiservice_signout.TabIndex = 54;
            this.button_powerbiservice_signout.Text = "SIGN OUT";
            this.button_powerbiservice_signout.UseVisualStyleBackColor = false;
            this.button_powerbiservice_signout.Click += new System.EventHandler(this.button_powerbiservice_signout_Click);
            // 
            // groupBox_powerBiLoginOptions
            // 
            this.groupBox_powerBiLoginOptions.Controls.Add(this.pictureBox3);
            this.groupBox_powerBiLoginOptions.Controls.Add(this.label_powerBIConnectionStatus);
            this.groupBox_powerBiLoginOptions.Controls.Add(this.groupBox_servicePrincipalLogin);
            this.groupBox_powerBiLoginOptions.Controls.Add(this.label1);
            this.groupBox_powerBiLoginOptions.Controls.Add(this.comboBox_powerBIServiceLoginType);
            this.groupBox_powerBiLoginOptions.Controls.Add(this.btn_settings_connect);
            this.groupBox_powerBiLoginOptions.Controls.Add(this.btn_settings_save);
            this.groupBox_powerBiLoginOptions.Location = new System.Drawing.Point(6, 54);
            this.groupBox_powerBiLoginOptions.Name = "groupBox_powerBiLoginOptions";
            this.groupBox_powerBiLoginOptions.Size = new System.Drawing.Size(498, 414);
            this.groupBox_powerBiLoginOptions.TabIndex = 55;
            this.groupBox_powerBiLoginOptions.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::GalsaVo.Properties.Resources.tab_dest_powerbi_service;
            this.pictureBox3.Location = new System.Drawing.Point(341, 28);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(114, 69);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabIndex = 53;
            this.pictureBox3.TabStop = false;
            // 
            // label_powerBIConnectionStatus
            // 
            this.label_powerBIConnectionStatus.AutoSize = true;
            this.label_powerBIConnectionStatus.Location = new System.Drawing.Point(320, 323);
            this.label_powerBIConnectionStatus.Name = "label_powerBIConnectionStatus";
            this.label_powerBIConnectionStatus.Size = new System.Drawing.Size(84, 16);
            this.label_powerBIConnectionStatus.TabIndex = 52;
            this.label_powerBIConnectionStatus.Text = "Status : Offline";
            // 
            // groupBox_servicePrincipalLogin
            // 
            this.groupBox_servicePrincipalLogin.Controls.Add(this.label2);
            this.groupBox_servicePrincipalLogin.Controls.Add(this.groupBox1);
            this.groupBox_powerBiLoginOptions.Controls.Add(this.groupBox_credentialLogin);
            this.groupBox_servicePrincipalLogin.Controls.Add(this.textbox_appid);
            this.groupBox_servicePrincipalLogin.Controls.Add(this.textbox_clientSecret);
            this.groupBox_servicePrincipalLogin.Controls.Add(this.label3);
            this.groupBox_servicePrincipalLogin.Controls.Add(this.textbox_tenantId);
            this.groupBox_servicePrincipalLogin.Controls.Add(this.label4);
            this.groupBox_servicePrincipalLogin.Location = new System.Drawing.Point(22, 103);
            this.groupBox_servicePrincipalLogin.Name = "groupBox_servicePrincipalLogin";
            this.groupBox_servicePrincipalLogin.Size = new System.Drawing.Size(429, 150);
            this.groupBox_servicePrincipalLogin.TabIndex = 3;
            this.groupBox_servicePrincipalLogin.TabStop = false;
            this.groupBox_servicePrincipalLogin.Text = "Service Principal Authentication";
            this.groupBox_servicePrincipalLogin.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(23, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(114, 19);
            this.label2.TabIndex = 38;
            this.label2.Text = "Application ID :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.textBox2);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.textBox4);
            this.groupBox1.Location = new System.Drawing.Point(16, 23);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(407, 140);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "PowerBI Service Account Login";
            this.groupBox1.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(85, 50);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 16);
            this.label9.TabIndex = 38;
            this.label9.Text = "User ID :";
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.White;
            this.textBox2.ForeColor = System.Drawing.Color.Black;
            this.textBox2.Location = new System.Drawing.Point(140, 47);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(236, 21);
            this.textBox2.TabIndex = 37;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(70, 81);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 16);
            this.label10.TabIndex = 39;
            this.label10.Text = "Password :";
            // 
            // textBox4
            // 
            this.textBox4.BackColor = System.Drawing.Color.White;
            this.textBox4.ForeColor = System.Drawing.Color.Black;
            this.textBox4.Location = new System.Drawing.Point(140, 81);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(236, 21);
            this.textBox4.TabIndex = 41;
            // 
            // groupBox_credentialLogin
            // 
            this.groupBox_credentialLogin.Controls.Add(this.label5);
            this.groupBox_credentialLogin.Controls.Add(this.textBox1);
            this.groupBox_credentialLogin.Controls.Add(this.label6);
            this.groupBox_credentialLogin.Controls.Add(this.textBox3);
            this.groupBox_credentialLogin.Location = new System.Drawing.Point(22, 103);
            this.groupBox_credentialLogin.Name = "groupBox_credentialLogin";
            this.groupBox_credentialLogin.Size = new System.Drawing.Size(407, 140);
            this.groupBox_credentialLogin.TabIndex = 3;
            this.groupBox_credentialLogin.TabStop = false;
            this.groupBox_credentialLogin.Text = "PowerBI Service Account Login";
            this.groupBox_credentialLogin.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(85, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 16);
            this.label5.TabIndex = 38;
            this.label5.Text = "User ID :";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.ForeColor = System.Drawing.Color.Black;
            this.textBox1.Location = new System.Drawing.Point(140, 47);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(236, 21);
            this.textBox1.TabIndex = 37;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(70, 81);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 16);
            this.label6.TabIndex = 39;
            this.label6.Text = "Password :";
            // 
            // textBox3
            // 
            this.textBox3.BackColor = System.Drawing.Color.White;
            this.textBox3.ForeColor = System.Drawing.Color.Black;
            this.textBox3.Location = new System.Drawing.Point(140, 81);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(236, 21);
            this.textBox3.TabIndex = 41;
            // 
            // textbox_appid
            // 
            this.textbox_appid.BackColor = System.Drawing.Color.White;
            this.textbox_appid.ForeColor = System.Drawing.Color.Black;
            this.textbox_appid.Location = new System.Drawing.Point(140, 47);
            this.textbox_appid.Name = "textbox_appid";
            this.textbox_appid.Size = new System.Drawing.Size(236, 21);
            this.textbox_appid.TabIndex = 37;
            // 
            // textbox_clientSecret
            // 
            this.textbox_clientSecret.BackColor = System.Drawing.Color.White;
            this.textbox_clientSecret.ForeColor = System.Drawing.Color.Black;
            this.textbox_clientSecret.Location = new System.Drawing.Point(140, 112);
            this.textbox_clientSecret.Name = "textbox_clientSecret";
            this.textbox_clientSecret.Size = new System.Drawing.Size(236, 21);
            this.textbox_clientSecret.TabIndex = 42;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(44, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(93, 22);
            this.label3.TabIndex = 39;
            this.label3.Text = "Tenant ID :";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textbox_tenantId
            // 
            this.textbox_tenantId.BackColor = System.Drawing.Color.White;
            this.textbox_tenantId.ForeColor = System.Drawing.Color.Black;
            this.textbox_tenantId.Location = new System.Drawing.Point(140, 81);
            this.textbox_tenantId.Name = "textbox_tenantId";
            this.textbox_tenantId.Size = new System.Drawing.Size(236, 21);
            this.textbox_tenantId.TabIndex = 41;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(34, 115);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 19);
            this.label4.TabIndex = 40;
            this.label4.Text = "Client Secret :";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(45, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select Login Method :";
            // 
            // comboBox_powerBIServiceLoginType
            // 
            this.comboBox_powerBIServiceLoginType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBox_powerBIServiceLoginType.BackColor = System.Drawing.Color.White;
            this.comboBox_powerBIServiceLoginType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_powerBIServiceLoginType.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox_powerBIServiceLoginType.ForeColor = System.Drawing.Color.Black;
            this.comboBox_powerBIServiceLoginType.Location = new System.Drawing.Point(173, 54);
            this.comboBox_powerBIServiceLoginType.Name = "comboBox_powerBIServiceLoginType";
            this.comboBox_powerBIServiceLoginType.Size = new System.Drawing.Size(154, 24);
            this.comboBox_powerBIServiceLoginType.TabIndex = 0;
            this.comboBox_powerBIServiceLoginType.SelectedIndexChanged += new System.EventHandler(this.comboBox_powerBIServiceLoginType_SelectedIndexChanged);
            // 
            // btn_settings_connect
            // 
            this.btn_settings_connect.ForeColor = System.Drawing.Color.Black;
            this.btn_settings_connect.Location = new System.Drawing.Point(187, 315);
            this.btn_settings_connect.Name = "btn_settings_connect";
            this.btn_settings_connect.Size = new System.Drawing.Size(117, 33);
            this.btn_settings_connect.TabIndex = 43;
            this.btn_settings_connect.Text = "Connect";
            this.btn_settings_connect.UseVisualStyleBackColor = false;
            this.btn_settings_connect.Click += new System.EventHandler(this.btn_settings_connect_Click);
            // 
            // btn_settings_save
            // 
            this.btn_settings_save.ForeColor = System.Drawing.Color.Black;
            this.btn_settings_save.Location = new System.Drawing.Point(50, 315);
            this.btn_settings_save.Name = "btn_settings_save";
            this.btn_settings_save.Size = new System.Drawing.Size(117, 33);
            this.btn_settings_save.TabIndex = 43;
            this.btn_settings_save.Text = "Save Credentials";
            this.btn_settings_save.UseVisualStyleBackColor = false;
            this.btn_settings_save.Click += new System.EventHandler(this.btn_settings_save_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::GalsaVo.Properties.Resources.microsoft_powerbi;
            this.pictureBox2.Location = new System.Drawing.Point(326, 20);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(161, 27);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 54;
            this.pictureBox2.TabStop = false;
            // 
            // groupBox_powerBIServiceWorkspaceDetails
            // 
            this.groupBox_powerBIServiceWorkspaceDetails.Controls.Add(this.label7);
            this.groupBox_powerBIServiceWorkspaceDetails.Controls.Add(this.comboBox_msPowerbiService_listOfWorkspaces);
            this.groupBox_powerBIServiceWorkspaceDetails.Controls.Add(this.dataGridView_workspaceDetails);
            this.groupBox_powerBIServiceWorkspaceDetails.Controls.Add(this.label8);
            this.groupBox_powerBIServiceWorkspaceDetails.Location = new System.Drawing.Point(6, 54);
            this.groupBox_powerBIServiceWorkspaceDetails.Name = "groupBox_powerBIServiceWorkspaceDetails";
            this.groupBox_powerBIServiceWorkspaceDetails.Size = new System.Drawing.Size(481, 401);
            this.groupBox_powerBIServiceWorkspaceDetails.TabIndex = 51;
            this.groupBox_powerBIServiceWorkspaceDetails.TabStop = false;
            this.groupBox_powerBIServiceWorkspaceDetails.Text = "PowerBI Service Workspace Selection";
            this.groupBox_powerBIServiceWorkspaceDetails.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(60, 34);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(120, 16);
            this.label7.TabIndex = 47;
            this.label7.Text = "Select a workspace :";
            // 
            // comboBox_msPowerbiService_listOfWorkspaces
            // 
            this.comboBox_msPowerbiService_listOfWorkspaces.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBox_msPowerbiService_listOfWorkspaces.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_msPowerbiService_listOfWorkspaces.Items.AddRange(new object[] {
            "Credentials",
            "Service Principal"});
            this.comboBox_msPowerbiService_listOfWorkspaces.Location = new System.Drawing.Point(184, 31);
            this.comboBox_msPowerbiService_listOfWorkspaces.Name = "comboBox_msPowerbiService_listOfWorkspaces";
            this.comboBox_msPowerbiService_listOfWorkspaces.Size = new System.Drawing.Size(182, 24);
            this.comboBox_msPowerbiService_listOfWorkspaces.TabIndex = 46;
            this.comboBox_msPowerbiService_listOfWorkspaces.SelectedIndexChanged += new System.EventHandler(this.comboBox_msPowerbiService_listOfWorkspaces_SelectedIndexChanged);
            // 
            // dataGridView_workspaceDetails
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(239)))), ((int)(((byte)(249)))));
            this.dataGridView_workspaceDetails.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_workspaceDetails.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView_workspaceDetails.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView_workspaceDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView_workspaceDetails.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dataGridView_workspaceDetails.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView_workspaceDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_workspaceDetails.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView_workspaceDetails.EnableHeadersVisualStyles = false;
            this.dataGridView_workspaceDetails.Location = new System.Drawing.Point(26, 92);
            this.dataGridView_workspaceDetails.Name = "dataGridView_workspaceDetails";
            this.dataGridView_workspaceDetails.RowHeadersWidth = 51;
            this.dataGridView_workspaceDetails.Size = new System.Drawing.Size(435, 270);
            this.dataGridView_workspaceDetails.TabIndex = 48;
            this.dataGridView_workspaceDetails.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_workspaceDetails_CellContentClick);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(23, 73);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(259, 16);
            this.label8.TabIndex = 49;
            this.label8.Text = "Workspace Overview (Datasets and Reports) :";
            // 
            // listBox_msPowerbiService_listOfWorkspaces
            // 
            this.listBox_msPowerbiService_listOfWorkspaces.AllowDrop = true;
            this.listBox_msPowerbiService_listOfWorkspaces.BackColor = System.Drawing.Color.White;
            this.listBox_msPowerbiService_listOfWorkspaces.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox_msPowerbiService_listOfWorkspaces.ForeColor = System.Drawing.Color.Black;
            this.listBox_msPowerbiService_listOfWorkspaces.FormattingEnabled = true;
            this.listBox_msPowerbiService_listOfWorkspaces.ItemHeight = 16;
            this.listBox_msPowerbiService_listOfWorkspaces.Location = new System.Drawing.Point(611, 530);
            this.listBox_msPowerbiService_listOfWorkspaces.Name = "listBox_msPowerbiService_listOfWorkspaces";
            this.listBox_msPowerbiService_listOfWorkspaces.Size = new System.Drawing.Size(274, 4);
            this.listBox_msPowerbiService_listOfWorkspaces.TabIndex = 50;
            this.listBox_msPowerbiService_listOfWorkspaces.Visible = false;
            // 
            // button_msSqlServer_getParams
            // 
            this.button_msSqlServer_getParams.BackColor = System.Drawing.Color.White;
            this.button_msSqlServer_getParams.ForeColor = System.Drawing.Color.Black;
            this.button_msSqlServer_getParams.Location = new System.Drawing.Point(391, 495);
            this.button_msSqlServer_getParams.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button_msSqlServer_getParams.Name = "button_msSqlServer_getParams";
            this.button_msSqlServer_getParams.Size = new System.Drawing.Size(128, 30);
            this.button_msSqlServer_getParams.TabIndex = 50;
            this.button_msSqlServer_getParams.Text = "OK";
            this.button_msSqlServer_getParams.UseVisualStyleBackColor = false;
            this.button_msSqlServer_getParams.Click += new System.EventHandler(this.button_msSqlServer_getParams_Click);
            // 
            // button_msSQLServer_LoadQVDtoDB
            // 
            this.button_msSQLServer_LoadQVDtoDB.BackColor = System.Drawing.Color.White;
            this.button_msSQLServer_LoadQVDtoDB.ForeColor = System.Drawing.Color.Black;
            this.button_msSQLServer_LoadQVDtoDB.Location = new System.Drawing.Point(246, 495);
            this.button_msSQLServer_LoadQVDtoDB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button_msSQLServer_LoadQVDtoDB.Name = "button_msSQLServer_LoadQVDtoDB";
            this.button_msSQLServer_LoadQVDtoDB.Size = new System.Drawing.Size(128, 30);
            this.button_msSQLServer_LoadQVDtoDB.TabIndex = 49;
            this.button_msSQLServer_LoadQVDtoDB.Text = "Cancel";
            this.button_msSQLServer_LoadQVDtoDB.UseVisualStyleBackColor = false;
            this.button_msSQLServer_LoadQVDtoDB.Click += new System.EventHandler(this.button_msSQLServer_LoadQVDtoDB_Click);
            // 
            // PowerBIServiceLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(537, 536);
            this.Controls.Add(this.groupBox_powerBIServiceLoginMain);
            this.Controls.Add(this.button_msSqlServer_getParams);
            this.Controls.Add(this.button_msSQLServer_LoadQVDtoDB);
            this.Controls.Add(this.listBox_msPowerbiService_listOfWorkspaces);
            this.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PowerBIServiceLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PowerBI Service Authentication";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox_powerBIServiceLoginMain.ResumeLayout(false);
            this.groupBox_powerBiLoginOptions.ResumeLayout(false);
            this.groupBox_powerBiLoginOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.groupBox_servicePrincipalLogin.ResumeLayout(false);
            this.groupBox_servicePrincipalLogin.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox_credentialLogin.ResumeLayout(false);
            this.groupBox_credentialLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupBox_powerBIServiceWorkspaceDetails.ResumeLayout(false);
            this.groupBox_powerBIServiceWorkspaceDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_workspaceDetails)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox_powerBIServiceLoginMain;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBox_msPowerbiService_listOfWorkspaces;
        private System.Windows.Forms.DataGridView dataGridView_workspaceDetails;
        private System.Windows.Forms.Button button_msSqlServer_getParams;
        private System.Windows.Forms.Button button_msSQLServer_LoadQVDtoDB;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ListBox listBox_msPowerbiService_listOfWorkspaces;
        private System.Windows.Forms.GroupBox groupBox_powerBIServiceWorkspaceDetails;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.GroupBox groupBox_powerBiLoginOptions;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label_powerBIConnectionStatus;
        private System.Windows.Forms.GroupBox groupBox_servicePrincipalLogin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.GroupBox groupBox_credentialLogin;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textbox_appid;
        private System.Windows.Forms.TextBox textbox_clientSecret;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textbox_tenantId;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox_powerBIServiceLoginType;
        private System.Windows.Forms.Button btn_settings_connect;
        private System.Windows.Forms.Button btn_settings_save;
        private System.Windows.Forms.Button button_powerbiservice_signout;
    }
}
