namespace GalsaVo
{
    partial class CommandLineSplash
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandLineSplash));
            this.progressBar_cmdLineSplash_overall = new System.Windows.Forms.ProgressBar();
            this.label_progressOverall_percentage = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.label_progressOverall_percentageValue = new System.Windows.Forms.Label();
            this.cancelAsyncButton = new System.Windows.Forms.Button();
            this.progressBar_cmdLineSplash_current = new System.Windows.Forms.ProgressBar();
            this.label_progressCurrent_percentage = new System.Windows.Forms.Label();
            this.label_progressCurrent_percentageValue = new System.Windows.Forms.Label();
            this.label_currentFolder = new System.Windows.Forms.Label();
            this.listBox_cmdSplash_consoleOutput = new System.Windows.Forms.ListBox();
            this.button_cmdLineSplash_Close = new System.Windows.Forms.Button();
            this.groupBox_currentProgressDetails = new System.Windows.Forms.GroupBox();
            this.label_progressBar_connectionDetails = new System.Windows.Forms.Label();
            this.label_progressbar_estTimeRemaining = new System.Windows.Forms.Label();
            this.label_progressbar_estTimeLabel = new System.Windows.Forms.Label();
            this.label_progressbar_currentRowCountLoadStatus = new System.Windows.Forms.Label();
            this.label_progressbar_rowsLoadedTitle = new System.Windows.Forms.Label();
            this.groupBox_currentProgressDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar_cmdLineSplash_overall
            // 
            this.progressBar_cmdLineSplash_overall.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar_cmdLineSplash_overall.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.progressBar_cmdLineSplash_overall.Location = new System.Drawing.Point(75, 35);
            this.progressBar_cmdLineSplash_overall.MarqueeAnimationSpeed = 75;
            this.progressBar_cmdLineSplash_overall.Name = "progressBar_cmdLineSplash_overall";
            this.progressBar_cmdLineSplash_overall.Size = new System.Drawing.Size(545, 15);
            this.progressBar_cmdLineSplash_overall.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar_cmdLineSplash_overall.TabIndex = 0;
            // 
            // label_progressOverall_percentage
            // 
            this.label_progressOverall_percentage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_progressOverall_percentage.AutoSize = true;
            this.label_progressOverall_percentage.Location = new System.Drawing.Point(72, 17);
            this.label_progressOverall_percentage.Name = "label_progressOverall_percentage";
            this.label_progressOverall_percentage.Size = new System.Drawing.Size(90, 16);
            this.label_progressOverall_percentage.TabIndex = 1;
            this.label_progressOverall_percentage.Text = "Overall Status :";
            // 
            // label_progressOverall_percentageValue
            // 
            this.label_progressOverall_percentageValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_progressOverall_percentageValue.AutoSize = true;
            this.label_progressOverall_percentageValue.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_progressOverall_percentageValue.Location = new System.Drawing.Point(168, 16);
            this.label_progressOverall_percentageValue.Name = "label_progressOverall_percentageValue";
            this.label_progressOverall_percentageValue.Size = new System.Drawing.Size(125, 16);
            this.label_progressOverall_percentageValue.TabIndex = 3;
            this.label_progressOverall_percentageValue.Text = "Processing Resources..";
            // 
            // cancelAsyncButton
            // 
            this.cancelAsyncButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelAsyncButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelAsyncButton.Location = new System.Drawing.Point(531, 124);
            this.cancelAsyncButton.Name = "cancelAsyncButton";
            this.cancelAsyncButton.Size = new System.Drawing.Size(87, 27);
            this.cancelAsyncButton.TabIndex = 5;
            this.cancelAsyncButton.Text = "Cancel";
            this.cancelAsyncButton.UseVisualStyleBackColor = true;
            this.cancelAsyncButton.Click += new System.EventHandler(this.cancelAsyncButton_Click);
            // 
            // progressBar_cmdLineSplash_current
            // 
            this.progressBar_cmdLineSplash_current.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar_cmdLineSplash_current.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.progressBar_cmdLineSplash_current.Location = new System.Drawing.Point(34, 52);
            this.progressBar_cmdLineSplash_current.MarqueeAnimationSpeed = 75;
            this.progressBar_cmdLineSplash_current.Name = "progressBar_cmdLineSplash_current";
            this.progressBar_cmdLineSplash_current.Size = new System.Drawing.Size(575, 15);
            this.progressBar_cmdLineSplash_current.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar_cmdLineSplash_current.TabIndex = 6;
            // 
            // label_progressCurrent_percentage
            // 
            this.label_progressCurrent_percentage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_progressCurrent_percentage.AutoSize = true;
            this.label_progressCurrent_percentage.Location = new System.Drawing.Point(33, 29);
            this.label_progressCurrent_percentage.Name = "label_progressCurrent_percentage";
            this.label_progressCurrent_percentage.Size = new System.Drawing.Size(102, 16);
            this.label_progressCurrent_percentage.TabIndex = 7;
            this.label_progressCurrent_percentage.Text = "Current Progress : ";
            // 
            // label_progressCurrent_percentageValue
            // 
            this.label_progressCurrent_percentageValue.AutoSize = true;
            this.label_progressCurrent_percentageValue.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_progressCurrent_percentageValue.Location = new System.Drawing.Point(150, 29);
            this.label_progressCurrent_percentageValue.Name = "label_progressCurrent_percentageValue";
            this.label_progressCurrent_percentageValue.Size = new System.Drawing.Size(26, 16);
            this.label_progressCurrent_percentageValue.TabIndex = 8;
            this.label_progressCurrent_percentageValue.Text = "0 %";
            // 
            // label_currentFolder
            // 
            this.label_currentFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_currentFolder.AutoSize = true;
            this.label_currentFolder.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_currentFolder.Location = new System.Drawing.Point(115, 0);
            this.label_currentFolder.Name = "label_currentFolder";
            this.label_currentFolder.Size = new System.Drawing.Size(81, 15);
            this.label_currentFolder.TabIndex = 9;
            this.label_currentFolder.Text = "Loading File ..";
            // 
            // listBox_cmdSplash_consoleOutput
            // 
            this.listBox_cmdSplash_consoleOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_cmdSplash_consoleOutput.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox_cmdSplash_consoleOutput.FormattingEnabled = true;
            this.listBox_cmdSplash_consoleOutput.ItemHeight = 16;
            this.listBox_cmdSplash_consoleOutput.Location = new System.Drawing.Point(34, 106);
            this.listBox_cmdSplash_consoleOutput.Name = "listBox_cmdSplash_consoleOutput";
            this.listBox_cmdSplash_consoleOutput.Size = new System.Drawing.Size(489, 84);
            this.listBox_cmdSplash_consoleOutput.TabIndex = 10;
            // 
            // button_cmdLineSplash_Close
            // 
            this.button_cmdLineSplash_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_cmdLineSplash_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cmdLineSplash_Close.Location = new System.Drawing.Point(531, 124);
            this.button_cmdLineSplash_Close.Name = "button_cmdLineSplash_Close";
            this.button_cmdLineSplash_Close.Size = new System.Drawing.Size(87, 27);
            this.button_cmdLineSplash_Close.TabIndex = 12;
            this.button_cmdLineSplash_Close.Text = "Close";
            this.button_cmdLineSplash_Close.UseVisualStyleBackColor = true;
            this.button_cmdLineSplash_Close.Visible = false;
            this.button_cmdLineSplash_Close.Click += new System.EventHandler(this.button_cmdLineSplash_Close_Click);
            // 
            // groupBox_currentProgressDetails
            // 
            this.groupBox_currentProgressDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_currentProgressDetails.Controls.Add(this.label_progressBar_connectionDetails);
            this.groupBox_currentProgressDetails.Controls.Add(this.label_progressbar_estTimeRemaining);
            this.groupBox_currentProgressDetails.Controls.Add(this.label_progressbar_estTimeLabel);
            this.groupBox_currentProgressDetails.Controls.Add(this.label_progressbar_currentRowCountLoadStatus);
            this.groupBox_currentProgressDetails.Controls.Add(this.label_progressbar_rowsLoadedTitle);
            this.groupBox_currentProgressDetails.Controls.Add(this.label_progressCurrent_percentage);
            this.groupBox_currentProgressDetails.Controls.Add(this.cancelAsyncButton);
            this.groupBox_currentProgressDetails.Controls.Add(this.progressBar_cmdLineSplash_current);
            this.groupBox_currentProgressDetails.Controls.Add(this.listBox_cmdSplash_consoleOutput);
            this.groupBox_currentProgressDetails.Controls.Add(this.label_progressCurrent_percentageValue);
            this.groupBox_currentProgressDetails.Controls.Add(this.label_currentFolder);
            this.groupBox_currentProgressDetails.Controls.Add(this.button_cmdLineSplash_Close);
            this.groupBox_currentProgressDetails.Location = new System.Drawing.Point(30, 61);
            this.groupBox_currentProgressDetails.Name = "groupBox_currentProgressDetails";
            this.groupBox_currentProgressDetails.Size = new System.Drawing.Size(647, 219);
            this.groupBox_currentProgressDetails.TabIndex = 13;
            this.groupBox_currentProgressDetails.TabStop = false;
            this.groupBox_currentProgressDetails.Text = "Currently Loading :";
            // 
            // label_progressBar_connectionDetails
            // 
            this.label_progressBar_connectionDetails.AutoSize = true;
            this.label_progressBar_connectionDetails.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_progressBar_connectionDetails.Location = new System.Drawing.Point(38, 197);
            this.label_progressBar_connectionDetails.Name = "label_progressBar_connectionDetails";
            this.label_progressBar_connectionDetails.Size = new System.Drawing.Size(22, 13);
            this.label_progressBar_connectionDetails.TabIndex = 17;
            this.label_progressBar_connectionDetails.Text = "     ";
            // 
            // label_progressbar_estTimeRemaining
            // 
            this.label_progressbar_estTimeRemaining.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label_progressbar_estTimeRemaining.AutoSize = true;
            this.label_progressbar_estTimeRemaining.Location = new System.Drawing.Point(491, 76);
            this.label_progressbar_estTimeRemaining.Name = "label_progressbar_estTimeRemaining";
            this.label_progressbar_estTimeRemaining.Size = new System.Drawing.Size(77, 16);
            this.label_progressbar_estTimeRemaining.TabIndex = 16;
            this.label_progressbar_estTimeRemaining.Text = "Calculating..";
            // 
            // label_progressbar_estTimeLabel
            // 
            this.label_progressbar_estTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label_progressbar_estTimeLabel.AutoSize = true;
            this.label_progressbar_estTimeLabel.Location = new System.Drawing.Point(367, 76);
            this.label_progressbar_estTimeLabel.Name = "label_progressbar_estTimeLabel";
            this.label_progressbar_estTimeLabel.Size = new System.Drawing.Size(121, 16);
            this.label_progressbar_estTimeLabel.TabIndex = 15;
            this.label_progressbar_estTimeLabel.Text = "Est. Time Remaining  :";
            // 
            // label_progressbar_currentRowCountLoadStatus
            // 
            this.label_progressbar_currentRowCountLoadStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_progressbar_currentRowCountLoadStatus.AutoSize = true;
            this.label_progressbar_currentRowCountLoadStatus.Location = new System.Drawing.Point(118, 76);
            this.label_progressbar_currentRowCountLoadStatus.Name = "label_progressbar_currentRowCountLoadStatus";
            this.label_progressbar_currentRowCountLoadStatus.Size = new System.Drawing.Size(97, 16);
            this.label_progressbar_currentRowCountLoadStatus.TabIndex = 14;
            this.label_progressbar_currentRowCountLoadStatus.Text = "Loading counts..";
            // 
            // label_progressbar_rowsLoadedTitle
            // 
            this.label_progressbar_rowsLoadedTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_progressbar_rowsLoadedTitle.AutoSize = true;
            this.label_progressbar_rowsLoadedTitle.Location = new System.Drawing.Point(30, 76);
            this.label_progressbar_rowsLoadedTitle.Name = "label_progressbar_rowsLoadedTitle";
            this.label_progressbar_rowsLoadedTitle.Size = new System.Drawing.Size(91, 16);
            this.label_progressbar_rowsLoadedTitle.TabIndex = 13;
            this.label_progressbar_rowsLoadedTitle.Text = "Rows Loaded : ";
            // 
            // CommandLineSplash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.button_cmdLineSplash_Close;
            this.ClientSize = new System.Drawing.Size(711, 300);
            this.Controls.Add(this.groupBox_currentProgressDetails);
            this.Controls.Add(this.label_progressOverall_percentageValue);
            this.Controls.Add(this.label_progressOverall_percentage);
            this.Controls.Add(this.progressBar_cmdLineSplash_overall);
            this.Font = new System.Drawing.Font("Century Gothic", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CommandLineSplash";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Conversion / Data Load Progress";
            this.groupBox_currentProgressDetails.ResumeLayout(false);
            this.groupBox_currentProgressDetails.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.DateTime startTimeStamp;
        private System.Windows.Forms.ProgressBar progressBar_cmdLineSplash_overall;
        private System.Windows.Forms.Label label_progressOverall_percentage;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label label_progressOverall_percentageValue;
        private System.Windows.Forms.Button cancelAsyncButton;

        int totalFileCount = 1;
        long loadCount = 0;
        long currentFileTotalRowCount = 0;

        private System.Windows.Forms.ProgressBar progressBar_cmdLineSplash_current;
        private System.Windows.Forms.Label label_progressCurrent_percentage;
        private System.Windows.Forms.Label label_progressCurrent_percentageValue;
        private System.Windows.Forms.Label label_currentFolder;
        private System.Windows.Forms.ListBox listBox_cmdSplash_consoleOutput;
        private System.Windows.Forms.Button button_cmdLineSplash_Close;
        private System.Windows.Forms.GroupBox groupBox_currentProgressDetails;
        private System.Windows.Forms.Label label_progressbar_estTimeRemaining;
        private System.Windows.Forms.Label label_progressbar_estTimeLabel;
        private System.Windows.Forms.Label label_progressbar_currentRowCountLoadStatus;
        private System.Windows.Forms.Label label_progressbar_rowsLoadedTitle;
        private System.Windows.Forms.Label label_progressBar_connectionDetails;
    }
}
