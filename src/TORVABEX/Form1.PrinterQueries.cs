/*
 * Reads a printer's identity and status from its device ID string and shows them on the form. It
 * also asks the printer for firmware and network details, sends it commands, and keeps the app
 * list and the per-printer margin file. GetDeviceID refreshes the shared PrinterDevIDStr when a
 * method is passed ReadDevID true; otherwise the last string is parsed again.
 * Printer_GetPrinterName must run first, because it sets PrinterName, which
 * Printer_DetectSupportedPrinter compares. It also sets the serial number used in the margin file
 * name. Every "udw.*;" query goes through Printer_GetResponseStr, Printer_GetResponse and
 * Printer_SendCommand, so it only succeeds while the printer reports the IDLE machine state.
 */
using System;
using System.IO;
using System.Resources;
using System.Data;
using System.Media;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;

namespace TORVABEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads AppList.txt from settingsPath, one name per line, and adds each trimmed name to
        /// both AppListComboBox and AppListSaveComboBox. Reading stops at the first blank line or
        /// at the end of the file, so lines after a blank line are never loaded. A missing file
        /// adds nothing and shows no message. Items are appended without clearing, so a second call
        /// lists every name twice. Any exception is reported in a message box titled with the
        /// localized "ExceptionError" text.
        /// </summary>
        public void App_LoadAppListFromFile()
        {
            // Declared outside the try block so the catch block can still close the reader if
            // reading fails.
            StreamReader streamReader = null;
            try
            {

                string AppName;
                string AppListFileStr = settingsPath + "AppList.txt";

                // Loop flag; the loop actually ends through the break on the first empty line.
                int l = 1;
                if (File.Exists(AppListFileStr))
                {
                    streamReader = new StreamReader(AppListFileStr);

                    while (l == 1)
                    {
                        AppName = streamReader.ReadLine();
                        // IsNullOrEmpty covers both cases that end the list: null at end of file
                        // and an empty line.
                        if (!(string.IsNullOrEmpty(AppName)))
                        {
                            // A line such as "  Word  " is added as "Word" to both lists, so the
                            // two combo boxes stay in the same order.
                            AppListComboBox.Items.Add(AppName.Trim());
                            AppListSaveComboBox.Items.Add(AppName.Trim());
                        }
                        else
                        {
                            l = 0;
                            break;
                        }
                    }
                    // Reached only after a normal end of the loop; on an exception the catch block
                    // closes the reader instead.
                    streamReader.Close();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, LangRes[Module1.SelectedLanguage].GetString("ExceptionError"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                if (streamReader != null)
                    streamReader.Close();
            }
        }


        /// <summary>
        /// Rebuilds AppListEditComboBox from AppListComboBox, copying every item except the two
        /// fixed entries "Laserjet" and "Alignment/Druckkopfausrichtung". The list is cleared
        /// first, so repeated calls never duplicate entries. The item objects themselves are
        /// copied, in their original order.
        /// </summary>
        public void App_CopyAppListToEditList()
        {
            AppListEditComboBox.Items.Clear();
            int ItemCount = AppListComboBox.Items.Count;
            for (int i = 0; i < ItemCount; i++)
            {
                string ListItemStr = AppListComboBox.Items[i].ToString();
                // string.Equals is an exact, case-sensitive comparison, so an item "laserjet" is
                // still copied into the edit list.
                if ((string.Equals(ListItemStr, "Laserjet") == false) && (string.Equals(ListItemStr, "Alignment/Druckkopfausrichtung") == false))
                    AppListEditComboBox.Items.Add(AppListComboBox.Items[i]);
            }
        }


        /// <summary>
        /// Deletes every line of the current printer's margin file whose text starts with the entry
        /// name followed by a colon, then rewrites the file with the remaining lines in their
        /// original order. The file name comes from PrinterName and PrinterSerialNumStr, so
        /// Printer_GetPrinterName must have run for the intended printer. A null or empty entry, or
        /// a missing file, changes nothing. Reading stops at the first empty line, and the file is
        /// then overwritten, so only lines before that point are written back.
        /// </summary>
        public void App_DeleteMarginEntryFromFile(string string_DeleteEntry)
        {
            // Capacity of the buffer for kept lines. A 51st kept line throws before the writer is
            // opened, so the file stays as it was and the error is shown.
            const Int32 MaxNumber = 50;
            int PushBodyElem = 0;
            int i; 
            string s2;
            StreamReader streamReader=null;
            StreamWriter streamWriter=null;
            try
            {
                if (!(string.IsNullOrEmpty(string_DeleteEntry)))
                {
                    string[] PushBodyArr = new string[MaxNumber];
        
                    // For PrinterName "PrintcomiFP36" and serial "AB12" the file is settingsPath +
                    // "PrintcomiFP36_AB12.txt".
                    string FileNameStr = settingsPath + PrinterName + "_" + PrinterSerialNumStr + ".txt";

                    if (File.Exists(FileNameStr))
                    {
                        streamReader = new StreamReader(FileNameStr);

                        int l = 0;
                        PushBodyElem = 0;

                        while (l == 0)
                        {
                            // ReadLine returns null at the end of the file, which the check below
                            // treats like an empty line.
                            s2 = streamReader.ReadLine();
                            if (string.IsNullOrEmpty(s2))
                            {
                                l = 1;
                                break;
                            }
                            // Every line whose part before the colon is the entry is dropped,
                            // including duplicates.
                            if (!s2.StartsWith(string_DeleteEntry + ":", StringComparison.Ordinal))
                            {
                                // Lines that do not belong to the deleted entry are buffered in
                                // order; PushBodyElem counts them and later bounds the write loop.
                                PushBodyArr[PushBodyElem] = s2;
                                PushBodyElem++;
                            }

                        }
                        // The reader must be closed before the same file is opened for writing;
                        // the open reader would otherwise conflict with the writer.
                        streamReader.Close();

                        // Append is false, so the file is truncated to empty right here and then
                        // refilled from the buffer.
                        streamWriter = new StreamWriter(FileNameStr, false);
                        if (File.Exists(FileNameStr))
                        {
                            // If every line matched the entry, nothing is written and the file is
                            // left empty.
                            for (i = 0; i < PushBodyElem; i++)
                            {
                                streamWriter.WriteLine(PushBodyArr[i]);
                            }
                            streamWriter.Close();
                        }
                    }
                }
            }

            catch(Exception e)
            {
                MessageBox.Show(e.Message, LangRes[Module1.SelectedLanguage].GetString("ExceptionError"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                // Closes whichever of the two streams was open when the failure happened; either
                // may still be null.
                if (streamReader != null)
                    streamReader.Close();
                if (streamWriter != null)
                    streamWriter.Close();

            }

        }



        /// <summary>
        /// Fills the printer ID page with data for a supported printer; nothing is shown unless
        /// Printer_GetPrinterName(true) reads a fresh device ID and accepts the printer. The OEM
        /// status read refreshes RearSheetFeederSKU, which picks the firmware label suffix. The
        /// firmware label is built from the version, the flow in parentheses, the svn revision and
        /// the suffix. For example, version "1.2", flow "F3", revision 57 and SKU bit 0 give "1.2
        /// (F3) [ svn: 57 ]  L-SKU". If the version query fails, for example because the printer is
        /// not idle, the label shows "?".
        /// </summary>
        public void App_GetPrinterID()
        {
            Cursor cursorSave;
            int Counter;
            string PrinterFirmwareStr = null;
            if (Printer_GetPrinterName(true))
            {
                // The wait cursor covers the slow printer queries below; the saved cursor is put
                // back at the end.
                cursorSave = Cursor;
                Cursor = Cursors.WaitCursor;

                MfgLabel.Text = PrinterMfgStr;
                ModelNameLabel.Text = PrinterModelStr;
                SerialLabel.Text = PrinterSerialNumStr;

                // Rereads the device ID and decodes the ";Z:" status bits. It returns early
                // without touching RearSheetFeederSKU while the last machine state text is
                // "INITIALIZING", so the suffix may then reflect an earlier read.
                Printer_GetOEMDevStatus(false, true);

                //now print the firmware
                if (Printer_GetFirmwareVersion())
                {
                    PrinterFirmwareStr = FirmwareVersionStr;
                    if (Printer_GetPrinterFlowRev())
                    {
                        PrinterFirmwareStr = PrinterFirmwareStr + " (" + FlowVersionStr + ")";
                    }

                    // Printer_GetPrinterSvnRev returns -1 when there is no usable revision, so the
                    // svn part is added only for a real number.
                    Counter = Printer_GetPrinterSvnRev();

                    if (Counter != -1)
                    {
                        PrinterFirmwareStr = PrinterFirmwareStr + " [ svn: " + Counter + " ] ";
                    }
                }

                //extend firmware label for rear sheetfeeder sku
                if (!string.IsNullOrEmpty(PrinterFirmwareStr))
                {
                    // Bit 1 of the status nibble decoded in Printer_GetOEMDevStatus; nonzero
                    // selects the " SF-SKU" suffix.
                    if (RearSheetFeederSKU != 0)
                        PrinterFirmwareStr = PrinterFirmwareStr + " SF-SKU";
                    else
                        PrinterFirmwareStr = PrinterFirmwareStr + " L-SKU";


                    FmwLabel.Text = PrinterFirmwareStr;
                }
                else
                    FmwLabel.Text = "?";


                // Writes its own result, or "?", into MacAddrLabel.
                Printer_GetMACAddress();

                Cursor = cursorSave;
            }
        }



        /// <summary>
        /// Steps the margin tab control forward through Read, Set and List pages. Read moves to Set
        /// and List is reached from Set; on any other page nothing changes. Both moves hide Next
        /// and show Back.
        /// </summary>
        public void App_MarginMenuNext()
        {
            if (MarginTabControl.SelectedTab == ReadTabPage)
            {
                MarginTabControl.SelectedTab = SetTabPage;
                BackButton.Visible = true;
                NextButton.Visible = false;
            }
            else if (MarginTabControl.SelectedTab == SetTabPage)
            {
                MarginTabControl.SelectedTab = ListTabPage;
                NextButton.Visible = false;
                BackButton.Visible = true;
            }
        }

        /// <summary>
        /// Steps the margin tab control backward: List goes to Set, and Set goes to Read with Back
        /// hidden because Read is the first page. On the Read page nothing changes.
        /// </summary>
        public void App_MarginMenuBack()
        {
            if (MarginTabControl.SelectedTab == ListTabPage)
            {
                MarginTabControl.SelectedTab = SetTabPage;
                NextButton.Visible = true;
                NextButton.Visible = false;
            }
            else if (MarginTabControl.SelectedTab == SetTabPage)
            {
                MarginTabControl.SelectedTab = ReadTabPage;
                BackButton.Visible = false;
                NextButton.Visible = false;
            }
        }

        /// <summary>
        /// Opens the Advanced page only after a login. If Module1.LoginSuccess is zero, the
        /// Advanced page is disabled and the Login dialog is shown modally. LoginSuccess is checked
        /// again after the dialog closes, so the value the dialog leaves there decides the outcome.
        /// A nonzero value selects and enables the Advanced page; zero falls back to the Status
        /// page.
        /// </summary>
        public void App_Login()
        {
            if (Module1.LoginSuccess == 0)
            {
                Form loginForm = new Login();
                AdvancedTabPage.Enabled = false;
                loginForm.ShowDialog();
            }
            if (Module1.LoginSuccess != 0)
            {
                MainTabControl.SelectedTab = AdvancedTabPage;
                AdvancedTabPage.Enabled = true;
            }
            else
            {
                MainTabControl.SelectedTab = StatusTabPage;
            }

        }

        /// <summary>
        /// Acts as a toggle. When logged in, it clears Module1.LoginSuccess and, if the Advanced
        /// page is showing, refreshes the status display and switches to the Status page. When not
        /// logged in, it starts the login instead.
        /// </summary>
        public void App_LogOut()
        {
            if (Module1.LoginSuccess != 0)
            {
                Module1.LoginSuccess = 0;
                if (MainTabControl.SelectedTab == AdvancedTabPage)
                {
                    App_DisplayPrinterStatusInfo();
                    MainTabControl.SelectedTab = StatusTabPage;
                }
            }
            else
                App_Login();
        }

        /// <summary>
        /// True enables all seven listed pages. False keeps Printer Select, Status, About and
        /// Contact usable and disables Margin, Printer ID and Service. The Advanced page is not
        /// touched in either case.
        /// </summary>
        public void App_ActivateMainMenuButtons(bool ActivateButtons)
        {
            if (ActivateButtons == true)
            {
                PrinterSelectTabPage.Enabled = true;
                MarginTabPage.Enabled = true;
                StatusTabPage.Enabled = true;
                PrinterIDTabPage.Enabled = true;
                ServiceTabPage.Enabled = true;
                AboutTabPage.Enabled = true;
                ContactTabPage.Enabled = true;
            }
            else
            {
                PrinterSelectTabPage.Enabled = true;
                MarginTabPage.Enabled = false;
                StatusTabPage.Enabled = true;
                PrinterIDTabPage.Enabled = false;
                ServiceTabPage.Enabled = false;
                AboutTabPage.Enabled = true;
                ContactTabPage.Enabled = true;
            }
        }

        /// <summary>
        /// Connects to a printer at an address typed by hand. The trimmed text is stored in
        /// ManuallySelectedPrinterIP and checked through the SNMP device ID query. On success the
        /// Ethernet combo box is replaced by a single entry "name &gt; address", which is selected.
        /// An empty box does nothing. A failed query shows a connection error naming the address,
        /// and the combo box keeps its previous items.
        /// </summary>
        public void App_ManualPrinterIPConnect()
        {
            string ManuallySelectedPrinterIpStr;
            string PrinterNameStr = null;


            ManuallySelectedPrinterIpStr = manualIpTextBox.Text;
            ManuallySelectedPrinterIP = ManuallySelectedPrinterIpStr;

            // Leading and trailing spaces are removed before the empty check, so a box holding
            // only spaces counts as empty.
            ManuallySelectedPrinterIpStr = ManuallySelectedPrinterIpStr.Trim();
            ManuallySelectedPrinterIP = ManuallySelectedPrinterIpStr;

            if (!(string.IsNullOrEmpty(ManuallySelectedPrinterIpStr)))
            {
                if (Printer_EthReadPrinterNameAndCheckForTORVABEX(ManuallySelectedPrinterIpStr, ref PrinterNameStr))
                {
                    EthSelectFromListLabel.Visible = true;
                    EthSelectComboBox.Items.Clear();
                    EthSelectComboBox.Items.Add(PrinterNameStr + " > " + ManuallySelectedPrinterIpStr);
                    // Selecting index 0 makes the new entry the current choice without any further
                    // user action.
                    EthSelectComboBox.SelectedIndex = 0;
                }
                else
                {
                    MessageBox.Show(string.Format("Connection Error IP: {0}", ManuallySelectedPrinterIpStr));
                    return;
                }
            }
        }
       
        //machine state check
        public int Printer_GetPrinterMS(bool ReadDevID)
        {
            // Returned unchanged when there is no device ID; the label, sound and blink timer are
            // then left as they were.
            int Ms = 239;
            Color SecondColor;
            Color FirstColor;

            if (ReadDevID)
            {
                GetDeviceID(ref PrinterDevIDStr);
            }
            if (!(string.IsNullOrEmpty(PrinterDevIDStr)))
            {
                int p;
                // The state is the two hex digits 19 characters after the start of ";S:". If ";S:"
                // starts at index 40, the digits are at indices 59 and 60, and "0A" parses to 10.
                // A pair that is not hex throws FormatException to the caller.
                p = PrinterDevIDStr.IndexOf(";S:", 0) + 19;

                Ms = int.Parse(PrinterDevIDStr.Substring(p, 2), System.Globalization.NumberStyles.HexNumber);
                Printer_MachineState = Ms;

                // Maps the code to the MachState name shown in PrinterMSLabel. Codes with no case,
                // and cases that set no text, keep the previous PrinterMSString. PrinterMSErrorStr
                // gets a localized line only for the error states. This method clears it only in
                // the IDLE case, so other states leave an earlier error text in place.
                switch (Ms)
                {
                    case (int)MachState.IDLE:
                        PrinterMSString = "IDLE";
                        PrinterMSErrorStr = "";
                        break;
                    case (int)MachState.INIT:
                        PrinterMSString = "INITIALIZING";
                        break;
                    case (int)MachState.PRINTING:
                        PrinterMSString = "PRINTING JOB";
                        break;
                    case (int)MachState.OFF:
                        PrinterMSString = "OFF";
                        break;
                    case (int)MachState.PRINTING_REPORTS:
                        PrinterMSString = "PRINTING REPORTS";
                        break;
                    case (int)MachState.CANCEL:
                        PrinterMSString = "CANCELING JOB";
                        break;
                    case (int)MachState.IO_STALL:
                        PrinterMSString = "IO STALL";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("IOStallText") + Environment.NewLine;
                        break;
                    case (int)MachState.DRY_TIME_WAIT:
                        PrinterMSString = "DRY TIME WAIT";
                        break;
                    case (int)MachState.COVER_OPEN:
                        PrinterMSString = "COVER/DOOR OPEN [PEN CHANGE]";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("CoverOpenText") + Environment.NewLine;
                        break;
                    case (int)MachState.OUT_OF_MEDIA:
                        PrinterMSString = "OUT OF MEDIA (check status)";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("OutOfMediaText") + Environment.NewLine;
                        break;
                    case (int)MachState.BANNER_EJECT_NEEDED:
                        PrinterMSString = "BANNER EJECT NEEDED";
                        break;
                    case (int)MachState.BANNER_MISMATCH:
                        PrinterMSString = "BANNER MISMATCH";
                        break;
                    case (int)MachState.PHOTO_MISMATCH:
                        PrinterMSString = "PHOTO MISMATCH";
                        break;
                    case (int)MachState.DUPLEXER_MISMATCH:
                        PrinterMSString = "DUPLEX MISMATCH";
                        break;
                    case (int)MachState.MEDIA_JAM:
                        PrinterMSString = "MEDIA JAM";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("MediaJamText") + Environment.NewLine;
                        break;
                    case (int)MachState.CARR_STALL:
                        PrinterMSString = "CARRIAGE STALL";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("CrgStallText") + Environment.NewLine;
                        break;
                    case (int)MachState.PAPER_STALL:
                        PrinterMSString = "PAPER STALL";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("PaperStallText") + Environment.NewLine;
                        break;
                    case (int)MachState.PEN_FAILURE:
                        PrinterMSString = "PEN FAILURE";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("PenFailureText") + Environment.NewLine;
                        break;
                    case (int)MachState.SEVERE_ERROR:
                        PrinterMSString = "SEVERE HARD ERROR";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("SevereErrorText") + Environment.NewLine;
                        break;
                    case (int)MachState.POWERING_DOWN:
                        PrinterMSString = "POWERING DOWN";
                        break;
                    case (int)MachState.FP_TEST:
                        PrinterMSString = "FRONT PANEL TEST";
                        break;
                    case (int)MachState.DUPLEX_MISSING:
                        PrinterMSString = "DUPLEX MISSING";
                        break;
                    case (int)MachState.FULL_OUTPUT_BIN:
                        PrinterMSString = "OUTPUT BIN FULL";
                        break;
                    case (int)MachState.HALF_PRINTED:
                        break;
                    case (int)MachState.MANUAL_DUPLEX_BLOCK:
                        PrinterMSString = "MANUAL DUPLEX BLOCK";
                        break;
                    case (int)MachState.SERVICE_STALL:
                        PrinterMSString = "SERVICE STALL";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("ServiceStallText") + Environment.NewLine;
                        break;
                    case (int)MachState.OUT_OF_INK:
                        PrinterMSString = "OUT OF INK";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("OutOfInkText") + Environment.NewLine;
                        break;
                    case (int)MachState.PRINTING_PLOT:
                        break;
                    case (int)MachState.PUMP_STALL:
                        PrinterMSString = "PUMP STALL";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("PumpStallText") + Environment.NewLine;
                        break;
                    case (int)MachState.IN_SLEEP:
                        break;
                    case (int)MachState.DUPLEX_MOTOR_RECEDE_STALL:
                        PrinterMSString = "DUPLEX MISSING";
                        break;
                    case (int)MachState.REAR_TRAY_MISSING:
                        PrinterMSString = "REAR TRAY MISSING";
                        break;
                    case (int)MachState.PENS_NOT_LATCHED:
                        PrinterMSString = "PEN NOT LATCHED";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("NotLatchedText") + Environment.NewLine;
                        break;
                    case (int)MachState.PRINTING_JOB_BUNDLE:
                        break;
                    case (int)MachState.PRINTING_JOB:
                        break;
                    case (int)MachState.OUTPUT_TRAY:
                        PrinterMSString = "OUTPUT TRAY";
                        break;
                    case (int)MachState.MANUAL_FEED_BLOCK:
                        PrinterMSString = "MANUAL FEED BLOCK";
                        break;
                    case (int)MachState.REAR_FEED_BLOCK:
                        PrinterMSString = "REAR FEED BLOCK";
                        break;
                    case (int)MachState.TRAY2_OOP:
                        PrinterMSString = "TRAY 2 OUT OF PAPER";
                        break;
                    case (int)MachState.TRAY_LOCKED_ERROR:
                        PrinterMSString = "UNABLE LOAD LOCKED TRAY";
                        break;
                    case (int)MachState.NGENUINE_INK_ERROR:
                        PrinterMSString = "NON GENUINE HP INK";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("NonGenuineHPText") + Environment.NewLine;
                        break;
                    case (int)MachState.PPC_RESUME:
                        PrinterMSString = "PPC RESUME";
                        break;
                    case (int)MachState.PRINTING_BORDERLESS_JOB:
                        break;
                    case (int)MachState.PRINTING_BORDERED_JOB:
                        break;
                    case (int)MachState.PEN_CLEANING:
                        PrinterMSString = "PEN CLEANING";
                        break;
                    case (int)MachState.PEN_CHECKING:
                        PrinterMSString = "PEN CHECKING";
                        break;
                    case (int)MachState.DUPLEXER_INVALID:
                        PrinterMSString = "DUPLEXER INVALID";
                        break;
                    case (int)MachState.PICK_STALL:
                        PrinterMSString = "PICK STALL";
                        break;
                    case (int)MachState.MECH_ERROR:
                        PrinterMSString = "MECH ERROR";
                        break;
                    case (int)MachState.SUPPLY_FAILURE_ERROR:
                        PrinterMSString = "SUPPLY FAILURE";
                        PrinterMSErrorStr = LangRes[Module1.SelectedLanguage].GetString("SupplyFailureText") + Environment.NewLine;
                        break;
                    case (int)MachState.IDS_START_REQUIRED:
                        PrinterMSString = "IDS START REQUIRED";
                        break;
                    case (int)MachState.IDS_STARTUP:
                        PrinterMSString = "IDS STARTUP";
                        break;
                    case (int)MachState.IO_INSTALL:
                        PrinterMSString = "IO INSTALL";
                        break;
                    case (int)MachState.MEDIA_UPSIDE_DOWN:
                        PrinterMSString = "MEDIA UPSIDE DOWN";
                        break;
                    case (int)MachState.AIO_LANGUAGE_MENU:
                        PrinterMSString = "AIO LANGUAGE MENU";
                        break;
                }
                PrinterMSLabel.Text = PrinterMSString;
                // Beeps once per error episode. MSErrorSoundPlayed latches after the beep and is
                // reset only on a pass that has no error text, so polling the same error does not
                // beep again.
                if (string.IsNullOrEmpty(PrinterMSErrorStr) && (String.Equals(PrinterMSString, "PEN CHANGE") == false))
                    Module1.MSErrorSoundPlayed = false;
                else
                {
                    if (!Module1.MSErrorSoundPlayed)
                    {
                        //play error sound
                        SystemSounds.Beep.Play();
                        Module1.MSErrorSoundPlayed = true;
                    }
                }

                // IDLE stops the blink timer and shows the label in white. Any other state starts
                // the timer and switches the label to the second color.
                if (Ms == (int)MachState.IDLE)
                {
                    MSBlinkTimer.Enabled = false;
                    FirstColor = Color.White;
                    PrinterMSLabel.ForeColor = FirstColor;

                    PrinterMSLabel.Visible = true;
                }
                else
                {
                    MSBlinkTimer.Enabled = true;
                    SecondColor = Color.FromArgb(204, 204, 2);
                    PrinterMSLabel.ForeColor = SecondColor;
                }
            }
            return (Ms);
        }

        //check for supported printer
        public bool Printer_GetPrinterName(bool ReadDevID)
        {
            // Cuts the MFG, MDL, DES and SN values out of the device ID, each ending at the next
            // ';'. PrinterName joins the manufacturer and model, so "MFG:Ab;MDL:Cd;" gives "AbCd".
            // An empty device ID sets every field to "Unknown" or "unknown". An unsupported name
            // shows the wrong-printer text and disables the selection, status, ID, service and
            // Advanced pages. A supported one enables the selection, status, ID and service pages.
            // The result is true only when the ID was present and the printer is supported.
            int i;

            if (ReadDevID)
            {
                GetDeviceID(ref PrinterDevIDStr);
            }

            if(!(string.IsNullOrEmpty(PrinterDevIDStr)))
            {
                string ReturnStr;
    
                int p = PrinterDevIDStr.IndexOf("MFG:", 0) + 4;
                ReturnStr = (PrinterDevIDStr.Substring(p));
                int u = ReturnStr.IndexOf(";", 0);
                ReturnStr = ReturnStr.Substring(0, u);
                PrinterMfgStr = string.Copy(ReturnStr);

                p = PrinterDevIDStr.IndexOf("MDL:", 0) + 4;
                ReturnStr = (PrinterDevIDStr.Substring(p));

                int u2 = ReturnStr.IndexOf(";", 0);
                ReturnStr = ReturnStr.Substring(0, u2);
                PrinterModelStr = string.Copy(ReturnStr);


                PrinterName = PrinterMfgStr + PrinterModelStr;

                p = PrinterDevIDStr.IndexOf("DES:", 0) + 4;
                // PrinterDesStr first receives everything after "DES:" and is then cut at the
                // first ';' of that remainder.
                PrinterDesStr = ReturnStr = (PrinterDevIDStr.Substring(p));
                u = ReturnStr.IndexOf(";", 0);
                PrinterDesStr = PrinterDesStr.Substring(0, u);

                p = PrinterDevIDStr.IndexOf("SN:", 0) + 3;
                PrinterSerialNumStr = ReturnStr = (PrinterDevIDStr.Substring(p));
                i = ReturnStr.IndexOf(";", 0);
                PrinterSerialNumStr = PrinterSerialNumStr.Substring(0, i);

                // i is reused as the result flag; 1 converts to true and 0 to false at the return.
                i = 1;

            }
            else
            {
                PrinterMfgStr = "Unknown";
                PrinterModelStr = "Unknown";
                PrinterDesStr = "Unknown";
                PrinterSerialNumStr = "Unknown";
                PrinterName = "unknown";

                i = 0;
            }

            // Run in both branches, so an empty device ID ("unknown" name) also takes the
            // unsupported path and locks the pages.
            if(!(Printer_DetectSupportedPrinter()))
            {
                PrinterNameLabel.Text = LangRes[Module1.SelectedLanguage].GetString("WrongPrinterText") + "- " + PrinterName;
                SerialNumberLabel.Text = "unknown";
                PrinterSelectTabPage.Enabled = false;
                AdvancedTabPage.Enabled = false;
                StatusTabPage.Enabled = false;
                PrinterIDTabPage.Enabled = false;
                ServiceTabPage.Enabled = false;
                AdvancedTabPage.Enabled = false;
                i = 0;
            }
            else
            {//if supported printer is found, listed printers can be chosen and to status menu access is allowed
                PrinterNameLabel.Text = PrinterName;
                SerialNumberLabel.Text = "Ser# " + PrinterSerialNumStr;
                PrinterSelectTabPage.Enabled = true;
                StatusTabPage.Enabled = true;
                PrinterIDTabPage.Enabled = true;
                ServiceTabPage.Enabled = true;
            }
            return (Convert.ToBoolean(i));
        }


        //check printhead status
        public bool Printer_GetPrintheadStatus(bool ReadDevID)
        {
            // Decodes six 8-digit hex groups from the ";S:" status into printhead fields for KY
            // and MC and into cartridge fields for K, C, M and Y. Offsets count from p, the colon
            // after "S". The printhead groups start at p+20 and p+28, the cartridges at p+36,
            // p+44, p+52 and p+60. Within a group, digits 0-1 are the type and digit 4 holds
            // health in bits 2-3. For a cartridge, digit 3 holds the level trigger in its low
            // three bits, digit 5 the OEM field in bits 1-2, and digits 6-7 the level from 0 to
            // 255. The result is false only when there is no device ID.
            bool Return = true;

            if (ReadDevID)
            {
                GetDeviceID(ref PrinterDevIDStr);
            }

            if (!(string.IsNullOrEmpty(PrinterDevIDStr)))
            {
                int p;
                string SmaStr;

                // If ";S:" starts at index 40, p is 42, and the KY group is the eight characters
                // from index 62.
                p = PrinterDevIDStr.IndexOf(";S:", 0) + 2;

                //KY Printhead Data
                SmaStr = PrinterDevIDStr.Substring(p + 20, 8);

                string PrinterPenHealthStr1 = SmaStr.Substring(4, 1);
                // Shift binds tighter than &, so this is (digit >> 2) & 3. Digit 'C' (12) gives
                // health 3, and '4' gives 1.
                KY_PenHealth = int.Parse(PrinterPenHealthStr1, System.Globalization.NumberStyles.AllowHexSpecifier) >> 2 & 3;

                string PrinterPenTypeStr1 = SmaStr.Substring(0, 2);
                KY_PenType = int.Parse(PrinterPenTypeStr1, System.Globalization.NumberStyles.AllowHexSpecifier);



                //MC Printhead Data

                p = PrinterDevIDStr.IndexOf(";S:", 0) + 2;
                SmaStr = PrinterDevIDStr.Substring(p + 28, 8);

                string PrinterPenHealthStr2 = SmaStr.Substring(4, 1);
                MC_PenHealth = int.Parse(PrinterPenHealthStr2, System.Globalization.NumberStyles.AllowHexSpecifier) >> 2 & 3;

                string PrinterPenTypeStr2 = SmaStr.Substring(0, 2);
                MC_PenType = int.Parse(PrinterPenTypeStr2, System.Globalization.NumberStyles.AllowHexSpecifier);


                //Black Cart Data
                p = PrinterDevIDStr.IndexOf(";S:", 0) + 2;
                SmaStr = PrinterDevIDStr.Substring(p + 36, 8);

                string PrinterInkLevelStr1 = SmaStr.Substring(6, 2);
                // Two hex digits give the raw level: "64" is 100 and "FF" is 255.
                K_inkLevel = int.Parse(PrinterInkLevelStr1, System.Globalization.NumberStyles.AllowHexSpecifier);

                string PrinterInkOEMFieldStr1 = SmaStr.Substring(5, 1);
                // Bits 1-2 of digit 5: 'E' (14) gives (14 >> 1) & 3 = 3.
                K_inkOEMField = int.Parse(PrinterInkOEMFieldStr1, System.Globalization.NumberStyles.AllowHexSpecifier) >> 1 & 3;

                string PrinterInkhealthStr1 = SmaStr.Substring(4, 1);
                K_InkHealth = int.Parse(PrinterInkhealthStr1, System.Globalization.NumberStyles.AllowHexSpecifier) >> 2 & 3;

                string PrinterInkLevelTrigStr1 = SmaStr.Substring(3, 1);
                // Only the low three bits of digit 3 are kept: '9' (1001) gives 1.
                K_inkLevelTrig = int.Parse(PrinterInkLevelTrigStr1, System.Globalization.NumberStyles.AllowHexSpecifier) & 7;

                string PrinterInkTypeStr1 = SmaStr.Substring(0, 2);
                K_InkType = int.Parse(PrinterInkTypeStr1, System.Globalization.NumberStyles.AllowHexSpecifier);


                //Cyan Cart Data
                p = PrinterDevIDStr.IndexOf(";S:", 0) + 2;
                SmaStr = PrinterDevIDStr.Substring(p + 44, 8);

                string PrinterInkLevelStr2 = SmaStr.Substring(6, 2);
                C_inkLevel = int.Parse(PrinterInkLevelStr2, System.Globalization.NumberStyles.AllowHexSpecifier);

                string PrinterInkOEMFieldStr2 = SmaStr.Substring(5, 1);
                C_inkOEMField = int.Parse(PrinterInkOEMFieldStr2, System.Globalization.NumberStyles.AllowHexSpecifier) >> 1 & 3;

                string PrinterInkhealthStr2 = SmaStr.Substring(4, 1);
                C_InkHealth = int.Parse(PrinterInkhealthStr2, System.Globalization.NumberStyles.AllowHexSpecifier) >> 2 & 3;

                string PrinterInkLevelTrigStr2 = SmaStr.Substring(3, 1);
                C_inkLevelTrig = int.Parse(PrinterInkLevelTrigStr2, System.Globalization.NumberStyles.AllowHexSpecifier) & 7;

                string PrinterInkTypeStr2 = SmaStr.Substring(0, 2);
                C_InkType = int.Parse(PrinterInkTypeStr2, System.Globalization.NumberStyles.AllowHexSpecifier);


                //Magenta Cart Data
                p = PrinterDevIDStr.IndexOf(";S:", 0) + 2;
                SmaStr = PrinterDevIDStr.Substring(p + 52, 8);

                string PrinterInkLevelStr3 = SmaStr.Substring(6, 2);
                M_inkLevel = int.Parse(PrinterInkLevelStr3, System.Globalization.NumberStyles.AllowHexSpecifier);

                string PrinterInkOEMFieldStr3 = SmaStr.Substring(5, 1);
                M_inkOEMField = int.Parse(PrinterInkOEMFieldStr3, System.Globalization.NumberStyles.AllowHexSpecifier) >> 1 & 3;

                string PrinterInkhealthStr3 = SmaStr.Substring(4, 1);
                M_InkHealth = int.Parse(PrinterInkhealthStr3, System.Globalization.NumberStyles.AllowHexSpecifier) >> 2 & 3;

                string PrinterInkLevelTrigStr3 = SmaStr.Substring(3, 1);
                M_inkLevelTrig = int.Parse(PrinterInkLevelTrigStr3, System.Globalization.NumberStyles.AllowHexSpecifier) & 7;

                string PrinterInkTypeStr3 = SmaStr.Substring(0, 2);
                M_InkType = int.Parse(PrinterInkTypeStr3, System.Globalization.NumberStyles.AllowHexSpecifier);

                //Yellow Cart Data
                p = PrinterDevIDStr.IndexOf(";S:", 0) + 2;
                SmaStr = PrinterDevIDStr.Substring(p + 60, 8);

                string PrinterInkLevelStr4 = SmaStr.Substring(6, 2);
                Y_inkLevel = int.Parse(PrinterInkLevelStr4, System.Globalization.NumberStyles.AllowHexSpecifier);

                string PrinterInkOEMFieldStr4 = SmaStr.Substring(5, 1);
                Y_inkOEMField = int.Parse(PrinterInkOEMFieldStr4, System.Globalization.NumberStyles.AllowHexSpecifier) >> 1 & 3;

                string PrinterInkhealthStr4 = SmaStr.Substring(4, 1);
                Y_InkHealth = int.Parse(PrinterInkhealthStr4, System.Globalization.NumberStyles.AllowHexSpecifier) >> 2 & 3;

                string PrinterInkLevelTrigStr4 = SmaStr.Substring(3, 1);
                Y_inkLevelTrig = int.Parse(PrinterInkLevelTrigStr4, System.Globalization.NumberStyles.AllowHexSpecifier) & 7;

                string PrinterInkTypeStr4 = SmaStr.Substring(0, 2);
                Y_InkType = int.Parse(PrinterInkTypeStr4, System.Globalization.NumberStyles.AllowHexSpecifier);
                
            }
            else
            {
                Return = false;
            }
            return (Return);
        }

        //function that determines whether a valid printer is found (only currently works for TORVABEX).
        public bool Printer_DetectSupportedPrinter()
        {
            // Compares PrinterName with the literal exactly and case-sensitively, so the result is
            // only as current as the last Printer_GetPrinterName call.
            if (!(string.Equals(PrinterName, "PrintcomiFP36")))
            {
                return false;
            }
            else
                return true;

        }

        /// <summary>
        /// Checks a network printer without touching the form's printer fields. The locals here
        /// shadow the fields with the same names, so the currently selected printer's name, model
        /// and serial stay as they were. MDL is looked for only after MFG is found, and SN only
        /// after MDL. The name can therefore match only when both MFG and MDL are present. On
        /// success the parameter receives a copy of the name; on failure it keeps its incoming
        /// value.
        /// </summary>
        public bool Printer_EthReadPrinterNameAndCheckForTORVABEX(string str_PrinterIPAddrStr, ref string str_PrinterNameParam)
        {
            int i;
            string SnmpReturnStr = null;
            string PrinterModelStr = "";
            string PrinterMfgStr = "";
            string PrinterSerialNumStr = "";
            string PrinterName = "";
            bool success = false;

            // The SNMP query fills SnmpReturnStr; a null or empty result skips all parsing and
            // returns false.
            SNMP_GetDeviceID(ref SnmpReturnStr, str_PrinterIPAddrStr);

            if (!(string.IsNullOrEmpty(SnmpReturnStr)))
            {
                i = SnmpReturnStr.IndexOf("MFG:", 0);

                if (i != -1)
                {
                    PrinterMfgStr = SnmpReturnStr.Substring(i + 4);
                    ushort u = (ushort)PrinterMfgStr.IndexOf(";", 0);
                    PrinterMfgStr = PrinterMfgStr.Substring(0, u);

                    i = SnmpReturnStr.IndexOf("MDL:", 0);
                    if (i != -1)
                    {
                        PrinterModelStr = SnmpReturnStr.Substring(i + 4);
                        ushort v = (ushort)PrinterModelStr.IndexOf(";", 0);
                        PrinterModelStr = PrinterModelStr.Substring(0, v);

                        PrinterName = PrinterMfgStr + PrinterModelStr;

                        i = SnmpReturnStr.IndexOf("SN:", 0);

                        if (i != -1)
                        {
                            PrinterSerialNumStr = SnmpReturnStr.Substring(i + 3);
                            ushort w = (ushort)PrinterSerialNumStr.IndexOf(";", 0);
                            PrinterSerialNumStr = PrinterSerialNumStr.Substring(0, w);
                        }
                    }
                }
                // True only for the supported name, which is handed back: every caller lists it
                // as "name > address".
                if (string.Equals(PrinterName, "PrintcomiFP36"))
                {
                    str_PrinterNameParam = string.Copy(PrinterName);
                    success = true;
                }
            }
            return (success);
        }


        //get OEM Status
        public bool Printer_GetOEMDevStatus(bool WaitForIdle, bool ReadDevID)
        {
            // Decodes the OEM status after ",17" in the ";Z:" section into error and media flags
            // shared with the rest of the form. It returns false, leaving all flags unchanged,
            // while the last machine state text is "INITIALIZING" or when there is no device ID.
            int i;
            string ResultStr;

            if (ReadDevID)
            {
                GetDeviceID(ref PrinterDevIDStr);
            }

            if (PrinterMSString == "INITIALIZING")
            {
                return (false);
            }

            if (!(string.IsNullOrEmpty(PrinterDevIDStr)))
            {
                int p;
                string WorkStr;
                string PrinterErrorCodeStr;
                string PrinterErrorCodeStr1;
                string PrinterErrorCodeStr2;
                string PrinterErrorCodeStr3;
                string PrinterStatusStr3;
                int ErrorCodes0;
                int ErrorCodes1;
                int ErrorCodes2;
                int ErrorCodes3;
                int PrinterStatus2;
                int PrinterStatus3;

                // p points at "Z:", so the ",17" search runs only from the ";Z:" section onward.
                p = PrinterDevIDStr.IndexOf(";Z:", 0) + 1;
                ResultStr = PrinterDevIDStr.Substring(p);
                i = ResultStr.IndexOf(",17", 0) + 3;
                WorkStr = ResultStr.Substring(i);

                // Digits 4-7 of WorkStr form a 16-bit code. Digit 4 is its highest nibble and
                // digit 7 its lowest, so ErrorNoMedia is bit 0 of ErrorCodeVal.
                PrinterErrorCodeStr = WorkStr.Substring(4, 4);
                ErrorCodeVal = (int.Parse(PrinterErrorCodeStr, System.Globalization.NumberStyles.AllowHexSpecifier));

                //Printer error codes
                PrinterErrorCodeStr3 = WorkStr.Substring(7, 1);
                ErrorCodes3 = (int.Parse(PrinterErrorCodeStr3, System.Globalization.NumberStyles.AllowHexSpecifier));
                // For WorkStr "002100A3", digit 7 '3' sets both no-media and skew. Digit 6 'A'
                // (1010) flags wrong ink for C and Y. ErrorCodeVal is 0xA3, which is 163.
                ErrorNoMedia = ErrorCodes3 & 1;
                ErrorSkewTolerance = (ErrorCodes3 >> 1) & 1;

                PrinterErrorCodeStr2 = WorkStr.Substring(6, 1);
                ErrorCodes2 = (int.Parse(PrinterErrorCodeStr2, System.Globalization.NumberStyles.AllowHexSpecifier));
                ErrorWrongInkCodeK = ErrorCodes2 & 1;
                ErrorWrongInkCodeC = (ErrorCodes2 >> 1) & 1;
                ErrorWrongInkCodeM = (ErrorCodes2 >> 2) & 1;
                ErrorWrongInkCodeY = (ErrorCodes2 >> 3) & 1;

                PrinterErrorCodeStr1 = WorkStr.Substring(5, 1);
                ErrorCodes1 = (int.Parse(PrinterErrorCodeStr1, System.Globalization.NumberStyles.AllowHexSpecifier));
                ErrorExpiredInkK = ErrorCodes1 & 1;
                ErrorExpiredInkC = (ErrorCodes1 >> 1) & 1;
                ErrorExpiredInkM = (ErrorCodes1 >> 2) & 1;
                ErrorExpiredInkY = (ErrorCodes1 >> 3) & 1;

                PrinterErrorCodeStr = WorkStr.Substring(4, 1);
                ErrorCodes0 = (int.Parse(PrinterErrorCodeStr, System.Globalization.NumberStyles.AllowHexSpecifier));
                ErrorRefilledInkK = ErrorCodes0 & 1;
                ErrorRefilledInkC = (ErrorCodes0 >> 1) & 1;
                ErrorRefilledInkM = (ErrorCodes0 >> 2) & 1;
                ErrorRefilledInkY = (ErrorCodes0 >> 3) & 1;

                //printer status
                PrinterStatusStr3 = WorkStr.Substring(3, 1);
                PrinterStatus3 = (int.Parse(PrinterStatusStr3, System.Globalization.NumberStyles.AllowHexSpecifier));
                // In the same example, digit 3 '1' sets only MediaInFrontTray.
                MediaInFrontTray = PrinterStatus3 & 1;
                WaitingForMediaInsert = (PrinterStatus3 >> 1) & 1;
                NoGripOnMedia = (PrinterStatus3 >> 2) & 1;
                MediaPreLoaded = (PrinterStatus3 >> 3) & 1;

                PrinterStatusStr3 = WorkStr.Substring(2, 1);
                PrinterStatus2 = (int.Parse(PrinterStatusStr3, System.Globalization.NumberStyles.AllowHexSpecifier));
                // Digit 2 '2' gives WaitingForMediaRemoval 0 and RearSheetFeederSKU 1, which
                // Printer GetPrinterID shows as " SF-SKU".
                WaitingForMediaRemoval = PrinterStatus2 & 1;
                RearSheetFeederSKU = (PrinterStatus2 >> 1) & 1;

                return true;

            }

            return false;
        }


        //Send command - currently via USB by default
        public unsafe bool Printer_SendCommand(sbyte* CmdStr)
        {
            // Sends a zero-terminated command only when the port refreshes, the printer is
            // supported and a fresh machine state read reports IDLE. The state read also updates
            // the state label, the sound latch and the blink timer. USB is tried when its radio
            // button is checked, otherwise Ethernet. With neither checked, or in any non-idle
            // state, nothing is sent and the result is false.
            bool Ret = false;

            if (App_RefreshPrinterPort() && Printer_DetectSupportedPrinter())
            {
                // The state read also refreshes PrinterDevIDStr, so later parsing without
                // ReadDevID sees this newer string.
                Printer_GetPrinterMS(true);//gets the current machine state

                if (Printer_MachineState == (int)MachState.IDLE)
                {
                    //USB is the default type for a printer connection
                    if (USBRadioButton.Checked)
                    {
                        Ret = USB_WriteCommandBytes(CmdStr);
                    }
                    //if printer is connected via ethernet then use the following to write to printer via TCP sockets
                    else if (EthRadioButton.Checked)
                    {
                        Ret = Socket_TCPSendData(CmdStr);
                    }

                }
            }
            return Ret;
        }

        /// <summary>
        /// Reads a reply of up to ExpectedSize bytes into a temporary buffer of ExpectedSize + 4
        /// bytes. On USB, a non-null command is sent first and its reply is read only if the send
        /// succeeds; a null command only reads. On Ethernet the socket call gets the command and
        /// handles the exchange itself. RespString is set to "" at the start, so every failure
        /// leaves it empty rather than stale.
        /// </summary>
        public unsafe bool Printer_GetResponse(ref string RespString, int ExpectedSize, sbyte* RespCmdStr)
        {
            byte* ReadBuffer;
            int Ret;

            bool bRet = false;
            RespString = "";

            // The four extra bytes leave room for the terminator written at index Ret. With
            // ExpectedSize 256 the buffer holds 260 bytes, and a full 256-byte reply ends with its
            // zero at index 256.
            ReadBuffer = (byte*)Module1.@new((uint)(ExpectedSize + 4));

            if (App_RefreshPrinterPort() && Printer_DetectSupportedPrinter())
            {
                Ret = 0;
                if (USBRadioButton.Checked)
                {
                    if (RespCmdStr != null)
                    {
                        if (Printer_SendCommand(RespCmdStr))
                        {
                            Ret = USB_ReadBytes(ReadBuffer, (uint)ExpectedSize);
                        }
                    }
                    else
                    {
                        Ret = USB_ReadBytes(ReadBuffer, (uint)ExpectedSize);
                    }
                }
                else if (EthRadioButton.Checked)
                {
                    Ret = Socket_TCPGetPrinterResponse(ReadBuffer, (uint)ExpectedSize, RespCmdStr);
                }

                if (Ret > 0)
                {
                    // The reply is zero-terminated before conversion; a zero byte inside the data
                    // also ends the string there.
                    ReadBuffer[Ret] = 0;
                    string TmpRespString = new string((sbyte*)ReadBuffer);
                    RespString = string.Copy(TmpRespString); 
                    bRet = true;
                }
            }

            // Runs whether or not a reply arrived, so the buffer is released on both paths.
            if (ReadBuffer != null)
            {
                Module1.delete(ReadBuffer);
            }
            return (bRet);
        }


        // The two wrappers below take the command as a managed string (see the command table in
        // stubs/README.md) and pass it on as a zero-terminated char string.
        public unsafe bool Printer_SendCommandStr(string CmdStr)
        {
            // Sized at one byte per character plus the terminating zero. The buffer lives only
            // until this method returns, which covers the synchronous send.
            sbyte* pCmdStr = stackalloc sbyte[CmdStr.Length + 1];
            SNMP_ConvertManagedStringToCharString(ref CmdStr, pCmdStr);
            return Printer_SendCommand(pCmdStr);
        }

        public unsafe bool Printer_GetResponseStr(string CmdStr, ref string RespString)
        {
            sbyte* pCmdStr = stackalloc sbyte[CmdStr.Length + 1];
            SNMP_ConvertManagedStringToCharString(ref CmdStr, pCmdStr);
            // Replies are capped at 256 bytes, then trimmed so labels and number parsing see no
            // surrounding whitespace or line endings.
            bool Ret = Printer_GetResponse(ref RespString, 256, pCmdStr);
            RespString = RespString.Trim();
            return Ret;
        }

        //firmware version, e.g. "1.2"
        public bool Printer_GetFirmwareVersion()
        {
            // The reply goes straight into FirmwareVersionStr; a failed query leaves it as "".
            return Printer_GetResponseStr("udw.fw.version;", ref FirmwareVersionStr);
        }

        //firmware flow, e.g. "F3". A flow below F3 is old firmware, which takes margins of +-25.
        public bool Printer_GetPrinterFlowRev()
        {
            int FlowNumber;

            if (!Printer_GetResponseStr("udw.fw.flow;", ref FlowVersionStr))
            {
                return false;
            }
            // True only for "F" followed by an integer below 3. "F2" gives true; "F3", "F" alone
            // and "G1" give false. A failed query returns before this line, so Oldmargin keeps its
            // previous value.
            Oldmargin = FlowVersionStr.StartsWith("F") && int.TryParse(FlowVersionStr.Substring(1), out FlowNumber) && (FlowNumber < 3);
            return true;
        }

        //svn revision of the firmware, -1 when there is none
        public int Printer_GetPrinterSvnRev()
        {
            string RespStr = "";
            int Revision;

            // A reply that is not an integer also gives -1, the same as a failed query.
            if (Printer_GetResponseStr("udw.fw.svn;", ref RespStr) && int.TryParse(RespStr, out Revision))
            {
                return Revision;
            }
            return -1;
        }

        public void Printer_GetMACAddress()
        {
            string RespStr = "";

            // The trimmed reply is shown as received, without reformatting.
            if (Printer_GetResponseStr("udw.net.mac;", ref RespStr))
                MacAddrLabel.Text = RespStr;
            else
                MacAddrLabel.Text = "?";
        }

        //IP address and subnet mask of the printer, asked over the current connection
        public void Printer_GetIPAddress()
        {
            // Both labels are cleared first, so a failed query leaves them blank instead of
            // showing an older printer's values.
            string RespStr = "";

            PrinterIPLabel.Text = "";
            PrinterSUBLabel.Text = "";
            if (Printer_GetResponseStr("udw.net.ip;", ref RespStr))
            {
                // The reply is split on single spaces: "a b" gives address "a" and mask "b". Extra
                // fields are ignored. Two spaces in a row would make the mask field empty.
                string[] Fields = RespStr.Split(' ');
                PrinterIPLabel.Text = Fields[0];
                if (Fields.Length > 1)
                {
                    PrinterSUBLabel.Text = Fields[1];
                }
            }
        }

        //Check whether machine state has changed
        public int Printer_WaitForStateChange(int CurrentState, int ExpectedState, uint TimeoutMilliSec)
        {
            // Polls the machine state only if it is still CurrentState and not already
            // ExpectedState; otherwise the first read is returned at once. Inside the loop only
            // the expected state or the timeout ends the wait, so a move to some third state keeps
            // polling. Each pass sleeps 100 ms and lets other UI events run through DoEvents. A
            // 5000 ms timeout allows about 50 passes, fewer when the reads are slow. The last
            // state read is returned.
            int RetMS = Printer_GetPrinterMS(true);

            if ((RetMS != ExpectedState) && (RetMS == CurrentState))
            {
                uint StartTime = Module1.GetTickCount();
                do
                {
                    RetMS = Printer_GetPrinterMS(true);
                    System.Windows.Forms.Application.DoEvents();
                    Module1.Sleep(100);
                } while ((Module1.GetTickCount() - StartTime) <= TimeoutMilliSec && RetMS != ExpectedState);
            }
            return RetMS;
        }

    }
}
