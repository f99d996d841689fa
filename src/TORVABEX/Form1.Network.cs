/*
 * Finds the local IPv4 adapter, scans its subnet for network printers, and exchanges commands and
 * replies with the printer the user selects. Eth_GetLocalIPAddressAndSubnetMask returns an
 * "address>mask" string, which the scan and SNMP_GetDeviceID split at the '>'. The scan pings each
 * host address, then sends each responder an SNMP query and a name check, and lists every match as
 * "name > address". Eth_ConnectSelectedEthDevice splits that entry at the '>' and stores the
 * address in SNMPAgentIPAddressStr. The ping, send and receive methods all read that stored
 * address. Each TCP exchange opens its own connection to port 9100 and closes it in finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Resources;

using System.Net.NetworkInformation;


namespace TORVABEX
{
    public partial class Form1 : Form       // Inherit from "Form" class. Main interface to the Windows environment
    {
        /// <summary>
        /// Copies each UTF-16 character into the caller's byte buffer, keeping only its low 8 bits,
        /// and then writes a terminating zero, so pCStr must have room for Length + 1 bytes. It
        /// returns the number of characters copied, not counting the terminator. For example, "AB"
        /// writes 0x41, 0x42, 0 and returns 2. A null or empty string, or a null pointer, writes
        /// nothing and returns 0.
        /// </summary>
        public unsafe int SNMP_ConvertManagedStringToCharString(ref string ManagedStr, SByte* pCStr)
        {
            int i;

            if ((String.IsNullOrEmpty(ManagedStr) != true) && (pCStr != null))
            {
                for (i = 0; i < ManagedStr.Length; i++)
                {
                   * (pCStr + i) = (sbyte)ManagedStr[i];
                }

               * (pCStr + i) = 0;
                return ManagedStr.Length;
            }
            return 0;
        }





        //////////////////////////////////////////////////////////////// // SNMP_GetDeviceID Function
        public int SNMP_GetDeviceID(ref string DevIDBufferStr, string str_DeviceIPAddr)
        {
            int i, len = 0, Idx, FieldLen;
            Socket s = null;
            // This datagram is sent unchanged on every call. Its full length is compared with the
            // SendTo count below to decide whether to wait for a reply.
            Byte[] SNMP_QueryBuffer = new Byte[45] 
            {0x30,0x2B,0x02,0x01,0x00,0x04,0x06,0x70,0x75,0x62,0x6C,0x69,0x63,0xA0,0x1E,0x02,
            0x01,0x01,0x02,0x01,0x00,0x02,0x01,0x00,0x30,0x13,0x30,0x11,0x06,0x0D,0x2B,0x06,
            0x01,0x04,0x01,0x0B,0x02,0x03,0x09,0x01,0x01,0x07,0x00,0x05,0x00,
            };
            int ret;
            String TempStr = "";
            int FoundCnt = 0;
            UInt32 StartTime;
            Byte[] RecvBuffer = new Byte[8192];
            UTF8Encoding encoding = new UTF8Encoding();

            Exception SockExcep = null;
            IPEndPoint RecvIPEndPoint = null;
            EndPoint packetRemoteEndPoint = null;
            IPEndPoint RemoteAddrIPEndPoint = null;

            try
            {
                // The output is cleared first so that callers see an empty string when there is no
                // reply or when a tag check below fails. Socket_DiscoverPrinter relies on that.
                DevIDBufferStr = "";
                // The label is reset to its localized prefix on each call, and the "address>mask"
                // text is appended below, so repeated calls do not keep adding to it.
                SystemIPLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_SystemIPLabel");
                Eth_GetLocalIPAddressAndSubnetMask(ref TempStr);

                if (!String.IsNullOrEmpty(TempStr))
                {
                    SystemIPLabel.Text = SystemIPLabel.Text + TempStr;
                    int delimiter = TempStr.IndexOf(">");
                    // The local address is the text before the '>'. Binding the socket to it sends
                    // the query through the same adapter that the scan uses.
                    String LocalIPAddrStr = TempStr.Substring(0, delimiter);

                    // Port 0 lets the system pick an ephemeral local port for the reply to come
                    // back to.
                    IPEndPoint LocalIPEndPoint = new IPEndPoint(IPAddress.Parse(LocalIPAddrStr.Trim()), 0);
                    s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    s.SendTimeout = 200;
                    s.ReceiveTimeout = 2000;
                    s.Bind(LocalIPEndPoint);
                    s.Blocking = true;
                    s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.PacketInformation, 1);
                    // This value replaces the 2000 ms ReceiveTimeout set above. Once the socket
                    // switches to non-blocking mode further down, ReceiveFrom returns at once
                    // instead of waiting, and the 2000 ms tick check ends the wait.
                    s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 500);
                    s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastLoopback, 0);
                    s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, false);
                    s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                    s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 4);
                    s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 4);

                    // Port 161 is the standard SNMP agent port.
                    IPEndPoint sendIPEndPoint = new IPEndPoint(IPAddress.Parse(str_DeviceIPAddr), 161);
                    RemoteAddrIPEndPoint = new IPEndPoint(IPAddress.Any, 0);
                    // ReceiveFrom overwrites this ref slot with the sender of each datagram.
                    // Starting from IPAddress.Any accepts replies from any source, and the source
                    // is then checked by text.
                    packetRemoteEndPoint = RemoteAddrIPEndPoint;

                    ret = s.SendTo(SNMP_QueryBuffer, SNMP_QueryBuffer.Length, SocketFlags.None, sendIPEndPoint);
                    if (ret == SNMP_QueryBuffer.Length)
                    {
                        // Non-blocking mode makes ReceiveFrom throw at once when no datagram is
                        // queued. The loop then polls, sleeping between attempts and timing itself
                        // with GetTickCount.
                        s.Blocking = false;
                        StartTime = Module1.GetTickCount();

                        // The loop ends in one of three ways: a datagram from the target arrives
                        // (break), about 2000 ms pass without one, or len stays 0. Datagrams from
                        // other hosts are dropped and polling goes on.
                        do
                        {
                            try
                            {
                                // Resetting len before each attempt means an exception other than
                                // the "no data yet" code leaves len at 0, and that ends the loop.
                                len = 0;
                                len = s.ReceiveFrom(RecvBuffer, SocketFlags.None, ref packetRemoteEndPoint);
                                if (len != 0)
                                {
                                    RecvIPEndPoint = (IPEndPoint)packetRemoteEndPoint;
                                    if (String.Equals(RecvIPEndPoint.Address.ToString(), str_DeviceIPAddr) == true)
                                    {
                                        // FoundCnt can only become 1, because the loop breaks on
                                        // the first match. It is the method's return value.
                                        FoundCnt++;
                                        break;
                                    }
                                    // unexpected located device: keep receiving
                                }
                                else
                                {
                                    // An empty datagram leaves len at 0, so after this 300 ms
                                    // pause the loop condition ends the wait.
                                    Module1.Sleep(300);
                                }
                            }
                            catch (Exception ex)
                            {
                                SockExcep = ex;
                                // This error code means no datagram is queued yet. The loop sleeps
                                // 200 ms, stops once more than 2000 ms have passed since
                                // StartTime, and otherwise sets len to 1 so the do-while keeps
                                // polling.
                                if ((ex as SocketException)?.ErrorCode == 10035)
                                {
                                    Module1.Sleep(200);

                                    if ((Module1.GetTickCount() - StartTime) > 2000)
                                        break;
                                    len = 1;
                                }
                                else
                                {
                                    // Any other receive error is reported, and the loop then ends
                                    // because len is still 0.
                                    MessageBox.Show("Error = " + Module1.GetLastError() +
                                        System.Environment.NewLine + " Exception:" + SockExcep.Message, this.Text);
                                }
                            }
                        } while (len != 0);

                        // The parser walks the reply's BER tag-length-value fields in order, with
                        // Idx on a tag or length byte. A length byte below 0x80 is the length
                        // itself. Otherwise its low 7 bits give the count of big-endian length
                        // bytes that follow. Each expected tag is checked: SEQUENCE, GetResponse,
                        // varbind list, varbind, OID, OCTET STRING. If any one is missing,
                        // DevIDBufferStr stays empty even though FoundCnt is 1.
                        if (FoundCnt > 0)
                        {
                            Idx = 0;
                            if (RecvBuffer[0] == 0x30)                  // SNMP message SEQUENCE
                            {
                                Idx = 1;
                                FieldLen = RecvBuffer[1];
                                // For a long-form outer length, Idx is moved to the last length
                                // byte. For example, 0x82 gives FieldLen 2 and Idx 3, so the Idx +
                                // 2 below lands on the version's length byte at 5, just as the
                                // short form lands on 3.
                                if ((FieldLen & 0x80) != 0)
                                {
                                    FieldLen = FieldLen & 0x7F;
                                    Idx = FieldLen + 1;
                                }
                                // Adding 2 steps over the current byte and the next tag byte,
                                // landing on the next field's length byte. In the short form this
                                // is byte 3, the version's length byte.
                                Idx = Idx + 2;                          // version
                                FieldLen = RecvBuffer[Idx];
                                if ((FieldLen & 0x80) != 0)
                                {
                                    FieldLen = FieldLen & 0x7F;
                                    Module1.long_SeqLength = 0;
                                    // This assembles a long-form length big-endian into the shared
                                    // Module1.long_SeqLength. For example, with FieldLen 2 and the
                                    // bytes 0x01 0x04, i = 0 shifts by 8 to give 0x100, i = 1 adds
                                    // 0x04, and the result is 260. Idx then moves past the length
                                    // bytes and the whole value.
                                    for (i = 0; i < FieldLen; i++)
                                        Module1.long_SeqLength = Module1.long_SeqLength | RecvBuffer[Idx + i + 1] << ((FieldLen - i) * 8 - 8);
                                    Idx = FieldLen + Module1.long_SeqLength + Idx;
                                }
                                else
                                {
                                    // With a one-byte version value (length 1 at byte 3), Idx
                                    // becomes 4, the value's last byte, ready for the next +2.
                                    Idx = FieldLen + Idx;
                                }
                                Idx = Idx + 2;                          // community
                                // This reads the community's length byte. With a 6-byte community
                                // whose length byte sits at 6, Idx becomes 12, its last byte, and
                                // the PDU tag is checked at 13.
                                FieldLen = RecvBuffer[Idx];
                                if ((FieldLen & 0x80) != 0)
                                {
                                    FieldLen = FieldLen & 0x7F;
                                    Module1.long_SeqLength = 0;
                                    for (i = 0; i < FieldLen; i++)
                                        Module1.long_SeqLength = Module1.long_SeqLength | RecvBuffer[Idx + i + 1] << ((FieldLen - i) * 8 - 8);
                                    Idx = FieldLen + Module1.long_SeqLength + Idx;
                                }
                                else
                                {
                                    Idx = FieldLen + Idx;
                                }
                                Idx = Idx + 1;
                                if (RecvBuffer[Idx] == 0xA2)            // GetResponse PDU
                                {
                                    Idx = Idx + 1;
                                    FieldLen = RecvBuffer[Idx];
                                    // For the PDU container, only its length bytes are skipped,
                                    // not its contents, because the parser steps inside it to read
                                    // the fields it holds.
                                    if ((FieldLen & 0x80) != 0)
                                    {
                                        FieldLen = FieldLen & 0x7F;
                                        Idx = FieldLen + Idx;
                                    }
                                    // The request id, error status and error index are each
                                    // skipped by their one-byte length. For example, length 1 at
                                    // byte n moves Idx to the value byte at n + 1, and the next +2
                                    // reaches the following length byte.
                                    Idx = Idx + 2;                      // request id
                                    FieldLen = RecvBuffer[Idx];
                                    if ((FieldLen & 0x80) != 0)
                                    {
                                        FieldLen = FieldLen & 0x7F;
                                    }
                                    Idx = FieldLen + Idx;
                                    Idx = Idx + 2;                      // error status
                                    FieldLen = RecvBuffer[Idx];
                                    if ((FieldLen & 0x80) != 0)
                                    {
                                        FieldLen = FieldLen & 0x7F;
                                    }
                                    Idx = FieldLen + Idx;
                                    Idx = Idx + 2;                      // error index
                                    FieldLen = RecvBuffer[Idx];
                                    if ((FieldLen & 0x80) != 0)
                                    {
                                        FieldLen = FieldLen & 0x7F;
                                    }
                                    Idx = FieldLen + Idx;
                                    Idx = Idx + 1;
                                    // As with the PDU, the varbind list and the varbind are
                                    // entered by skipping only their length bytes, so Idx + 1
                                    // reaches the first tag inside each one.
                                    if (RecvBuffer[Idx] == 0x30)        // varbind list
                                    {
                                        Idx = Idx + 1;
                                        FieldLen = RecvBuffer[Idx];
                                        if ((FieldLen & 0x80) != 0)
                                        {
                                            FieldLen = FieldLen & 0x7F;
                                            Idx = FieldLen + Idx;
                                        }
                                        Idx = Idx + 1;
                                        if (RecvBuffer[Idx] == 0x30)    // varbind
                                        {
                                            Idx = Idx + 1;
                                            FieldLen = RecvBuffer[Idx];
                                            if ((FieldLen & 0x80) != 0)
                                            {
                                                FieldLen = FieldLen & 0x7F;
                                                Idx = FieldLen + Idx;
                                            }
                                            Idx = Idx + 1;
                                            if (RecvBuffer[Idx] == 0x06)    // OID
                                            {
                                                // The OID is skipped as a whole, value included,
                                                // because only the value that follows it is wanted.
                                                Idx = Idx + 1;
                                                FieldLen = RecvBuffer[Idx];
                                                if ((FieldLen & 0x80) != 0)
                                                {
                                                    FieldLen = FieldLen & 0x7F;
                                                    Module1.long_SeqLength = 0;
                                                    for (i = 0; i < FieldLen; i++)
                                                        Module1.long_SeqLength = Module1.long_SeqLength | RecvBuffer[Idx + i + 1] << ((FieldLen - i) * 8 - 8);
                                                    Idx = FieldLen + Module1.long_SeqLength + Idx;
                                                }
                                                else
                                                {
                                                    Idx = FieldLen + Idx;
                                                }
                                                Idx = Idx + 1;
                                                // The device ID length ends up in
                                                // Module1.long_SeqLength, and Idx ends on the last
                                                // length byte. For example, 0x04 0x81 0xC8 gives
                                                // FieldLen 1 and a length of 200, Idx moves onto
                                                // 0xC8, and the +1 reaches the first content byte.
                                                if (RecvBuffer[Idx] == 0x04)    // OCTET STRING: device ID
                                                {
                                                    Idx = Idx + 1;
                                                    FieldLen = RecvBuffer[Idx];
                                                    if ((FieldLen & 0x80) != 0)
                                                    {
                                                        FieldLen = FieldLen & 0x7F;
                                                        Module1.long_SeqLength = 0;
                                                        for (i = 0; i < FieldLen; i++)
                                                            Module1.long_SeqLength = Module1.long_SeqLength | RecvBuffer[Idx + i + 1] << ((FieldLen - i) * 8 - 8);
                                                        Idx = FieldLen + Idx;
                                                    }
                                                    else
                                                    {
                                                        Module1.long_SeqLength = FieldLen;
                                                    }
                                                    Idx = Idx + 1;
                                                    // The content bytes are decoded as UTF-8, starting
                                                    // at Idx and taking Module1.long_SeqLength bytes.
                                                    DevIDBufferStr = encoding.GetString(RecvBuffer, Idx, Module1.long_SeqLength);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without an active IPv4 adapter, nothing is sent. The label shows the
                    // localized no-adapter text, and 0 is returned.
                    SystemIPLabel.Text = SystemIPLabel.Text + LangRes[Module1.SelectedLanguage].GetString("String_NoActiveAdapter");
                }
            }
            catch (Exception e)
            {
                // Errors thrown outside the receive loop, such as IPAddress.Parse failing on a
                // badly written device address, are shown here. The method then returns FoundCnt
                // as it stood when the error occurred.
                MessageBox.Show(e.Message, MessageBoxCaption);
            }
            finally
            {
                if (s != null)
                {
                    // Shutdown is called only on a connected socket. Close always runs and
                    // releases the socket.
                    if (s.Connected)
                    {
                        s.Shutdown(SocketShutdown.Both);
                    }
                    s.Close();
                }
            }
            return FoundCnt;
        }


        // Returns true when the address answers an ICMP echo.
        public Boolean Socket_PingDeviceIP(string IPAddrStr)
        {
            try
            {
                using (Ping PingSender = new Ping())
                {
                    // Each attempt waits up to 500 ms. Any exception, such as a host name that
                    // cannot be resolved, turns into false.
                    PingReply Reply = PingSender.Send(IPAddrStr, 500);
                    return (Reply.Status == IPStatus.Success);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        // Returns true when the selected network printer answers an ICMP echo.
        public Boolean Socket_PingPrinter()
        {
            // With no stored printer address, the method returns false without sending anything.
            if (String.IsNullOrEmpty(SNMPAgentIPAddressStr))
                return false;
            return Socket_PingDeviceIP(SNMPAgentIPAddressStr);
        }

        // Returns true when the address answers the SNMP device ID request.
        public Boolean Socket_DiscoverPrinter(ref string IPAddrStr)
        {
            string DevIDStr = null;
            // Success means a non-empty decoded device ID. A reply that arrives but fails the tag
            // checks counts as not found. IPAddrStr is passed through and not changed.
            SNMP_GetDeviceID(ref DevIDStr, IPAddrStr);
            return !String.IsNullOrEmpty(DevIDStr);
        }


        /// <summary>
        /// Each byte is widened to one UTF-16 unit in a buffer from Module1.malloc of Len * 2 + 2
        /// bytes, one unit per byte plus a terminator. The string is built from that buffer, and
        /// the buffer is then freed. For example, 0x48 0x69 gives "Hi". The string constructor
        /// stops at the first zero, so an embedded zero byte cuts the result short. A null stream
        /// or a null buffer returns false and leaves ManagedStr unchanged.
        /// </summary>
        public unsafe Boolean SNMP_ConvertByteStreamToManagedString(Byte* pByteStream, ref String ManagedStr, int Len)
        {
            int i;
            UInt16* pWStr;
            Boolean Ret = true;

            pWStr = (UInt16*)Module1.malloc((UInt32)((Len * 2) + 2));
            if ((pByteStream != null) && (pWStr != null))
            {
                for (i = 0; i < Len; i++)
                    * (pWStr + i) = *(pByteStream + i);
                * (pWStr + i) = 0;
                ManagedStr = new string((Char*)pWStr);
            }
            else
            {
                Ret = false;
            }
            if (pWStr != null)
                Module1.free(pWStr);

            return Ret;
        }


        /// <summary>
        /// Runs in two passes. First it pings every host on the local subnet, then it queries each
        /// responder over SNMP and applies the name check. Matching printers are listed as "name
        /// &gt; address". Each ping can take up to 500 ms, so the first pass can last about two
        /// minutes. Application.DoEvents keeps the form responsive in the meantime.
        /// </summary>
        public void Eth_ScanPrintersUsingPing()
        {
            Boolean TimerEnabled = false;
            int i, FoundPrintersCnt, IPAddrLowByte;
            // There are 256 slots, and the ping pass fills at most 255 of them, for low bytes 0 to
            // 254.
            String[] PrinterIPAddStr = new String[256];
            String LocalIPAddrAndSubnetStr = null;
            String IPAddrWithOutLowByteStr;
            String IPDeviceAddrStr;
            int LocalIPAddrDeviation;
            String NameStr = null;
            String OffSetStr;

            // This default prefix is left in place only when the mask check fails. The deviation
            // is then 0, so the ping loop never runs.
            OffSetStr = "192.168.0.";

            //-----
            FoundPrintersCnt = -1;
            LocalIPAddrDeviation = 0;
            // The list is cleared, and the scan button stays disabled until the finally block
            // turns it back on, so a second scan cannot start while DoEvents is running.
            EthSelectComboBox.Items.Clear();
            EthScanButton.Enabled = false;

            try
            {
                // The timer is stopped so that its Tick cannot fire from the DoEvents calls during
                // the scan. TimerEnabled records whether it was running, so the finally block
                // restarts it only in that case.
                if (DevIDPollTimer.Enabled)
                {
                    TimerEnabled = true;
                    DevIDPollTimer.Enabled = false;
                }

                Eth_GetLocalIPAddressAndSubnetMask(ref LocalIPAddrAndSubnetStr);
                if (!String.IsNullOrEmpty(LocalIPAddrAndSubnetStr))
                {
                    int delimiter = LocalIPAddrAndSubnetStr.IndexOf(">");
                    String LocalIPAddrStr = LocalIPAddrAndSubnetStr.Substring(0, delimiter);
                    String LocalSubnetMaskStr;

                    LocalSubnetMaskStr = LocalIPAddrAndSubnetStr.Substring(delimiter + 1);
                    if (String.Equals(LocalSubnetMaskStr, "255.255.255.0") == true)
                    {
                        delimiter = LocalIPAddrStr.LastIndexOf(".");
                        if (delimiter != -1)
                        {
                            IPAddrWithOutLowByteStr = LocalIPAddrStr.Substring(0, delimiter + 1);
                            OffSetStr = IPAddrWithOutLowByteStr;
                            LocalIPAddrDeviation = 255;
                        }
                    }

                    // The loop covers low bytes 0 to 254, because the bound is 255 and the
                    // comparison is strict.
                    for (IPAddrLowByte = 0; IPAddrLowByte < LocalIPAddrDeviation; IPAddrLowByte++)
                    {
                        Application.DoEvents();
                        IPDeviceAddrStr = OffSetStr + Convert.ToString(IPAddrLowByte);
                        if (Socket_PingDeviceIP(IPDeviceAddrStr))
                        {
                            FoundPrintersCnt++;
                            PrinterIPAddStr[FoundPrintersCnt] = IPDeviceAddrStr;
                        }
                    }


                    if (FoundPrintersCnt >= 0)
                    {
                        for (i = 0; i <= FoundPrintersCnt; i++)
                        {
                            if (Socket_DiscoverPrinter(ref PrinterIPAddStr[i]))
                            {
                                 Application.DoEvents();
                                   // A host is added only when the name check returns true, using
                                   // the NameStr it fills in. The " > " separator is what
                                   // Eth_ConnectSelectedEthDevice splits on later.
                                   if (Printer_EthReadPrinterNameAndCheckForTORVABEX(PrinterIPAddStr[i], ref NameStr))
                                   {
                                       EthSelectComboBox.Items.Add(NameStr + " > " + PrinterIPAddStr[i]);
                                   }
                            }
                          
                        }
                    }
                }

                if (EthSelectComboBox.Items.Count > 0)
                {
                    EthSelectFromListLabel.Visible = true;
                }
                else
                {
                    EthSelectFromListLabel.Visible = false;
                }

                // The prompt appears after every scan that finishes without an exception, even
                // when the list is empty.
                MessageBox.Show("Please select printer from list", MessageBoxCaption);

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, MessageBoxCaption);
            }
            finally
            {

                if (TimerEnabled)
                {
                    DevIDPollTimer.Enabled = true;
                }

                EthScanButton.Enabled = true;

            }
        }

        /// <summary>
        /// Tries to restore the stored printer without a scan. If the stored address answers a ping
        /// and nothing is selected in the list, the name check runs, its "name &gt; address" entry
        /// is added, and index 0 is selected. That index is the new entry only when the list was
        /// empty. The poll timer is paused and restored the same way the scan does it.
        /// </summary>
        public void Eth_AutoConnectEthDevice()
        {
            Boolean TimerEnabled = false;
            String DeviceTypeStr = null;
            try
            {
                if (DevIDPollTimer.Enabled)
                {
                    TimerEnabled = true;
                    DevIDPollTimer.Enabled = false;
                }
                if (!String.IsNullOrEmpty(SNMPAgentIPAddressStr))
                {
                    if (Socket_PingDeviceIP(SNMPAgentIPAddressStr))
                    {
                        if (EthSelectComboBox.SelectedIndex == -1)
                        {
                            if (Printer_EthReadPrinterNameAndCheckForTORVABEX(SNMPAgentIPAddressStr, ref DeviceTypeStr))
                            {
                                EthSelectComboBox.Items.Add(DeviceTypeStr + " > " + SNMPAgentIPAddressStr);
                                EthSelectComboBox.SelectedIndex = 0;
                            }
                        }
                    }
                }

            }

            catch (Exception e)
            {
                MessageBox.Show(e.Message, MessageBoxCaption);
            }
            finally
            {

                if (TimerEnabled)
                {
                    DevIDPollTimer.Enabled = true;
                }

            }
        }


        public void Eth_ConnectSelectedEthDevice()
        {
            Boolean TimerEnabled = false;
            String IPAddrStr;
            String ComboText;
            int delimiter;
            if (EthSelectComboBox.SelectedIndex >= 0)
            {
                try
                {
                    if (DevIDPollTimer.Enabled)
                    {
                        TimerEnabled = true;
                        DevIDPollTimer.Enabled = false;
                    }
                    ComboText = EthSelectComboBox.Text;
                    if (!String.IsNullOrEmpty(ComboText))
                    {
                        delimiter = ComboText.IndexOf(">", 0);
                        if (delimiter != -1)
                        {
                            IPAddrStr = ComboText.Substring(delimiter + 1).Trim();
                            if (!String.IsNullOrEmpty(IPAddrStr))
                            {
                                if (Socket_PingDeviceIP(IPAddrStr))
                                {
                                    SNMPAgentIPAddressStr = IPAddrStr;
                                    App_SavePortSettingsToDisc();
                                    LeftMarginValLabel.Text = "x.x";
                                    TopMarginValLabel.Text = "y.y";
                                }
                            }
                        }
                    }
                }

                catch (Exception e)
                {
                    MessageBox.Show(e.Message, MessageBoxCaption);
                }
                finally
                {
                    if (TimerEnabled)
                    {
                        DevIDPollTimer.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Opens a new TCP connection to the stored address on port 9100 for each call and sends
        /// one wrapped command. The 256-byte buffer holds the command plus 23 framing bytes, so
        /// pTCPMessage must be zero-terminated and at most 233 characters long. The method returns
        /// true once Send returns, and false on any exception or when no address is set.
        /// </summary>
        public unsafe Boolean Socket_TCPSendData(SByte* pTCPMessage)
        {
            Boolean Ok = false;
            Socket s = null;
            int Length;
            Byte[] TempBuf = new Byte[256];

            try
            {
                if (!String.IsNullOrEmpty(SNMPAgentIPAddressStr))
                {
                    s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IPAddress IPAddr = IPAddress.Parse(SNMPAgentIPAddressStr);
                    s.Connect(IPAddr, 9100);
                    if (s.Connected == true)
                    {
                        Length = Socket_ConvertTCPMessageToPrinterCmdByteArray(pTCPMessage, TempBuf);
                        if (Length != 0)
                        {
                            s.SendTimeout = 200;
                            Length = s.Send(TempBuf, Length, SocketFlags.None);
                            Ok = true;
                        }
                    }

                }
                else
                {
                    MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("EmptyIPText"), LangRes[Module1.SelectedLanguage].GetString("DialogErrorText"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            catch (Exception ex)
            {
                // One timeout message is matched by its exact text and not shown, so only that
                // wording is silenced. Every other error is displayed.
                if (!String.Equals(ex.Message, "A connection attempt failed because the connected party did not properly respond after a period of time, or established connection failed because connected host has failed to respond"))
                    MessageBox.Show(ex.Message, LangRes[Module1.SelectedLanguage].GetString("DialogErrorText"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                Ok = false;
            }
            finally
            {
                if (s != null)
                {
                    if (s.Connected == true)
                    {
                        s.Shutdown(SocketShutdown.Both);
                    }
                    s.Close();
                    // Connected is checked again after Close, and the localized close-error dialog
                    // appears if the socket still reports a connection.
                    if (s.Connected == true)
                    {
                        MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("SocketCloseErrorText"), LangRes[Module1.SelectedLanguage].GetString("DialogErrorText"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            return Ok;
        }

        /// <summary>
        /// Connects to the stored printer without sending anything and reads into a 256-byte
        /// staging buffer. Reading stops when a Receive leaves no more bytes available, or when the
        /// peer closes and Receive returns 0. If nothing arrives within 200 ms, Receive throws, the
        /// error is shown, and the count keeps what was read so far. The method returns -1 when no
        /// address is set or the socket is not connected, and the copied byte count otherwise.
        /// </summary>
        public unsafe int Socket_TCPReceiveData(Byte* ReadBuffer, UInt32 ReadSize)
        {
            Socket s = null;
            int TotalReceived = -1;
            int RecCount;
            Byte[] TempBuf = new Byte[256];

            try
            {
                if (!String.IsNullOrEmpty(SNMPAgentIPAddressStr))
                {
                    s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IPAddress IPAddr = IPAddress.Parse(SNMPAgentIPAddressStr);
                    s.Connect(IPAddr, 9100);
                    if (s.Connected == true)
                    {
                        if (ReadSize != 0)
                        {
                                  s.SendTimeout = 200;
                                  s.ReceiveTimeout = 200;
                                  RecCount = 0;
                                  TotalReceived = 0;

                             do
                             {
                                   // Each read appends at the current total, so the pieces of one
                                   // reply end up contiguous in TempBuf.
                                   RecCount = s.Receive(TempBuf, TotalReceived, TempBuf.Length - TotalReceived, SocketFlags.None);
                                   TotalReceived = RecCount + TotalReceived;
                                   if(s.Available == 0)
                                      break;

                              }while (RecCount != 0);

						
                        }
                    }
                    else
                    {
                        RecCount = -1;
                        TotalReceived = -1;
                    }
                }
                else
                {
                    MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("EmptyIPText"), LangRes[Module1.SelectedLanguage].GetString("DialogErrorText"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                if (s != null)
                {
                    if (s.Connected == true)
                    {
                        s.Shutdown(SocketShutdown.Both);
                    }
                    s.Close();
                    if (s.Connected == true)
                    {
                        MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("SocketCloseErrorText"), LangRes[Module1.SelectedLanguage].GetString("DialogErrorText"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // The count is clamped to the staging buffer and to ReadSize - 1, leaving room for
                // the terminator. For example, with ReadSize 100 and 150 bytes received, 99 bytes
                // are copied and a zero is written at index 99. When nothing arrived, ReadBuffer
                // is left untouched.
                if (TotalReceived > 0)
                {
                    if (TotalReceived > TempBuf.Length)
                        TotalReceived = TempBuf.Length;
                    if ((UInt32)TotalReceived > ReadSize - 1)
                        TotalReceived = (int)(ReadSize - 1);
                    Socket_ConvertManagedByteArrayToCharString(TempBuf, ReadBuffer, TotalReceived);
                }
            }
            return TotalReceived;
        }


        /// <summary>
        /// The command length is found by scanning to its zero terminator. For example, for "ABC",
        /// p ends one past the zero, so 4 - 1 gives 3. The output is laid out as 3 prefix bytes,
        /// then the command, then 20 trailer bytes. ByteDataArray must therefore hold Len + 23
        /// bytes. A null pointer returns 0, which callers treat as nothing to send. An empty string
        /// still returns 23.
        /// </summary>
        public unsafe int Socket_ConvertTCPMessageToPrinterCmdByteArray(SByte* pCommandStr, Byte[] ByteDataArray)
        {
            int Len = 0;
            if (pCommandStr != null)
            {
                int i;
                int j;
                SByte* p;

                p = pCommandStr;
                while (*p++ != 0) { }
                Len = (int)(p - pCommandStr) - 1;

                ByteDataArray[0] = 0x1b;                 // Build printer command
                ByteDataArray[1] = 0x25;                 // <ESC>%P<command>
                ByteDataArray[2] = 0x50;
                for (i = 0; i < Len; i++)
                    ByteDataArray[3 + i] = (Byte)(*(pCommandStr + i));

                // j starts just past the copied command. With Len 3 the trailer starts at index 6,
                // and its last byte lands at index 25.
                j = 3 + Len;

                ByteDataArray[j++] = (Byte)'u';    // udw.quit;<ESC>E<ESC>%-12345X

                ByteDataArray[j++] = (Byte)'d';
                ByteDataArray[j++] = (Byte)'w';
                ByteDataArray[j++] = (Byte)'.';
                ByteDataArray[j++] = (Byte)'q';
                ByteDataArray[j++] = (Byte)'u';
                ByteDataArray[j++] = (Byte)'i';
                ByteDataArray[j++] = (Byte)'t';
                ByteDataArray[j++] = (Byte)';';
                ByteDataArray[j++] = (Byte)0x1B;
                ByteDataArray[j++] = (Byte)'E';
                ByteDataArray[j++] = (Byte)0x1B;
                ByteDataArray[j++] = (Byte)'%';
                ByteDataArray[j++] = (Byte)'-';
                ByteDataArray[j++] = (Byte)'1';
                ByteDataArray[j++] = (Byte)'2';
                ByteDataArray[j++] = (Byte)'3';
                ByteDataArray[j++] = (Byte)'4';
                ByteDataArray[j++] = (Byte)'5';
                ByteDataArray[j++] = (Byte)'X';

                // The 23 counts the 3 prefix bytes and the 20 trailer bytes. For example, a
                // 3-character command returns 26.
                Len += 23;
            }
            return Len;
        }

        /// <summary>
        /// Copies DataSize bytes and writes a zero at index DataSize, so the destination needs
        /// DataSize + 1 bytes. The receive methods clamp DataSize to ReadSize - 1 so that this
        /// fits.
        /// </summary>
        public unsafe void Socket_ConvertManagedByteArrayToCharString(Byte[] ByteDataArray, Byte* pResponseStr, int DataSize)
        {
            int i;
            for (i = 0; i < DataSize; i++)
            {
                *(pResponseStr + i) = ByteDataArray[i];
            }
            *(pResponseStr + i) = 0;
        }

        /// <summary>
        /// Opens one connection, optionally sends a wrapped query on it, then reads on the same
        /// connection until Receive returns 0. Unlike Socket_TCPReceiveData, this loop does not
        /// stop when no bytes are available. A 200 ms receive timeout throws a SocketException that
        /// is not shown, so a quiet printer simply ends the read with whatever arrived. Only
        /// SocketException is caught, so any other exception propagates after the finally block has
        /// copied the data.
        /// </summary>
        public unsafe int Socket_TCPGetPrinterResponse(Byte* ReadBuffer, UInt32 ReadSize, SByte* RespCmdStr)
        {
            Socket s = null;
            int TotalReceived = -1;
            int RecCount;
            Byte[] TempBuf = new Byte[256];
            Byte[] RespCmdBuf = new Byte[256];

            try
            {
                if (!String.IsNullOrEmpty(SNMPAgentIPAddressStr))
                {
                    s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IPAddress IPAddr = IPAddress.Parse(SNMPAgentIPAddressStr);
                    s.Connect(IPAddr, 9100);
                    if (s.Connected == true)
                    {
                        // With a null RespCmdStr nothing is sent, and the method only reads
                        // whatever the printer sends on the new connection.
                        if (RespCmdStr != null)
                        {
                            int Length = Socket_ConvertTCPMessageToPrinterCmdByteArray(RespCmdStr, RespCmdBuf);
                            if (Length != 0)
                            {
                                s.SendTimeout = 200;
                                RecCount = s.Send(RespCmdBuf, Length, SocketFlags.None);
                            }
                        }
                        if (ReadSize != 0)
                        {
                            s.ReceiveTimeout = 200;
                            RecCount = 0;
                            TotalReceived = 0;
                            do
                            {
                                s.ReceiveTimeout = 200;
                                RecCount = s.Receive(TempBuf, TotalReceived, TempBuf.Length - TotalReceived, SocketFlags.None);
                                TotalReceived = RecCount + TotalReceived;
                            } while (RecCount != 0);
                        }
                    }
                    else
                    {
                        RecCount = -1;
                        TotalReceived = -1;
                    }
                }
                else
                {
                    MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("EmptyIPText"), LangRes[Module1.SelectedLanguage].GetString("DialogErrorText"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SocketException ex)
            {
                // A timeout is the normal way a read ends when the printer keeps the connection
                // open, so only other socket errors are shown.
                if (ex.SocketErrorCode != SocketError.TimedOut)
                {
                    MessageBox.Show(("SocketException: " + ex.Message), LangRes[Module1.SelectedLanguage].GetString("DialogErrorText"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                if (s != null)
                {
                    if (s.Connected == true)
                    {
                        s.Shutdown(SocketShutdown.Both);
                    }
                    s.Close();
                    if (s.Connected == true)
                    {
                        MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("SocketCloseErrorText"), LangRes[Module1.SelectedLanguage].GetString("DialogErrorText"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // This uses the same clamping as Socket_TCPReceiveData: at most 256 bytes and at
                // most ReadSize - 1, followed by a terminator.
                if (TotalReceived > 0)
                {
                    if (TotalReceived > TempBuf.Length)
                        TotalReceived = TempBuf.Length;
                    if ((UInt32)TotalReceived > ReadSize - 1)
                        TotalReceived = (int)(ReadSize - 1);
                    Socket_ConvertManagedByteArrayToCharString(TempBuf, ReadBuffer, TotalReceived);
                }
            }
            return TotalReceived;
        }


        public void Eth_GetLocalIPAddressAndSubnetMask(ref string LocalIPAddrAndSubnetStr)
        {
            LocalIPAddrAndSubnetStr = "";
            try
            {
                LocalIPAddrAndSubnetStr = "";
                Boolean FoundValidIPAddr = false;

                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface ni in adapters)
                {
                    if ((ni.OperationalStatus == OperationalStatus.Up) &&
                        (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback) &&
                        (ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel))
                    {
                        UnicastIPAddressInformationCollection UnicastIPInfoCol;
                        UnicastIPInfoCol = ni.GetIPProperties().UnicastAddresses;
                        IEnumerator UnicastIPAddressesEnumerator = UnicastIPInfoCol.GetEnumerator();

                        if (UnicastIPInfoCol.Count > 0)
                        {
                            while (UnicastIPAddressesEnumerator.MoveNext())
                            {
                                UnicastIPAddressInformation UnicastIPAddrInfo;
                                UnicastIPAddrInfo = (UnicastIPAddressInformation)UnicastIPAddressesEnumerator.Current;

                                // IPv6 addresses are skipped, and only the first IPv4 address on
                                // the adapter is used.
                                if (UnicastIPAddrInfo.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    LocalIPAddrAndSubnetStr = UnicastIPAddrInfo.Address.ToString() + ">" + UnicastIPAddrInfo.IPv4Mask.ToString();
                                    FoundValidIPAddr = true;
                                    break;
                                }
                            }
                        }
                    }
                    // This leaves the adapter loop as soon as the inner loop has found an address,
                    // so later adapters cannot overwrite the result.
                    if (FoundValidIPAddr)
                        break;

                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error");
            }
        }



    }
}
