using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TORVABEX
{
    // USB printers: the device files of the USB printer class driver, /dev/usb/lp*, written and
    // read as files with the same framed commands as the network port.
    public partial class Form1 : Form
    {
        private const string USBDeviceDirStr = "/dev/usb";
        private const int USBFirstByteTimeout = 1000;   // ms to wait for a reply to start
        private const int USBNextByteTimeout = 100;     // ms of silence that ends a reply

        [StructLayout(LayoutKind.Sequential)]
        private struct pollfd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int poll(ref pollfd fds, uint nfds, int timeout);

        // True when the device has data to read within Timeout ms.
        private bool USB_WaitForData(FileStream fs, int Timeout)
        {
            pollfd pfd = new pollfd();
            pfd.fd = fs.SafeFileHandle.DangerousGetHandle().ToInt32();
            pfd.events = 1;     // POLLIN
            return poll(ref pfd, 1, Timeout) > 0 && (pfd.revents & 1) != 0;
        }

        private FileStream USB_OpenDevice()
        {
            return new FileStream(UserSelectedUSBPrinterStr, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        }

        // Fill the USB printer list with the printers found and select the saved one.
        public void EnumerateMultiUSBPorts(bool bool_SelectSavedPrinter)
        {
            USBPrinterListComboBox.Items.Clear();
            try
            {
                if (Directory.Exists(USBDeviceDirStr))
                {
                    string[] DeviceNames = Directory.GetFiles(USBDeviceDirStr, "lp*");
                    Array.Sort(DeviceNames);
                    foreach (string DeviceName in DeviceNames)
                    {
                        if (File.Exists(DeviceName))
                        {
                            USBPrinterListComboBox.Items.Add(DeviceName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, MessageBoxCaption);
            }

            UsbSelectFromListLabel.Visible = (USBPrinterListComboBox.Items.Count > 0);
            if (bool_SelectSavedPrinter && USBPrinterListComboBox.Items.Contains(UserSelectedUSBPrinterStr))
            {
                USBPrinterListComboBox.SelectedItem = UserSelectedUSBPrinterStr;
            }
        }

        // The user chose another USB printer: take it, save it and read its name.
        public void USB_PrinterSelectionChanged()
        {
            if (USBPrinterListComboBox.SelectedIndex >= 0)
            {
                UserSelectedUSBPrinterStr = USBPrinterListComboBox.Text;
                App_SavePortSettingsToDisc();
                Printer_GetPrinterName(true);
                LeftMarginValLabel.Text = "x.x";
                TopMarginValLabel.Text = "y.y";
            }
        }

        // True when the selected USB printer is there.
        public bool RefreshUSBPort()
        {
            if (USBPnPDetected != 0)
            {
                USBPnPDetected = 0;
                EnumerateMultiUSBPorts(true);
            }
            return File.Exists(UserSelectedUSBPrinterStr);
        }

        // The device ID over USB, asked for in-band. Returns 0 on success.
        public unsafe int USB_GetDeviceID(ref string DevIDBufferStr)
        {
            string CmdStr = "udw.devid;";
            sbyte* pCmdStr = stackalloc sbyte[CmdStr.Length + 1];
            byte* pDevID = stackalloc byte[1025];
            int Len;

            DevIDBufferStr = "";
            SNMP_ConvertManagedStringToCharString(ref CmdStr, pCmdStr);
            if (USB_WriteCommandBytes(pCmdStr))
            {
                Len = USB_ReadBytes(pDevID, 1024);
                if (Len > 0)
                {
                    DevIDBufferStr = new string((sbyte*)pDevID, 0, Len).Trim();
                    return 0;
                }
            }
            return 1;
        }

        // Write a command, framed as for the network port, to the USB printer. A reply left over
        // from an earlier command is read away first.
        public unsafe bool USB_WriteCommandBytes(sbyte* CmdStr)
        {
            Byte[] CmdBuf = new Byte[256];
            Byte[] OldReplyBuf = new Byte[256];

            try
            {
                int Length = Socket_ConvertTCPMessageToPrinterCmdByteArray(CmdStr, CmdBuf);
                using (FileStream fs = USB_OpenDevice())
                {
                    while (USB_WaitForData(fs, 0) && (fs.Read(OldReplyBuf, 0, OldReplyBuf.Length) > 0))
                    {
                    }
                    fs.Write(CmdBuf, 0, Length);
                    fs.Flush();
                }
                return (Length != 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        // Read a reply of at most ReadSize bytes from the USB printer. Gives up when no reply
        // starts within USBFirstByteTimeout, and ends when the printer stays silent for
        // USBNextByteTimeout. Returns the number of bytes read.
        public unsafe int USB_ReadBytes(byte* ReadBuffer, uint ReadSize)
        {
            Byte[] TempBuf = new Byte[ReadSize];
            int TotalReceived = 0;
            int RecCount;

            try
            {
                using (FileStream fs = USB_OpenDevice())
                {
                    int Timeout = USBFirstByteTimeout;
                    while ((TotalReceived < ReadSize) && USB_WaitForData(fs, Timeout))
                    {
                        RecCount = fs.Read(TempBuf, TotalReceived, (int)ReadSize - TotalReceived);
                        if (RecCount <= 0)
                            break;
                        TotalReceived += RecCount;
                        Timeout = USBNextByteTimeout;
                    }
                }
            }
            catch (Exception)
            {
            }
            Marshal.Copy(TempBuf, 0, (IntPtr)ReadBuffer, TotalReceived);
            return TotalReceived;
        }
    }
}
