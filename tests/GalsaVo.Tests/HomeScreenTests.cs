using GalsaVo.Core.DataClasses;
using GalsaVo.Core.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xunit;

namespace GalsaVo.Tests
{
    /// <summary>The main window's layout: the destination combo swaps the destination pages in.</summary>
    public class HomeScreenTests
    {
        /// <summary>The window as InitializeComponent builds it, without the splash and licence dialogs of the constructor.</summary>
        private static HomeScreen NewLayout()
        {
            HomeScreen form = (HomeScreen)FormatterServices.GetUninitializedObject(typeof(HomeScreen));
            typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
            typeof(HomeScreen).GetMethod("InitializeComponent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            return form;
        }

        private static T Field<T>(HomeScreen form, string name)
        {
            return (T)typeof(HomeScreen).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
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
    }
}
