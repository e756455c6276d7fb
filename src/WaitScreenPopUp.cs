/*
 * Shows a borderless, topmost wait window with a status label and a progress bar. Worker code on
 * other threads updates and closes it by marshalling calls through Invoke. Each constructor sets
 * the title, and optionally the bar style, and makes the form fully opaque. The in-fade timer
 * keeps reapplying full opacity on every tick. A static completion flag, cleared by every
 * constructor, lets callers record and read whether the awaited work finished.
 */
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using System;
using System.Windows.Forms;

namespace GalsaVo
{
    public class WaitScreenPopup : System.Windows.Forms.Form
    {
        private Timer timer_SplashScreenMain;
        private Timer timer_SplashScreenInFade;
        private Timer timer_SplashScreenOutFade;

        private System.Windows.Forms.ProgressBar progressBar_splashScreen;
        private System.Windows.Forms.Label label_status;
        /// <summary>
        /// Static, so all instances share one flag, and constructing any new popup clears it for
        /// popups still open.
        /// </summary>
        private static bool COMPLETION_STATUS;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.IContainer components = null;

        public WaitScreenPopup()
        {
            InitializeComponent();
            this.Opacity = 100;
            COMPLETION_STATUS = false;
        }

        public WaitScreenPopup(String title)
        {
            InitializeComponent();
            COMPLETION_STATUS = false;
            this.Opacity = 100;
            this.label_status.Text = title;
        }

        public bool getCompletionStatus()
        {
            return COMPLETION_STATUS;
        }
        public void setCompletionStatus(bool status)
        {
            COMPLETION_STATUS = status;
        }

        public WaitScreenPopup(String title, int style)
        {
            try
            {
                InitializeComponent();
                COMPLETION_STATUS = false;
                this.Opacity = 100;
                // Style 2 gives a continuous bar that UpdateProgressBar can visibly fill; 1 and
                // every other value give a marquee. Setup errors are logged, not rethrown, so the
                // caller still gets a possibly half-built form.
                switch (style)
                {
                    case 1:
                        progressBar_splashScreen.Style = ProgressBarStyle.Marquee;
                        break;
                    case 2:
                        progressBar_splashScreen.Style = ProgressBarStyle.Continuous;
                        break;
                    default:
                        progressBar_splashScreen.Style = ProgressBarStyle.Marquee;
                        break;
                }
                this.label_status.Text = title;
            }
            catch (Exception e)
            {
                Logger.ConsoleLogError(e);
            }
        }

        private void WaitScreenPopup_Load(object sender, EventArgs e)
        {

        }

        private void timer_SplashScreenMain_Tick(object sender, EventArgs e)
        {

        }

        private void timer_SplashScreenInFade_Tick(object sender, EventArgs e)
        {
            // WinForms clamps opacity above 1, so 100 means fully opaque.
            this.Opacity = 100;
        }

        private void timer_SplashScreenOutFade_Tick(object sender, EventArgs e)
        {
        }
        private void progressBar_splashScreen_Click(object sender, EventArgs e)
        {

        }

        private void label_cmdLineSplash_versionInfo_Click(object sender, EventArgs e)
        {

        }

        internal void SafeClose()
        {
            // Invoke runs the delegate on the form's UI thread and blocks the calling thread until
            // it has finished.
            this.Invoke((MethodInvoker)delegate
            {
                // Running on the UI thread. Under Mono a modal form opened since on another thread disables
                // this one, and a disabled form ignores Close.
                this.Enabled = true;
                this.Close();
            });
        }

        public void UpdateProgressBar(int progressValue)
        {
            // Command-line runs skip the UI entirely. Otherwise the update is marshalled to the UI
            // thread, and a failure such as Invoke before the handle exists is logged instead of
            // thrown.
            if (!Constants.CMD_LINE_EXECUTION)
            {
                try
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                    // Values are capped at 100, so 150 shows as 100; smaller values pass through
                    // unchanged.
                    if (this.IsHandleCreated)
                            progressBar_splashScreen.Value = progressValue >= 100 ? 100 : progressValue;
                    });
                }
                catch (Exception e)
                {
                    Logger.ConsoleLogError(e);
                }
            }
        }

        public void UpdateProgressText(String title)
        {
            // Uses the same command-line guard, marshalling and logging as UpdateProgressBar. The
            // label's 300-pixel maximum width limits how wide long titles grow.
            if (!Constants.CMD_LINE_EXECUTION)
            {
                try
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        if (this.IsHandleCreated)
                            this.label_status.Text = title;
                    });
                }
                catch (Exception e)
                {
                    Logger.ConsoleLogError(e);
                }
            }
        }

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
            this.components = new System.ComponentModel.Container();
            this.timer_SplashScreenMain = new System.Windows.Forms.Timer(this.components);
            this.timer_SplashScreenInFade = new System.Windows.Forms.Timer(this.components);
            this.timer_SplashScreenOutFade = new System.Windows.Forms.Timer(this.components);
            this.progressBar_splashScreen = new System.Windows.Forms.ProgressBar();
            this.label_status = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // timer_SplashScreenMain
            // 
            this.timer_SplashScreenMain.Interval = 50;
            this.timer_SplashScreenMain.Tick += new System.EventHandler(this.timer_SplashScreenMain_Tick);
            // 
            // timer_SplashScreenInFade
            // 
            this.timer_SplashScreenInFade.Enabled = true;
            this.timer_SplashScreenInFade.Interval = 1;
            this.timer_SplashScreenInFade.Tick += new System.EventHandler(this.timer_SplashScreenInFade_Tick);
            // 
            // timer_SplashScreenOutFade
            // 
            this.timer_SplashScreenOutFade.Interval = 1;
            this.timer_SplashScreenOutFade.Tick += new System.EventHandler(this.timer_SplashScreenOutFade_Tick);
            // 
            // progressBar_splashScreen
            // 
            this.progressBar_splashScreen.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.progressBar_splashScreen.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.progressBar_splashScreen.Location = new System.Drawing.Point(120, 62);
            this.progressBar_splashScreen.Margin = new System.Windows.Forms.Padding(4);
            this.progressBar_splashScreen.MarqueeAnimationSpeed = 75;
            this.progressBar_splashScreen.Name = "progressBar_splashScreen";
            this.progressBar_splashScreen.Size = new System.Drawing.Size(317, 26);
            this.progressBar_splashScreen.Step = 2;
            this.progressBar_splashScreen.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar_splashScreen.TabIndex = 0;
            this.progressBar_splashScreen.UseWaitCursor = true;
            this.progressBar_splashScreen.Click += new System.EventHandler(this.progressBar_splashScreen_Click);
            // 
            // label_status
            // 
            this.label_status.AutoEllipsis = true;
            this.label_status.AutoSize = true;
            this.label_status.Location = new System.Drawing.Point(129, 30);
            this.label_status.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_status.MaximumSize = new System.Drawing.Size(300, 0);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(150, 17);
            this.label_status.TabIndex = 1;
            this.label_status.Text = "Loading ... Please wait";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::GalsaVo.Properties.Resources.bi_connector;
            this.pictureBox1.Image = global::GalsaVo.Properties.Resources.bi_connector20b20;
            this.pictureBox1.Location = new System.Drawing.Point(23, 27);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(77, 62);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // WaitScreenPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::GalsaVo.Properties.Resources.border;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(476, 113);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label_status);
            this.Controls.Add(this.progressBar_splashScreen);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "WaitScreenPopup";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BIConnectSplashScreen";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.WaitScreenPopup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
