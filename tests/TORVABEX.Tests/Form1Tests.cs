/*
 * Each test builds a fresh TestApp inside using, so every form is disposed before the next test
 * starts. TestApp reaches controls by their field names and invokes private click handlers through
 * Call. It reads back the settings files the form writes, such as PortSetting.txt, AppList.txt and
 * the per-printer margin file. Printer state and the static Module1.LoginSuccess outlive a single
 * test, so tests that change them restore them. They also rely on the runner executing tests one
 * at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TORVABEX.Tests
{
    // Each task of the toolbox through Form1 as the program builds it, against the printer
    // stand-in; then the rules and error paths those tasks rest on.
    public class Form1Tests
    {
        /// <summary>
        /// Returns the tab captions in display order, so a whole language set can be compared in
        /// one assertion.
        /// </summary>
        static string[] TabTexts(TestApp app)
        {
            return app.Get<TabControl>("MainTabControl").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
        }

        /// <summary>
        /// With no saved port setting, the form is expected to start on the printer-select tab with
        /// USB as the default transport.
        /// </summary>
        [Fact]
        public void Start_ShowsEnglishCaptionsAndThePrinterSelectTabWithoutPortSetting()
        {
            using (var app = new TestApp())
            {
                Assert.Equal("Northwind iFP36 Toolbox", app.Form.Text);
                // English captions are expected because the language defaults to index 0 of the
                // resources.
                Assert.Equal(new[] { "Printer", "Margins", "Status", "Printer ID", "Service", "About", "Contact", "Advanced" }, TabTexts(app));
                Assert.Same(app.Get<TabPage>("PrinterSelectTabPage"), app.Get<TabControl>("MainTabControl").SelectedTab);
                Assert.NotNull(app.Get<PictureBox>("pictureBox1").Image);
                Assert.True(app.Get<RadioButton>("USBRadioButton").Checked);
                Assert.Equal("Northwind GmbH - all rights reserved", app.Text("CopyrightLabel"));
                // Only the prefix is checked because the version text changes with every build.
                Assert.StartsWith("Build-Version:", app.Text("VersionLabel"));
                Assert.Equal("www.northwind.example", app.Text("WebLinkLabel"));
            }
        }

        [Fact]
        public void Language_GermanChangesEveryCaptionAndEnglishChangesThemBack()
        {
            using (var app = new TestApp())
            {
                // Setting Checked raises the radio button's CheckedChanged event, so the captions
                // must switch without any further call.
                app.Get<RadioButton>("DERadioButton").Checked = true;
                // Some captions, such as Status and Service, are the same in both languages; the
                // labels checked next prove the switch reached controls outside the tabs.
                Assert.Equal(new[] { "Drucker", "Ränder", "Status", "Drucker-ID", "Service", "Info", "Kontakt", "Erweitert" }, TabTexts(app));
                Assert.Equal("Lesen", app.Text("MarginReadButton"));
                Assert.Equal("Northwind GmbH - alle Rechte vorbehalten", app.Text("CopyrightLabel"));
                // Switching back checks that captions are reloaded from the resources rather than
                // changed one way only.
                app.Get<RadioButton>("ENRadioButton").Checked = true;
                Assert.Equal("Printer", TabTexts(app)[0]);
                Assert.Equal("Read", app.Text("MarginReadButton"));
            }
        }

        [Fact]
        public void Scan_FindsTheStandInByMulticastAndByBroadcast()
        {
            using (var app = new TestApp())
            {
                // Address types 1 and 2 are the two discovery modes the test name refers to, and
                // each must find the printer on its own.
                foreach (int addressType in new[] { 1, 2 })
                {
                    // The array is filled from index 0 and the return value is the number of valid
                    // entries, so only the first count entries are searched.
                    string[] found = new string[8092];
                    int count = app.Form.Eth_SNMPDiscoverPrinterBroadcast(found, addressType);
                    Assert.Contains(TestApp.PrinterIP, found.Take(count));
                }
                string name = null;
                // Discovery returns only addresses; this call reads the name at one address and
                // reports through its return value whether it is the expected model.
                Assert.True(app.Form.Printer_EthReadPrinterNameAndCheckForTORVABEX(TestApp.PrinterIP, ref name));
                Assert.Equal("PrintcomiFP36", name);
            }
        }

        [Fact]
        public void ManualConnect_ListsAndSelectsThePrinterAndIgnoresAnEmptyBox()
        {
            using (var app = new TestApp())
            {
                // The Ethernet transport must be selected first. The padding around the address
                // checks that the connect code trims the input.
                app.Get<RadioButton>("EthRadioButton").Checked = true;
                app.Get<TextBox>("manualIpTextBox").Text = " " + TestApp.PrinterIP + " ";
                app.Form.App_ManualPrinterIPConnect();
                ComboBox list = app.Get<ComboBox>("EthSelectComboBox");
                // The list entry joins the printer name and the trimmed address with " > ".
                Assert.Equal("PrintcomiFP36 > 10.77.0.2", list.Text);
                // The chosen connection is saved as the transport prefix followed by the address,
                // so the next start can reconnect.
                Assert.Equal("ETH:10.77.0.2", app.ReadSetting("PortSetting.txt").Trim());

                app.Get<TextBox>("manualIpTextBox").Text = "  ";
                app.Form.App_ManualPrinterIPConnect();
                // An input made only of spaces trims to empty and must add nothing, leaving the
                // single entry from the first connect.
                Assert.Single(list.Items);
            }
        }

        [Fact]
        public void ManualConnect_AnAddressWithoutPrinterIsNotAccepted()
        {
            using (var app = new TestApp())
            {
                string name = null;
                // An address where no printer answers must return false, not throw.
                Assert.False(app.Form.Printer_EthReadPrinterNameAndCheckForTORVABEX("10.77.0.9", ref name));
            }
        }

        [Fact]
        public void PreConfiguredPrinters_FillTheDropDownAndTheIPBox()
        {
            using (var app = new TestApp(printerList: "10.77.0.2 Lab printer\n192.168.1.20 Office\n"))
            {
                ComboBox dropDown = app.Get<ComboBox>("PreConfiguredPrintersDropDown");
                Assert.Equal(new[] { "10.77.0.2  Lab printer", "192.168.1.20  Office" }, dropDown.Items.Cast<object>().Select(o => o.ToString()));
                dropDown.SelectedIndex = 1;
                Assert.Equal("192.168.1.20", app.Text("manualIpTextBox"));
                dropDown.SelectedIndex = 0;
                Assert.Equal("10.77.0.2", app.Text("manualIpTextBox"));
            }
        }

        [Fact]
        public void NetworkPrinter_SelectedIsSavedAndPolledConnectedThenNotFound()
        {
            using (var app = new TestApp())
            {
                // SelectNetworkPrinter selects the address and polls once, so the labels below
                // already show the device ID. The serial carries the "Ser# " prefix and the state
                // shows as its text.
                app.SelectNetworkPrinter(TestApp.PrinterIP);
                Assert.Equal("ETH:10.77.0.2", app.ReadSetting("PortSetting.txt").Trim());
                Assert.True(app.Get<PictureBox>("TCPConnectedPic").Visible);
                Assert.Equal("PrintcomiFP36", app.Text("PrinterNameLabel"));
                Assert.Equal("Ser# CN7A000001", app.Text("SerialNumberLabel"));
                Assert.Equal("IDLE", app.Text("PrinterMSLabel"));
                // The margin and service tabs are enabled only while the printer is connected and
                // idle.
                Assert.True(app.Get<TabPage>("MarginTabPage").Enabled && app.Get<TabPage>("ServiceTabPage").Enabled);
                Assert.True(app.Form.Connected);

                app.Form.SNMPAgentIPAddressStr = "10.77.0.9";       // no printer answers there
                // One failed poll is enough to show the disconnected picture, the gold "Printer
                // not found" label and the disabled tabs, and to clear Connected.
                app.Form.App_DevIDPollEventHandler();
                Assert.Equal("Printer not found", app.Text("PrinterNameLabel"));
                Assert.Equal(System.Drawing.Color.Gold, app.Get<Label>("PrinterNameLabel").ForeColor);
                Assert.True(app.Get<PictureBox>("TCPDisconnectedPic").Visible);
                Assert.False(app.Get<TabPage>("MarginTabPage").Enabled || app.Get<TabPage>("ServiceTabPage").Enabled);
                Assert.False(app.Form.Connected);
            }
        }

        [Fact]
        public void NetworkPrinter_ReconnectsAtStartFromPortSetting()
        {
            // The saved ETH setting is expected to select the Ethernet transport and add the list
            // entry during start-up, before any poll. The first poll then connects.
            using (var app = new TestApp(portSetting: "ETH:10.77.0.2"))
            {
                Assert.True(app.Get<RadioButton>("EthRadioButton").Checked);
                Assert.Equal("PrintcomiFP36 > 10.77.0.2", app.Text("EthSelectComboBox"));
                app.Form.App_DevIDPollEventHandler();
                Assert.True(app.Form.Connected);
            }
        }

        [Fact]
        public void USBPrinter_EnumeratedSelectedSavedAndPolledWithRepliesAsOverTheNetwork()
        {
            using (var app = new TestApp())
            {
                // Passing true is the case under test for filling the USB list.
                app.Form.EnumerateMultiUSBPorts(true);
                ComboBox list = app.Get<ComboBox>("USBPrinterListComboBox");
                Assert.Contains(TestApp.USBPrinter, list.Items.Cast<string>());
                list.SelectedItem = TestApp.USBPrinter;
                // Selecting an entry saves the device path with the USB prefix and fills the IP
                // and subnet labels from the printer's network settings.
                Assert.Equal("USB:/dev/usb/lp0", app.ReadSetting("PortSetting.txt").Trim());
                Assert.Equal(TestApp.PrinterIP, app.Text("PrinterIPLabel"));
                Assert.Equal("255.255.255.0", app.Text("PrinterSUBLabel"));

                app.Form.App_DevIDPollEventHandler();
                Assert.True(app.Get<PictureBox>("USBConnectedPic").Visible);
                Assert.Equal("PrintcomiFP36", app.Text("PrinterNameLabel"));
                Assert.Equal("Ser# CN7A000001", app.Text("SerialNumberLabel"));
                Assert.Equal("IDLE", app.Text("PrinterMSLabel"));

                string overUSB = null, overNetwork = null;
                Assert.True(app.Form.Printer_GetResponseStr("udw.margin.get;", ref overUSB));
                // The agent address is set before the Ethernet radio is checked, so the second
                // request goes over the network to the same printer. Identical replies show that
                // both transports return the same response text.
                app.Form.SNMPAgentIPAddressStr = TestApp.PrinterIP;
                app.Get<RadioButton>("EthRadioButton").Checked = true;
                Assert.True(app.Form.Printer_GetResponseStr("udw.margin.get;", ref overNetwork));
                Assert.Equal(overNetwork, overUSB);
            }
        }

        [Fact]
        public void USBPrinter_MissingDeviceIsNotFoundWithoutHanging()
        {
            // The saved device path names a port with no printer behind it.
            using (var app = new TestApp(portSetting: "USB:/dev/usb/lp9"))
            {
                Stopwatch watch = Stopwatch.StartNew();
                app.Form.App_DevIDPollEventHandler();
                Assert.Equal("Printer not found", app.Text("PrinterNameLabel"));
                Assert.True(app.Get<PictureBox>("USBDisconnectedPic").Visible);
                string devID = null;
                Assert.NotEqual(0, app.Form.USB_GetDeviceID(ref devID));
                // The three-second limit checks that opening or reading a missing device fails
                // quickly instead of blocking the poll.
                Assert.True(watch.ElapsedMilliseconds < 3000);
            }
        }

        [Fact]
        public void Poll_BusyPrinterBlinksGreysTabsAndSwitchesToStatusAfterThreeSeconds()
        {
            using (var app = new TestApp())
            {
                // This printer reports a busy state. The test expects blinking yellow state text,
                // greyed tabs and Connected false, because busy is treated like not connected.
                app.SelectNetworkPrinter(TestApp.TroubledPrinterIP);         // machine state 2
                Assert.Equal("PRINTING JOB", app.Text("PrinterMSLabel"));
                Assert.True(app.Get<Timer>("MSBlinkTimer").Enabled);
                Assert.Equal(System.Drawing.Color.FromArgb(204, 204, 2), app.Get<Label>("PrinterMSLabel").ForeColor);
                Assert.False(app.Get<TabPage>("MarginTabPage").Enabled);
                Assert.False(app.Form.Connected);

                // Sleeping 3100 ms passes the three-second threshold in the test name with 100 ms
                // to spare; only the poll after that switches to the status tab.
                System.Threading.Thread.Sleep(3100);
                app.Form.App_DevIDPollEventHandler();
                Assert.Same(app.Get<TabPage>("StatusTabPage"), app.Get<TabControl>("MainTabControl").SelectedTab);
            }
        }

        [Fact]
        public void StatusTab_ShowsSuppliesPartNumbersErrorsAndStatusInBothLanguages()
        {
            using (var app = new TestApp())
            {
                app.SelectNetworkPrinter(TestApp.TroubledPrinterIP);
                // The status display is refreshed explicitly because the poll alone does not fill
                // the supply labels.
                app.Form.App_DisplayPrinterStatusInfo();
                Assert.Equal("PC-IFP36-KY", app.Text("KY_PH_PartNumLabel"));
                Assert.Equal("PC-IFP36-PB", app.Text("K_Ink_PartNumLabel"));
                Assert.Equal("OK", app.Text("KYPenHealthLabel"));
                Assert.Equal("Missing", app.Text("KInkHealthLabel"));
                // A missing ink shows "xx" in place of a level.
                Assert.Equal("xx", app.Text("KInkLevelLabel"));
                Assert.Equal("OK", app.Text("CInkHealthLabel"));
                Assert.Equal(" 80%", app.Text("CInkLevelLabel"));
                string nl = Environment.NewLine;
                // Every message, including the last, ends with Environment.NewLine, so the
                // expected text ends with a line break.
                Assert.Equal("No media." + nl + "Ink not approved: K Y" + nl, app.Text("PrinterErrorInfoLabel"));
                Assert.Equal("Media detected in the front tray." + nl, app.Text("PrinterStatusInfoLabel"));

                app.Get<RadioButton>("DERadioButton").Checked = true;
                app.Form.App_DisplayPrinterStatusInfo();
                Assert.Equal("Fehlt", app.Text("KInkHealthLabel"));
                Assert.Equal("Kein Medium." + nl + "Nicht zugelassene Tinte: K Y" + nl, app.Text("PrinterErrorInfoLabel"));

                // With another model name set directly, the part-number table changes to one part
                // per ink colour instead of a shared part.
                app.Form.PrinterName = "WELMETOSDP810";                    // each ink its own part
                app.Form.App_DisplayPrinterStatusInfo();
                Assert.Equal(new[] { "DC-800BK", "DC-810C", "DC-810M", "DC-810Y" },
                    new[] { "K", "C", "M", "Y" }.Select(ink => app.Text(ink + "_Ink_PartNumLabel")));
            }
        }

        [Fact]
        public void PrinterIDTab_ShowsMakerModelSerialFirmwareAndMAC()
        {
            using (var app = new TestApp())
            {
                app.SelectNetworkPrinter(TestApp.PrinterIP);
                // Call invokes the private refresh handler by name, with the same effect as a
                // button press.
                app.Call("PrinterIDRefreshButton_Click");
                Assert.Equal("Printcom", app.Text("MfgLabel"));
                Assert.Equal("iFP36", app.Text("ModelNameLabel"));
                Assert.Equal("CN7A000001", app.Text("SerialLabel"));
                // The firmware text joins the version, the bracketed code, the svn revision in
                // brackets and the SKU suffix.
                Assert.Equal("1.2 (F3) [ svn: 456 ]  L-SKU", app.Text("FmwLabel"));
                Assert.Equal("00:1B:77:00:00:02", app.Text("MacAddrLabel"));

                // no svn revision (-1) and a rear sheet feeder
                app.SelectNetworkPrinter(TestApp.TroubledPrinterIP);
                app.Call("PrinterIDRefreshButton_Click");
                // Without a revision, the bracketed svn part is left out entirely.
                Assert.Equal("1.2 (F2) SF-SKU", app.Text("FmwLabel"));
            }
        }

        [Fact]
        public void MarginRead_FromThePrinterWithOldFlowLimitsAndFromBuiltInApplications()
        {
            using (var app = new TestApp())
            {
                app.SelectNetworkPrinter(TestApp.TroubledPrinterIP);         // nothing writes its margins
                app.ShowTab("MarginTabPage");
                // Reading margins from this printer is expected to show the old-flow controls: the
                // Next button is visible and both values are limited to -25 through 25.
                app.Call("MarginReadButton_Click");
                Assert.Equal("3.5", app.Text("LeftMarginValLabel"));
                Assert.Equal("4.2", app.Text("TopMarginValLabel"));
                // The value read is also loaded into the up-down, so a later write starts from the
                // printer's current margin.
                Assert.Equal(3.5m, app.Get<NumericUpDown>("LeftMarginUpDown").Value);
                Assert.True(app.Get<Button>("NextButton").Visible);
                Assert.Equal(25m, app.Get<NumericUpDown>("LeftMarginUpDown").Maximum);
                Assert.Equal(-25m, app.Get<NumericUpDown>("TopMarginUpDown").Minimum);

                // In application mode the margins come from the built-in list entry that is
                // selected, not from the printer, and each entry gives its own fixed values.
                app.Get<RadioButton>("AppRadioButton").Checked = true;
                app.Get<ComboBox>("AppListComboBox").SelectedItem = "Laserjet";
                app.Call("MarginReadButton_Click");
                Assert.Equal("4.2", app.Text("LeftMarginValLabel"));
                Assert.Equal("4.9", app.Text("TopMarginValLabel"));
                app.Get<ComboBox>("AppListComboBox").SelectedItem = "Alignment/Druckkopfausrichtung";
                app.Call("MarginReadButton_Click");
                Assert.Equal("5.0", app.Text("LeftMarginValLabel"));
                Assert.Equal("5.0", app.Text("TopMarginValLabel"));
            }
        }

        [Fact]
        public void MarginSet_LeftTopAndBothAreWrittenAndReadBack()
        {
            using (var app = new TestApp())
            {
                app.SelectNetworkPrinter(TestApp.PrinterIP);
                NumericUpDown left = app.Get<NumericUpDown>("LeftMarginUpDown");
                NumericUpDown top = app.Get<NumericUpDown>("TopMarginUpDown");
                // The top value is kept before the left margin is written, to check that writing
                // one margin leaves the other unchanged.
                Assert.True(app.Form.App_GetMarginsFromPrinter());
                string oldTop = app.Text("TopMarginValLabel");

                left.Value = 6.1m;
                // Changing the up-down moves the page preview at once, before anything is written.
                // The left margin 6.1 is expected to put the preview at X 31.
                Assert.Equal(31, app.Get<Label>("MarginPageLabel").Location.X);     // preview follows
                app.Call("LeftMarginButton_Click");
                Assert.True(app.Form.App_GetMarginsFromPrinter());
                Assert.Equal("6.1", app.Text("LeftMarginValLabel"));
                Assert.Equal(oldTop, app.Text("TopMarginValLabel"));

                top.Value = -1.2m;
                // A negative top margin of -1.2 is expected to put the preview at Y 24.
                Assert.Equal(24, app.Get<Label>("MarginPageLabel").Location.Y);
                app.Call("TopMarginButton_Click");
                Assert.True(app.Form.App_GetMarginsFromPrinter());
                Assert.Equal("6.1", app.Text("LeftMarginValLabel"));
                Assert.Equal("-1.2", app.Text("TopMarginValLabel"));

                left.Value = 2.0m;
                top.Value = 3.0m;
                // The argument 3 is the case the test uses to write both margins in one call,
                // after the single-margin buttons are checked.
                Assert.True(app.Form.App_SetMarginsToPrinter(3));
                Assert.True(app.Form.App_GetMarginsFromPrinter());
                Assert.Equal("2.0", app.Text("LeftMarginValLabel"));
                Assert.Equal("3.0", app.Text("TopMarginValLabel"));
            }
        }

        [Fact]
        public void MarginList_AddSaveLoadAndDeleteAnApplication()
        {
            using (var app = new TestApp())
            {
                app.SelectNetworkPrinter(TestApp.PrinterIP);
                app.Get<CheckBox>("ApplistEditCheckBox").Checked = true;
                app.Get<ComboBox>("AppListEditComboBox").Text = "Poster";
                app.Call("AppListAddButton_Click");
                // Adding a name appends it to the application list file.
                Assert.Equal("Poster", app.ReadSetting("AppList.txt").Trim());

                app.Get<ComboBox>("AppListSaveComboBox").SelectedItem = "Poster";
                app.Get<NumericUpDown>("LeftMarginUpDown").Value = 2.5m;
                app.Get<NumericUpDown>("TopMarginUpDown").Value = -1.5m;
                app.Call("AppListSaveButton_Click");
                // Margins are saved in tenths of a unit in a file named after the printer name and
                // serial, so 2.5 and -1.5 become 25 and -15.
                Assert.Equal("Poster:25,-15", app.ReadSetting("PrintcomiFP36_CN7A000001.txt").Trim());
                app.Get<NumericUpDown>("LeftMarginUpDown").Value = 3.0m;
                app.Call("AppListSaveButton_Click");
                // Saving the same name again replaces its line instead of adding another.
                Assert.Equal("Poster:30,-15", app.ReadSetting("PrintcomiFP36_CN7A000001.txt").Trim());

                // a name inside another name keeps an entry of its own, and is deleted alone
                app.Get<CheckBox>("ApplistEditCheckBox").Checked = true;
                app.Get<ComboBox>("AppListEditComboBox").Text = "Post";
                app.Call("AppListAddButton_Click");
                app.Get<ComboBox>("AppListSaveComboBox").SelectedItem = "Post";
                app.Call("AppListSaveButton_Click");
                // Carriage returns are removed so the check does not depend on the line ending;
                // the new entry follows the existing one.
                Assert.Equal("Poster:30,-15\nPost:30,-15", app.ReadSetting("PrintcomiFP36_CN7A000001.txt").Trim().Replace("\r", ""));
                app.Get<CheckBox>("ApplistEditCheckBox").Checked = true;
                app.Get<ComboBox>("AppListEditComboBox").SelectedItem = "Post";
                app.Call("AppListDeleteButton_Click");
                Assert.Equal("Poster:30,-15", app.ReadSetting("PrintcomiFP36_CN7A000001.txt").Trim());

                app.Get<RadioButton>("AppRadioButton").Checked = true;
                app.Get<ComboBox>("AppListComboBox").SelectedItem = "Poster";
                // Loading turns the stored tenths back into one-decimal text, so 30 is shown as
                // 3.0.
                Assert.True(app.Form.App_LoadMarginsFromFile(true));
                Assert.Equal("3.0", app.Text("LeftMarginValLabel"));
                Assert.Equal("-1.5", app.Text("TopMarginValLabel"));

                app.Get<CheckBox>("ApplistEditCheckBox").Checked = true;
                app.Get<ComboBox>("AppListEditComboBox").SelectedItem = "Poster";
                app.Call("AppListDeleteButton_Click");
                // Deleting the last entry removes it from the selection list and leaves both the
                // list file and the margin file empty.
                Assert.DoesNotContain("Poster", app.Get<ComboBox>("AppListComboBox").Items.Cast<object>());
                Assert.Equal("", app.ReadSetting("AppList.txt").Trim());
                Assert.Equal("", app.ReadSetting("PrintcomiFP36_CN7A000001.txt").Trim());
            }
        }

        [Fact]
        public void Login_ServicePasswordLogsInAndAWrongOneIsRefused()
        {
            // LoginSuccess is a static field shared by every test, so it is reset before and after
            // this test.
            Module1.LoginSuccess = 0;
            using (Login login = new Login())
            {
                // The password box and the OK handler are private, so they are reached through
                // reflection.
                FieldInfo password = typeof(Login).GetField("PasswordTextBox", BindingFlags.NonPublic | BindingFlags.Instance);
                MethodInfo ok = typeof(Login).GetMethod("OKButton_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                ((TextBox)password.GetValue(login)).Text = "service";
                ok.Invoke(login, new object[] { login, EventArgs.Empty });
                // A wrong password leaves the flag at 0, and only the correct one sets it to 1.
                Assert.Equal(0, Module1.LoginSuccess);
                ((TextBox)password.GetValue(login)).Text = "iFP36service";
                ok.Invoke(login, new object[] { login, EventArgs.Empty });
                Assert.Equal(1, Module1.LoginSuccess);
            }
            Module1.LoginSuccess = 0;
        }

        [Fact]
        public void AdvancedSettings_WrittenOnlyAfterAReadAndReadBackAsWrittenThenLogout()
        {
            using (var app = new TestApp())
            {
                app.SelectNetworkPrinter(TestApp.PrinterIP);
                Module1.LoginSuccess = 1;                                   // as the login dialog leaves it
                // App_Login opens the advanced tab. The set button stays disabled until a read has
                // filled the controls, so stale values cannot be written.
                app.Form.App_Login();
                Assert.Same(app.Get<TabPage>("AdvancedTabPage"), app.Get<TabControl>("MainTabControl").SelectedTab);
                Assert.False(app.Get<Button>("SetSettingsButton").Enabled);
                app.Call("GetSettingsButton_Click");
                Assert.True(app.Get<Button>("SetSettingsButton").Enabled);

                app.Get<CheckBox>("PPSCheckBox").Checked = true;
                // Index 3 is expected to read back as the text "4".
                app.Get<ComboBox>("PPSComboBox").SelectedIndex = 3;
                app.Get<CheckBox>("SkewToleranceCheckBox").Checked = true;
                app.Get<NumericUpDown>("SkewToleranceUpDown").Value = 33;
                app.Get<CheckBox>("PreloadCheckBox").Checked = true;
                app.Get<CheckBox>("slowEdgeDetectionCheckbox").Checked = false;
                app.Call("SetSettingsButton_Click");

                // The checkboxes are cleared before the read, so the assertions prove that their
                // values come from the printer and not from the last user input.
                app.Get<CheckBox>("PPSCheckBox").Checked = false;
                app.Get<CheckBox>("SkewToleranceCheckBox").Checked = false;
                app.Get<CheckBox>("PreloadCheckBox").Checked = false;
                Assert.True(app.Form.App_ReadSettings());
                Assert.True(app.Get<CheckBox>("PPSCheckBox").Checked);
                Assert.Equal("4", app.Text("PPSComboBox"));
                Assert.True(app.Get<CheckBox>("SkewToleranceCheckBox").Checked);
                Assert.Equal(33m, app.Get<NumericUpDown>("SkewToleranceUpDown").Value);
                Assert.True(app.Get<CheckBox>("PreloadCheckBox").Checked);
                Assert.False(app.Get<CheckBox>("slowEdgeDetectionCheckbox").Checked);

                // Logging out clears the shared login flag and leaves the advanced tab for the
                // status tab.
                app.Call("Advanced_logoutButton_Click");
                Assert.Equal(0, Module1.LoginSuccess);
                Assert.Same(app.Get<TabPage>("StatusTabPage"), app.Get<TabControl>("MainTabControl").SelectedTab);
            }
        }

        [Fact]
        public void ServiceCommand_AlignmentWaitsUntilThePrinterIsIdleAndShowsItsResult()
        {
            using (var app = new TestApp())
            {
                app.SelectNetworkPrinter(TestApp.PrinterIP);
                // The alignment handler waits for the printer to finish and reports its result
                // code, so afterwards the state read directly is IDLE, which is 0.
                app.Call("APAButton_Click");
                Assert.Equal("Alignment result code: 0", app.Text("ServiceInfoTextBox"));
                Assert.Equal(0, app.Form.Printer_GetPrinterMS(true));
            }
        }

        [Fact]
        public void ServiceCommand_RefusedWhileThePrinterIsBusy()
        {
            using (var app = new TestApp())
            {
                app.SelectNetworkPrinter(TestApp.PrinterIP);
                app.Call("StrongCleanButton_Click");
                Assert.Equal("Command sent: udw.service.strong_clean;", app.Text("ServiceInfoTextBox"));
                // Waiting up to 2000 ms for the move from IDLE to PEN_CLEANING returns the new
                // state; a second command sent during cleaning must be refused.
                Assert.Equal((int)MachState.PEN_CLEANING, app.Form.Printer_WaitForStateChange((int)MachState.IDLE, (int)MachState.PEN_CLEANING, 2000));
                app.Call("NozzlePatternButton_Click");
                Assert.Equal("The printer is not ready; the command was not sent.", app.Text("ServiceInfoTextBox"));
                // Cleaning may take up to 10000 ms, after which the wait returns 0, which is IDLE,
                // so later tests find the printer ready.
                Assert.Equal(0, app.Form.Printer_WaitForStateChange((int)MachState.PEN_CLEANING, (int)MachState.IDLE, 10000));
            }
        }

        [Fact]
        public void ServiceCommand_PageCountAndMotorRecoveryAreSent()
        {
            using (var app = new TestApp())
            {
                app.SelectNetworkPrinter(TestApp.PrinterIP);
                app.Call("PageCountButton_Click");
                // The count changes as pages are printed, so only the format is checked.
                Assert.Matches(@"^Page count: \d+$", app.Text("ServiceInfoTextBox"));
                app.Call("MaxxaStallButton_Click");
                Assert.Equal("Command sent: udw.motor.stall_recover;", app.Text("ServiceInfoTextBox"));
            }
        }

        [Fact]
        public void SetIP_SendsAddressAndSubnetAndTheLabelsShowThem()
        {
            using (var app = new TestApp())
            {
                app.SelectNetworkPrinter(TestApp.PrinterIP);
                // The finally block restores the original address and subnet, because later tests
                // reach the printer at PrinterIP.
                try
                {
                    app.Get<TextBox>("setIPTextBox").Text = "10.77.0.7";
                    app.Get<TextBox>("setSubTextBox").Text = "255.255.0.0";
                    app.Call("setIPandSubBtn_Click");
                    Assert.Equal("10.77.0.7", app.Text("PrinterIPLabel"));
                    Assert.Equal("255.255.0.0", app.Text("PrinterSUBLabel"));
                }
                finally
                {
                    app.Get<TextBox>("setIPTextBox").Text = TestApp.PrinterIP;
                    app.Get<TextBox>("setSubTextBox").Text = "255.255.255.0";
                    app.Call("setIPandSubBtn_Click");
                }
                Assert.Equal(TestApp.PrinterIP, app.Text("PrinterIPLabel"));
            }
        }

        [Fact]
        public void SetIP_OnlyFourDecimalPartsUpTo255AreAccepted()
        {
            using (var app = new TestApp())
            {
                // An address is accepted only if it has four dot-separated decimal parts from 0 to
                // 255. A letter, 256, three parts or an empty part each make it fail.
                Assert.True(app.Form.App_CheckIPString("10.77.0.7"));
                Assert.False(app.Form.App_CheckIPString("10.77.x.7"));
                Assert.False(app.Form.App_CheckIPString("10.77.0.256"));
                Assert.False(app.Form.App_CheckIPString("10.77.0"));
                Assert.False(app.Form.App_CheckIPString("10.77..7"));
            }
        }
    }
}
