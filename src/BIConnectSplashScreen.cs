/*
 * Shows a borderless, topmost splash window that fades in, holds, then fades out and closes
 * itself, using three WinForms timers that hand control to each other. The in-fade timer starts
 * enabled and enables the main timer when it finishes. The main timer counts down the static
 * counter and then enables the out-fade timer, which closes the form once opacity reaches zero.
 */
using GalsaVo.Core.DataClasses;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace GalsaVo
{
    public class BIConnectSplashScreen : System.Windows.Forms.Form
    {
        private Timer timer_SplashScreenMain;
        private Timer timer_SplashScreenInFade;
        private Timer timer_SplashScreenOutFade;

        private System.Windows.Forms.ProgressBar progressBar_splashScreen;

        private System.Windows.Forms.Label label_cmdLineSplash_versionInfo;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Static, so every instance shares one countdown and nothing here resets it. Starting from
        /// 30, the main timer takes 31 ticks of 50 ms, about 1.55 s, before the fade-out starts.
        /// </summary>
        private static int count = 30;

        public BIConnectSplashScreen()
        {
            InitializeComponent();

            // Other code reads this shared constant, so under a debugger it sees the fixed text
            // rather than the assembly version.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Constants.GALSAVO_CURRENT_PRODUCT_VERSION = "Debug Mode";
            }
            else
            {
                Constants.GALSAVO_CURRENT_PRODUCT_VERSION = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            this.label_cmdLineSplash_versionInfo.Text = String.Format("v{0}", Constants.GALSAVO_CURRENT_PRODUCT_VERSION);
        }

        private void timer_SplashScreenMain_Tick(object sender, EventArgs e)
        {
            if (count == 0)
            {
                this.timer_SplashScreenMain.Enabled = false;
                this.timer_SplashScreenOutFade.Enabled = true;
            }
            else
                count--;
        }

        private void timer_SplashScreenInFade_Tick(object sender, EventArgs e)
        {
            // Each tick adds 0.01 opacity and 1 to the bar value, so from 0 about 100 ticks pass
            // before full opacity. The value test alone would already be met after 90 ticks.
            if (this.Opacity == 1 && this.progressBar_splashScreen.Value >= 90)
            {
                this.timer_SplashScreenInFade.Enabled = false;
                this.timer_SplashScreenMain.Enabled = true;
            }
            else
            {
                this.progressBar_splashScreen.Value += 1;
                this.Opacity += 0.01;
            }
        }

        private void timer_SplashScreenOutFade_Tick(object sender, EventArgs e)
        {
            // At 0.05 per tick, opacity drops from 1 to 0 in about 20 ticks. The timer is disabled
            // before Close so it stops ticking on the closing form.
            if (this.Opacity == 0)
            {
                this.timer_SplashScreenOutFade.Enabled = false;
                this.Close();
            }
            else
                this.Opacity -= 0.05;
        }

        private void progressBar_splashScreen_Click(object sender, EventArgs e)
        {

        }

        private void label_cmdLineSplash_versionInfo_Click(object sender, EventArgs e)
        {
            // CurrentDeployment is only available when the application was launched through
            // ClickOnce; otherwise the label keeps the assembly version.
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
                this.label_cmdLineSplash_versionInfo.Text = String.Format("v{0}", System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString(4));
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
            this.label_cmdLineSplash_versionInfo = new System.Windows.Forms.Label();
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
            this.progressBar_splashScreen.Location = new System.Drawing.Point(66, 272);
            this.progressBar_splashScreen.MarqueeAnimationSpeed = 75;
            this.progressBar_splashScreen.Name = "progressBar_splashScreen";
            this.progressBar_splashScreen.Size = new System.Drawing.Size(238, 21);
            this.progressBar_splashScreen.Step = 2;
            this.progressBar_splashScreen.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar_splashScreen.TabIndex = 0;
            this.progressBar_splashScreen.UseWaitCursor = true;
            this.progressBar_splashScreen.Click += new System.EventHandler(this.progressBar_splashScreen_Click);
            // 
            // label_cmdLineSplash_versionInfo
            // 
            this.label_cmdLineSplash_versionInfo.AutoSize = true;
            this.label_cmdLineSplash_versionInfo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.label_cmdLineSplash_versionInfo.Location = new System.Drawing.Point(266, 9);
            this.label_cmdLineSplash_versionInfo.Name = "label_cmdLineSplash_versionInfo";
            this.label_cmdLineSplash_versionInfo.Size = new System.Drawing.Size(97, 13);
            this.label_cmdLineSplash_versionInfo.TabIndex = 2;
            this.label_cmdLineSplash_versionInfo.Text = "Version Information";
            this.label_cmdLineSplash_versionInfo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label_cmdLineSplash_versionInfo.Click += new System.EventHandler(this.label_cmdLineSplash_versionInfo_Click);
            // 
            // BIConnectSplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::GalsaVo.Properties.Resources.bi_connector_splash;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(363, 407);
            this.Controls.Add(this.label_cmdLineSplash_versionInfo);
            this.Controls.Add(this.progressBar_splashScreen);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BIConnectSplashScreen";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BIConnectSplashScreen";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
