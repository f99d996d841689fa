using System;
using System.Text;
using System.Windows.Forms;

using System.Security.Cryptography;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO;
using System.Timers;
using System.Diagnostics;
using System.Resources;		
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Drawing.Printing;
using System.Drawing;
using System.Media;

namespace TORVABEX
{
	//--------------------------------
	//-------- Start UI part ---------
	//--------------------------------
	public partial class Form1 : System.Windows.Forms.Form 
	{
		public int Socket_DiscoverPrintersSRVLOC(string[] str_SrvlocReplyIPArray)
		{
			const uint MAX_TIME = 5000;         // Maximum time to wait for a response.

			int iReturn = 0;        // Return value from various functions.
			int MessageSize;       // Message size of TX data.
			int SrvlocCounter;          // Counter for SrvlocReply storage.
			string AdapterIPAddress = "";
			string AdapterIP = "";
			string BAddress;
			uint StartTime;     // Start time in milliseconds for watching.

			IPEndPoint ipep;
			byte[] aMessage;
			IPAddress ip = null;
			Socket sender = null;
			aMessage = new byte[44];
			aMessage[0] = 1;
			aMessage[1] = 6;
			aMessage[2] = 0;
			aMessage[3] = 44;
			aMessage[4] = 0;
			aMessage[5] = 0;
			aMessage[6] = 101;
			aMessage[7] = 110;
			aMessage[8] = 0;
			aMessage[9] = 3;
			aMessage[10] = 72;
			aMessage[11] = 92;
			aMessage[12] = 0;
			aMessage[13] = 0;
			aMessage[14] = 0;
			aMessage[15] = 24;
			aMessage[16] = 115;
			aMessage[17] = 101;
			aMessage[18] = 114;
			aMessage[19] = 118;
			aMessage[20] = 105;
			aMessage[21] = 99;
			aMessage[22] = 101;
			aMessage[23] = 58;
			aMessage[24] = 120;
			aMessage[25] = 45;
			aMessage[26] = 104;
			aMessage[27] = 112;
			aMessage[28] = 110;
			aMessage[29] = 112;
			aMessage[30] = 45;
			aMessage[31] = 100;
			aMessage[32] = 105;
			aMessage[33] = 115;
			aMessage[34] = 99;
			aMessage[35] = 111;
			aMessage[36] = 118;
			aMessage[37] = 101;
			aMessage[38] = 114;
			aMessage[39] = 58;
			aMessage[40] = 0;
			aMessage[41] = 0;
			aMessage[42] = 0;
			aMessage[43] = 0;
			MessageSize = 0;
			iReturn = 0;
			BAddress = "224.0.1.60";
			AdapterIPAddress = "";
			AdapterIP = "";
			SrvlocCounter = 0;
			StartTime = 0;
			int Buffer_Size = aMessage.Length;
			UTF8Encoding encoding = new UTF8Encoding();

			//---------Variables for ReceiveFrom
			byte[] RecvBuffer = new byte[8192];
			var SrvlocRecvPayloadArray = new string[255];
			//---------Variables for ReceiveFrom
			try
			{
				SystemIPLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_SystemIPLabel");
				Eth_GetLocalIPAddressAndSubnetMask(ref AdapterIPAddress);

				if (!String.IsNullOrEmpty(AdapterIPAddress))
				{
					SystemIPLabel.Text = SystemIPLabel.Text + AdapterIPAddress;
					// The adapter string holds the IP before '>' and the subnet mask after it.
					// Without '>', Substring throws and the outer handler reports it.
					int index = AdapterIPAddress.IndexOf(">");
					AdapterIP = AdapterIPAddress.Substring(0, index);
				}
				else
				{
					SystemIPLabel.Text = SystemIPLabel.Text + LangRes[Module1.SelectedLanguage].GetString("String_NoActiveAdapter");
				}

				if (!String.IsNullOrEmpty(AdapterIP))
				{
					ip = IPAddress.Parse(AdapterIP);
					ipep = new IPEndPoint(ip, 0);
				}
				else
				{
					// Without an adapter address, the query is still sent from any interface. The
					// SNMP scan instead returns 0 in that case.
					ipep = new IPEndPoint(IPAddress.Any, 0);
				}

				//Initialize the socket for sending data.
				sender = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				sender.SendTimeout = 200;
				sender.ReceiveTimeout = 2000;

				//Bind the endpoint to the socket.
				sender.Bind(ipep);
				sender.Blocking = true;

				//Set Socket options.
				sender.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.PacketInformation, 1);
				sender.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 2000);
				// With loopback off, this host's own multicast query is not read back as a reply.
				sender.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastLoopback, 0);
				
				//Initialize the receiving EndPoint.
				var target = new IPEndPoint(IPAddress.Parse(BAddress), 427);
				EndPoint anyEP = new IPEndPoint(IPAddress.Any, 0);

				//-----Send a message to the multicast address.
				MessageSize = sender.SendTo(aMessage, Buffer_Size, SocketFlags.None, target);
				// A short send means no query went out, so no replies are collected and 0 is
				// returned.
				if (MessageSize == Buffer_Size)
				{
					// The send is done in blocking mode. Receiving is non-blocking, so ReceiveFrom
					// returns at once and the 5 s window is enforced by the tick count rather than
					// by ReceiveTimeout.
					sender.Blocking = false;
					SrvlocCounter = 0;
					StartTime = Module1.GetTickCount();

					//-- Loop until no more replies arrive or until MAX_TIME exceeded.
					do
					{
						//receive replies
						try
						{
							iReturn = 0;
							iReturn = sender.ReceiveFrom(RecvBuffer, SocketFlags.None, ref anyEP);

							if (iReturn != 0)
							{
								var ReplyEndPoint = (IPEndPoint)anyEP;

								//decode received buffer to string, save it and corresponding IP address in array
								SrvlocRecvPayloadArray[SrvlocCounter] = encoding.GetString(RecvBuffer, 0, iReturn);
								str_SrvlocReplyIPArray[SrvlocCounter] = ReplyEndPoint.Address.ToString();
								SrvlocCounter++;
							}
							else
							{
								Module1.Sleep(300);
							}
						}
						catch (Exception ecp)
						{
							// WSAEWOULDBLOCK only means no datagram is queued yet, so the loop
							// waits and polls again until MAX_TIME. Any other error leaves iReturn
							// at 0, which ends the loop.
							const int C_BlockingError = 10035;       // WSAEWOULDBLOCK

							if ((ecp as SocketException)?.ErrorCode == C_BlockingError)
							{
								Module1.Sleep(200);
								// The uint subtraction stays correct across a tick-count rollover:
								// StartTime 4294967000 and a current tick of 500 give 796 ms.
								if ((Module1.GetTickCount() - StartTime) > MAX_TIME)
								{
									break;
								}
								else
								{
									iReturn = 1;        // Set iReturn so that loop continues.
								}
							}
							else
							{
								MessageBox.Show("Error = " + Module1.GetLastError() + " Exception = " + ecp.Message);
							}
						}
					} while (iReturn != 0);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, MessageBoxCaption);
			}
			finally
			{
				if (sender != null)
				{
					if (sender.Connected == true)
					{
						sender.Shutdown(SocketShutdown.Both);
					}
					sender.Close();
				}
			}
			// This is the count of replies, not of distinct hosts. One address can appear more
			// than once.
			return SrvlocCounter;
		}

		// Scan for TORVABEX printers via NW.
		public void Eth_ScanPrinters()
		{
			bool PollTimerWasEnabled = false;
			int Printer_IP_Counter;                 // # of discovered Printers.
			int j;                              // Counter only.
			// Sized to match the 8092-entry cap in Eth_SNMPDiscoverPrinterBroadcast, which can
			// write up to that many unique addresses here.
			string[] discoverPrinter_IP_Address_Array = new string[8092];
			string PrinterName = null;

			Printer_IP_Counter = 0;

			EthSelectComboBox.Items.Clear();
			EthScanButton.Enabled = false;

			//change Cursor form DefaultCursor to WaitCursor
			Cursor oldCursor = this.Cursor;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				// DoEvents lets the wait cursor and the disabled button paint before the scan
				// blocks the UI thread.
				Application.DoEvents();

				//Disable Timer
				if (DevIDPollTimer.Enabled)
				{
					PollTimerWasEnabled = true;
					DevIDPollTimer.Enabled = false;
				}

				// SNMP Printer Discovery (1 = multicast, 2 = broadcast)
				if (BroadcastRadioButton.Checked)
				{
					MessageBox.Show("SNMP printer discovery: Port 161 (UDP/IP), Broadcast address: 255.255.255.255");
					Printer_IP_Counter = Eth_SNMPDiscoverPrinterBroadcast(discoverPrinter_IP_Address_Array, 2);
				}
				else if(MulticastRadioButton.Checked)
				{
					MessageBox.Show("SNMP printer discovery: Port 161 (UDP/IP), Multicast address: 224.0.1.60"); 
					Printer_IP_Counter = Eth_SNMPDiscoverPrinterBroadcast(discoverPrinter_IP_Address_Array, 1);
				}
				else
				{
					// With no radio button checked, the scan falls back to multicast.
					MessageBox.Show("SNMP printer discovery: Port 161 (UDP/IP), Multicast address: 224.0.1.60");
					Printer_IP_Counter = Eth_SNMPDiscoverPrinterBroadcast(discoverPrinter_IP_Address_Array, 1);
				}

				if (Printer_IP_Counter > 0)
				{
					for(j = 0; j < Printer_IP_Counter; j++)
						{
						// Every responder is asked for its name, and only addresses passing the
						// check are listed, as "name > ip".
						if (Printer_EthReadPrinterNameAndCheckForTORVABEX(discoverPrinter_IP_Address_Array[j], ref PrinterName))
						{
							EthSelectComboBox.Items.Add(PrinterName + " > " + discoverPrinter_IP_Address_Array[j]);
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
					MessageBox.Show(LangRes[Module1.SelectedLanguage].GetString("String_NoNWPrinters"), MessageBoxCaption);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, MessageBoxCaption);
			}
			finally
			{
				if (PollTimerWasEnabled == true)
				{
					DevIDPollTimer.Enabled = true;
				}
				EthScanButton.Enabled = true;
				this.Cursor = oldCursor;
				Application.DoEvents();
			}
		}

		public int Eth_SNMPDiscoverPrinterBroadcast(string[] str_SnmpReplyIPArray, int enum_AddressType)
		{
			 byte[] aMessage;

			// The length bytes are single-byte BER lengths, so each counts the bytes after it: 41
			// = 43 - 2, 28 covers bytes 15-42, 17 covers 26-42, 15 covers 28-42 and 11 covers
			// 30-40. Adding or removing a byte means updating all five.
			aMessage = new byte[43];
			aMessage[0] = 48;                                                        //SEQUENCE (id udp payload)
			aMessage[1] = 41;                                                        //len of udp payload
			aMessage[2] = 2;                                                            //INTEGER
			aMessage[3] = 1;                                                            //len
			aMessage[4] = 0;                                                            //SNMP version NR: 0 = version 1

			aMessage[5] = 4;                                                            //OCTET STRING
			aMessage[6] = 6;                                                            //len
			aMessage[7] = 112;                                                      //community payload ASCII 'public'
			aMessage[8] = 117;
			aMessage[9] = 98;
			aMessage[10] = 108;
			aMessage[11] = 105;
			aMessage[12] = 99;

			aMessage[13] = 160;                                                     //-GET REQUEST
			aMessage[14] = 28;                                                     //-len of PDU

			aMessage[15] = 2;                                                           //-INTEGER
			aMessage[16] = 1;                                                           //-len
			aMessage[17] = 1;                                                           //-request id: validates the response from an agent
																						//                including all  variable bindings.
			aMessage[18] = 2;                                                           //INTEGER
			aMessage[19] = 1;                                                           //len
			aMessage[20] = 0;                                                           //ERROR STATUS

			aMessage[21] = 2;                                                           //INTEGER
			aMessage[22] = 1;                                                           //len
			aMessage[23] = 0;                                                           //ERROR INDEX

			aMessage[24] = 48;                                                      //SEQUENCE
			aMessage[25] = 17;                                                      //len of varBindings sequenz
			aMessage[26] = 48;                                                  //SEQUENCE OID
			aMessage[27] = 15;                                                  //len of varBindings sequenz after 27

			aMessage[28] = 6;                                       //OBJECT IDENTIFIER
			aMessage[29] = 11;                                 //len of OID sequenz after 29
			aMessage[30] = 43;                                 //
			aMessage[31] = 6;                                 //
			aMessage[32] = 1;                                 //
			aMessage[33] = 2;                                 //
			aMessage[34] = 1;                                 //mib-2
			aMessage[35] = 43;                                //printer MIB
			aMessage[36] = 5;                                 //
			aMessage[37] = 1;                                 //
			aMessage[38] = 1;                                 //
			aMessage[39] = 1;                                 //
			aMessage[40] = 1;                                 //

			aMessage[41] = 5;                                                           //NULL
			aMessage[42] = 0;                                                           //len

			int MessageSize = 0;
			int Printer_IP_Counter = 0;
			int unique_IP_Counter = 0;
			int iReturn = 0;
			string AdapterIPAddress = "";
			string AdapterIP = "";
			string SubNetMask = "";
			string BAddress = "255.255.255.255";

			string[] splitString = new string[4];

			uint StartTime = 0;

			int Buffer_Size = aMessage.Length;
			var RecvBuffer = new byte[8192];
			IPEndPoint target;

			var ReplyEndPoints = new IPEndPoint[8092];

			Socket sender = null;
			EndPoint anyEP = new IPEndPoint(IPAddress.Any, 0);
			bool isPrinterMultiple = false;

			try
			{
				// Fill "Systemen IP address" label
				SystemIPLabel.Text = LangRes[Module1.SelectedLanguage].GetString("String_SystemIPLabel");
				Eth_GetLocalIPAddressAndSubnetMask(ref AdapterIPAddress);

				if (!String.IsNullOrEmpty(AdapterIPAddress))
				{
					SystemIPLabel.Text = SystemIPLabel.Text + AdapterIPAddress;
					int index = AdapterIPAddress.IndexOf(">");
					AdapterIP = AdapterIPAddress.Substring(0, index).Trim();
					SubNetMask = AdapterIPAddress.Substring(index + 1).Trim();
					if (enum_AddressType == 1)
					{
						BAddress = "224.0.1.60";
					}
					else if (enum_AddressType == 3)
					{
						char[] delimChar = { '.' };
						splitString = AdapterIP.Split(delimChar);
						if (String.Equals(SubNetMask, "255.255.0.0") == true)
						{
							string point = ".";
							BAddress = splitString[0] + point + splitString[1] + point + "255.255";
						}
						else if (String.Equals(SubNetMask, "255.255.255.0") == true)
						{
							string point = ".";
							BAddress = splitString[0] + point + splitString[1] + point + splitString[2] + point + "255";
						}
					}
					// Old  UDP BROADCAST
					else if (enum_AddressType == 2)
					{
						BAddress = "255.255.255.255";
					}
				}
				else
				{
					SystemIPLabel.Text = SystemIPLabel.Text + LangRes[Module1.SelectedLanguage].GetString("String_NoActiveAdapter");
					// Returns 0 without sending anything when no adapter is active.
					return unique_IP_Counter;
				}

				IPAddress ip = IPAddress.Parse(AdapterIP);
				IPEndPoint ipep = new IPEndPoint(ip, 0);
				sender = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				sender.SendTimeout = 200;
				sender.ReceiveTimeout = 2000;
				sender.Bind(ipep);
				sender.Blocking = true;

				//Set Socket options.
				sender.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.PacketInformation, 1);
				sender.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 2000);
				sender.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastLoopback, 0);
				sender.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, false);
				// Broadcast must be enabled, otherwise SendTo to a broadcast address fails.
				sender.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
				sender.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 4);
				// A TTL of 4 limits how many routers the multicast query can cross.
				sender.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 4);
				/*UDP MultiCast 224.0.1.60 */
				target = new IPEndPoint(IPAddress.Parse(BAddress), 161);
				anyEP = new IPEndPoint(IPAddress.Any, 0);
				//Send a message to BroadCast / Multicast IP addresses.
				MessageSize = sender.SendTo(aMessage, Buffer_Size, SocketFlags.None, target);

				//Check for a valid packet.
				if (MessageSize != Buffer_Size)
				{
					return unique_IP_Counter;
				}

				sender.Blocking = false;
				Printer_IP_Counter = 0;
				StartTime = Module1.GetTickCount();
				//Loop until MAX_TIME
				do
				{
					try
					{
						
						iReturn = 0;
						iReturn = sender.ReceiveFrom(RecvBuffer, SocketFlags.None, ref anyEP);

						if (iReturn != 0)
						{
							// The 8092 cap keeps ReplyEndPoints in bounds, and the loop
							// condition also stops once it is reached.
							if (Printer_IP_Counter < 8092)
							{
								// Only the sender's endpoint is kept and the reply payload is
								// ignored, so any host answering on port 161 is counted here.
								// Filtering happens later, in Eth_ScanPrinters.
								ReplyEndPoints[Printer_IP_Counter] = (IPEndPoint)anyEP;

								Printer_IP_Counter++;
								
							}
							
						}
						else
						{
							Module1.Sleep(300);
						}
					}
					catch (Exception ecp)
					{
						const int C_BlockingError = 10035;

						if ((ecp as SocketException)?.ErrorCode == C_BlockingError)
						{
							Module1.Sleep(200);
							if ((Module1.GetTickCount() - StartTime) > 5000)
							{
								break;
							}
							else
							{
								iReturn = 1;
							}
						}
						else
						{
							MessageBox.Show("Error = " + Module1.GetLastError() + " Exception:" + ecp.Message);
						}
					}
				} while ((iReturn != 0) && (Printer_IP_Counter < 8092));

				//Check & delete duplicate IP addresses
				if (Printer_IP_Counter <= 0)
				{
					return unique_IP_Counter;
				}
				// Duplicates are removed by comparing against the addresses already written,
				// keeping first-seen order. The caller's array must hold every unique address.
				for (var x = 0; x < Printer_IP_Counter; x++)
				{
					isPrinterMultiple = false;
					for (var y = 0; y < unique_IP_Counter; y++)
					{
						if (ReplyEndPoints[x].Address.ToString() == str_SnmpReplyIPArray[y])
						{
							isPrinterMultiple = true;
							break;
						}
					}

					if (isPrinterMultiple == false)
					{
						str_SnmpReplyIPArray[unique_IP_Counter] = ReplyEndPoints[x].Address.ToString();
						unique_IP_Counter++;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, MessageBoxCaption);
			}
			finally
			{
				if (sender != null)
				{
					if (sender.Connected == true)
					{
						sender.Shutdown(SocketShutdown.Both);
					}
					sender.Close();
				}
			}
			return unique_IP_Counter;
		}


		// Send PCL File over the socket port (for NW version of this app).
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Socket_SendPCLFile(byte* DataBuff, int DataByteSize)
		{
			const int PRINT_PORT = 9100;
			Socket clientRequest = null;
			IntPtr pSourceStructMemory;
			byte[] DataBuffArray;
			bool ReturnValue = true;		// set default return value to success

			// A negative DataByteSize throws here, outside the try, so the exception reaches the
			// caller instead of returning false.
			DataBuffArray = new byte[DataByteSize];

			try
			{
				// Check for a valid address.  Then send a message to the selected printer.  We do NOT
				// look for a response at this time.
				if (!String.IsNullOrEmpty(SNMPAgentIPAddressStr))
				{
					clientRequest = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

					IPAddress ip = IPAddress.Parse(SNMPAgentIPAddressStr);
					clientRequest.Connect(ip, PRINT_PORT);

					if (clientRequest.Connected)
					{
						pSourceStructMemory = (IntPtr)DataBuff;
						Marshal.Copy(pSourceStructMemory, DataBuffArray, 0, DataByteSize);

						// The send timeout is set only after connecting. A timeout or connect
						// failure throws and yields false.
						clientRequest.SendTimeout = 200;
						clientRequest.Send(DataBuffArray);

					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				ReturnValue = false;
			}
			finally
			{
				if(clientRequest != null)
				{ 
					// Shutdown is called only on a connected socket, because it throws otherwise.
					if (clientRequest.Connected)
					{
						clientRequest.Shutdown(SocketShutdown.Both);
					}
					clientRequest.Close();
				}
			}
			return ReturnValue;		// return success 
		}

		// Refresh printer port function
		// -This function refreshes the status of the "USB" or "SNMP" printer connection
		//  by looking for the corresponding printer and updating the user interface.
		// - Return <true> if we're connected or false.
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean App_RefreshPrinterPort()
		{
			bool PrinterPingOK = false;

			// If neither radio button is checked, PrinterPingOK stays false and the port is shown
			// as disconnected.
			if (USBRadioButton.Checked)
			{
				PrinterPingOK = RefreshUSBPort();
			}
			else if (EthRadioButton.Checked)
			{
				PrinterPingOK = Socket_PingPrinter();
			}

			if (PrinterPingOK == false)
			{
				// --
				// -- We are not able to "see" the printer regardless of the connection. 
				// -- Update the UI.
				// --
				App_ShowPortConnectionLogo(false);                      // show connection logo as WITHOUT connection

				PrinterNameLabel.ForeColor = Color.Gold;
				
				PrinterNameLabel.Text = LangRes[Module1.SelectedLanguage].GetString("PrinterNotFoundText");
				PrinterMSLabel.Text = "";
				// USBErrorCode is set for either connection type: 2 when disconnected, 0 when
				// connected.
				USBErrorCode = 2;
				// The sound plays once per disconnect. The flag is cleared again when the printer
				// is seen.
				if(!Module1.USBDiconnectSoundPlayed)
					{
					SystemSounds.Asterisk.Play();
					Module1.USBDiconnectSoundPlayed = true;
				}

			}
			else
			{
				// --
				// -- The printer IS connected. Update the UI.
				// --
				PrinterNameLabel.ForeColor = Color.White;
				App_ShowPortConnectionLogo(true);                       // show connection logo as WITH connection
				USBErrorCode = 0;
				Module1.USBDiconnectSoundPlayed = false;
			}
			return PrinterPingOK;
		}

		// Log port connection function
		// - Display the USB or NW logo with/without a green/red dot to indicate connection.
		public void App_ShowPortConnectionLogo([MarshalAs(UnmanagedType.U1)] bool PrinterConnection)
		{
			if (USBRadioButton.Checked)
			{
				EthGroupBox.Enabled = false;
				USBGroupBox.Enabled = true;
				
				TCPDisconnectedPic.Visible = false;
				TCPConnectedPic.Visible = false;
				if (PrinterConnection)
				{
					USBDisconnectedPic.Visible = false;
					USBConnectedPic.Visible =true;

					// DoEvents repaints the indicator at once, before polling continues.
					Application.DoEvents();
				}
				else
				{
					USBConnectedPic.Visible = false;
					USBDisconnectedPic.Visible =true;

					Application.DoEvents();
				}
			}
			else if (EthRadioButton.Checked)
			{
				USBGroupBox.Enabled = false;
				EthGroupBox.Enabled = true;
				
				USBDisconnectedPic.Visible = false;
				USBConnectedPic.Visible = false;

				// show EthSelectFromListLabel if printers are in ethSelectComboBox
				if ((EthSelectComboBox.Items.Count > 0) && (EthSelectComboBox.SelectedIndex == -1))
				{ EthSelectFromListLabel.Visible = true; }
				else
				{ EthSelectFromListLabel.Visible = false; }

				if (PrinterConnection)
				{
					TCPDisconnectedPic.Visible = false;
					TCPConnectedPic.Visible = true;
		
					Application.DoEvents();
				}
				else
				{
					TCPConnectedPic.Visible = false;
					TCPDisconnectedPic.Visible =true;

					Application.DoEvents();
				}
			}
			return;
		}
	

		//-----New functions: Local SNMP SUPPORT 
		// Update printer device status.
		// -This is a wrapper function that builds upon other functions.
		// - Returns <true> if the device status has been updated or <false> in case connection lost.
		[return: MarshalAs(UnmanagedType.U1)]
		public bool App_UpdateDevIDStatus()
		{
			bool ReturnValue = false;

			//
			// First, make sure that the device port is connected and refreshed.
			// Then, update the printer name, MSStat (if available), and printhead status.
			// Note that this only updates the corresponding class memebers (e.g.,
			// PrinterName & MSSTAT), but not the user interface.
			//
			if (App_RefreshPrinterPort())
			{
				//
				// Get the printer name from the device ID.
				//
				GetDeviceID(ref PrinterDevIDStr);
				// An ID cleared by GetDeviceID stops the update here. MS and printhead status are
				// read only after the printer is detected as supported.
				if (!String.IsNullOrEmpty(PrinterDevIDStr))
				{
					Printer_GetPrinterName(false);
					if (Printer_DetectSupportedPrinter())
					{
						Printer_GetPrinterMS(false);
						Printer_GetPrintheadStatus(false);
						ReturnValue = true;
					}
				}
			}
			return ReturnValue;
		}


		public void App_DevIDPollEventHandler()
		{
			Application.DoEvents();	// always allow responses to other events
			// The timer is off while this handler runs, so a slow query cannot trigger re-entrant
			// ticks through DoEvents. It is re-enabled at the end.
			DevIDPollTimer.Enabled = false;

			if (App_UpdateDevIDStatus())
			{
				if (Printer_MachineState == (int)MachState.IDLE)
				{
                    //USB or SNMP 
					App_ActivateMainMenuButtons(true);

					// Invalidate is called only when Connected changes, so the tab control
					// repaints once per transition.
					if (Connected == false)
					{
						Connected = true;
						MainTabControl.Invalidate();
					}
				}
				else
				{
					//disable main menu buttons
					App_ActivateMainMenuButtons(false);

					if (Connected == true)
					{
						Connected = false;
						MainTabControl.Invalidate();
					}
				}
			}
			else
			{
				//cannot connect to printer
				
				//disable main menu buttons
				App_ActivateMainMenuButtons(false);
			
				if (Connected == true)
				{
					Connected = false;
					MainTabControl.Invalidate();
				}
			}

	
			if (MainTabControl.SelectedTab == StatusTabPage)
			{
				App_DisplayPrinterStatusInfo();
				// Being on the status tab cancels any pending automatic switch.
				Module1.SelectTabTimerHelper = 0;
			}
			else
			{
				switch (Printer_MachineState)
				{
					// In states 2 and 4, when another tab is shown, a 3 s countdown starts and
					// then switches to the status tab. Helper 1 means the countdown is running.
					case (int)MachState.PRINTING:
					case (int)MachState.PRINTING_REPORTS:
						if (Module1.SelectTabTimerHelper == 0)
						{
							// set timestamp to count 3 seconds
							Module1.SelectTabTimerStart = (int)Module1.GetTickCount();
							Module1.SelectTabTimerHelper = 1;
						}
						else if ((uint)((int)Module1.GetTickCount() - Module1.SelectTabTimerStart) > 3000)
						{
							// after 3 seconds switch to status screen
							MainTabControl.SelectedTab = StatusTabPage;
							Module1.SelectTabTimerHelper = 0;
						}
						break;

					default:
						Module1.SelectTabTimerHelper = 0;
						break;
				}
			}

			DevIDPollTimer.Enabled = true;
		}


		// Get printer device ID.
		// - This function, which is just a wrapper, calls either the USB or SNMP
		//   version to retrieve the printer device ID. 
		// - Returns an error code with a value of 0 on success or undefined in case of an error.
		public int GetDeviceID(ref string DevIDBufferStr)
		{
			int iError = 0;		// return value

			if (USBRadioButton.Checked)
			{
				iError = USB_GetDeviceID(ref DevIDBufferStr);
			}
			else if(EthRadioButton.Checked)
			{
				iError = SNMP_GetDeviceID(ref DevIDBufferStr, SNMPAgentIPAddressStr);
			}

			// exclude wrong devIDs
			if(!String.IsNullOrEmpty(DevIDBufferStr))
			{
				// Anything not starting with "MFG:" clears the returned ID, a shorter one too.
				if(!PrinterDevIDStr.StartsWith("MFG:"))
				{
					DevIDBufferStr = "";
				}
			}

			return iError;
		}


		// Timer function for the MS printer logo.
		// - The application shows a small logo called "MSStat" depending of the printer's MS.
		//   Since it's much more pretty to see this logo blink rather then
		//   being steady, we switch it on and off as long as this function is called.
		public void App_MSBlinking()
		{
			// The timer is restarted so the 500 ms interval counts from this toggle, giving one
			// on/off cycle per second.
			MSBlinkTimer.Enabled = false;

			if (PrinterMSLabel.Visible)
			{
				PrinterMSLabel.Visible = false;
			}
			else
			{
				PrinterMSLabel.Visible = true;
			}

			MSBlinkTimer.Interval = 500;
			MSBlinkTimer.Enabled = true;
			System.Windows.Forms.Application.DoEvents();
		}

		// Get last printer port from PortSetting.txt in the settings folder.
		// If none found, switch to printer selection page
		// - The first line of the file holds either "USB:<printer>" (start with USB connection)
		//   or "ETH:<IP address>" (start with NW connection to the given SNMP agent IP address).
		public void App_LoadPortSettingsFromDisc()
		{
			string SettingsString = "<null>";
			StreamReader sr = null;

			try
			{
				int index;
				string fKey = "";
				string fValue = "";
				string filePath;

				// define Path for PortSetting.txt
				filePath = settingsPath + "PortSetting.txt";
								
				if (File.Exists(filePath))
				{
					sr = new StreamReader(filePath);
					// Only the first line is read. It is split at the first ':', so the value
					// keeps any later colons. Unknown keys or a missing colon leave the current
					// selection unchanged.
					SettingsString = sr.ReadLine();

					if (!string.IsNullOrEmpty(SettingsString))
					{
						index = SettingsString.IndexOf(":", 0);

						if (index != -1)
						{
							fKey = SettingsString.Substring(0, index).Trim();
							fValue = SettingsString.Substring((index + 1)).Trim();

							if (String.Equals(fKey, "USB"))
							{
								UserSelectedUSBPrinterStr = fValue;

								EthRadioButton.Checked = false;
								USBRadioButton.Checked = true;
							}
							else if (String.Equals(fKey, "ETH"))
							{
								USBRadioButton.Checked = false;
								EthRadioButton.Checked = true;

								SNMPAgentIPAddressStr = fValue;
							}
						}
					}

					sr.Close();
				}
				else
				{
					// The printer selection page is opened only when the file is missing, not when
					// its content is unusable.
					UserSelectedUSBPrinterStr = "default";
					SNMPAgentIPAddressStr = "";

					MainTabControl.SelectedTab = PrinterSelectTabPage;
				}
			}

			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, LangRes[Module1.SelectedLanguage].GetString("ExceptionError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				if (sr != null)
				{
					sr.Close();
				}
			}

		}		// App_LoadPortSettingsFromDisc

		// Save the printer port into the first line of PortSetting.txt, in the form that
		// App_LoadPortSettingsFromDisc reads: "USB:<printer>" or "ETH:<IP address>".
		public void App_SavePortSettingsToDisc()
		{
			StreamWriter sw = null;

			try
			{
				sw = new StreamWriter(settingsPath + "PortSetting.txt", false);
				if (USBRadioButton.Checked == true)
				{
					sw.WriteLine("USB:" + UserSelectedUSBPrinterStr);
				}
				else if (EthRadioButton.Checked == true)
				{
					sw.WriteLine("ETH:" + SNMPAgentIPAddressStr);
				}
				sw.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, LangRes[Module1.SelectedLanguage].GetString("ExceptionError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				if (sw != null)
				{
					sw.Close();
				}
			}
		}

		// Create the settings folder, so that the files in it can be read and written. Where the
		// backslash is no path separator (Mono on Linux), settingsPath takes the platform's own.
		public void App_CreateSettingsDirectory()
		{
			try
			{
				settingsPath = settingsPath.Replace('\\', Path.DirectorySeparatorChar);
				Directory.CreateDirectory(settingsPath);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, LangRes[Module1.SelectedLanguage].GetString("ExceptionError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		//Button style (selected dark gray, not selected lighter gray)
		public void App_SetSelectedMenuButtonColor(Button NewButton)
		{
			Color SelectedColor = Color.FromArgb(60, 60, 60);

			NewButton.BackColor = SelectedColor;

			// OldMenuButton must be set before the first call. Clicking the already selected
			// button leaves it dark.
			if (OldMenuButton != NewButton)
			{
				Color UnselectedColor = Color.FromArgb(100, 100, 100);
				OldMenuButton.BackColor = UnselectedColor;
				OldMenuButton = NewButton;
			}
		}

	}
	//--------- End UI part ----------------------------
} // Namespace end
