using GalsaVo.Core.Business;
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xunit;

namespace GalsaVo.Tests
{
    /// <summary>The main window: its start, the source list, the destination pages and the menus.</summary>
    public class HomeScreenTests
    {
        /// <summary>The window as InitializeComponent builds it, without the splash and licence dialogs of the constructor.</summary>
        internal static HomeScreen NewLayout()
        {
            HomeScreen form = (HomeScreen)FormatterServices.GetUninitializedObject(typeof(HomeScreen));
            typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
            // the one field initializer of the window
            typeof(HomeScreen).GetField("ENV_LOGICAL_DRIVES", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Environment.GetLogicalDrives());
            typeof(HomeScreen).GetMethod("InitializeComponent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            return form;
        }

        internal static T Field<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs a form's event handler, as a click on its control does.</summary>
        internal static void Handler(Form form, string name, EventArgs e = null)
        {
            form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, e ?? EventArgs.Empty });
        }

        /// <summary>Once a form of type T shows, a timer answers it as a user would (answer may be null) and closes it.
        /// The returned action stops the timer and rethrows what the answer threw.</summary>
        internal static Action Answer<T>(Action<T> answer) where T : Form
        {
            Exception error = null;
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Stop();
                try { answer?.Invoke(form); }
                catch (Exception ex) { error = ex; }
                form.Close();
            };
            timer.Start();
            return () =>
            {
                timer.Dispose();
                if (error != null) throw error;
            };
        }

        /// <summary>Clicks a page's button whose job runs on a worker with its progress window, as in the window. This thread runs
        /// the window and closes each message box as the user does until done(the messages shown) holds; returns the messages.
        /// running, if given, acts in the window once the job is under way.</summary>
        internal static List<string> RunJob(HomeScreen form, string handler, Func<List<string>, bool> done, Action running = null)
        {
            var shown = new List<string>();
            var closed = new List<Form>();
            Constants.CMD_LINE_EXECUTION = false;
            try
            {
                Handler(form, handler);
                // Mono crashes when two threads paint at once, and the job's message boxes paint on the worker: the progress window is hidden.
                HomeScreen.progressBarForm.Hide();
                running?.Invoke();
                for (DateTime end = DateTime.Now.AddSeconds(30); DateTime.Now < end && !(shown.Count > 0 && done(shown)); System.Threading.Thread.Sleep(10))
                {
                    Application.DoEvents();
                    // A closed box stays visible until its worker's loop ends.
                    Form box = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible && !closed.Contains(f));
                    if (box == null)
                        continue;
                    closed.Add(box);
                    // Mono's message box keeps its text in msgbox_text.
                    shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.BeginInvoke(new Action(box.Close));
                }
            }
            finally
            {
                Constants.CMD_LINE_EXECUTION = true;
                HomeScreen.progressBarForm.Dispose();
            }
            return shown;
        }

        /// <summary>Ticks a file in the tree while a job runs: the job waits on its progress window, which this thread runs.</summary>
        internal static void TickInTree(HomeScreen form, string qvd)
        {
            System.Threading.Thread.Sleep(300);
            TreeNode ticked = new TreeNode(Path.GetFileName(qvd)) { Tag = qvd };
            Field<TreeView>(form, "treeFileView_mainScreen_qvdDataSource").Nodes.Add(ticked);
            ticked.Checked = true;
        }

        /// <summary>Runs a test with the settings in a folder of its own, restoring the shared settings afterwards.</summary>
        private static void WithSettings(Action<string> test)
        {
            string settings = Constants.SETTINGS_DIRECTORY_PATH, appConfig = Constants.APP_CONFIG_FILE_PATH, configFile = SettingsManager.CONFIG_FILE_PATH, logs = Constants.LOG_FOLDER_NAME;
            Config config = Constants.EXTERNAL_CONFIG;
            bool cmdLine = Constants.CMD_LINE_EXECUTION;
            string dir = Path.Combine(Path.GetTempPath(), "galsavo-home-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(dir);
                Constants.SETTINGS_DIRECTORY_PATH = dir;
                Constants.APP_CONFIG_FILE_PATH = Path.Combine(dir, Constants.APP_CONFIG_FILE_NAME);
                Constants.LOG_FOLDER_NAME = Path.Combine(dir, "Logs");
                // a first start: no config file, the settings' defaults
                Constants.EXTERNAL_CONFIG = new Config();
                new SettingsManager();
                test(dir);
            }
            finally
            {
                Constants.SETTINGS_DIRECTORY_PATH = settings;
                Constants.APP_CONFIG_FILE_PATH = appConfig;
                SettingsManager.CONFIG_FILE_PATH = configFile;
                Constants.LOG_FOLDER_NAME = logs;
                Constants.EXTERNAL_CONFIG = config;
                Constants.CMD_LINE_EXECUTION = cmdLine;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Start_WithNoKey_ShowsTheLicenceDialog_ThenTheDestinationsAndTheFirstPage()
        {
            WithSettings(dir =>
            {
                Constants.CMD_LINE_EXECUTION = false;
                bool splashShown = false, licenceShown = false;
                // The splash is closed at once to keep the test short; the licence dialog is closed as the user does.
                Action splashClosed = Answer<BIConnectSplashScreen>(splash => splashShown = true);
                Action licenceClosed = Answer<LicenseManager>(dialog => licenceShown = true);

                using (HomeScreen form = new HomeScreen())
                {
                    splashClosed();
                    licenceClosed();
                    Assert.True(splashShown && licenceShown);
                    Assert.Equal(Constants.DESTINATION_OPTIONS, Field<ComboBox>(form, "comboBox_mainScreen_dataDestinationSelector").Items.Cast<string>());
                    Assert.Equal("tab_default", Field<TabControl>(form, "tabControl_display").TabPages.Cast<TabPage>().Single().Name);
                }
                Assert.Equal("", Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY);
                Assert.Equal("", SettingsManager.GetConfig().BI_CONNECTOR_LICENSE_KEY);
            });
        }

        [Fact]
        public void Sources_TickedFolderAndDroppedFileAreListed_ClearSelectionEmptiesBoth()
        {
            string dir = Path.Combine(Path.GetTempPath(), "galsavo-sources-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "other"));
            try
            {
                Constants.CMD_LINE_EXECUTION = true;
                Constants.LIST_OF_DRAG_AND_DROPPED_FILES = null;
                HomeScreen.sourceQvds = new List<TreeFileSelectedObject>();
                string[] qvds = {
                    QvdFile.Write(Path.Combine(dir, "Orders.qvd"), "Orders", new[] { "ID" }, new[] { "1" }),
                    QvdFile.Write(Path.Combine(dir, "People.qvd"), "People", new[] { "ID", "Name" }, new[] { "1", "Ann" }, new[] { "2", "Bob" }),
                    QvdFile.Write(Path.Combine(dir, "other", "Stock.qvd"), "Stock", new[] { "Item" }, new[] { "Pen" }) };
                HomeScreen form = NewLayout();
                ListView list = Field<ListView>(form, "listBox_mainScreen_sourceQvdList");

                // a file's path typed into the path box is refused as an empty one is
                string refusal = null;
                Action answered = Answer<Form>(box => refusal = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                Field<TextBox>(form, "textBox_mainScreen_treeViewBrowsePath").Text = qvds[0];
                Handler(form, "button_treeView_browse_Click");
                answered();
                Assert.Equal("Please enter a valid path!", refusal);
                // a folder typed into the path box and browsed, then ticked
                Field<TextBox>(form, "textBox_mainScreen_treeViewBrowsePath").Text = dir;
                Handler(form, "button_treeView_browse_Click");
                TreeNode folder = Field<TreeView>(form, "treeFileView_mainScreen_qvdDataSource").Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == dir);
                folder.Checked = true;
                // a file dropped on the list
                Handler(form, "listBox_mainScreen_sourceQvdList_DragDrop",
                    new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { qvds[2] }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All));

                Assert.Equal(qvds, HomeScreen.sourceQvds.Select(q => q.qvdPath));
                Assert.Equal(qvds.Select((q, i) => $"{i + 1}. {Path.GetFileName(q)} {Math.Round(new FileInfo(q).Length / 1024m, 2)} KB"),
                    list.Items.Cast<ListViewItem>().Select(item => string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));

                // collapsed and expanded again, the folder keeps its files ticked
                folder.Collapse();
                folder.Expand();
                Assert.Equal(qvds.Take(2), folder.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => (string)n.Tag));
                // unticking the folder unticks its files; the dropped file stays
                folder.Checked = false;
                Assert.Equal(qvds.Skip(2), HomeScreen.sourceQvds.Select(q => q.qvdPath));
                Assert.Equal(new[] { "Stock.qvd" }, list.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text));

                Handler(form, "button_homeScreen_clearSourceQVDSelctions_Click");
                Assert.Empty(HomeScreen.sourceQvds);
                Assert.Empty(list.Items);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Menus_OptionsSaveAChangedSettingAndRefuseABatchSizeNotWhole_ThemeComboAppliesItsColours()
        {
            WithSettings(dir =>
            {
                Constants.CMD_LINE_EXECUTION = true;
                HomeScreen form = NewLayout();
                string saved = null;
                Action answered = Answer<ToolOptionSettingsScreen>(screen =>
                {
                    var boxes = screen.Controls.Find("tableLayoutPanel_settings", true)[0].Controls;
                    boxes["LOOKER_API_ROOT"].Text = "http://127.0.0.1:8765/api/4.0";
                    boxes["LIM_BATCH_DATA_PUSH_SIZE"].Text = "1000";
                    Handler(screen, "button_settings_save_Click");
                    saved = File.ReadAllText(Constants.APP_CONFIG_FILE_PATH);
                    boxes["LOOKER_API_ROOT"].Text = "http://elsewhere";
                    boxes["LIM_BATCH_DATA_PUSH_SIZE"].Text = "12.5";
                    Handler(screen, "button_settings_save_Click");
                });
                Handler(form, "optionsToolStripMenu_Click");
                answered();

                Assert.Equal(saved, File.ReadAllText(Constants.APP_CONFIG_FILE_PATH));
                Config config = SettingsManager.GetConfig();
                Assert.Equal("http://127.0.0.1:8765/api/4.0 1000", config.LOOKER_API_ROOT + " " + config.LIM_BATCH_DATA_PUSH_SIZE);
                Assert.Equal("http://127.0.0.1:8765/api/4.0", Constants.EXTERNAL_CONFIG.LOOKER_API_ROOT);

                Field<ToolStripComboBox>(form, "toolStripComboBox_themeOptions").SelectedIndex = 1;
                QCTheme nightSky = ThemeManager.getThemeColors("NightSky");
                Assert.Equal("NightSky", Constants.EXTERNAL_CONFIG.CURRENT_THEME);
                foreach (string name in new[] { "listBox_mainScreen_sourceQvdList", "textBox_mainScreen_treeViewBrowsePath", "textBox_googleBigQuery_project_id" })
                {
                    Control control = Field<Control>(form, name);
                    Assert.Equal(new[] { nightSky.backColor, nightSky.foreColor }, new[] { control.BackColor, control.ForeColor });
                }

                // the default settings take the given value under the given name; the rest stays
                string cwd = Environment.CurrentDirectory;
                try
                {
                    Environment.CurrentDirectory = dir;
                    File.WriteAllText("settings.json", "{\"Bots\":[{\"Password\":\"kept\"}]}");
                    typeof(HomeScreen).GetMethod("updateGalsaVoDefaultSettingsConfig", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { "SQL_SERVER_CONN_STRING", "Server=db" });
                }
                finally
                {
                    Environment.CurrentDirectory = cwd;
                }
                var settings = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(dir, "settings.json")));
                Assert.Equal("kept Server=db", settings["Bots"][0]["Password"] + " " + settings["SQL_SERVER_CONN_STRING"]);
            });
        }

        [Fact]
        public void ChoosingEachDestination_ShowsItsPageAlone()
        {
            Constants.CMD_LINE_EXECUTION = true;
            Constants.CURRENT_TAB_TO_LOAD = "";
            HomeScreen form = NewLayout();
            TabControl main = Field<TabControl>(form, "tabControl_main");
            TabControl display = Field<TabControl>(form, "tabControl_display");
            ComboBox destinations = Field<ComboBox>(form, "comboBox_mainScreen_dataDestinationSelector");
            List<string> destinationPages = main.TabPages.Cast<TabPage>().Skip(1).Select(p => p.Name).ToList();
            // as InitializeViewSettings does at start
            display.TabPages.Add(main.TabPages[0]);
            destinations.Items.AddRange(Constants.DESTINATION_OPTIONS);

            HashSet<string> shown = new HashSet<string>();
            foreach (string destination in Constants.DESTINATION_OPTIONS.Skip(1))
            {
                destinations.SelectedItem = destination;
                Assert.Single(display.TabPages);
                Assert.Equal(Constants.CURRENT_TAB_TO_LOAD, display.TabPages[0].Name);
                shown.Add(display.TabPages[0].Name);
            }

            Assert.Equal(destinationPages.OrderBy(n => n), shown.OrderBy(n => n));
            Assert.Equal(destinationPages.Count, main.TabPages.Count);
        }

        [Fact]
        public void ControlWriter_AppendsConsoleTextToItsBox_NullAsNothing()
        {
            TextBox box = new TextBox();
            TextWriter writer = new ControlWriter(box);
            writer.Write("a");
            writer.Write((string)null);
            writer.Write('b');
            Assert.Equal("ab", box.Text);
        }
    }
}
