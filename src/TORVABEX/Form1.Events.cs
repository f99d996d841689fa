/*
 * Holds the window's event handlers: button, radio button, combo box, checkbox and timer events
 * mostly hand off to App_, Printer_, USB_ and Eth_ helpers, so this code is mainly routing and
 * small visibility changes. MainTabControl is drawn by hand, and its look depends on the shared
 * Connected flag. WndProc watches operating system messages and only raises the USBPnPDetected
 * flag when USB devices change. Form1_Load needs a fixed order: settings directory, language,
 * default strings, port settings, app list and the printer.lst entries come first, then a USB or
 * Ethernet connection, and the DevIDPollTimer is switched on last. PreConfiguredPrinterList is
 * shared by the loader and the drop-down handler, which rely on both holding entries at the same
 * indices.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO.Ports;
using System.IO;
using System.Drawing;

namespace TORVABEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Walks a zero-terminated byte string and returns 1 if every character is an ASCII digit,
        /// or 0 at the first one that is not. For example "192" gives 1, while "1.2" gives 0
        /// because '.' fails the range test. An empty string, where the first byte is already zero,
        /// gives 1. The caller must pass a valid pointer to a terminated buffer, because the loop
        /// reads until it finds the zero.
        /// </summary>
        public unsafe int valid_digit(sbyte* ip_str)
        {
            // The sbyte and the char literal are both widened to int, so the comparison is with
            // character code zero.
            while (*ip_str != '\0')
            {
                if ((*ip_str >= '0') && (*ip_str <= '9'))
                {
                    ip_str++;
                }
                else
                {
                    return 0;
                }
            }
            return 1;
        }

        /// <summary>
        /// Owner-draw handler for each tab header, which fills the background and draws the tab
        /// text centred in bold 14-pixel Arial.
        /// </summary>
        public void MainTabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            Brush TabTextBrush;
            // Starts as null because the paths that call e.DrawBackground create no background
            // brush, and the null check before disposal depends on that.
            Brush TabBackgroundBrush = null;

            TabPage page = MainTabControl.TabPages[e.Index];

            Graphics g = e.Graphics;
            // The text rectangle comes from GetTabRect, while the fill below uses e.Bounds.
            Rectangle r = MainTabControl.GetTabRect(e.Index);

            // While disconnected, tabs 1, 3, 4, 7 and 8 are always painted in fixed grey colours,
            // selected or not. The other tabs keep the normal selected and unselected look.
            if (Connected == false)
            {
                if ((e.Index != 1) && (e.Index != 3) && (e.Index != 4) &&  (e.Index != 7) && (e.Index != 8))
                {
                    // e.State is a flag set, and this is an exact equality test, so the scheme
                    // colours apply only when State is exactly Selected with no other flags.
                    if (e.State == DrawItemState.Selected)
                    {
                        // ColorScheme and ColorScheme2 are parsed as base-16 integers and passed
                        // to Color.FromArgb. Convert.ToInt32 throws FormatException if either
                        // string is not valid hex.
                        TabTextBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32(ColorScheme, 16)));
                        TabBackgroundBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32(ColorScheme2, 16)));      // Fil Backgorund
                        Rectangle fillRect = e.Bounds;
                        g.FillRectangle(TabBackgroundBrush, fillRect);
                    }
                    else
                    {
                        TabTextBrush = new SolidBrush(e.ForeColor);
                        e.DrawBackground();
                    }
                }
                else
                {
                    TabTextBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("FF848383", 16)));
                    TabBackgroundBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("bcbcbc", 16)));      // Flil Backgorund
                    Rectangle fillRect = e.Bounds;
                    g.FillRectangle(TabBackgroundBrush, fillRect);
                }
            }
            else if (e.State == DrawItemState.Selected)
            {
                TabTextBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32(ColorScheme, 16)));
                TabBackgroundBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32(ColorScheme2, 16)));      // Fil Backgorund
                Rectangle fillRect = e.Bounds;
                g.FillRectangle(TabBackgroundBrush, fillRect);
            }
            else
            {
                TabTextBrush = new SolidBrush(e.ForeColor);
                e.DrawBackground();
            }

            // The font, brushes and string format are created on every paint and disposed at the
            // end of the method, so no GDI objects build up across repaints.
            Font tabFont = new Font("Arial", 14.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);

            // Draw string. Center the text.
            StringFormat stringFlags = new StringFormat();
            stringFlags.Alignment = StringAlignment.Center;
            stringFlags.LineAlignment = StringAlignment.Center;

            RectangleF tabTextArea = r;
            g.DrawString(page.Text, tabFont, TabTextBrush, tabTextArea, stringFlags);

            TabTextBrush.Dispose();
            if (TabBackgroundBrush != null)
                TabBackgroundBrush.Dispose();
            tabFont.Dispose();
            stringFlags.Dispose();
        }

        /// <summary>
        /// Overrides the form's message loop to catch device-change notifications before the normal
        /// handling.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            /* Listen for operating system messages. */
            switch (m.Msg)
            {
                /* Detect USB peripheral change */
                case 0x219: // device change WM_DEVICECHANGE = 537;
                    // WParam is an IntPtr and is cast to int so it can be switched on.
                    switch ((int)m.WParam)
                    {
                        case 0x7: // DBT_DEVNODES_CHANGED = 7;
                            // Only a 0 value is changed, so further notifications leave the flag
                            // at 1.
                            if (USBPnPDetected == 0)
                            {
                                USBPnPDetected = 1;
                            }
                            break;
                    } // switch ((int)m.WParam)
                    break;
            } // switch (m.Msg)
            // Every message, including the device-change one, still goes on to the base handler
            // for default processing.
            base.WndProc(ref m);
        }


        private void DevIDPollTimer_Tick(object sender, EventArgs e)
        {
                App_DevIDPollEventHandler();
        }

        private void MSBlinkTimer_Tick(object sender, EventArgs e)
        {
            App_MSBlinking();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            /* Due to designer issues with tab location, set the loation here again */
            this.USBConnectedPic.Location = new System.Drawing.Point(702, 9);
            this.USBDisconnectedPic.Location = new System.Drawing.Point(702, 9);
            this.TCPConnectedPic.Location = new System.Drawing.Point(702, 9);
            this.TCPDisconnectedPic.Location = new System.Drawing.Point(702, 9);

            PrinterMSLabel.Text = "";
            PrinterNameLabel.Text = "";
            SerialNumberLabel.Text = "";
            /* Initilize */

            App_CreateSettingsDirectory();
            // The poll timer is held off while the form is being set up, so a tick cannot run
            // against half-initialised state. It is switched back on as the last step of this
            // method.
            DevIDPollTimer.Enabled = false;
            App_LanguageChange();
            ExpectedDeviceNameStr = "ZENDANEXTORVABEX";
            UserSelectedUSBPrinterStr = "Default";
            SNMPAgentIPAddressStr = "";
            App_LoadPortSettingsFromDisc();
            App_LoadAppListFromFile();

            string file_path = settingsPath + "printer.lst";
            if (System.IO.File.Exists(file_path))
            {
                string[] lines = System.IO.File.ReadAllLines(file_path);
                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i];
                    int spacePos = line.IndexOf(" ");

                    if (spacePos > 0)
                    {
                        PreConfiguredPrinterList.Add(new IpPrinter(line.Substring(0, spacePos), line.Substring(spacePos + 1)));
                    }
                }
            }

            // The drop-down is hidden when no entry was loaded, whether the file is missing or has
            // no valid lines.
            if (PreConfiguredPrinterList.Count == 0)
            {
                PreConfiguredPrintersDropDown.Visible = false;
            }

            // Items are added in list order, so a drop-down index equals the index into
            // PreConfiguredPrinterList.
            foreach (var printer in PreConfiguredPrinterList)
            {
                PreConfiguredPrintersDropDown.Items.Add(printer);
            }

            // USB mode enumerates the ports and reads the printer name and IP address, while
            // Ethernet mode tries to connect on its own.
            if (USBRadioButton.Checked)
            {
                EnumerateMultiUSBPorts(true);
                Printer_GetPrinterName(true);
                Printer_GetIPAddress();
            }

            else if (EthRadioButton.Checked)
            {
                Eth_AutoConnectEthDevice();
            }
            // This runs after either branch, so in USB mode Printer_GetPrinterName(true) is called
            // twice.
            Printer_GetPrinterName(true);
            DevIDPollTimer.Enabled = true;
        }

        private void USBRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            App_ShowPortConnectionLogo(false);
        }

        private void EthRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            App_ShowPortConnectionLogo(false);
        }

        private void UsbEnumerateButton_Click(object sender, EventArgs e)
        {
            EnumerateMultiUSBPorts(true);
        }

        private void USBPrinterListComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // USB_PrinterSelectionChanged runs only when the combo text differs from the stored
            // selection, which starts as "Default". The IP address is read again in every case.
            if (string.Equals(UserSelectedUSBPrinterStr, USBPrinterListComboBox.Text) == false)
            {
                USB_PrinterSelectionChanged();
            }
            Printer_GetIPAddress();
        }

        private void EthSelectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Eth_ConnectSelectedEthDevice();
        }

        private void EthScanButton_Click(object sender, EventArgs e)
        {
            Eth_ScanPrinters();
        }

        /// <summary>
        /// In WinForms, switching between two grouped radio buttons raises CheckedChanged on both,
        /// so App_LanguageChange runs once per button. Invalidate makes DrawItem repaint the tab
        /// headers with the new text.
        /// </summary>
        private void DERadioButton_CheckedChanged(object sender, EventArgs e)
        {
            App_LanguageChange();
            MainTabControl.Invalidate();
        }

        private void ENRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            App_LanguageChange();
            MainTabControl.Invalidate();
        }

        private void StandardMenuButton_Click(object sender, EventArgs e)
        {
            // The margin sub-tabs are reset to the read step with Back and Next hidden before the
            // margin page is shown, so the sequence always starts from its first step.
            MarginTabControl.SelectedTab = ReadTabPage;
            BackButton.Visible = false;
            NextButton.Visible = false;
            MainTabControl.SelectedTab = MarginTabPage;
        }

        private void AdvancedMenuButton_Click(object sender, EventArgs e)
        {
            // Writing settings stays disabled until GetSettingsButton reads settings successfully
            // and enables the button again.
            this.SetSettingsButton.Enabled = false;
            App_Login();
        }

        private void StatusMenuButton_Click(object sender, EventArgs e)
        {
            App_DisplayPrinterStatusInfo();
            MainTabControl.SelectedTab = StatusTabPage;
        }

        private void PrinterSelectMenuButton_Click(object sender, EventArgs e)
        {
            MainTabControl.SelectedTab = PrinterSelectTabPage;
        }

        private void PrinterIDMenuButton_Click(object sender, EventArgs e)
        {
            MainTabControl.SelectedTab = PrinterIDTabPage;
        }

        private void ServiceMenuButton_Click(object sender, EventArgs e)
        {
            MainTabControl.SelectedTab = ServiceTabPage;
        }

        private void AboutMenuButton_Click(object sender, EventArgs e)
        {
            MainTabControl.SelectedTab = AboutTabPage;
        }

        private void ContactMenuButton_Click(object sender, EventArgs e)
        {
            MainTabControl.SelectedTab = ContactTabPage;
        }

        private void SaveFileBrowseButton_Click(object sender, EventArgs e)
        {
        }

        private void ApplistEditCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (ApplistEditCheckBox.Checked)
            {
                ApplistComboEditPanel.Visible = true;
                MarginListCreateLabel.Visible = true;
                App_CopyAppListToEditList();
                // DropDown lets the user type a new app name while editing, and DropDownList
                // limits the box to existing entries otherwise.
                AppListEditComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }
            else
            {
                ApplistComboEditPanel.Visible = false;
                MarginListCreateLabel.Visible = false;
                AppListEditComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }

        private void SetMarginsButton_Click(object sender, EventArgs e)
        {
            // Passes code 3, the same code MarginWriteButton uses. The Left and Top margin buttons
            // pass 1 and 2.
            App_SetMarginsToPrinter(3);
        }

        private void GetMarginPrinterButton_Click(object sender, EventArgs e)
        {
            App_GetMarginsFromPrinter();
        }

        private void GetMarginFileButton_Click(object sender, EventArgs e)
        {
            App_LoadMarginsFromFile(true);
        }

        private void PPSCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (PPSCheckBox.Checked)
            {
                PPSComboBox.Enabled = true;
            }
            else
            {
                // The selection is cleared before the box is disabled, so no value stays selected
                // while the option is off.
                PPSComboBox.SelectedIndex = -1;
                PPSComboBox.Enabled = false;
            }
        }

        private void SkewToleranceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (SkewToleranceCheckBox.Checked)
            {
                SkewToleranceUpDown.Enabled = true;
            }
            else
            {
                SkewToleranceUpDown.Enabled = false;
            }
        }

        private void PreloadCheckBox_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void SetSettingsButton_Click(object sender, EventArgs e)
        {
            App_WriteSettings();
        }

        private void GetSettingsButton_Click(object sender, EventArgs e)
        {
            // App_ReadSettings returns whether the read succeeded, and only success enables the
            // Set button.
            if (App_ReadSettings())
            {
                SetSettingsButton.Enabled = true;
            }
        }

        private void APAButton_Click(object sender, EventArgs e)
        {
            // Each service button passes its own fixed code, from 1 to 8, to the same dispatcher.
            App_ExecuteServiceCommands(1);
        }

        private void ShelacButton_Click(object sender, EventArgs e)
        {
            App_ExecuteServiceCommands(2);
        }

        private void PHServiceButton_Click(object sender, EventArgs e)
        {
            App_ExecuteServiceCommands(3);
        }

        private void NozzlePatternButton_Click(object sender, EventArgs e)
        {
            App_ExecuteServiceCommands(4);
        }

        private void NWConfigButton_Click(object sender, EventArgs e)
        {
            App_ExecuteServiceCommands(5);
        }

        private void StrongCleanButton_Click(object sender, EventArgs e)
        {
            App_ExecuteServiceCommands(6);
        }

        private void PageCountButton_Click(object sender, EventArgs e)
        {
            App_ExecuteServiceCommands(7);
        }

        private void SpitOnPaperButton_Click(object sender, EventArgs e)
        {
            App_ExecuteServiceCommands(8);
        }

        private void WebLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            App_OpenWebLink();
        }

        private void SkewLiftButton_Click(object sender, EventArgs e)
        {
            // Codes 1 to 4 pick the move. Both MaxxaStallRecoverButton and MaxxaStallButton pass
            // 4.
            App_SkewPinchMove(1);
        }

        private void PinchLiftButton_Click(object sender, EventArgs e)
        {
            App_SkewPinchMove(2);
        }

        private void PinchSkewResetButton_Click(object sender, EventArgs e)
        {
            App_SkewPinchMove(3);
        }

        private void MaxxaStallRecoverButton_Click(object sender, EventArgs e)
        {
            App_SkewPinchMove(4);
        }

        private void TestPrintButton_Click(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void AppListComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the chosen app name into the save box, so a save defaults to the entry just
            // selected.
            AppListSaveComboBox.Text = AppListComboBox.Text;
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            App_MarginMenuNext();
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            App_MarginMenuBack();
        }

        /// <summary>
        /// Changing the margin source hides Next and puts the value labels back to placeholders, so
        /// values read from the other source are not shown. The app margin panel is visible only
        /// for the app source.
        /// </summary>
        private void PrinterRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (PrinterRadioButton.Checked)
            {
                AppMarginPanel.Visible = false;
            }
            else
            {
                AppMarginPanel.Visible = true;
            }
            NextButton.Visible = false;
            LeftMarginValLabel.Text = "x.x";
            TopMarginValLabel.Text = "y.y";
        }

        private void AppRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (AppRadioButton.Checked)
            {
                AppMarginPanel.Visible = true;
            }
            else
            {
                AppMarginPanel.Visible = false;
            }
            NextButton.Visible = false;
            LeftMarginValLabel.Text = "x.x";
            TopMarginValLabel.Text = "y.y";
        }

        private void MarginReadButton_Click(object sender, EventArgs e)
        {
            // If neither source radio button is checked, ret stays false and Next stays hidden.
            bool ret = false;
            int MAXVALUE = 25;
            int MINVALUE = -25;

            if (AppRadioButton.Checked)
            {
                ret = App_LoadMarginsFromFile(true);
            }
            else if (PrinterRadioButton.Checked)
            {
                ret = App_GetMarginsFromPrinter();
            }

            // The flow revision is read whether or not the margin read succeeded. When Oldmargin
            // is set, both spinners are limited to -25 to 25. NumericUpDown clamps its current
            // Value to a new range, which can raise ValueChanged.
            Printer_GetPrinterFlowRev();
            if (Oldmargin == true)
            {
                TopMarginUpDown.Maximum = MAXVALUE;
                TopMarginUpDown.Minimum = MINVALUE;

                LeftMarginUpDown.Maximum = MAXVALUE;
                LeftMarginUpDown.Minimum = MINVALUE;
            }
            if (ret)
            {
                NextButton.Visible = true;
            }
        }

        private void LeftMarginUpDown_ValueChanged(object sender, EventArgs e)
        {
            int labelOffset = 25;

            System.Drawing.Point pos = MarginPageLabel.Location;

            // The sign of the value picks which arrow picture is shown, and zero hides both.
            if (LeftMarginUpDown.Value > 0)
            {
                RightPicBox.Visible = true;
                LeftPicBox.Visible = false;
            }
            else if (LeftMarginUpDown.Value < 0)
            {
                RightPicBox.Visible = false;
                LeftPicBox.Visible = true;
            }
            else
            {
                RightPicBox.Visible = false;
                LeftPicBox.Visible = false;
            }
            // Only X is taken from the spinner; Y keeps the label's current position. The decimal
            // is cast to int, which cuts toward zero, so a value of -10.7 gives X = -10 + 25 = 15,
            // and 0 gives 25.
            pos.X = (int)(LeftMarginUpDown.Value) + labelOffset;
            MarginPageLabel.Location = pos;
        }

        private void TopMarginUpDown_ValueChanged(object sender, EventArgs e)
        {
            int labelOffset = 25;

            System.Drawing.Point pos = MarginPageLabel.Location;

            // A positive top margin shows the down arrow, a negative one shows the up arrow, and
            // zero shows neither.
            if (TopMarginUpDown.Value > 0)
            {
                UpPicBox.Visible = false;
                DownPicBox.Visible = true;
            }
            else if (TopMarginUpDown.Value < 0)
            {
                UpPicBox.Visible = true;
                DownPicBox.Visible = false;
            }
            else
            {
                UpPicBox.Visible = false;
                DownPicBox.Visible = false;
            }
            // Same rule as the left margin but on Y. For example, a value of 5 places the label at
            // Y = 30.
            pos.Y = (int)(TopMarginUpDown.Value) + labelOffset;
            MarginPageLabel.Location = pos;
        }

        private void LeftMarginButton_Click(object sender, EventArgs e)
        {
            App_SetMarginsToPrinter(1);
        }

        private void TopMarginButton_Click(object sender, EventArgs e)
        {
            App_SetMarginsToPrinter(2);
        }

        private void AppListAddButton_Click(object sender, EventArgs e)
        {
            App_AppListComboAddItem();
        }

        private void AppListDeleteButton_Click(object sender, EventArgs e)
        {
            App_AppListComboDeleteItem();
        }

        private void AppListSaveButton_Click(object sender, EventArgs e)
        {
            App_SaveMarginsToFile();
        }

        private void MarginWriteButton_Click(object sender, EventArgs e)
        {
            // Next appears only when the write to the printer reports success.
            if (App_SetMarginsToPrinter(3))
            {
                NextButton.Visible = true;
            }
        }

        private void MaxxaStallButton_Click(object sender, EventArgs e)
        {
            App_SkewPinchMove(4);
        }

        private void LogoutButton_Click(object sender, EventArgs e)
        {
            App_LogOut();
        }

        private void PrinterIDRefreshButton_Click(object sender, EventArgs e)
        {
            App_GetPrinterID();
        }

        private void ManualIPConnectButton_Click(object sender, EventArgs e)
        {
            App_ManualPrinterIPConnect();
        }

        private void VersionLabel_Click(object sender, EventArgs e)
        {

        }

        private void MainTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void MarginTabLabel_Click(object sender, EventArgs e)
        {

        }

        private void PrinterNameLabel_Click(object sender, EventArgs e)
        {

        }

        private void Advanced_logoutButton_Click(object sender, EventArgs e)
        {
            App_LogOut();
        }

        private void MainTabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Login is attempted only while connected. The check reads MainTabControl.SelectedTab,
            // not e.TabPage, and e.Cancel is never set, so the tab change goes ahead whatever
            // App_Login does.
            if ((Connected == true) && (MainTabControl.SelectedTab == AdvancedTabPage))
            {
                App_Login();
            }

        }

        private void TCPConnectedPic_Click(object sender, EventArgs e)
        {

        }

        private void ServiceGroupBox_Enter(object sender, EventArgs e)
        {

        }

        private void PreConfiguredPrintersDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selected = PreConfiguredPrintersDropDown.SelectedIndex;
            // The bounds check covers SelectedIndex -1, which a cleared drop-down reports, and any
            // index past the list.
            if (selected >= 0 &&  selected < PreConfiguredPrinterList.Count)
            {
                manualIpTextBox.Text =  PreConfiguredPrinterList[selected].ipAddr.ToString();
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void setIPandSubBtn_Click(object sender, EventArgs e)
        {
            App_SetIPandSub();
        }

        /// <summary>
        /// Managed cleanup runs inside try so base.Dispose still runs if DisposeManagedResources
        /// throws. When called with disposing false, only the base class cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResources();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }
    }
}
