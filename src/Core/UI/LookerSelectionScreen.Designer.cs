namespace GalsaVo.Core.UI
{
    partial class LookerSelectionScreen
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LookerSelectionScreen));
            this.groupBox_lookerServiceLoginMain = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label_looker_newConn_dialect = new System.Windows.Forms.Label();
            this.comboBox_looker_newConn_dialectName = new System.Windows.Forms.ComboBox();
            this.label_looker_connCreationStatus = new System.Windows.Forms.Label();
            this.button_looker_createConn = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_looker_newConn_password = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_looker_newConn_username = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_looker_newConn_database = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_looker_newConn_host = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_looker_newConn_port = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_looker_newConn_name = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBox_looker_connectionForProject = new System.Windows.Forms.ComboBox();
            this.checkBox_looker_autoCreateLookML = new System.Windows.Forms.CheckBox();
            this.button_lookerSelectionScreen_createProject = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_looker_projectName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox_looker_projectID = new System.Windows.Forms.TextBox();
            this.groupBox_lookerLogin_Details = new System.Windows.Forms.GroupBox();
            this.button_lookerSelectionScreen_refreshData = new System.Windows.Forms.Button();
            this.label_lookerLogin_ConnList = new System.Windows.Forms.Label();
            this.comboBox_lookerLogin_connList = new System.Windows.Forms.ComboBox();
            this.label_lookerLogin_ProjectSelection = new System.Windows.Forms.Label();
            this.comboBox_lookerLogin_projectList = new System.Windows.Forms.ComboBox();
            this.button_lookerSelectionScreen_cancel = new System.Windows.Forms.Button();
            this.button_lookerSelectionScreen_ok = new System.Windows.Forms.Button();
            this.groupBox_lookerServiceLoginMain.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox_lookerLogin_Details.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_lookerServiceLoginMain
            // 
            this.groupBox_lookerServiceLoginMain.Controls.Add(this.groupBox2);
            this.groupBox_lookerServiceLoginMain.Controls.Add(this.groupBox1);
            this.groupBox_lookerServiceLoginMain.Controls.Add(this.groupBox_lookerLogin_Details);
            this.groupBox_lookerServiceLoginMain.Location = new System.Drawing.Point(12, 13);
            this.groupBox_lookerServiceLoginMain.Name = "groupBox_lookerServiceLoginMain";
            this.groupBox_lookerServiceLoginMain.Size = new System.Drawing.Size(516, 507);
            this.groupBox_lookerServiceLoginMain.TabIndex = 46;
            this.groupBox_lookerServiceLoginMain.TabStop = false;
            this.groupBox_lookerServiceLoginMain.Text = "Looker Environment Selection";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label_looker_newConn_dialect);
            this.groupBox2.Controls.Add(this.comboBox_looker_newConn_dialectName);
            this.groupBox2.Controls.Add(this.label_looker_connCreationStatus);
            this.groupBox2.Controls.Add(this.button_looker_createConn);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.textBox_looker_newConn_password);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.textBox_looker_newConn_username);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.textBox_looker_newConn_database);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBox_looker_newConn_host);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.textBox_looker_newConn_port);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.textBox_looker_newConn_name);
            this.groupBox2.Location = new System.Drawing.Point(252, 180);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(247, 304);
            this.groupBox2.TabIndex = 53;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Create Connection";
            // 
            // label_looker_newConn_dialect
            // 
            this.label_looker_newConn_dialect.AutoSize = true;
            this.label_looker_newConn_dialect.Location = new System.Drawing.Point(32, 213);
            this.label_looker_newConn_dialect.Name = "label_looker_newConn_dialect";
            this.label_looker_newConn_dialect.Size = new System.Drawing.Size(46, 16);
            this.label_looker_newConn_dialect.TabIndex = 54;
            this.label_looker_newConn_dialect.Text = "Dialect";
            // 
            // comboBox_looker_newConn_dialectName
            // 
            this.comboBox_looker_newConn_dialectName.FormattingEnabled = true;
            this.comboBox_looker_newConn_dialectName.Location = new System.Drawing.Point(83, 210);
            this.comboBox_looker_newConn_dialectName.Name = "comboBox_looker_newConn_dialectName";
            this.comboBox_looker_newConn_dialectName.Size = new System.Drawing.Size(140, 24);
            this.comboBox_looker_newConn_dialectName.TabIndex = 53;
            // 
            // label_looker_connCreationStatus
            // 
            this.label_looker_connCreationStatus.AutoSize = true;
            this.label_looker_connCreationStatus.Location = new System.Drawing.Point(19, 274);
            this.label_looker_connCreationStatus.Name = "label_looker_connCreationStatus";
            this.label_looker_connCreationStatus.Size = new System.Drawing.Size(0, 16);
            this.label_looker_connCreationStatus.TabIndex = 52;
            // 
            // button_looker_createConn
            // 
            this.button_looker_createConn.BackColor = System.Drawing.Color.White;
            this.button_looker_createConn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_looker_createConn.ForeColor = System.Drawing.Color.Black;
            this.button_looker_createConn.Location = new System.Drawing.Point(69, 260);
            this.button_looker_createConn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button_looker_createConn.Name = "button_looker_createConn";
            this.button_looker_createConn.Size = new System.Drawing.Size(131, 30);
            this.button_looker_createConn.TabIndex = 51;
            this.button_looker_createConn.Text = "Create Connection";
            this.button_looker_createConn.UseVisualStyleBackColor = false;
            this.button_looker_createConn.Click += new System.EventHandler(this.button_looker_createConn_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 183);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 16);
            this.label6.TabIndex = 23;
            this.label6.Text = "Password";
            // 
            // textBox_looker_newConn_password
            // 
            this.textBox_looker_newConn_password.Location = new System.Drawing.Point(83, 180);
            this.textBox_looker_newConn_password.Name = "textBox_looker_newConn_password";
            this.textBox_looker_newConn_password.Size = new System.Drawing.Size(140, 21);
            this.textBox_looker_newConn_password.TabIndex = 22;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 155);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 16);
            this.label5.TabIndex = 21;
            this.label5.Text = "Username";
            // 
            // textBox_looker_newConn_username
            // 
            this.textBox_looker_newConn_username.Location = new System.Drawing.Point(83, 151);
            this.textBox_looker_newConn_username.Name = "textBox_looker_newConn_username";
            this.textBox_looker_newConn_username.Size = new System.Drawing.Size(140, 21);
            this.textBox_looker_newConn_username.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 126);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 16);
            this.label4.TabIndex = 19;
            this.label4.Text = "Database";
            // 
            // textBox_looker_newConn_database
            // 
            this.textBox_looker_newConn_database.Location = new System.Drawing.Point(83, 123);
            this.textBox_looker_newConn_database.Name = "textBox_looker_newConn_database";
            this.textBox_looker_newConn_database.Size = new System.Drawing.Size(140, 21);
            this.textBox_looker_newConn_database.TabIndex = 18;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(47, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 16);
            this.label3.TabIndex = 17;
            this.label3.Text = "Host";
            // 
            // textBox_looker_newConn_host
            // 
            this.textBox_looker_newConn_host.Location = new System.Drawing.Point(83, 65);
            this.textBox_looker_newConn_host.Name = "textBox_looker_newConn_host";
            this.textBox_looker_newConn_host.Size = new System.Drawing.Size(140, 21);
            this.textBox_looker_newConn_host.TabIndex = 16;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(49, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 16);
            this.label2.TabIndex = 15;
            this.label2.Text = "Port";
            // 
            // textBox_looker_newConn_port
            // 
            this.textBox_looker_newConn_port.Location = new System.Drawing.Point(83, 94);
            this.textBox_looker_newConn_port.Name = "textBox_looker_newConn_port";
            this.textBox_looker_newConn_port.Size = new System.Drawing.Size(140, 21);
            this.textBox_looker_newConn_port.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(38, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 16);
            this.label1.TabIndex = 13;
            this.label1.Text = "Name";
            // 
            // textBox_looker_newConn_name
            // 
            this.textBox_looker_newConn_name.Location = new System.Drawing.Point(83, 36);
            this.textBox_looker_newConn_name.Name = "textBox_looker_newConn_name";
            this.textBox_looker_newConn_name.Size = new System.Drawing.Size(140, 21);
            this.textBox_looker_newConn_name.TabIndex = 12;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.comboBox_looker_connectionForProject);
            this.groupBox1.Controls.Add(this.checkBox_looker_autoCreateLookML);
            this.groupBox1.Controls.Add(this.button_lookerSelectionScreen_createProject);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.textBox_looker_projectName);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.textBox_looker_projectID);
            this.groupBox1.Location = new System.Drawing.Point(18, 180);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(228, 304);
            this.groupBox1.TabIndex = 52;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Create Project";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(57, 123);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(125, 16);
            this.label9.TabIndex = 54;
            this.label9.Text = "Select a Connection :";
            // 
            // comboBox_looker_connectionForProject
            // 
            this.comboBox_looker_connectionForProject.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBox_looker_connectionForProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_looker_connectionForProject.Items.AddRange(new object[] {
            "Credentials",
            "Service Principal"});
            this.comboBox_looker_connectionForProject.Location = new System.Drawing.Point(50, 146);
            this.comboBox_looker_connectionForProject.Name = "comboBox_looker_connectionForProject";
            this.comboBox_looker_connectionForProject.Size = new System.Drawing.Size(140, 24);
            this.comboBox_looker_connectionForProject.TabIndex = 53;
            // 
            // checkBox_looker_autoCreateLookML
            // 
            this.checkBox_looker_autoCreateLookML.AutoSize = true;
            this.checkBox_looker_autoCreateLookML.Location = new System.Drawing.Point(29, 179);
            this.checkBox_looker_autoCreateLookML.Name = "checkBox_looker_autoCreateLookML";
            this.checkBox_looker_autoCreateLookML.Size = new System.Drawing.Size(172, 20);
            this.checkBox_looker_autoCreateLookML.TabIndex = 56;
            this.checkBox_looker_autoCreateLookML.Text = "Auto create LookML Model";
            this.checkBox_looker_autoCreateLookML.UseVisualStyleBackColor = true;
            // 
            // button_lookerSelectionScreen_createProject
            // 
            this.button_lookerSelectionScreen_createProject.BackColor = System.Drawing.Color.White;
            this.button_lookerSelectionScreen_createProject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_lookerSelectionScreen_createProject.ForeColor = System.Drawing.Color.Black;
            this.button_lookerSelectionScreen_createProject.Location = new System.Drawing.Point(60, 260);
            this.button_lookerSelectionScreen_createProject.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button_lookerSelectionScreen_createProject.Name = "button_lookerSelectionScreen_createProject";
            this.button_lookerSelectionScreen_createProject.Size = new System.Drawing.Size(131, 30);
            this.button_lookerSelectionScreen_createProject.TabIndex = 55;
            this.button_lookerSelectionScreen_createProject.Text = "Create Project";
            this.button_lookerSelectionScreen_createProject.UseVisualStyleBackColor = false;
            this.button_lookerSelectionScreen_createProject.Click += new System.EventHandler(this.button_lookerSelectionScreen_createProject_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(26, 71);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 16);
            this.label7.TabIndex = 21;
            this.label7.Text = "Name";
            // 
            // textBox_looker_projectName
            // 
            this.textBox_looker_projectName.Location = new System.Drawing.Point(71, 68);
            this.textBox_looker_projectName.Name = "textBox_looker_projectName";
            this.textBox_looker_projectName.Size = new System.Drawing.Size(140, 21);
            this.textBox_looker_projectName.TabIndex = 20;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 46);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(59, 16);
            this.label8.TabIndex = 19;
            this.label8.Text = "Project ID";
            // 
            // textBox_looker_projectID
            // 
            this.textBox_looker_projectID.Location = new System.Drawing.Point(71, 39);
            this.textBox_looker_projectID.Name = "textBox_looker_projectID";
            this.textBox_looker_projectID.Size = new System.Drawing.Size(140, 21);
            this.textBox_looker_projectID.TabIndex = 18;
            // 
            // groupBox_lookerLogin_Details
            // 
            this.groupBox_lookerLogin_Details.Controls.Add(this.button_lookerSelectionScreen_refreshData);
            this.groupBox_lookerLogin_Details.Controls.Add(this.label_lookerLogin_ConnList);
            this.groupBox_lookerLogin_Details.Controls.Add(this.comboBox_lookerLogin_connList);
            this.groupBox_lookerLogin_Details.Controls.Add(this.label_lookerLogin_ProjectSelection);
            this.groupBox_lookerLogin_Details.Controls.Add(this.comboBox_lookerLogin_projectList);
            this.groupBox_lookerLogin_Details.Location = new System.Drawing.Point(18, 21);
            this.groupBox_lookerLogin_Details.Name = "groupBox_lookerLogin_Details";
            this.groupBox_lookerLogin_Details.Size = new System.Drawing.Size(481, 135);
            this.groupBox_lookerLogin_Details.TabIndex = 51;
            this.groupBox_lookerLogin_Details.TabStop = false;
            this.groupBox_lookerLogin_Details.Text = "Select Existing resources";
            this.groupBox_lookerLogin_Details.Visible = false;
            // 
            // button_lookerSelectionScreen_refreshData
            // 
            this.button_lookerSelectionScreen_refreshData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_lookerSelectionScreen_refreshData.Location = new System.Drawing.Point(382, 55);
            this.button_lookerSelectionScreen_refreshData.Name = "button_lookerSelectionScreen_refreshData";
            this.button_lookerSelectionScreen_refreshData.Size = new System.Drawing.Size(75, 25);
            this.button_lookerSelectionScreen_refreshData.TabIndex = 52;
            this.button_lookerSelectionScreen_refreshData.Text = "Refresh";
            this.button_lookerSelectionScreen_refreshData.UseVisualStyleBackColor = true;
            this.button_lookerSelectionScreen_refreshData.Click += new System.EventHandler(this.button_lookerSelectionScreen_refreshData_Click);
            // 
            // label_lookerLogin_ConnList
            // 
            this.label_lookerLogin_ConnList.AutoSize = true;
            this.label_lookerLogin_ConnList.Location = new System.Drawing.Point(19, 73);
            this.label_lookerLogin_ConnList.Name = "label_lookerLogin_ConnList";
            this.label_lookerLogin_ConnList.Size = new System.Drawing.Size(125, 16);
            this.label_lookerLogin_ConnList.TabIndex = 51;
            this.label_lookerLogin_ConnList.Text = "Select a Connection :";
            // 
            // comboBox_lookerLogin_connList
            // 
            this.comboBox_lookerLogin_connList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBox_lookerLogin_connList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_lookerLogin_connList.Items.AddRange(new object[] {
            "Credentials",
            "Service Principal"});
            this.comboBox_lookerLogin_connList.Location = new System.Drawing.Point(150, 73);
            this.comboBox_lookerLogin_connList.Name = "comboBox_lookerLogin_connList";
            this.comboBox_lookerLogin_connList.Size = new System.Drawing.Size(182, 24);
            this.comboBox_lookerLogin_connList.TabIndex = 50;
            this.comboBox_lookerLogin_connList.SelectedIndexChanged += new System.EventHandler(this.comboBox_lookerLogin_connList_SelectedIndexChanged);
            // 
            // label_lookerLogin_ProjectSelection
            // 
            this.label_lookerLogin_ProjectSelection.AutoSize = true;
            this.label_lookerLogin_ProjectSelection.Location = new System.Drawing.Point(46, 44);
            this.label_lookerLogin_ProjectSelection.Name = "label_lookerLogin_ProjectSelection";
            this.label_lookerLogin_ProjectSelection.Size = new System.Drawing.Size(98, 16);
            this.label_lookerLogin_ProjectSelection.TabIndex = 47;
            this.label_lookerLogin_ProjectSelection.Text = "Select a Project :";
            // 
            // comboBox_lookerLogin_projectList
            // 
            this.comboBox_lookerLogin_projectList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBox_lookerLogin_projectList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_lookerLogin_projectList.Items.AddRange(new object[] {
            "Credentials",
            "Service Principal"});
            this.comboBox_lookerLogin_projectList.Location = new System.Drawing.Point(150, 41);
            this.comboBox_lookerLogin_projectList.Name = "comboBox_lookerLogin_projectList";
            this.comboBox_lookerLogin_projectList.Size = new System.Drawing.Size(182, 24);
            this.comboBox_lookerLogin_projectList.TabIndex = 46;
            this.comboBox_lookerLogin_projectList.SelectedIndexChanged += new System.EventHandler(this.comboBox_lookerLogin_projectList_SelectedIndexChanged);
            // 
            // button_lookerSelectionScreen_cancel
            // 
            this.button_lookerSelectionScreen_cancel.BackColor = System.Drawing.Color.White;
            this.button_lookerSelectionScreen_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_lookerSelectionScreen_cancel.ForeColor = System.Drawing.Color.Black;
            this.button_lookerSelectionScreen_cancel.Location = new System.Drawing.Point(402, 527);
            this.button_lookerSelectionScreen_cancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button_lookerSelectionScreen_cancel.Name = "button_lookerSelectionScreen_cancel";
            this.button_lookerSelectionScreen_cancel.Size = new System.Drawing.Size(128, 30);
            this.button_lookerSelectionScreen_cancel.TabIndex = 49;
            this.button_lookerSelectionScreen_cancel.Text = "Cancel";
            this.button_lookerSelectionScreen_cancel.UseVisualStyleBackColor = false;
            this.button_lookerSelectionScreen_cancel.Click += new System.EventHandler(this.button_lookerSelectionScreen_cancel_Click);
            // 
            // button_lookerSelectionScreen_ok
            // 
            this.button_lookerSelectionScreen_ok.BackColor = System.Drawing.Color.White;
            this.button_lookerSelectionScreen_ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_lookerSelectionScreen_ok.ForeColor = System.Drawing.Color.Black;
            this.button_lookerSelectionScreen_ok.Location = new System.Drawing.Point(254, 527);
            this.button_lookerSelectionScreen_ok.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button_lookerSelectionScreen_ok.Name = "button_lookerSelectionScreen_ok";
            this.button_lookerSelectionScreen_ok.Size = new System.Drawing.Size(128, 30);
            this.button_lookerSelectionScreen_ok.TabIndex = 50;
            this.button_lookerSelectionScreen_ok.Text = "OK";
            this.button_lookerSelectionScreen_ok.UseVisualStyleBackColor = false;
            this.button_lookerSelectionScreen_ok.Click += new System.EventHandler(this.button_lookerSelectionScreen_ok_Click);
            // 
            // LookerSelectionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(540, 565);
            this.Controls.Add(this.button_lookerSelectionScreen_ok);
            this.Controls.Add(this.button_lookerSelectionScreen_cancel);
            this.Controls.Add(this.groupBox_lookerServiceLoginMain);
            this.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "LookerSelectionScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Looker Options";
            this.Load += new System.EventHandler(this.LookerSelectionScreen_Load);
            this.groupBox_lookerServiceLoginMain.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox_lookerLogin_Details.ResumeLayout(false);
            this.groupBox_lookerLogin_Details.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox_lookerServiceLoginMain;
        private System.Windows.Forms.Label label_lookerLogin_ProjectSelection;
        private System.Windows.Forms.ComboBox comboBox_lookerLogin_projectList;
        private System.Windows.Forms.Button button_lookerSelectionScreen_cancel;
        private System.Windows.Forms.GroupBox groupBox_lookerLogin_Details;
        private System.Windows.Forms.Label label_lookerLogin_ConnList;
        private System.Windows.Forms.ComboBox comboBox_lookerLogin_connList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button_lookerSelectionScreen_refreshData;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button_looker_createConn;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_looker_newConn_password;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox_looker_newConn_username;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox_looker_newConn_database;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_looker_newConn_host;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_looker_newConn_port;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_looker_newConn_name;
        private System.Windows.Forms.Button button_lookerSelectionScreen_ok;
        private System.Windows.Forms.Label label_looker_connCreationStatus;
        private System.Windows.Forms.Label label_looker_newConn_dialect;
        private System.Windows.Forms.ComboBox comboBox_looker_newConn_dialectName;
        private System.Windows.Forms.Button button_lookerSelectionScreen_createProject;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox_looker_projectName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox_looker_projectID;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBox_looker_connectionForProject;
        private System.Windows.Forms.CheckBox checkBox_looker_autoCreateLookML;
    }
}
