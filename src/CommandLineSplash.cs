/*
 * A Windows Forms window that shows progress for a conversion or data load. Worker code calls its
 * public update methods, and each one runs its control changes on the UI thread through Invoke,
 * writing to the two progress bars, the labels or the message list. Most of these methods do
 * nothing when Constants.CMD_LINE_EXECUTION is set, and the text-only ones send their text to
 * Logger.ConsoleLogInfo instead. Counts and timings are kept in fields shared between calls.
 * UpdateTotalFileCount feeds the overall bar. UpdateCurrentFileTotalRowCount must run before
 * UpdateCurrentLoadedRowCount, because it sets the total and the start time that the estimate
 * uses.
 */
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using Serilog;
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GalsaVo
{
    public partial class CommandLineSplash : Form
    {
        public CommandLineSplash()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the server and database from the configured connection string, but only when a
        /// current connection object exists; it returns true in every case.
        /// </summary>
        public bool addConnectionDetails()
        {
            if (!Constants.CMD_LINE_EXECUTION)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    if (Constants.CURRENT_MSSQL_CONNECTION != null)
                    {
                        SqlConnectionStringBuilder localSqlConStringBuilder = new SqlConnectionStringBuilder(Constants.EXTERNAL_CONFIG.MSSQL_SERVER_CONN_STRING);
                        label_progressBar_connectionDetails.Text =
                            string.Format("[{0}] - [{1}]", checkIfEmpty(localSqlConStringBuilder.DataSource),
                            checkIfEmpty(localSqlConStringBuilder.InitialCatalog));
                    }
                }));
            }

            return true;
        }

        /// <summary>
        /// Puts "Unavailable" in place of a null or empty part, so the label never shows empty
        /// brackets.
        /// </summary>
        private string checkIfEmpty(string s)
        {
            if (string.IsNullOrEmpty(s))
                return "Unavailable";
            else
                return s;
        }


        public CommandLineSplash(string s)
        {
            InitializeComponent();
        }

        private void textBox_consoleOutput_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// In command-line mode the text is logged to the console instead of being added to the
        /// list box; it returns true either way.
        /// </summary>
        public bool addProgressText(string update)
        {
            if (!Constants.CMD_LINE_EXECUTION)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    listBox_cmdSplash_consoleOutput.Items.Add(update);
                }));
            }
            else
            {
                Logger.ConsoleLogInfo(update);
            }

            return true;
        }

        public void closeCommandLineSplash()
        {
            this.Close();
        }

        public void UpdateTotalFileCount(int fileCount)
        {
            // fileCount should be at least 1, because UpdateProgressBar and
            // setOverallCompletionStatus both divide by it; the field starts at 1 until this is
            // called.
            this.Invoke(new MethodInvoker(() =>
            {
                totalFileCount = fileCount;
            }));
        }

        public void UpdateCurrentFileTotalRowCount(int rowCount)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                currentFileTotalRowCount = rowCount;
                // Resets the shown loaded count to 0 and restarts the clock that
                // UpdateCurrentLoadedRowCount measures from.
                label_progressbar_currentRowCountLoadStatus.Text = string.Format(" {0} of {1} loaded.", "0",
                rowCount.ToString("N1", CultureInfo.InvariantCulture));
                startTimeStamp = DateTime.Now;
            }));
        }

        public void UpdateCurrentLoadedRowCount(int rowCount)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                loadCount = rowCount;
                TimeSpan getDurationSpan = DateTime.Now - startTimeStamp;
                // Remaining time is the average time per row so far times the rows left; for
                // example, 20 s for 1,000 of 5,000 rows gives 20/1000*4000 = 80 s, shown as 0
                // hour(s) 1 min(s) 20 sec(s).
                TimeSpan estimateTimeRemaining = new TimeSpan((long)(((double)getDurationSpan.Ticks / rowCount) * (currentFileTotalRowCount - loadCount)));

                label_progressbar_estTimeRemaining.Text = string.Format("{0} hour(s) {1} min(s) {2} sec(s)",
                    (int)estimateTimeRemaining.TotalHours, estimateTimeRemaining.Minutes, estimateTimeRemaining.Seconds);
            }));
        }


        /// <summary>
        /// Only index 2 is acted on; progressValue is read as a percentage, 0 to 100, of the
        /// current file.
        /// </summary>
        public void UpdateProgressBar(int progressBarIndex, float progressValue)
        {
            if (!Constants.CMD_LINE_EXECUTION)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    var progressAsInt = (int)progressValue;

                    if (progressBarIndex == 2)
                    {
                        int currentBarDiff = 0;
                        int currentValue = progressBar_cmdLineSplash_current.Value;
                        // Once the current bar has reached 100 the step stays 0, so a finished
                        // file no longer moves the overall bar.
                        if (currentValue < 100)
                        {
                            currentBarDiff = progressAsInt - currentValue;
                        }
                        // The overall bar moves by the current bar's step divided by the square of
                        // the file count; with 3 files, a move from 40 to 70 adds floor(30/9) = 3.
                        progressBar_cmdLineSplash_overall.Value += (int)Math.Floor((decimal)currentBarDiff / (totalFileCount * totalFileCount));

                        // Progress bar for current folder..
                        progressBar_cmdLineSplash_current.Value = progressAsInt > 100 ? 0 : progressAsInt;

                        // The loaded row count comes from the percentage; for example, 25 percent
                        // of 8,000 rows shows " 2,000 of 8,000 loaded.".
                        label_progressbar_currentRowCountLoadStatus.Text = string.Format(" {0} of {1} loaded.",
                            ((progressValue / 100) * currentFileTotalRowCount).ToString("N0", CultureInfo.InvariantCulture),
                            currentFileTotalRowCount.ToString("N0", CultureInfo.InvariantCulture));
                    }
                }));
            }
        }

        public void UpdateProgressBarLabel(int index, string value)
        {
            if (!Constants.CMD_LINE_EXECUTION)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                        // Index 1 sets the overall label; any other index sets the current label
                        // and adds " %" unless the text contains "loading" or "complete", in any
                        // letter case.
                        if (index == 1)
                        {
                            label_progressOverall_percentageValue.Text = value;

                            // An overall status that contains "complete" swaps the Cancel button
                            // for the Close button.
                            if (value.ToLower().Contains("complete"))
                            {
                                cleanupOnTaskCompletion();
                            }
                        }
                        else
                        {
                            label_progressCurrent_percentageValue.Text = value.ToLower().Contains("loading") || value.ToLower().Contains("complete") ? value : value + " %";
                        }
                }));
            }
        }

        public void UpdateProgressStatus(string status)
        {
            if (!Constants.CMD_LINE_EXECUTION)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    listBox_cmdSplash_consoleOutput.Items.Add(status);
                }));
            }
            else
            {
                Logger.ConsoleLogInfo(status);
            }
        }

        public void UpdateProgressWindowTitle(string label)
        {
            if (!Constants.CMD_LINE_EXECUTION)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.Text = label;
                }));
            }
        }

        public void UpdateProgressCurrentFolder(string currentFolder)
        {
            if (!Constants.CMD_LINE_EXECUTION)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    label_currentFolder.Text = currentFolder;
                }));
            }
        }

        private void cancelAsyncButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The token passed in is already cancelled, so the confirmation prompt is always
                // shown; the TaskCanceledException thrown after a Yes answer is caught and logged
                // here.
                cancelCurrentConversionOperation(new System.Threading.CancellationToken(true));
            }
            catch (TaskCanceledException tce)
            {
                Logger.LogError(tce, "Info", 
                    "The task was cancelled by the user.");
            }
        }

        private void cancelCurrentConversionOperation(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                DialogResult result = MessageBox.Show("Cancel Operation ?", "Please Confirm", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    // After Yes, the application is asked to exit and the window is closed before
                    // the exception is thrown back to the click handler.
                    Application.Exit();
                    this.Close();
                    throw new TaskCanceledException(Constants.CURRENT_EXECUTION_TASK);
                }
            }
        }
       
        /// <summary>
        /// Changes controls directly, without Invoke, so it must be called on the UI thread;
        /// UpdateProgressBarLabel calls it from inside its Invoke callback.
        /// </summary>
        public void cleanupOnTaskCompletion()
        {
            cancelAsyncButton.Visible = false;
            button_cmdLineSplash_Close.Visible = true;

        }

        private void button_cmdLineSplash_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        internal void setOverallCompletionStatus(float filesLoaded)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                // Sets the overall bar outright; for example, 2 of 5 files gives 40. filesLoaded
                // must stay between 0 and totalFileCount so that the value stays within the bar's
                // default range of 0 to 100.
                progressBar_cmdLineSplash_overall.Value = (int)((filesLoaded * 100 / totalFileCount));
            }));
        }
    }
}
