/*
 * Partial Form1 code that turns printer state into on-screen text and carries margins, advanced
 * settings, service commands and network settings between the form's controls, the printer and
 * text files under settingsPath. The status display reads the pen, ink and OEM status fields only
 * after the matching Printer_ call returns true, and it looks up every message in LangRes at the
 * index that App_LanguageChange stores in Module1.SelectedLanguage. Margins come from a
 * per-printer file named after the printer name and serial number, or from the printer as tenths,
 * and go back out of the up-down controls, again as tenths. The application list lives in three
 * combo boxes and is saved to AppList.txt, while each application's margins are kept as
 * name:left,top lines in the per-printer file. The file readers and the printer-response parsers
 * catch exceptions and show the message in a message box instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Resources;
using System.Security.Principal;

namespace TORVABEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Refreshes the status tab in three independent steps: part numbers picked by printer
        /// name, printhead and ink health from the pen and ink fields, and error and status
        /// messages from the OEM status flags. A label is written only by the step that owns it, so
        /// if a Printer_ call returns false, that step's labels keep whatever text they showed
        /// before.
        /// </summary>
        public void App_DisplayPrinterStatusInfo()
        {
            // display printhead model from printer-specific approved list
            if (string.Equals(PrinterName, "ZENDANEXIDP1001"))
            {
                // string.Equals compares ordinally and is case-sensitive, so PrinterName must
                // match a listed name exactly. Each branch fills all six labels: two printhead
                // part numbers and the K, Y, M and C ink part numbers.
                KY_PH_PartNumLabel.Text = "V-KD-TORVABEX-DKY";
                MC_PH_PartNumLabel.Text = "V-KD-TORVABEX-DMC";
                K_Ink_PartNumLabel.Text = "V-KD-TORVABEX-DB";
                Y_Ink_PartNumLabel.Text = "V-KD-TORVABEX-DY";
                M_Ink_PartNumLabel.Text = "V-KD-TORVABEX-DM";
                C_Ink_PartNumLabel.Text = "V-KD-TORVABEX-DC";
            }
            else if (string.Equals(PrinterName, "ZENDANEXIDP1002"))
            {
                KY_PH_PartNumLabel.Text = "V-KD-TORVABEX-KY";
                MC_PH_PartNumLabel.Text = "V-KD-TORVABEX-DMC";
                K_Ink_PartNumLabel.Text = "V-KD-TORVABEX-PB";
                Y_Ink_PartNumLabel.Text = "V-KD-TORVABEX-DY";
                M_Ink_PartNumLabel.Text = "V-KD-TORVABEX-DM";
                C_Ink_PartNumLabel.Text = "V-KD-TORVABEX-DC";
            }
            else if (string.Equals(PrinterName, "ZENDANEXIDP1003"))
            {
                KY_PH_PartNumLabel.Text = "V-KD-TORVABEX-PKY";
                MC_PH_PartNumLabel.Text = "V-KD-TORVABEX-PMC";
                K_Ink_PartNumLabel.Text = "V-KD-TORVABEX-PB";
                Y_Ink_PartNumLabel.Text = "V-KD-TORVABEX-PY";
                M_Ink_PartNumLabel.Text = "V-KD-TORVABEX-PM";
                C_Ink_PartNumLabel.Text = "V-KD-TORVABEX-PC";
            }
            else if (string.Equals(PrinterName, "ZENDANEXIDP1004"))
            {
                KY_PH_PartNumLabel.Text = "V-KD-TORVABEX-GKY";
                MC_PH_PartNumLabel.Text = "V-KD-TORVABEX-PMC";
                K_Ink_PartNumLabel.Text = "V-KD-TORVABEX-GPB";
                Y_Ink_PartNumLabel.Text = "V-KD-TORVABEX-PY";
                M_Ink_PartNumLabel.Text = "V-KD-TORVABEX-PM";
                C_Ink_PartNumLabel.Text = "V-KD-TORVABEX-PC";
            }
            else if (string.Equals(PrinterName, "PrintcomiFP36"))
            {
                KY_PH_PartNumLabel.Text = "PC-IFP36-KY";
                MC_PH_PartNumLabel.Text = "PC-IFP36-MC";
                K_Ink_PartNumLabel.Text = "PC-IFP36-PB";
                Y_Ink_PartNumLabel.Text = "PC-IFP36-DY";
                M_Ink_PartNumLabel.Text = "PC-IFP36-DM";
                C_Ink_PartNumLabel.Text = "PC-IFP36-DC";
            }
            else if (string.Equals(PrinterName, "WELMETOSDP800"))
            {
                KY_PH_PartNumLabel.Text = "PH1000-KY-DI";
                MC_PH_PartNumLabel.Text = "PH1000-MC-DI";
                K_Ink_PartNumLabel.Text = "DC-800BK";
                Y_Ink_PartNumLabel.Text = "DC-800Y";
                M_Ink_PartNumLabel.Text = "DC-800M";
                C_Ink_PartNumLabel.Text = "DC-800C";
            }
            else if (string.Equals(PrinterName, "WELMETOSDP810"))
            {
                KY_PH_PartNumLabel.Text = "PH1000-PKY-DI";
                MC_PH_PartNumLabel.Text = "PH1000-PMC-DI";
                K_Ink_PartNumLabel.Text = "DC-800BK";
                Y_Ink_PartNumLabel.Text = "DC-810Y";
                M_Ink_PartNumLabel.Text = "DC-810M";
                C_Ink_PartNumLabel.Text = "DC-810C";
            }
            else if (string.Equals(PrinterName, "WELMETOSDP820"))
            {
                KY_PH_PartNumLabel.Text = "DC-820KY";
                MC_PH_PartNumLabel.Text = "DC-820MC";
                K_Ink_PartNumLabel.Text = "DC-820BK";
                Y_Ink_PartNumLabel.Text = "DC-820Y";
                M_Ink_PartNumLabel.Text = "DC-820M";
                C_Ink_PartNumLabel.Text = "DC-820C";
            }
            else
            {
                // Any printer name not in the list shows "?" in all six part-number labels instead
                // of leaving the previous printer's numbers on screen.
                KY_PH_PartNumLabel.Text = "?";
                MC_PH_PartNumLabel.Text = "?";
                K_Ink_PartNumLabel.Text = "?";
                Y_Ink_PartNumLabel.Text = "?";
                M_Ink_PartNumLabel.Text = "?";
                C_Ink_PartNumLabel.Text = "?";
            }

            // printhead supply
            if (Printer_GetPrintheadStatus(true))
            {
                // KY PH: is it healthy
                switch (KY_PenType)
                {
                    // Both missing pen types take precedence over health, so a missing KY
                    // printhead shows the missing text whatever KY_PenHealth holds.
                    case (int)CPenType.ePt_HD_Missing:
                    case (int)CPenType.ePt_FD_Missing:
                        KYPenHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("MissingText");
                        break;
                    default:
                        // Health is read only for a pen that is present. A health value matching
                        // none of the four cases writes nothing, so the label keeps its earlier
                        // text.
                        switch (KY_PenHealth)
                        {
                            case (int)CPenHealth.PH_HEALTH_OK:
                                KYPenHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("OKText");
                                break;
                            case (int)CPenHealth.PH_HEALTH_WARNING:
                                KYPenHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("FairText");
                                break;
                            case (int)CPenHealth.PH_HEALTH_INCORRECT:  // value 2
                                KYPenHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("IncorrectText");
                                break;
                            case (int)CPenHealth.PH_HEALTH_BAD:
                                KYPenHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("BadText");
                                break;
                        }
                        break;
                }

                // MC PH: is it healthy
                switch (MC_PenType)
                {
                    // Same logic as the KY printhead, applied to the MC pen fields and label.
                    case (int)CPenType.ePt_HD_Missing:
                    case (int)CPenType.ePt_FD_Missing:
                        MCPenHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("MissingText");
                        break;
                    default:
                        // The explicit default case here does nothing, so an unmatched health
                        // value again leaves the label unchanged.
                        switch (MC_PenHealth)
                        {
                            case (int)CPenHealth.PH_HEALTH_OK:
                                MCPenHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("OKText");
                                break;
                            case (int)CPenHealth.PH_HEALTH_WARNING:
                                MCPenHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("FairText");
                                break;
                            case (int)CPenHealth.PH_HEALTH_INCORRECT:  // value 2
                                MCPenHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("IncorrectText");
                                break;
                            case (int)CPenHealth.PH_HEALTH_BAD:
                                MCPenHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("BadText");
                                break;
                            default:
                                break;
                        }
                        break;
                }

                // K INK: missing or installed and healthy
                if (K_InkType == (int)CInkType.eIt_Missing)
                {
                    // A missing cartridge has no level to show, so the level label gets "xx" in
                    // place of a percentage.
                    KInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("MissingText");
                    KInkLevelLabel.Text = "xx";
                }
                else
                {
                    // Ink health is mapped only for an installed cartridge; a value outside the
                    // four listed cases leaves the health label as it was, though the level below
                    // is still written.
                    switch (K_InkHealth)
                    {
                        case (int)CInkHealth.IH_HEALTH_OK:
                            KInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("OKText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_INVALID:
                            KInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("DontUseText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_INCORRECT:
                            KInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("IncorrectText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_FAILED:
                            KInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("FailedText");
                            break;
                    }
                    // The level is written with a leading space and a percent sign, so K_inkLevel
                    // 42 shows " 42%".
                    KInkLevelLabel.Text = " " + K_inkLevel + "%";
                }

                // C INK: missing or installed and healthy
                if (C_InkType == (int)CInkType.eIt_Missing)
                {
                    // The C, M and Y cartridges below repeat the K logic with their own fields and
                    // labels.
                    CInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("MissingText");
                    CInkLevelLabel.Text = "xx";
                }
                else
                {
                    switch (C_InkHealth)
                    {
                        case (int)CInkHealth.IH_HEALTH_OK:
                            CInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("OKText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_INVALID:
                            CInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("DontUseText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_INCORRECT:
                            CInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("IncorrectText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_FAILED:
                            CInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("FailedText");
                            break;
                    }
                    // For example, C_inkLevel 7 shows " 7%".
                    CInkLevelLabel.Text = " " + C_inkLevel + "%";
                }

                // M INK: missing or installed and healthy
                if (M_InkType == (int)CInkType.eIt_Missing)
                {
                    MInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("MissingText");
                    MInkLevelLabel.Text = "xx";
                }
                else
                {
                    switch (M_InkHealth)
                    {
                        case (int)CInkHealth.IH_HEALTH_OK:
                            MInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("OKText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_INVALID:
                            MInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("DontUseText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_INCORRECT:
                            MInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("IncorrectText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_FAILED:
                            MInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("FailedText");
                            break;
                    }
                    MInkLevelLabel.Text = " " + M_inkLevel + "%";
                }

                // Y INK: missing or installed and healthy
                if (Y_InkType == (int)CInkType.eIt_Missing)
                {
                    YInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("MissingText");
                    YInkLevelLabel.Text = "xx";
                }
                else
                {
                    switch (Y_InkHealth)
                    {
                        case (int)CInkHealth.IH_HEALTH_OK:
                            YInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("OKText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_INVALID:
                            YInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("DontUseText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_INCORRECT:
                            YInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("IncorrectText");
                            break;
                        case (int)CInkHealth.IH_HEALTH_FAILED:
                            YInkHealthLabel.Text = LangRes[Module1.SelectedLanguage].GetString("FailedText");
                            break;
                    }
                    YInkLevelLabel.Text = " " + Y_inkLevel + "%";
                }

            }

            
            // printer messages 

            string printErrorInfo = "";
            // Both message strings start empty, so a status reply with no flags set clears both
            // labels instead of leaving old messages.
            string printStatusInfo = "";
            if (Printer_GetOEMDevStatus(false, false))
            {
                // When ErrorCodeVal is 0, none of the error flags are examined and the error label
                // ends up empty even if a flag field is nonzero.
                if (ErrorCodeVal != 0)  // if printer not 'ok', check known OEM error flags
                {
                    // Each set error condition appends its localized text and a newline, so the
                    // label shows one line per problem in this fixed order: media, skew,
                    // non-approved ink, expired ink, refilled ink.
                    if (ErrorNoMedia != 0)
                    {
                        printErrorInfo += LangRes[Module1.SelectedLanguage].GetString("String_NoMedia") + Environment.NewLine;
                    }

                    if (ErrorSkewTolerance != 0)
                    {
                        printErrorInfo += LangRes[Module1.SelectedLanguage].GetString("String_SkewError") + Environment.NewLine;
                    }

                    // The three ink checks share one pattern: one localized line followed by the
                    // letter of each affected colour in K, C, M, Y order. For example, with the
                    // wrong-ink flags for K and Y set, the line is the NonApprovInkText string
                    // followed by " K Y".
                    if ((ErrorWrongInkCodeK != 0) || (ErrorWrongInkCodeC != 0) || (ErrorWrongInkCodeM != 0) || (ErrorWrongInkCodeY != 0))
                    {
                        printErrorInfo += LangRes[Module1.SelectedLanguage].GetString("NonApprovInkText");
                        if (ErrorWrongInkCodeK != 0)
                            printErrorInfo += " K";
                        if (ErrorWrongInkCodeC != 0)
                            printErrorInfo += " C";
                        if (ErrorWrongInkCodeM != 0)
                            printErrorInfo += " M";
                        if (ErrorWrongInkCodeY != 0)
                            printErrorInfo += " Y";
                        printErrorInfo += Environment.NewLine;
                    }
                    // Expired-ink line, built the same way from the four ErrorExpiredInk flags.
                    if ((ErrorExpiredInkK != 0) || (ErrorExpiredInkC != 0) || (ErrorExpiredInkM != 0) || (ErrorExpiredInkY != 0))
                    {
                        printErrorInfo += LangRes[Module1.SelectedLanguage].GetString("ExpiredInkErrorText");
                        if (ErrorExpiredInkK != 0)
                            printErrorInfo += " K";
                        if (ErrorExpiredInkC != 0)
                            printErrorInfo += " C";
                        if (ErrorExpiredInkM != 0)
                            printErrorInfo += " M";
                        if (ErrorExpiredInkY != 0)
                            printErrorInfo += " Y";
                        printErrorInfo += Environment.NewLine;
                    }
                    // Refilled-ink line, built the same way from the four ErrorRefilledInk flags.
                    if ((ErrorRefilledInkK != 0) || (ErrorRefilledInkC != 0) || (ErrorRefilledInkM != 0) || (ErrorRefilledInkY != 0))
                    {
                        printErrorInfo += LangRes[Module1.SelectedLanguage].GetString("RefilledInkText");
                        if (ErrorRefilledInkK != 0)
                            printErrorInfo += " K";
                        if (ErrorRefilledInkC != 0)
                            printErrorInfo += " C";
                        if (ErrorRefilledInkM != 0)
                            printErrorInfo += " M";
                        if (ErrorRefilledInkY != 0)
                            printErrorInfo += " Y";
                        printErrorInfo += Environment.NewLine;
                    }

                }

                // The status flags are checked whatever ErrorCodeVal holds, so media-handling
                // messages appear both with and without an error. Each set flag adds one line.
                if (MediaInFrontTray != 0)
                {
                    printStatusInfo += LangRes[Module1.SelectedLanguage].GetString("String_FrontTrayMediaDetected") + Environment.NewLine;
                }

                if (WaitingForMediaInsert != 0)
                {
                    printStatusInfo += LangRes[Module1.SelectedLanguage].GetString("String_WaitingForMedia") + Environment.NewLine;
                }

                if (NoGripOnMedia != 0)
                {
                    printStatusInfo += LangRes[Module1.SelectedLanguage].GetString("String_NoGripOnMedia") + Environment.NewLine;
                }

                if (MediaPreLoaded != 0)
                {
                    printStatusInfo += LangRes[Module1.SelectedLanguage].GetString("String_Preloaded") + Environment.NewLine;
                }

                if (WaitingForMediaRemoval != 0)
                {
                    printStatusInfo += LangRes[Module1.SelectedLanguage].GetString("String_WaitForMediaRemoval") + Environment.NewLine;
                }

                // Both labels are assigned only inside the successful OEM status branch; a failed
                // call leaves the last messages on screen.
                PrinterErrorInfoLabel.Text = printErrorInfo;
                PrinterStatusInfoLabel.Text = printStatusInfo;
            }
        }


        /// <summary>
        /// Loads the left and top margins for the application named in AppListComboBox and shows
        /// them in the margin labels. When the argument is true, it also copies them into the
        /// up-down controls. It returns true only when the two fixed entries matched or a matching
        /// line was found in the per-printer file. The U1 attributes marshal the bool as a single
        /// byte when the method is reached through interop.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool App_LoadMarginsFromFile([MarshalAs(UnmanagedType.U1)] bool bool_LoadToPrinterMarginField)
        {
            // Fixed margins for the two built-in application names, which are answered in code
            // without opening any file.
            double alignment_margin = 5.0;
            double laserjet_left = 4.2;
            double laserjet_top = 4.9;
            bool returnValue;

            string buffer = null;
            StreamReader sr = null;

            returnValue = false;

            try
            {
                // The labels are cleared first, so any path that finds no margins leaves them
                // blank instead of showing the previous application's values.
                LeftMarginValLabel.Text = "";
                TopMarginValLabel.Text = "";

                // The two fixed names are compared ordinally and return at once, before the
                // per-printer file name is even built.
                if (String.Equals(AppListComboBox.Text, "Alignment/Druckkopfausrichtung"))
                {
                    LeftMarginValLabel.Text = "5.0";
                    TopMarginValLabel.Text = "5.0";
                    if (bool_LoadToPrinterMarginField)
                    {
                        LeftMarginUpDown.Value = (decimal)alignment_margin;
                        TopMarginUpDown.Value = (decimal)alignment_margin;
                    }
                    returnValue = true;
                    return returnValue;
                }

                if (String.Equals(AppListComboBox.Text, "Laserjet"))
                {
                    LeftMarginValLabel.Text = "4.2";
                    TopMarginValLabel.Text = "4.9";
                    if (bool_LoadToPrinterMarginField)
                    {
                        LeftMarginUpDown.Value = (decimal)laserjet_left;
                        TopMarginUpDown.Value = (decimal)laserjet_top;
                    }
                    returnValue = true;
                    return returnValue;
                }

                //build margins filename
                string settings_file_name = "";

                // The per-printer file is settingsPath followed by the printer name, an
                // underscore, the serial number and ".txt". For example, name P and serial 123
                // give settingsPath + "P_123.txt". App_SaveMarginsToFile builds the same name, so
                // the two stay in step.
                settings_file_name = settingsPath + PrinterName + "_" + PrinterSerialNumStr + ".txt";// printer files

                if (File.Exists(settings_file_name))
                {

                    // sr is declared outside the try block so that the catch can close it if
                    // reading or parsing throws.
                    sr = new StreamReader(settings_file_name);

                    returnValue = false;

                    // Lines are read until one matches. Reaching the end of the file (ReadLine
                    // returns null) or a blank line ends the search with returnValue still false,
                    // after telling the user no margin entry was found.
                    while (!returnValue)
                    {
                        buffer = sr.ReadLine();
                        if (string.IsNullOrEmpty(buffer))
                        {
                            MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("String_MarginEntry"), MessageBoxCaption + ": Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            break;
                        }

                        //searching for matching field in the text file
                        int colonPosition = buffer.IndexOf(":", 0);
                        // A line without a colon cannot be an entry and is skipped. Otherwise, the
                        // part before the first colon must equal the combo text exactly, including
                        // case, for the line to match.
                        if (colonPosition >= 0)
                        {
                            string bufferSubstring = buffer.Substring(0, colonPosition);
                            if (String.Equals(AppListComboBox.Text, bufferSubstring))
                            {
                                returnValue = true;
                            }
                        }

                    } // end while

                    // On a match, buffer still holds the matching line because the loop exits
                    // right after setting returnValue.
                    if (returnValue)
                    {
                        int fieldSeparatorPosition = buffer.IndexOf(":", 0);
                        // Everything after the first colon is the margin pair, trimmed, for
                        // example "42,49" from "App:42,49".
                        string recStr = buffer.Substring(fieldSeparatorPosition + 1).Trim();

                        int index = recStr.IndexOf(",", 0);
                        // The values are stored in the file as whole tenths. A pair without a
                        // comma gives index -1, so Substring throws and the catch reports it with
                        // returnValue already true; a non-integer value fails in int.Parse the
                        // same way.
                        float lMargin = int.Parse(recStr.Substring(0, index));
                        float tMargin = int.Parse(recStr.Substring(index + 1));

                        // in inches
                        lMargin = lMargin / 10f;
                        // F1 always shows one decimal, so 5 appears as "5.0".
                        LeftMarginValLabel.Text = "" + lMargin.ToString("F1"); // decimal with 1 decimals

                        tMargin = tMargin / 10f;
                        TopMarginValLabel.Text = "" + tMargin.ToString("F1"); // decimal with 1 decimals


                        // Setting an up-down Value outside its Minimum and Maximum throws
                        // ArgumentOutOfRangeException, which the catch below turns into a message
                        // box.
                        if (bool_LoadToPrinterMarginField)
                        {
                            LeftMarginUpDown.Value = (decimal)lMargin;
                            TopMarginUpDown.Value = (decimal)tMargin;
                        }
                    }


                    //closing file
                    sr.Close();

                }
                else
                {
                    // With no per-printer file, the user is told there are no application entries
                    // and the method returns false.
                    MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("String_NoAppEntries"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

            } // end try
            catch (Exception err)
            {
                // Exceptions from reading, parsing or setting the controls end up here; the reader
                // is closed if it was opened.
                MessageBox.Show(err.Message, LangRes[Module1.SelectedLanguage].GetString("ExceptionError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (sr != null)
                    sr.Close();
            }

            // Reached after the file path. The fixed-entry paths have already returned true.
            return returnValue;
        }


        /// <summary>
        /// Read the left and top margins from the printer. The printer gives them in tenths,
        /// "left,top", e.g. "42,49" for 4.2 and 4.9.
        /// </summary>
        public bool App_GetMarginsFromPrinter()
        {
            // Unlike App_LoadMarginsFromFile, this always copies the values into the up-down
            // controls as well as the labels.
            string RespStr = "";
            bool returnValue = false;

            // Labels are cleared before asking, so a printer that does not answer leaves them
            // blank.
            LeftMarginValLabel.Text = "";
            TopMarginValLabel.Text = "";
            try
            {
                if (Printer_GetResponseStr("udw.margin.get;", ref RespStr))
                {
                    // A reply of "42,49" splits at the first comma into 42 and 49, giving 4.2 and
                    // 4.9. A reply without a comma makes Substring throw, and the catch reports
                    // it.
                    int index = RespStr.IndexOf(",", 0);
                    float lMargin = int.Parse(RespStr.Substring(0, index)) / 10f;
                    float tMargin = int.Parse(RespStr.Substring(index + 1)) / 10f;

                    LeftMarginValLabel.Text = "" + lMargin.ToString("F1");
                    TopMarginValLabel.Text = "" + tMargin.ToString("F1");
                    // A value outside the up-down's range throws here after the labels are already
                    // set; returnValue then stays false.
                    LeftMarginUpDown.Value = (decimal)lMargin;
                    TopMarginUpDown.Value = (decimal)tMargin;
                    returnValue = true;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, LangRes[Module1.SelectedLanguage].GetString("ExceptionError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return returnValue;
        }

        /// <summary>
        /// Write the margins of the up-downs to the printer, in tenths: 1 the left margin, 2 the
        /// top margin, 3 both. True when the printer took them.
        /// </summary>
        public bool App_SetMarginsToPrinter(int int_MarginSelect)
        {
            // The result starts true so that a selector other than 1, 2 or 3 sends nothing and
            // reports success.
            bool returnValue = true;

            if ((int_MarginSelect == 1) || (int_MarginSelect == 3))
            {
                // The up-down value is multiplied by 10 and truncated by the int cast: 4.2 is sent
                // as 42, and 4.25 would be sent as 42 too.
                returnValue = Printer_SendCommandStr("udw.margin.set_left " + (int)(LeftMarginUpDown.Value * 10) + ";");
            }
            // The top margin is sent only if the left one, when requested, was accepted, so
            // selector 3 stops after a failed left margin.
            if (returnValue && ((int_MarginSelect == 2) || (int_MarginSelect == 3)))
            {
                returnValue = Printer_SendCommandStr("udw.margin.set_top " + (int)(TopMarginUpDown.Value * 10) + ";");
            }
            if (!returnValue)
            {
                // One not-ready message covers a failure of either command.
                MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("String_PrinterNotReady"), MessageBoxCaption);
            }
            return returnValue;
        }


        /// <summary>
        /// Save margin values into text file
        /// </summary>
        public void App_SaveMarginsToFile()
        {
            // Margins are written to the file in tenths, the same unit App_LoadMarginsFromFile
            // divides by 10 when reading.
            int increment = 10;  // 10  increment for text to in inches or 100 for text entry
            string settings_file_name = "";
            StreamWriter sw1 = null;
            StreamReader sr1 = null;

            try
            {

                // Nothing is saved, and nothing is reported, when no application is selected in
                // the save list or when the printer name or serial number is the string "unknown",
                // since either would produce a file named after that placeholder.
                if ((AppListSaveComboBox.SelectedIndex != -1) && (!String.Equals(PrinterName, "unknown")) && (!String.Equals(PrinterSerialNumStr, "unknown")))
                {
                    // Same file name as App_LoadMarginsFromFile, so saved margins are found there
                    // again.
                    settings_file_name = settingsPath + PrinterName + "_" + PrinterSerialNumStr + ".txt";// printer files
                    if (!File.Exists(settings_file_name))
                    {
                        // An empty file is created first, so the read-modify-write below also
                        // works for a printer with no file yet; its first ReadLine then returns
                        // null and only the new entry is written.
                        sw1 = new StreamWriter(settings_file_name, false);
                        sw1.Close();
                    }

                    if (File.Exists(settings_file_name))
                    {
                        //if root client application present, add entry with margins
                        sr1 = new StreamReader(settings_file_name);

                        // The file is held in memory as at most 50 lines. A longer file makes the
                        // array index throw during reading, which is caught before the file is
                        // reopened for writing, so the file is left as it was.
                        string[] fileLines = new string[50];

                        string buffer = null;
                        string appName = null;
                        int leftMargin, topMargin;

                        int done = 0;
                        int fileIndexLocal = 0;
                        int EntryReplaced = 0;
                        appName = AppListSaveComboBox.Text;
                        // The up-down values become tenths and are truncated, so 4.2 is stored as
                        // 42 and 4.25 also as 42.
                        leftMargin = (int)(LeftMarginUpDown.Value * increment);
                        topMargin = (int)(TopMarginUpDown.Value * increment);

                        do
                        {
                            buffer = sr1.ReadLine();
                            // Reading stops at the first empty line. Any lines after a blank line
                            // are not put into fileLines, so they are dropped when the file is
                            // rewritten below.
                            if (string.IsNullOrEmpty(buffer))
                            {
                                // The done flag and the break both end the loop. Only the break is
                                // reached here, since no other code sets done.
                                done = 1;
                                break;
                            }

                            // A line is replaced when the part before its colon is the application
                            // name. Every such line gets the new margins, and all other lines are
                            // kept in their original order.
                            if (!buffer.StartsWith(appName + ":", StringComparison.Ordinal))
                            {
                                fileLines[fileIndexLocal] = buffer;
                                fileIndexLocal++;
                            }
                            else
                            {
                                // The replacement line has the same form the loader parses, for
                                // example "App:42,49". Unlike the loader, the match uses
                                // StartsWith with the colon appended, so "App" does not replace a
                                // line for "AppX".
                                fileLines[fileIndexLocal] = appName + ":" + leftMargin + "," + topMargin;
                                fileIndexLocal++;
                                EntryReplaced = 1;
                            }
                        } while (done == 0);

                        // When no existing line matched, the new entry is appended after all the
                        // kept lines.
                        if (EntryReplaced == 0)
                        {
                            // this is a new verticle application, add it to array
                            fileLines[fileIndexLocal] = appName + ":" + leftMargin + "," + topMargin;
                            fileIndexLocal++;
                        }

                        //close reading file
                        sr1.Close();

                        //open file and write all the data value processed top file
                        sw1 = new StreamWriter(settings_file_name, false);
                        if (File.Exists(settings_file_name))
                        {
                            for (int i = 0; i < fileIndexLocal; ++i)
                            {
                                sw1.WriteLine(fileLines[i]);
                            }
                            sw1.Close();
                        }
                    }
                }

            } // end try
            catch (Exception err)
            {
                MessageBox.Show(err.Message, LangRes[Module1.SelectedLanguage].GetString("ExceptionError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Either stream that was opened before the failure is closed here.
                if (sr1 != null)
                    sr1.Close();
                if (sw1 != null)
                    sw1.Close();
            }
            return;
        }


        /// <summary>
        /// Language change 
        /// </summary>
        public void App_LanguageChange()
        {
            // If neither language button is checked, the previously selected language stays and
            // the texts below are simply reapplied.
            if (ENRadioButton.Checked)
            {
                // SelectedLanguage is the index into LangRes used by every localized lookup in
                // this class, so it must be set before the texts below are fetched.
                Module1.SelectedLanguage = (int)ELanguage.LANGUAGE_ENGLISH;
            }
            else if (DERadioButton.Checked)
            {
                Module1.SelectedLanguage = (int)ELanguage.LANGUAGE_GERMAN;
            }

            // All the controls on the screen have their language centralized
            PrinterSelectTabPage.Text = LangRes[Module1.SelectedLanguage].GetString("String_PrinterSelectMenuButton");
            MarginTabPage.Text = LangRes[Module1.SelectedLanguage].GetString("String_StandardMenuButton"); 
            AdvancedTabPage.Text = LangRes[Module1.SelectedLanguage].GetString("String_AdvancedMenuButton");
            StatusTabPage.Text = LangRes[Module1.SelectedLanguage].GetString("String_StatusMenuButton");
            PrinterIDTabPage.Text = LangRes[Module1.SelectedLanguage].GetString("String_PrinterIDMenuButton");
            ServiceTabPage.Text = LangRes[Module1.SelectedLanguage].GetString("String_ServiceMenuButton");
            AboutTabPage.Text = LangRes[Module1.SelectedLanguage].GetString("String_AboutMenuButton");
            ContactTabPage.Text = LangRes[Module1.SelectedLanguage].GetString("String_ContactMenuButton");

            MarginGroupBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_MarginGroupBox");
            AppListLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_ApplistLabel");
            // Both application-list labels use the same resource string.
            AppListSaveLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_ApplistLabel");
            ApplistEditCheckBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_ApplistEditCheckBox");
            AppListAddButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_ApplistAddButton");
            AppListDeleteButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_ApplistDeleteButton");
            PrinterRadioButton.Text = LangRes[Module1.SelectedLanguage].GetString("string_Printer");
            AppRadioButton.Text = LangRes[Module1.SelectedLanguage].GetString("string_SavedApp");
            MarginReadButton.Text = LangRes[Module1.SelectedLanguage].GetString("string_Read");
            AppListSaveButton.Text = LangRes[Module1.SelectedLanguage].GetString("string_Save");
            MarginWriteButton.Text = LangRes[Module1.SelectedLanguage].GetString("string_Write");
            MarginListCreateLabel.Text = LangRes[Module1.SelectedLanguage].GetString("string_AppListInfo");

            FeaturesGroupBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_FeaturesGroupBox");
            PPSCheckBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_PPSCheckBox");
            SkewToleranceCheckBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_SkewToleranceCheckBox");
            PreloadCheckBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_PreloadCheckBox");
            SetSettingsButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_SetSettingsButton");
            GetSettingsButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_GetSettingsButton");
            AdvFeaturesInfoTextBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_AdvFeaturesInfoTextBox");
            slowEdgeDetectionCheckbox.Text = LangRes[Module1.SelectedLanguage].GetString("String_SlowEdgeDetectionCheckBox");
            UsbSelectFromListLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_UsbSelectFromListLabel");
            UsbEnumerateButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_UsbEnumerateButton");
            EthSelectFromListLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_EthSelectFromListLabel");
            EthScanButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_EthScanButton");
            SystemIPLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_SystemIPLabel");
            ManualIPConnectButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_ManualIP");
            setIPandSubBtn.Text = LangRes[Module1.SelectedLanguage].GetString("String_SetIpAndSub");
            SupplyStatusGroupBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_SupplyStatusGroupBox");
            ErrorStatusGroupBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_ErrorStatusGroupBox");
            PrinterIDGroupBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_PrinterIDGroupBox");
            MfgCaptionLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_MfgCaptionLabel");
            ModelCaptionLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_ModelCaptionLabel");
            SerialCaptionLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_SerialCaptionLabel");
            FmwCaptionLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_FmwCaptionLabel");
            ServiceGroupBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_ServiceGroupBox");
            APAButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_APAButton");
            ShelacButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_ShelacButton");
            PHServiceButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_PHServiceButton");
            NozzlePatternButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_NozzlePatternButton");
            NWConfigButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_NWConfigButton");
            MaxxaStallButton.Text = LangRes[Module1.SelectedLanguage].GetString("string_RecoverMotor");
            ServiceInfoTextBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_ServiceInfoTextBox");
            PageCountButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_PageCountCaption");
            StrongCleanButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_StrongCleanCaption");
            SpitOnPaperButton.Text = LangRes[Module1.SelectedLanguage].GetString("String_SpitOnPaperCaption");
            CopyrightLabel.Text = CompanyName + LangRes[Module1.SelectedLanguage].GetString("String_ZendanexCaptionLabel");
        }


        /// <summary>
        /// Read the advanced settings from the printer, "pps,skew,preload,slowedge": PPS level
        /// 1-4 or 0 for off, skew tolerance 1-100 or 0 for off, preload and slow edge detection 1
        /// or 0.
        /// </summary>
        public bool App_ReadSettings()
        {
            string RespStr = "";

            try
            {
                if (Printer_GetResponseStr("udw.settings.get;", ref RespStr))
                {
                    // A reply with fewer than four fields makes the indexing below throw; the
                    // catch shows the error and the method returns false, with the checkboxes
                    // already set up to that point kept.
                    string[] Fields = RespStr.Split(',');
                    int PPSLevel = int.Parse(Fields[0]);
                    int SkewTolerance = int.Parse(Fields[1]);

                    PPSCheckBox.Checked = (PPSLevel != 0);
                    // PPS level 2 selects combo index 1, and level 0 gives index -1, which clears
                    // the combo selection. A level above the number of combo items throws and is
                    // caught.
                    PPSComboBox.SelectedIndex = PPSLevel - 1;
                    SkewToleranceCheckBox.Checked = (SkewTolerance != 0);
                    // A skew tolerance of 0 only unchecks the box and leaves the up-down at its
                    // previous value, so re-enabling the feature restores that value.
                    if (SkewTolerance != 0)
                    {
                        SkewToleranceUpDown.Value = SkewTolerance;
                    }
                    // Only the exact text "1" counts as on for preload and slow edge detection;
                    // anything else unchecks the box.
                    PreloadCheckBox.Checked = (Fields[2] == "1");
                    slowEdgeDetectionCheckbox.Checked = (Fields[3] == "1");
                    // True only when the printer answered and all four fields were applied.
                    return true;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, LangRes[Module1.SelectedLanguage].GetString("ExceptionError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return false;
        }

        /// <summary>
        /// Write the advanced settings to the printer, in the form App_ReadSettings reads.
        /// </summary>
        public void App_WriteSettings()
        {
            // This reverses App_ReadSettings. Combo index 1 with the box checked sends level 2,
            // and an unchecked box sends 0 whatever the combo shows.
            int PPSLevel = PPSCheckBox.Checked ? PPSComboBox.SelectedIndex + 1 : 0;
            // The cast drops any fraction of the up-down value. An unchecked box sends 0, the
            // value the reader takes as off.
            int SkewTolerance = SkewToleranceCheckBox.Checked ? (int)SkewToleranceUpDown.Value : 0;

            // The four values are joined as "pps,skew,preload,slowedge". For example, PPS index 1
            // checked, skew 15 checked, preload on and slow edge off give "udw.settings.set
            // 2,15,1,0;".
            if (!Printer_SendCommandStr("udw.settings.set " + PPSLevel + "," + SkewTolerance + "," +
                    (PreloadCheckBox.Checked ? 1 : 0) + "," + (slowEdgeDetectionCheckbox.Checked ? 1 : 0) + ";"))
            {
                MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("String_PrinterNotReady"), MessageBoxCaption);
            }
        }

        /// <summary>
        /// Service commands 1-8 of the Service tab: 1 printhead alignment, 2 Shelac, 3 printhead
        /// service, 4 nozzle pattern, 5 network configuration page, 6 strong clean, 7 page count,
        /// 8 spit on paper. The result goes into the service info box.
        /// </summary>
        public void App_ExecuteServiceCommands(int int_ServiceCommand)
        {
            // Slot 0 is empty so that the command numbers 1 to 8 index the array directly. A
            // number outside 0 to 8 makes the index throw, and this method does not catch it.
            string[] ServiceCommandStr = { "", "udw.service.apa;", "udw.service.shelac;", "udw.service.ph_service;",
                "udw.service.nozzle_pattern;", "udw.service.nw_config_page;", "udw.service.strong_clean;",
                "udw.service.page_count;", "udw.service.spit_on_paper;" };
            string RespStr = "";

            // Page count is the only command that expects a reply, so it goes through
            // Printer_GetResponseStr and shows the count instead of the sent-command text.
            if (int_ServiceCommand == 7)
            {
                if (Printer_GetResponseStr(ServiceCommandStr[7], ref RespStr))
                    ServiceInfoTextBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_PageCount") + " " + RespStr;
                else
                    ServiceInfoTextBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_PrinterNotReady");
            }
            else if (App_SendServiceCommand(ServiceCommandStr[int_ServiceCommand]) && (int_ServiceCommand == 1))
            {
                // The alignment prints and scans a page: wait until the printer is busy and then
                // idle again, then ask for its result.
                Cursor cursorSave = Cursor;
                // The wait cursor is shown while the form blocks in the two waits below, and the
                // saved cursor is put back afterwards.
                Cursor = Cursors.WaitCursor;
                // The first wait, with the short limit, is for the printer to start printing; the
                // second, with a much longer limit, is for it to return to idle once the page is
                // done.
                Printer_WaitForStateChange((int)MachState.IDLE, (int)MachState.PRINTING_REPORTS, 2000);
                Printer_WaitForStateChange((int)MachState.PRINTING_REPORTS, (int)MachState.IDLE, 120000);
                Cursor = cursorSave;
                // The result is stored in APA_ErrorCode only if the reply parses as an integer.
                // Otherwise, the info box keeps the sent-command text written earlier.
                if (Printer_GetResponseStr("udw.service.apa_result;", ref RespStr) && int.TryParse(RespStr, out APA_ErrorCode))
                {
                    ServiceInfoTextBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_APAResult") + " " + APA_ErrorCode;
                }
            }
        }

        /// <summary>
        /// Sends a service or motor command and says in the service info box whether it was sent.
        /// </summary>
        public bool App_SendServiceCommand(string CmdStr)
        {
            // Used by both the service and the motor commands, so both tabs report results the
            // same way in ServiceInfoTextBox.
            bool Ret = Printer_SendCommandStr(CmdStr);

            if (Ret)
                ServiceInfoTextBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_CommandSent") + " " + CmdStr;
            else
                ServiceInfoTextBox.Text = LangRes[Module1.SelectedLanguage].GetString("String_PrinterNotReady");
            // The caller gets the send result; App_ExecuteServiceCommands uses it to decide
            // whether to wait for the alignment result.
            return Ret;
        }

        /// <summary>
        /// Motor commands: 1 skew lift, 2 pinch lift, 3 pinch/skew reset, 4 motor stall recovery.
        /// </summary>
        public void App_SkewPinchMove(int int_MoveCommand)
        {
            // Slot 0 is empty so that move numbers 1 to 4 index directly. Other numbers make the
            // array index throw, since nothing here catches it.
            string[] MoveCommandStr = { "", "udw.motor.skew_lift;", "udw.motor.pinch_lift;", "udw.motor.reset;", "udw.motor.stall_recover;" };

            App_SendServiceCommand(MoveCommandStr[int_MoveCommand]);
        }

        /// <summary>
        /// Sets the printer's IP address and subnet mask. Each must be four dot-separated decimal
        /// numbers of at most 255; a malformed entry is refused and nothing is sent.
        /// </summary>
        public void App_SetIPandSub()
        {
            // Only leading and trailing spaces are removed; spaces inside the text make a part
            // fail validation.
            string IPStr = setIPTextBox.Text.Trim();
            string SubStr = setSubTextBox.Text.Trim();

            // Both strings are validated before either field is assigned, so ChangeIP and
            // ChangeSUBNET change only as a pair.
            if (App_CheckIPString(IPStr) && App_CheckIPString(SubStr))
            {
                ChangeIP = IPStr;
                ChangeSUBNET = SubStr;
                // The command carries the address and the mask separated by a space, with a
                // terminating semicolon.
                if (Printer_SendCommandStr("udw.net.set_ip " + ChangeIP + " " + ChangeSUBNET + ";"))
                {
                    // On success, the address is read back from the printer through
                    // Printer_GetIPAddress.
                    Printer_GetIPAddress();
                }
                else
                {
                    MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("String_PrinterNotReady"), MessageBoxCaption);
                }
            }
            else
            {
                MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("String_InvalidIP"), MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Returns true only for exactly four dot-separated parts, each 1 to 3 characters long,
        /// accepted by valid_digit and at most 255. For example, a string with three parts, a part
        /// "256" or a part "0255" is rejected. The stackalloc buffer lives only for this call and
        /// is reused for each part.
        /// </summary>
        public unsafe bool App_CheckIPString(string IPStr)
        {
            // Splitting on '.' keeps empty parts, so two dots in a row or a leading or trailing
            // dot give an empty part, which the length check rejects.
            string[] Parts = IPStr.Split('.');
            sbyte* pPartStr = stackalloc sbyte[4];

            if (Parts.Length != 4)
                return false;
            foreach (string Part in Parts)
            {
                string PartStr = Part;
                if ((PartStr.Length == 0) || (PartStr.Length > 3))
                    return false;
                // Each part is copied into the four-byte stack buffer for valid_digit. A zero
                // result from valid_digit rejects the part before int.Parse runs.
                SNMP_ConvertManagedStringToCharString(ref PartStr, pPartStr);
                if ((valid_digit(pPartStr) == 0) || (int.Parse(PartStr) > 255))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the web address of the contact page in the browser.
        /// </summary>
        public void App_OpenWebLink()
        {
            try
            {
                System.Diagnostics.Process.Start("http://" + WebLinkLabel.Text);
                // The link is marked visited only if starting the process did not throw.
                WebLinkLabel.LinkVisited = true;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, LangRes[Module1.SelectedLanguage].GetString("ExceptionError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        public void App_FileSaveBrowse()
        {
        }

        #region setAppList
        /// <summary>
        /// Add new app list entry
        /// </summary>
        public void App_AppListComboAddItem()
        {
            // An empty edit box adds nothing. A name already in the lists is not checked for and
            // is added again.
            if (!String.IsNullOrEmpty(AppListEditComboBox.Text))
            {
                // The same name goes into all three combo boxes (edit, select and save) so that
                // they stay the same list.
                AppListEditComboBox.Items.Add(AppListEditComboBox.Text);
                AppListComboBox.Items.Add(AppListEditComboBox.Text);
                AppListSaveComboBox.Items.Add(AppListEditComboBox.Text);
                ApplistEditCheckBox.Checked = false;
                // AppList.txt is rewritten from AppListComboBox right away, so the new name
                // survives a restart.
                App_SaveAppListToFile();
                AppListEditComboBox.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Delete app list entry
        /// </summary>
        public void App_AppListComboDeleteItem()
        {
            // The name is captured first because the edit box text is cleared below, and
            // App_DeleteMarginEntryFromFile needs the name afterwards.
            string appToDelete = AppListEditComboBox.Text;

             // SelectedItem of the edit box is still valid while the other two lists are cleaned
             // up, so the edit box's own entry is removed last.
             AppListComboBox.Items.Remove(AppListEditComboBox.SelectedItem);
             AppListSaveComboBox.Items.Remove(AppListEditComboBox.SelectedItem);
             AppListEditComboBox.Items.Remove(AppListEditComboBox.SelectedItem);
             ApplistEditCheckBox.Checked = false;

             AppListEditComboBox.Text = "";
             AppListEditComboBox.SelectedIndex = -1;

            // The list file is rewritten first, and then the deleted name's margin line is removed
            // from the margin file.
            App_SaveAppListToFile();
            App_DeleteMarginEntryFromFile(appToDelete);
        }


        public int App_FileParse(string string_FileName, string string_Format, ref string string_MatchingLine)
        {
            int returnValue = -1;

            return returnValue;
        }

        /// <summary>
        /// save app list contents to disk
        /// </summary>
        public void App_SaveAppListToFile()
        {
            string settings_file_name;
            StreamWriter appListWriter = null;

            try
            {
                // AppList.txt is shared by all printers, unlike the per-printer margin files, and
                // is rewritten in full each time.
                settings_file_name = settingsPath + "AppList.txt";
                appListWriter = new StreamWriter(settings_file_name, false);

                //writting text
                if (File.Exists(settings_file_name))
                {
                    int count;
                    count = AppListComboBox.Items.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        string compare;
                        compare = AppListComboBox.Items[i].ToString();
                        // The two built-in names are never written; App_LoadMarginsFromFile
                        // answers them from fixed values, and they are expected to be present in
                        // the combo box without coming from the file.
                        if (!String.Equals(compare, "Laserjet") && !String.Equals(compare, "Alignment/Druckkopfausrichtung"))
                        {
                            // One application name per line, in combo-box order.
                            appListWriter.WriteLine(AppListComboBox.Items[i].ToString());
                        }
                    }
                    appListWriter.Close();
                }
            }
            catch (Exception err)
            {
                // A failure to create or write the file is shown, and the writer is closed if it
                // was opened.
                MessageBox.Show(err.Message, LangRes[Module1.SelectedLanguage].GetString("ExceptionError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (appListWriter != null)
                    appListWriter.Close();
            }

        }
        #endregion
    }
}
