using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace TORVABEX.Tests
{
    // Starts Form1 the way the program does (constructor, Show, Load) in a working folder of its
    // own, on the program side of stubs/start, where the printer stand-in answers.
    sealed class TestApp : IDisposable
    {
        public const string PrinterIP = "10.77.0.2";            // the stand-in, USB at /dev/usb/lp0 too
        public const string TroubledPrinterIP = "10.77.0.3";    // printing, ink K missing, errors, old flow
        public const string USBPrinter = "/dev/usb/lp0";

        public readonly Form1 Form;
        public readonly string Dir;

        public TestApp(string portSetting = null, string printerList = null)
        {
            Dir = Path.Combine(Path.GetTempPath(), "ifp36-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Dir, "iFP36Ref"));
            Environment.CurrentDirectory = Dir;
            if (portSetting != null)
                File.WriteAllText(Path.Combine(Dir, "iFP36Ref", "PortSetting.txt"), portSetting + "\n");
            if (printerList != null)
                File.WriteAllText(Path.Combine(Dir, "iFP36Ref", "printer.lst"), printerList);
            Module1.LoginSuccess = 0;
            Module1.SelectedLanguage = 0;
            Module1.SelectTabTimerHelper = 0;
            Form = new Form1();
            Form.Show();
            Get<Timer>("DevIDPollTimer").Enabled = false;      // the tests poll themselves
        }

        public T Get<T>(string field)
        {
            return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public string Text(string control)
        {
            return Get<Control>(control).Text;
        }

        // Runs an event handler of the form, as a click does.
        public void Call(string handler)
        {
            typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { Form, EventArgs.Empty });
        }

        public string ReadSetting(string file)
        {
            return File.ReadAllText(Path.Combine(Dir, "iFP36Ref", file));
        }

        public void ShowTab(string tabPage)
        {
            Get<TabControl>("MainTabControl").SelectedTab = Get<TabPage>(tabPage);
        }

        // Network radio, then the printer picked from the list as a scan lists it, then one poll.
        public void SelectNetworkPrinter(string ip)
        {
            Get<RadioButton>("EthRadioButton").Checked = true;
            ComboBox list = Get<ComboBox>("EthSelectComboBox");
            list.Items.Clear();
            list.Items.Add("PrintcomiFP36 > " + ip);
            list.SelectedIndex = 0;
            Form.App_DevIDPollEventHandler();
        }

        public void Dispose()
        {
            Form.Dispose();
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Dir, true);
        }
    }
}
