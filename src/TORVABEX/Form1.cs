/*
 * Sets up the main toolbox window. The constructor builds the designer controls and loads the
 * window icon and logo from resources embedded in the executing assembly. It prepares English and
 * German resource managers from the entry assembly and fills in the branding text, colours and
 * settings folder. It attaches a tab-drawing handler to the main tab control and flattens the
 * margin tab control's headers. If any step throws, the partly built form is disposed before the
 * exception leaves the constructor. None of the public state fields is assigned by the
 * constructor, and the two private disposal helpers release the designer's component container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.Runtime.InteropServices;  // for import of lowlevel DLLimport
using System.ComponentModel;
using System.Security.Permissions;
using System.IO;            //for USB data files 
using System.Drawing;
using System.Reflection;    // to determine the EXE name from runtume environment
using System.Resources;     // to handle the RESX files from the runtime environment


namespace TORVABEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Relative folder name ending in a backslash, set in the constructor, so a file name can
        /// be appended to it directly.
        /// </summary>
        private string settingsPath;
        /// <summary>
        /// Set in the constructor to the company name followed by a trailing space.
        /// </summary>
        private string CompanyName;

        /// <summary>
        /// Controls from here down to the component container are created by InitializeComponent,
        /// so none can be used before that call returns.
        /// </summary>
        private TabControl MainTabControl;
        private TabPage AdvancedTabPage;
        private Panel StatusPanel;
        private Label PrinterNameLabel;
        private Label PrinterMSLabel;
        private TabPage AboutTabPage;
        private SaveFileDialog SaveFileDialog;
        private OpenFileDialog OpenFileDialog;
        private GroupBox FeaturesGroupBox;
        private GroupBox groupBox1;
        private ComboBox PPSComboBox;
        private CheckBox PPSCheckBox;
        private GroupBox groupBox2;
        private CheckBox SkewToleranceCheckBox;
        private CheckBox PreloadCheckBox;
        private Label label1;
        private NumericUpDown SkewToleranceUpDown;
        private GroupBox groupBox3;
        private Button GetSettingsButton;
        private Button SetSettingsButton;
        private Label CopyrightLabel;
        private GroupBox groupBox5;
        private Label VersionLabel;
        private Label AboutCaptionLabel;
        private TabPage ContactTabPage;
        private Label KDContactLabel;
        private Label KDAddressLabel;
        private PictureBox pictureBox1;
        private LinkLabel WebLinkLabel;
        private TabPage PrinterSelectTabPage;
        private GroupBox EthGroupBox;
        private GroupBox USBGroupBox;
        private PictureBox USBDisconnectedPic;
        private PictureBox TCPDisconnectedPic;
        private PictureBox TCPConnectedPic;
        private PictureBox USBConnectedPic;
        private ComboBox EthSelectComboBox;
        private ComboBox USBPrinterListComboBox;
        private RadioButton EthRadioButton;
        private RadioButton USBRadioButton;
        private Button EthScanButton;
        private Button UsbEnumerateButton;
        private System.Windows.Forms.Timer DevIDPollTimer;
        private System.Windows.Forms.Timer MSBlinkTimer;
        private Label SerialNumberLabel;
        private TabPage StatusTabPage;
        private GroupBox ErrorStatusGroupBox;
        private GroupBox SupplyStatusGroupBox;
        private Label EthSelectFromListLabel;
        private Label UsbSelectFromListLabel;
        private PictureBox pictureBox5;
        private PictureBox pictureBox6;
        private PictureBox pictureBox4;
        private PictureBox pictureBox3;
        private PictureBox pictureBox2;
        private PictureBox KInkPic;
        private Panel panel2;
        private Panel panel5;
        private Panel panel7;
        private Panel panel6;
        private Panel panel3;
        private Panel panel4;
        private Label KInkHealthLabel;
        private Label KInkLevelLabel;
        private Label KYPenHealthLabel;
        private Label MCPenHealthLabel;
        private Label CInkHealthLabel;
        private Label CInkLevelLabel;
        private Label MInkHealthLabel;
        private Label MInkLevelLabel;
        private Label YInkHealthLabel;
        private Label YInkLevelLabel;
        private Label PrinterErrorInfoLabel;
        private Label PrinterStatusInfoLabel;
        private BackgroundWorker IDPBGWorker;
        private RadioButton DERadioButton;
        private RadioButton ENRadioButton;
        private FolderBrowserDialog FolderBrowserDialog;
        private TabPage PrinterIDTabPage;
        private GroupBox PrinterIDGroupBox;
        private Label FmwCaptionLabel;
        private Label SerialCaptionLabel;
        private Label ModelCaptionLabel;
        private Label MfgCaptionLabel;
        private Label MfgLabel;
        private Label FmwLabel;
        private Label ModelNameLabel;
        private Label SerialLabel;
        private TabPage ServiceTabPage;
        private GroupBox ServiceGroupBox;
        private Button APAButton;
        private Button ShelacButton;
        private Button PHServiceButton;
        private Button NozzlePatternButton;
        private TextBox ServiceInfoTextBox;
        private GroupBox groupBox16;
        private TextBox AdvFeaturesInfoTextBox;
        private Button NWConfigButton;
        private Label SystemIPLabel;
        private Label PrinterIPLabel;
        private TabPage MarginTabPage;
        private Panel panel1;
        private TabControl MarginTabControl;
        private TabPage SetTabPage;
        private TabPage ListTabPage;
        private Label MarginPageLabel;
        private PictureBox DownPicBox;
        private PictureBox RightPicBox;
        private PictureBox UpPicBox;
        private PictureBox LeftPicBox;
        private Button TopMarginButton;
        private Button LeftMarginButton;
        private Button NextButton;
        private TabPage ReadTabPage;
        private Button MarginReadButton;
        private RadioButton PrinterRadioButton;
        private RadioButton AppRadioButton;
        private Button BackButton;
        private Panel panel9;
        private Panel AppMarginPanel;
        private Label AppListLabel;
        private ComboBox AppListComboBox;
        private Label LeftMarginValLabel;
        private Label TopMarginValLabel;
        private Panel ApplistComboEditPanel;
        private ComboBox AppListEditComboBox;
        private Button AppListAddButton;
        private Button AppListDeleteButton;
        private CheckBox ApplistEditCheckBox;
        private Button AppListSaveButton;
        private Panel panel11;
        private Label AppListSaveLabel;
        private ComboBox AppListSaveComboBox;
        private Panel panel12;
        private Panel panel13;
        private NumericUpDown LeftMarginUpDown;
        private NumericUpDown TopMarginUpDown;
        private GroupBox MarginGroupBox;
        private Button MarginWriteButton;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel8;
        private TableLayoutPanel tableLayoutPanel2;
        private Button MaxxaStallButton;
        private ImageList LoginImageList;
        private Panel panel10;
        private Label label2;
        private Label label5;
        private Label label4;
        private Label MarginListCreateLabel;
        private Label PrinterMACCaptionLabel;
        private Label MacAddrLabel;
        private Button PrinterIDRefreshButton;
        private TableLayoutPanel tableLayoutPanel3;
        private Button StrongCleanButton;
        private Button PageCountButton;
        private Label C_Ink_PartNumLabel;
        private Label M_Ink_PartNumLabel;
        private Label Y_Ink_PartNumLabel;
        private Label K_Ink_PartNumLabel;
        private Label MC_PH_PartNumLabel;
        private Label KY_PH_PartNumLabel;
        private Button SpitOnPaperButton;
        private Button ManualIPConnectButton;
        private Panel panel14;
        private RadioButton MulticastRadioButton;
        private RadioButton BroadcastRadioButton;
        private Button Advanced_logoutButton;
        private GroupBox groupBox4;
        private ComboBox PreConfiguredPrintersDropDown;
        private GroupBox groupBox6;
        private TextBox manualIpTextBox;
        private CheckBox slowEdgeDetectionCheckbox;
        private GroupBox groupBox7;
        private TextBox setIPTextBox;
        private Button setIPandSubBtn;
        private TextBox setSubTextBox;
        private Label PrinterSUBLabel;
        /// <summary>
        /// Designer container for non-visual components such as the timers; it can be null, which
        /// DisposeComponents checks for.
        /// </summary>
        private IContainer components;

        //global variables

        public int USBPnPDetected;
        /// <summary>
        /// The integer status fields from here on start at 0 and are not assigned in the
        /// constructor, so 0 is their value until something writes to them.
        /// </summary>
        public int USBErrorCode;

        /// <summary>
        /// Error code kept apart from the general USB and printer error fields.
        /// </summary>
        public int APA_ErrorCode;
    
        /// <summary>
        /// Integer machine state, kept apart from the string form in PrinterMSString.
        /// </summary>
        public int Printer_MachineState;
        /// <summary>
        /// Starts false and is not changed by the constructor.
        /// </summary>
        public bool ForceCommandSend = false;

        /// <summary>
        /// The pen fields come in KY and MC pairs, and the ink fields below come in K, C, M and Y
        /// groups of four, one per colour.
        /// </summary>
        public int KY_PenHealth;
        public int MC_PenHealth;

        public int KY_PenType;
        public int MC_PenType;

        public int K_inkLevel;
        public int C_inkLevel;
        public int M_inkLevel;
        public int Y_inkLevel;

        public int K_inkOEMField;
        public int C_inkOEMField;
        public int M_inkOEMField;
        public int Y_inkOEMField;

        public int K_InkHealth;
        public int C_InkHealth;
        public int M_InkHealth;
        public int Y_InkHealth;

        public int K_inkLevelTrig;
        public int C_inkLevelTrig;
        public int M_inkLevelTrig;
        public int Y_inkLevelTrig;

        public int K_InkType;
        public int C_InkType;
        public int M_InkType;
        public int Y_InkType;

        /// <summary>
        /// Error fields stay 0 until assigned; nothing shown resets them.
        /// </summary>
        public int ErrorCodeVal;
        public int ErrorNoMedia;
        public int ErrorSkewTolerance;

        public int ErrorWrongInkCodeK;
        public int ErrorWrongInkCodeC;
        public int ErrorWrongInkCodeM;
        public int ErrorWrongInkCodeY;

        public int ErrorExpiredInkK;
        public int ErrorExpiredInkC;
        public int ErrorExpiredInkM;
        public int ErrorExpiredInkY;

        public int ErrorRefilledInkK;
        public int ErrorRefilledInkC;
        public int ErrorRefilledInkM;
        public int ErrorRefilledInkY;

        /// <summary>
        /// Media-handling state values, 0 by default like the other status integers.
        /// </summary>
        public int MediaInFrontTray;
        public int WaitingForMediaInsert;
        public int NoGripOnMedia;
        /// <summary>
        /// Starts false, since bool fields default to false.
        /// </summary>
        public bool TestCycleStop;

        public int RearSheetFeederSKU;
        public int MediaPreLoaded;

        public int WaitingForMediaRemoval;

        /// <summary>
        /// Both flags are explicitly false when the form is built.
        /// </summary>
        public bool Oldmargin = false;
        public bool Connected = false;


        /// <summary>
        /// Reused as the caption of message boxes, so changing it in the constructor changes every
        /// pop-up title that reads it.
        /// </summary>
        private string MessageBoxCaption;    //stores the app title string into this.variable
        /// <summary>
        /// Colour strings hold eight hex digits in AARRGGBB order; both values set in the
        /// constructor begin with FF, meaning fully opaque.
        /// </summary>
        public string ColorScheme;
        public string ColorScheme2;
        public string PrinterName;
        public string USBDeviceNameStr;
        public string PrinterMSString;

        /// <summary>
        /// Printer identity strings stay null until assigned; nothing in the constructor fills
        /// them.
        /// </summary>
        public string PrinterDevIDStr;
        public string PrinterMfgStr;
        public string PrinterModelStr;
        public string PrinterDesStr;
        public string PrinterSerialNumStr;
        public string FirmwareVersionStr;
        public string FlowVersionStr;
        public string PrinterIDNumStr;
        public string PrinterMSErrorStr;

        public string ExpectedDeviceNameStr;
        public string ErrorTextBoxStr;
        public string PrevErrorTextBoxStr;

        public string ColorSettingSourceNameStr;

        /// <summary>
        /// Index 0 holds the English resources and index 1 the German ones, so the array always has
        /// exactly two entries after construction.
        /// </summary>
        public ResourceManager[] LangRes;

        public string SNMPAgentIPAddressStr;


        /// <summary>
        /// Selection and network strings start as null.
        /// </summary>
        public string UserSelectedUSBPrinterStr;
        public string ManuallySelectedPrinterIP;
        public string ChangeIP;
        public string ChangeSUBNET;

        /// <summary>
        /// Created empty in the constructor, so after a successful construction it is never null,
        /// even before any printer is added.
        /// </summary>
        public List<IpPrinter> PreConfiguredPrinterList;

        /// <summary>
        /// Starts as null; the constructor does not assign it.
        /// </summary>
        public Button OldMenuButton;


        /// <summary>
        /// Builds the form and all of its startup content in one try block; a failure at any step
        /// disposes the form and lets the exception propagate.
        /// </summary>
        public Form1()
        {
            // Stays false until the last step succeeds, so the finally block can tell a completed
            // construction from a failed one.
            bool constructed = false;
            try
            {
                // Must run first, because every following line dereferences controls such as
                // pictureBox1 and VersionLabel that this call creates.
                InitializeComponent();

                //via namespace. image must be set to embedded resource
                this.Icon = new Icon(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("favicon.ico"));
                // The resource names carry no namespace prefix, so the files must be embedded
                // under exactly these names; GetManifestResourceStream returns null otherwise, and
                // constructing an Icon or Bitmap from a null stream throws, which triggers the
                // disposal in finally.
                this.pictureBox1.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Logo.png"));
                // The build identifier is a fixed string shown unchanged in the About tab.
                this.VersionLabel.Text = "Build-Version:580de47c0cb2e4a047f2ada5a51803c194612de1";

                /*The below lines extract the resx files and stores them in memory*/
                this.LangRes = new ResourceManager[2];
                // Uses the entry assembly's simple name as the prefix for the resource base names;
                // for an assembly named TORVABEX this gives "TORVABEX.EN" and "TORVABEX.DE".
                Assembly asm = Assembly.GetEntryAssembly();
                // ResourceManager loads lazily, so a missing EN or DE resource set does not fail
                // here; it fails only on the first lookup.
                this.LangRes[0] = new ResourceManager(asm.GetName().Name + ".EN", asm);
                this.LangRes[1] = new ResourceManager(asm.GetName().Name + ".DE", asm);

                PreConfiguredPrinterList = new List<IpPrinter>();




                this.MessageBoxCaption = "Northwind iFP36";  //title of pop up boxes and main window
                // The "\n" separators split the address and contact text across several lines of
                // each label.
                this.KDAddressLabel.Text = "Northwind GmbH\nMusterweg - 1\n00000 - Musterstadt\nGermany";
                this.KDContactLabel.Text = "Phone   +49 0000 00 000 0\nFax + 49 0000 00 000 30\nE - mail   service@northwind.example";
                this.WebLinkLabel.Text = "www.northwind.example";
                this.AboutCaptionLabel.Text = "Northwind iFP36";     //Sets the About tab title to iFP36
                this.Text = "Northwind iFP36 Toolbox";     //Title of main form


                //color settings
                this.ColorScheme = "FFE18228";
                // Both colour schemes are stored as strings, so they are parsed wherever they are
                // applied.
                this.ColorScheme2 = "FFFFFFFF"; //white
                // The backslash is escaped in the literal, so the stored value ends with a single
                // backslash.
                this.settingsPath = "iFP36Ref\\";
                this.CompanyName = "Northwind GmbH ";


                //to disable the tabs
                MainTabControl.DrawItem += new DrawItemEventHandler(this.MainTabControl_DrawItem);
                // The handler attached just above draws the main tab control's items. The margin
                // tabs are then shown as flat buttons. A fixed size mode is needed for ItemSize to
                // apply, and an item height of 1 pixel leaves the header strip nearly invisible.
                this.MarginTabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
                this.MarginTabControl.ItemSize = new Size(0, 1);
                this.MarginTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;

                // Set as the last statement, so it is true only when every earlier step has
                // completed without throwing.
                constructed = true;
            }
            finally
            {
                // Runs only after an exception; the exception keeps propagating after the
                // disposal, so the caller never receives the half-built form.
                if (!constructed)
                {
                    // Calls the Form implementation of Dispose(bool) directly, bypassing any
                    // override declared in this class.
                    base.Dispose(true);
                }
            }

        }

        /// <summary>
        /// Releases the managed resources of the form; Dispose(bool) calls it.
        /// </summary>
        private void DisposeManagedResources()
        {
            // Managed cleanup consists only of releasing the component container.
            DisposeComponents();
        }

        private void DisposeComponents()
        {
            // Reads the field once into a local, then disposes only when it is non-null, so a form
            // without components is a no-op here.
            IContainer container = components;
            if (container != null)
            {
                container.Dispose();
            }
        }
    }
}
