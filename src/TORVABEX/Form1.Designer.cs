namespace TORVABEX
{
    partial class Form1
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Creates, lays out and wires the controls that Form1.cs declares.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainTabControl = new System.Windows.Forms.TabControl();
            this.PrinterSelectTabPage = new System.Windows.Forms.TabPage();
            this.MarginTabPage = new System.Windows.Forms.TabPage();
            this.StatusTabPage = new System.Windows.Forms.TabPage();
            this.PrinterIDTabPage = new System.Windows.Forms.TabPage();
            this.ServiceTabPage = new System.Windows.Forms.TabPage();
            this.AboutTabPage = new System.Windows.Forms.TabPage();
            this.ContactTabPage = new System.Windows.Forms.TabPage();
            this.AdvancedTabPage = new System.Windows.Forms.TabPage();
            this.StatusPanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.PrinterNameLabel = new System.Windows.Forms.Label();
            this.SerialNumberLabel = new System.Windows.Forms.Label();
            this.PrinterMSLabel = new System.Windows.Forms.Label();
            this.USBConnectedPic = new System.Windows.Forms.PictureBox();
            this.USBDisconnectedPic = new System.Windows.Forms.PictureBox();
            this.TCPConnectedPic = new System.Windows.Forms.PictureBox();
            this.TCPDisconnectedPic = new System.Windows.Forms.PictureBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.ENRadioButton = new System.Windows.Forms.RadioButton();
            this.DERadioButton = new System.Windows.Forms.RadioButton();
            this.USBRadioButton = new System.Windows.Forms.RadioButton();
            this.USBGroupBox = new System.Windows.Forms.GroupBox();
            this.UsbEnumerateButton = new System.Windows.Forms.Button();
            this.USBPrinterListComboBox = new System.Windows.Forms.ComboBox();
            this.UsbSelectFromListLabel = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.setIPTextBox = new System.Windows.Forms.TextBox();
            this.setSubTextBox = new System.Windows.Forms.TextBox();
            this.setIPandSubBtn = new System.Windows.Forms.Button();
            this.PrinterIPLabel = new System.Windows.Forms.Label();
            this.PrinterSUBLabel = new System.Windows.Forms.Label();
            this.EthRadioButton = new System.Windows.Forms.RadioButton();
            this.EthGroupBox = new System.Windows.Forms.GroupBox();
            this.EthScanButton = new System.Windows.Forms.Button();
            this.panel14 = new System.Windows.Forms.Panel();
            this.MulticastRadioButton = new System.Windows.Forms.RadioButton();
            this.BroadcastRadioButton = new System.Windows.Forms.RadioButton();
            this.EthSelectComboBox = new System.Windows.Forms.ComboBox();
            this.EthSelectFromListLabel = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.manualIpTextBox = new System.Windows.Forms.TextBox();
            this.ManualIPConnectButton = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.PreConfiguredPrintersDropDown = new System.Windows.Forms.ComboBox();
            this.SystemIPLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.MarginTabControl = new System.Windows.Forms.TabControl();
            this.ReadTabPage = new System.Windows.Forms.TabPage();
            this.SetTabPage = new System.Windows.Forms.TabPage();
            this.ListTabPage = new System.Windows.Forms.TabPage();
            this.NextButton = new System.Windows.Forms.Button();
            this.BackButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.PrinterRadioButton = new System.Windows.Forms.RadioButton();
            this.AppRadioButton = new System.Windows.Forms.RadioButton();
            this.AppMarginPanel = new System.Windows.Forms.Panel();
            this.AppListLabel = new System.Windows.Forms.Label();
            this.AppListComboBox = new System.Windows.Forms.ComboBox();
            this.MarginReadButton = new System.Windows.Forms.Button();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.LeftMarginValLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.TopMarginValLabel = new System.Windows.Forms.Label();
            this.MarginGroupBox = new System.Windows.Forms.GroupBox();
            this.LeftMarginUpDown = new System.Windows.Forms.NumericUpDown();
            this.LeftMarginButton = new System.Windows.Forms.Button();
            this.TopMarginUpDown = new System.Windows.Forms.NumericUpDown();
            this.TopMarginButton = new System.Windows.Forms.Button();
            this.MarginWriteButton = new System.Windows.Forms.Button();
            this.panel12 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.MarginPageLabel = new System.Windows.Forms.Label();
            this.UpPicBox = new System.Windows.Forms.PictureBox();
            this.DownPicBox = new System.Windows.Forms.PictureBox();
            this.LeftPicBox = new System.Windows.Forms.PictureBox();
            this.RightPicBox = new System.Windows.Forms.PictureBox();
            this.panel11 = new System.Windows.Forms.Panel();
            this.AppListSaveLabel = new System.Windows.Forms.Label();
            this.AppListSaveComboBox = new System.Windows.Forms.ComboBox();
            this.AppListSaveButton = new System.Windows.Forms.Button();
            this.ApplistEditCheckBox = new System.Windows.Forms.CheckBox();
            this.ApplistComboEditPanel = new System.Windows.Forms.Panel();
            this.AppListEditComboBox = new System.Windows.Forms.ComboBox();
            this.AppListAddButton = new System.Windows.Forms.Button();
            this.AppListDeleteButton = new System.Windows.Forms.Button();
            this.MarginListCreateLabel = new System.Windows.Forms.Label();
            this.SupplyStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.KInkPic = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.KY_PH_PartNumLabel = new System.Windows.Forms.Label();
            this.MC_PH_PartNumLabel = new System.Windows.Forms.Label();
            this.K_Ink_PartNumLabel = new System.Windows.Forms.Label();
            this.C_Ink_PartNumLabel = new System.Windows.Forms.Label();
            this.M_Ink_PartNumLabel = new System.Windows.Forms.Label();
            this.Y_Ink_PartNumLabel = new System.Windows.Forms.Label();
            this.KYPenHealthLabel = new System.Windows.Forms.Label();
            this.MCPenHealthLabel = new System.Windows.Forms.Label();
            this.KInkHealthLabel = new System.Windows.Forms.Label();
            this.CInkHealthLabel = new System.Windows.Forms.Label();
            this.MInkHealthLabel = new System.Windows.Forms.Label();
            this.YInkHealthLabel = new System.Windows.Forms.Label();
            this.KInkLevelLabel = new System.Windows.Forms.Label();
            this.CInkLevelLabel = new System.Windows.Forms.Label();
            this.MInkLevelLabel = new System.Windows.Forms.Label();
            this.YInkLevelLabel = new System.Windows.Forms.Label();
            this.ErrorStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.PrinterErrorInfoLabel = new System.Windows.Forms.Label();
            this.PrinterStatusInfoLabel = new System.Windows.Forms.Label();
            this.PrinterIDGroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.MfgCaptionLabel = new System.Windows.Forms.Label();
            this.MfgLabel = new System.Windows.Forms.Label();
            this.ModelCaptionLabel = new System.Windows.Forms.Label();
            this.ModelNameLabel = new System.Windows.Forms.Label();
            this.SerialCaptionLabel = new System.Windows.Forms.Label();
            this.SerialLabel = new System.Windows.Forms.Label();
            this.FmwCaptionLabel = new System.Windows.Forms.Label();
            this.FmwLabel = new System.Windows.Forms.Label();
            this.PrinterMACCaptionLabel = new System.Windows.Forms.Label();
            this.MacAddrLabel = new System.Windows.Forms.Label();
            this.PrinterIDRefreshButton = new System.Windows.Forms.Button();
            this.ServiceGroupBox = new System.Windows.Forms.GroupBox();
            this.APAButton = new System.Windows.Forms.Button();
            this.ShelacButton = new System.Windows.Forms.Button();
            this.PHServiceButton = new System.Windows.Forms.Button();
            this.NozzlePatternButton = new System.Windows.Forms.Button();
            this.NWConfigButton = new System.Windows.Forms.Button();
            this.StrongCleanButton = new System.Windows.Forms.Button();
            this.PageCountButton = new System.Windows.Forms.Button();
            this.SpitOnPaperButton = new System.Windows.Forms.Button();
            this.MaxxaStallButton = new System.Windows.Forms.Button();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.ServiceInfoTextBox = new System.Windows.Forms.TextBox();
            this.AboutCaptionLabel = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.CopyrightLabel = new System.Windows.Forms.Label();
            this.KDAddressLabel = new System.Windows.Forms.Label();
            this.KDContactLabel = new System.Windows.Forms.Label();
            this.WebLinkLabel = new System.Windows.Forms.LinkLabel();
            this.FeaturesGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.PPSCheckBox = new System.Windows.Forms.CheckBox();
            this.PPSComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SkewToleranceCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SkewToleranceUpDown = new System.Windows.Forms.NumericUpDown();
            this.PreloadCheckBox = new System.Windows.Forms.CheckBox();
            this.slowEdgeDetectionCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.GetSettingsButton = new System.Windows.Forms.Button();
            this.SetSettingsButton = new System.Windows.Forms.Button();
            this.Advanced_logoutButton = new System.Windows.Forms.Button();
            this.AdvFeaturesInfoTextBox = new System.Windows.Forms.TextBox();
            this.DevIDPollTimer = new System.Windows.Forms.Timer(this.components);
            this.MSBlinkTimer = new System.Windows.Forms.Timer(this.components);
            this.LoginImageList = new System.Windows.Forms.ImageList(this.components);
            this.IDPBGWorker = new System.ComponentModel.BackgroundWorker();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.FolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.LeftMarginUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopMarginUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SkewToleranceUpDown)).BeginInit();
            this.MainTabControl.SuspendLayout();
            this.SuspendLayout();
            //
            // StatusPanel: logo, printer name, serial number, machine state, connection logos, language
            //
            this.StatusPanel.BackColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.StatusPanel.Location = new System.Drawing.Point(0, 0);
            this.StatusPanel.Size = new System.Drawing.Size(820, 90);
            this.StatusPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.pictureBox1, this.PrinterNameLabel, this.SerialNumberLabel, this.PrinterMSLabel,
                this.USBConnectedPic, this.USBDisconnectedPic, this.TCPConnectedPic, this.TCPDisconnectedPic, this.panel10 });
            this.pictureBox1.Location = new System.Drawing.Point(10, 15);
            this.pictureBox1.Size = new System.Drawing.Size(160, 60);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PrinterNameLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.PrinterNameLabel.ForeColor = System.Drawing.Color.White;
            this.PrinterNameLabel.Location = new System.Drawing.Point(190, 8);
            this.PrinterNameLabel.Size = new System.Drawing.Size(400, 26);
            this.PrinterNameLabel.Click += new System.EventHandler(this.PrinterNameLabel_Click);
            this.SerialNumberLabel.ForeColor = System.Drawing.Color.White;
            this.SerialNumberLabel.Location = new System.Drawing.Point(190, 38);
            this.SerialNumberLabel.Size = new System.Drawing.Size(400, 20);
            this.PrinterMSLabel.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.PrinterMSLabel.ForeColor = System.Drawing.Color.White;
            this.PrinterMSLabel.Location = new System.Drawing.Point(190, 62);
            this.PrinterMSLabel.Size = new System.Drawing.Size(400, 22);
            // No connection art ships; the coloured boxes stand in for the connected and disconnected logos.
            this.USBConnectedPic.BackColor = System.Drawing.Color.LimeGreen;
            this.USBConnectedPic.Size = new System.Drawing.Size(40, 40);
            this.USBConnectedPic.Visible = false;
            this.USBDisconnectedPic.BackColor = System.Drawing.Color.Red;
            this.USBDisconnectedPic.Size = new System.Drawing.Size(40, 40);
            this.USBDisconnectedPic.Visible = false;
            this.TCPConnectedPic.BackColor = System.Drawing.Color.LimeGreen;
            this.TCPConnectedPic.Size = new System.Drawing.Size(40, 40);
            this.TCPConnectedPic.Visible = false;
            this.TCPConnectedPic.Click += new System.EventHandler(this.TCPConnectedPic_Click);
            this.TCPDisconnectedPic.BackColor = System.Drawing.Color.Red;
            this.TCPDisconnectedPic.Size = new System.Drawing.Size(40, 40);
            this.TCPDisconnectedPic.Visible = false;
            this.panel10.Location = new System.Drawing.Point(600, 8);
            this.panel10.Size = new System.Drawing.Size(95, 60);
            this.panel10.Controls.AddRange(new System.Windows.Forms.Control[] { this.ENRadioButton, this.DERadioButton });
            this.ENRadioButton.Checked = true;
            this.ENRadioButton.ForeColor = System.Drawing.Color.White;
            this.ENRadioButton.Location = new System.Drawing.Point(3, 3);
            this.ENRadioButton.Size = new System.Drawing.Size(90, 24);
            this.ENRadioButton.Text = "English";
            this.ENRadioButton.CheckedChanged += new System.EventHandler(this.ENRadioButton_CheckedChanged);
            this.DERadioButton.ForeColor = System.Drawing.Color.White;
            this.DERadioButton.Location = new System.Drawing.Point(3, 31);
            this.DERadioButton.Size = new System.Drawing.Size(90, 24);
            this.DERadioButton.Text = "Deutsch";
            this.DERadioButton.CheckedChanged += new System.EventHandler(this.DERadioButton_CheckedChanged);
            //
            // MainTabControl
            //
            this.MainTabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.PrinterSelectTabPage, this.MarginTabPage, this.StatusTabPage, this.PrinterIDTabPage,
                this.ServiceTabPage, this.AboutTabPage, this.ContactTabPage, this.AdvancedTabPage });
            this.MainTabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.MainTabControl.ItemSize = new System.Drawing.Size(100, 30);
            this.MainTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.MainTabControl.Location = new System.Drawing.Point(0, 90);
            this.MainTabControl.Size = new System.Drawing.Size(820, 550);
            this.MainTabControl.SelectedIndexChanged += new System.EventHandler(this.MainTabControl_SelectedIndexChanged);
            this.MainTabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.MainTabControl_Selecting);
            //
            // PrinterSelectTabPage: USB on the left, network on the right, the printer's own address below USB
            //
            this.PrinterSelectTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.USBRadioButton, this.USBGroupBox, this.groupBox7, this.EthRadioButton, this.EthGroupBox });
            this.USBRadioButton.Checked = true;
            this.USBRadioButton.Location = new System.Drawing.Point(20, 8);
            this.USBRadioButton.Size = new System.Drawing.Size(150, 24);
            this.USBRadioButton.Text = "USB";
            this.USBRadioButton.CheckedChanged += new System.EventHandler(this.USBRadioButton_CheckedChanged);
            this.USBGroupBox.Location = new System.Drawing.Point(10, 36);
            this.USBGroupBox.Size = new System.Drawing.Size(390, 140);
            this.USBGroupBox.Text = "USB";
            this.USBGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.UsbEnumerateButton, this.USBPrinterListComboBox, this.UsbSelectFromListLabel });
            this.UsbEnumerateButton.Location = new System.Drawing.Point(15, 25);
            this.UsbEnumerateButton.Size = new System.Drawing.Size(150, 30);
            this.UsbEnumerateButton.Click += new System.EventHandler(this.UsbEnumerateButton_Click);
            this.USBPrinterListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.USBPrinterListComboBox.Location = new System.Drawing.Point(15, 65);
            this.USBPrinterListComboBox.Size = new System.Drawing.Size(360, 24);
            this.USBPrinterListComboBox.SelectedIndexChanged += new System.EventHandler(this.USBPrinterListComboBox_SelectedIndexChanged);
            this.UsbSelectFromListLabel.Location = new System.Drawing.Point(15, 97);
            this.UsbSelectFromListLabel.Size = new System.Drawing.Size(360, 20);
            this.UsbSelectFromListLabel.Visible = false;
            this.groupBox7.Location = new System.Drawing.Point(10, 186);
            this.groupBox7.Size = new System.Drawing.Size(390, 160);
            this.groupBox7.Text = "Printer IP address / subnet mask";
            this.groupBox7.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.setIPTextBox, this.setSubTextBox, this.setIPandSubBtn, this.PrinterIPLabel, this.PrinterSUBLabel });
            this.setIPTextBox.Location = new System.Drawing.Point(15, 28);
            this.setIPTextBox.Size = new System.Drawing.Size(170, 22);
            this.setSubTextBox.Location = new System.Drawing.Point(15, 58);
            this.setSubTextBox.Size = new System.Drawing.Size(170, 22);
            this.setIPandSubBtn.Location = new System.Drawing.Point(200, 26);
            this.setIPandSubBtn.Size = new System.Drawing.Size(175, 30);
            this.setIPandSubBtn.Click += new System.EventHandler(this.setIPandSubBtn_Click);
            this.PrinterIPLabel.Location = new System.Drawing.Point(15, 95);
            this.PrinterIPLabel.Size = new System.Drawing.Size(360, 20);
            this.PrinterSUBLabel.Location = new System.Drawing.Point(15, 120);
            this.PrinterSUBLabel.Size = new System.Drawing.Size(360, 20);
            this.EthRadioButton.Location = new System.Drawing.Point(420, 8);
            this.EthRadioButton.Size = new System.Drawing.Size(150, 24);
            this.EthRadioButton.Text = "Network";
            this.EthRadioButton.CheckedChanged += new System.EventHandler(this.EthRadioButton_CheckedChanged);
            this.EthGroupBox.Location = new System.Drawing.Point(410, 36);
            this.EthGroupBox.Size = new System.Drawing.Size(395, 330);
            this.EthGroupBox.Text = "Network";
            this.EthGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.EthScanButton, this.panel14, this.EthSelectComboBox, this.EthSelectFromListLabel,
                this.groupBox6, this.groupBox4, this.SystemIPLabel });
            this.EthScanButton.Location = new System.Drawing.Point(15, 25);
            this.EthScanButton.Size = new System.Drawing.Size(120, 30);
            this.EthScanButton.Click += new System.EventHandler(this.EthScanButton_Click);
            this.panel14.Location = new System.Drawing.Point(145, 22);
            this.panel14.Size = new System.Drawing.Size(240, 36);
            this.panel14.Controls.AddRange(new System.Windows.Forms.Control[] { this.MulticastRadioButton, this.BroadcastRadioButton });
            this.MulticastRadioButton.Checked = true;
            this.MulticastRadioButton.Location = new System.Drawing.Point(3, 6);
            this.MulticastRadioButton.Size = new System.Drawing.Size(105, 24);
            this.MulticastRadioButton.Text = "Multicast";
            this.BroadcastRadioButton.Location = new System.Drawing.Point(115, 6);
            this.BroadcastRadioButton.Size = new System.Drawing.Size(105, 24);
            this.BroadcastRadioButton.Text = "Broadcast";
            this.EthSelectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EthSelectComboBox.Location = new System.Drawing.Point(15, 65);
            this.EthSelectComboBox.Size = new System.Drawing.Size(365, 24);
            this.EthSelectComboBox.SelectedIndexChanged += new System.EventHandler(this.EthSelectComboBox_SelectedIndexChanged);
            this.EthSelectFromListLabel.Location = new System.Drawing.Point(15, 93);
            this.EthSelectFromListLabel.Size = new System.Drawing.Size(365, 20);
            this.EthSelectFromListLabel.Visible = false;
            this.groupBox6.Location = new System.Drawing.Point(15, 118);
            this.groupBox6.Size = new System.Drawing.Size(365, 62);
            this.groupBox6.Text = "IP address";
            this.groupBox6.Controls.AddRange(new System.Windows.Forms.Control[] { this.manualIpTextBox, this.ManualIPConnectButton });
            this.manualIpTextBox.Location = new System.Drawing.Point(10, 26);
            this.manualIpTextBox.Size = new System.Drawing.Size(200, 22);
            this.ManualIPConnectButton.Location = new System.Drawing.Point(220, 22);
            this.ManualIPConnectButton.Size = new System.Drawing.Size(130, 30);
            this.ManualIPConnectButton.Click += new System.EventHandler(this.ManualIPConnectButton_Click);
            this.groupBox4.Location = new System.Drawing.Point(15, 186);
            this.groupBox4.Size = new System.Drawing.Size(365, 58);
            this.groupBox4.Text = "Pre-configured printers";
            this.groupBox4.Controls.Add(this.PreConfiguredPrintersDropDown);
            this.PreConfiguredPrintersDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PreConfiguredPrintersDropDown.Location = new System.Drawing.Point(10, 24);
            this.PreConfiguredPrintersDropDown.Size = new System.Drawing.Size(340, 24);
            this.PreConfiguredPrintersDropDown.SelectedIndexChanged += new System.EventHandler(this.PreConfiguredPrintersDropDown_SelectedIndexChanged);
            this.SystemIPLabel.Location = new System.Drawing.Point(15, 255);
            this.SystemIPLabel.Size = new System.Drawing.Size(365, 40);
            //
            // MarginTabPage: the Read, Set and List pages with Back and Next below
            //
            this.MarginTabPage.Controls.Add(this.panel1);
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Size = new System.Drawing.Size(800, 470);
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.MarginTabControl, this.BackButton, this.NextButton });
            this.MarginTabControl.Controls.AddRange(new System.Windows.Forms.Control[] { this.ReadTabPage, this.SetTabPage, this.ListTabPage });
            this.MarginTabControl.Location = new System.Drawing.Point(0, 0);
            this.MarginTabControl.Size = new System.Drawing.Size(800, 420);
            this.BackButton.Location = new System.Drawing.Point(580, 430);
            this.BackButton.Size = new System.Drawing.Size(100, 32);
            this.BackButton.Text = "< Back";
            this.BackButton.Visible = false;
            this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
            this.NextButton.Location = new System.Drawing.Point(690, 430);
            this.NextButton.Size = new System.Drawing.Size(100, 32);
            this.NextButton.Text = "Next >";
            this.NextButton.Visible = false;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            this.ReadTabPage.Text = "Read";
            this.ReadTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label2, this.PrinterRadioButton, this.AppRadioButton, this.AppMarginPanel, this.MarginReadButton, this.panel9 });
            this.label2.Location = new System.Drawing.Point(15, 15);
            this.label2.Size = new System.Drawing.Size(300, 20);
            this.label2.Text = "Read the margins from:";
            this.PrinterRadioButton.Checked = true;
            this.PrinterRadioButton.Location = new System.Drawing.Point(15, 40);
            this.PrinterRadioButton.Size = new System.Drawing.Size(210, 24);
            this.PrinterRadioButton.CheckedChanged += new System.EventHandler(this.PrinterRadioButton_CheckedChanged);
            this.AppRadioButton.Location = new System.Drawing.Point(15, 68);
            this.AppRadioButton.Size = new System.Drawing.Size(210, 24);
            this.AppRadioButton.CheckedChanged += new System.EventHandler(this.AppRadioButton_CheckedChanged);
            this.AppMarginPanel.Location = new System.Drawing.Point(240, 40);
            this.AppMarginPanel.Size = new System.Drawing.Size(350, 60);
            this.AppMarginPanel.Visible = false;
            this.AppMarginPanel.Controls.AddRange(new System.Windows.Forms.Control[] { this.AppListLabel, this.AppListComboBox });
            this.AppListLabel.Location = new System.Drawing.Point(5, 5);
            this.AppListLabel.Size = new System.Drawing.Size(300, 20);
            this.AppListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AppListComboBox.Items.AddRange(new object[] { "Laserjet", "Alignment/Druckkopfausrichtung" });
            this.AppListComboBox.Location = new System.Drawing.Point(5, 28);
            this.AppListComboBox.Size = new System.Drawing.Size(330, 24);
            this.AppListComboBox.SelectedIndexChanged += new System.EventHandler(this.AppListComboBox_SelectedIndexChanged);
            this.MarginReadButton.Location = new System.Drawing.Point(15, 110);
            this.MarginReadButton.Size = new System.Drawing.Size(150, 32);
            this.MarginReadButton.Click += new System.EventHandler(this.MarginReadButton_Click);
            this.panel9.Location = new System.Drawing.Point(15, 155);
            this.panel9.Size = new System.Drawing.Size(300, 64);
            this.panel9.Controls.AddRange(new System.Windows.Forms.Control[] { this.label4, this.LeftMarginValLabel, this.label5, this.TopMarginValLabel });
            this.label4.Location = new System.Drawing.Point(5, 8);
            this.label4.Size = new System.Drawing.Size(70, 20);
            this.label4.Text = "Left:";
            this.LeftMarginValLabel.Location = new System.Drawing.Point(80, 8);
            this.LeftMarginValLabel.Size = new System.Drawing.Size(100, 20);
            this.LeftMarginValLabel.Text = "x.x";
            this.label5.Location = new System.Drawing.Point(5, 36);
            this.label5.Size = new System.Drawing.Size(70, 20);
            this.label5.Text = "Top:";
            this.TopMarginValLabel.Location = new System.Drawing.Point(80, 36);
            this.TopMarginValLabel.Size = new System.Drawing.Size(100, 20);
            this.TopMarginValLabel.Text = "y.y";
            this.SetTabPage.Text = "Set";
            this.SetTabPage.Controls.Add(this.MarginGroupBox);
            this.MarginGroupBox.Location = new System.Drawing.Point(10, 10);
            this.MarginGroupBox.Size = new System.Drawing.Size(770, 370);
            this.MarginGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.LeftMarginUpDown, this.LeftMarginButton, this.TopMarginUpDown, this.TopMarginButton, this.MarginWriteButton, this.panel12 });
            this.LeftMarginUpDown.DecimalPlaces = 1;
            this.LeftMarginUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.LeftMarginUpDown.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
            this.LeftMarginUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.LeftMarginUpDown.Location = new System.Drawing.Point(20, 40);
            this.LeftMarginUpDown.Size = new System.Drawing.Size(90, 22);
            this.LeftMarginUpDown.ValueChanged += new System.EventHandler(this.LeftMarginUpDown_ValueChanged);
            this.LeftMarginButton.Location = new System.Drawing.Point(120, 36);
            this.LeftMarginButton.Size = new System.Drawing.Size(130, 30);
            this.LeftMarginButton.Text = "Left";
            this.LeftMarginButton.Click += new System.EventHandler(this.LeftMarginButton_Click);
            this.TopMarginUpDown.DecimalPlaces = 1;
            this.TopMarginUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.TopMarginUpDown.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
            this.TopMarginUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.TopMarginUpDown.Location = new System.Drawing.Point(20, 82);
            this.TopMarginUpDown.Size = new System.Drawing.Size(90, 22);
            this.TopMarginUpDown.ValueChanged += new System.EventHandler(this.TopMarginUpDown_ValueChanged);
            this.TopMarginButton.Location = new System.Drawing.Point(120, 78);
            this.TopMarginButton.Size = new System.Drawing.Size(130, 30);
            this.TopMarginButton.Text = "Top";
            this.TopMarginButton.Click += new System.EventHandler(this.TopMarginButton_Click);
            this.MarginWriteButton.Location = new System.Drawing.Point(20, 130);
            this.MarginWriteButton.Size = new System.Drawing.Size(230, 32);
            this.MarginWriteButton.Click += new System.EventHandler(this.MarginWriteButton_Click);
            // The preview: a page (MarginPageLabel) that moves with the margins inside panel13, and the arrows around it.
            this.panel12.BackColor = System.Drawing.Color.Gainsboro;
            this.panel12.Location = new System.Drawing.Point(320, 30);
            this.panel12.Size = new System.Drawing.Size(230, 230);
            this.panel12.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel13, this.UpPicBox, this.DownPicBox, this.LeftPicBox, this.RightPicBox });
            this.panel13.BackColor = System.Drawing.Color.DarkGray;
            this.panel13.Location = new System.Drawing.Point(60, 40);
            this.panel13.Size = new System.Drawing.Size(110, 130);
            this.panel13.Controls.Add(this.MarginPageLabel);
            this.MarginPageLabel.BackColor = System.Drawing.Color.White;
            this.MarginPageLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MarginPageLabel.Location = new System.Drawing.Point(25, 25);
            this.MarginPageLabel.Size = new System.Drawing.Size(60, 80);
            this.UpPicBox.BackColor = System.Drawing.Color.DarkOrange;
            this.UpPicBox.Location = new System.Drawing.Point(105, 10);
            this.UpPicBox.Size = new System.Drawing.Size(20, 20);
            this.UpPicBox.Visible = false;
            this.DownPicBox.BackColor = System.Drawing.Color.DarkOrange;
            this.DownPicBox.Location = new System.Drawing.Point(105, 180);
            this.DownPicBox.Size = new System.Drawing.Size(20, 20);
            this.DownPicBox.Visible = false;
            this.LeftPicBox.BackColor = System.Drawing.Color.DarkOrange;
            this.LeftPicBox.Location = new System.Drawing.Point(30, 95);
            this.LeftPicBox.Size = new System.Drawing.Size(20, 20);
            this.LeftPicBox.Visible = false;
            this.RightPicBox.BackColor = System.Drawing.Color.DarkOrange;
            this.RightPicBox.Location = new System.Drawing.Point(180, 95);
            this.RightPicBox.Size = new System.Drawing.Size(20, 20);
            this.RightPicBox.Visible = false;
            this.ListTabPage.Text = "List";
            this.ListTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.panel11, this.ApplistEditCheckBox, this.ApplistComboEditPanel, this.MarginListCreateLabel });
            this.panel11.Location = new System.Drawing.Point(10, 10);
            this.panel11.Size = new System.Drawing.Size(760, 60);
            this.panel11.Controls.AddRange(new System.Windows.Forms.Control[] { this.AppListSaveLabel, this.AppListSaveComboBox, this.AppListSaveButton });
            this.AppListSaveLabel.Location = new System.Drawing.Point(5, 5);
            this.AppListSaveLabel.Size = new System.Drawing.Size(300, 20);
            this.AppListSaveComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AppListSaveComboBox.Location = new System.Drawing.Point(5, 28);
            this.AppListSaveComboBox.Size = new System.Drawing.Size(330, 24);
            this.AppListSaveButton.Location = new System.Drawing.Point(345, 25);
            this.AppListSaveButton.Size = new System.Drawing.Size(130, 30);
            this.AppListSaveButton.Click += new System.EventHandler(this.AppListSaveButton_Click);
            this.ApplistEditCheckBox.Location = new System.Drawing.Point(15, 90);
            this.ApplistEditCheckBox.Size = new System.Drawing.Size(250, 24);
            this.ApplistEditCheckBox.CheckedChanged += new System.EventHandler(this.ApplistEditCheckBox_CheckedChanged);
            this.ApplistComboEditPanel.Location = new System.Drawing.Point(10, 120);
            this.ApplistComboEditPanel.Size = new System.Drawing.Size(760, 45);
            this.ApplistComboEditPanel.Visible = false;
            this.ApplistComboEditPanel.Controls.AddRange(new System.Windows.Forms.Control[] { this.AppListEditComboBox, this.AppListAddButton, this.AppListDeleteButton });
            this.AppListEditComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AppListEditComboBox.Location = new System.Drawing.Point(5, 10);
            this.AppListEditComboBox.Size = new System.Drawing.Size(330, 24);
            this.AppListAddButton.Location = new System.Drawing.Point(345, 7);
            this.AppListAddButton.Size = new System.Drawing.Size(130, 30);
            this.AppListAddButton.Click += new System.EventHandler(this.AppListAddButton_Click);
            this.AppListDeleteButton.Location = new System.Drawing.Point(485, 7);
            this.AppListDeleteButton.Size = new System.Drawing.Size(130, 30);
            this.AppListDeleteButton.Click += new System.EventHandler(this.AppListDeleteButton_Click);
            this.MarginListCreateLabel.Location = new System.Drawing.Point(15, 175);
            this.MarginListCreateLabel.Size = new System.Drawing.Size(700, 40);
            this.MarginListCreateLabel.Visible = false;
            //
            // StatusTabPage: one column a supply (KY and MC printheads, K, C, M, Y inks), errors and status below
            //
            this.StatusTabPage.Controls.AddRange(new System.Windows.Forms.Control[] { this.SupplyStatusGroupBox, this.ErrorStatusGroupBox });
            this.SupplyStatusGroupBox.Location = new System.Drawing.Point(10, 10);
            this.SupplyStatusGroupBox.Size = new System.Drawing.Size(790, 200);
            this.SupplyStatusGroupBox.Controls.Add(this.tableLayoutPanel1);
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.RowCount = 1;
            for (int i = 0; i < 6; i++)
            {
                this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            }
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 22);
            this.tableLayoutPanel1.Size = new System.Drawing.Size(774, 170);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel6, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel7, 5, 0);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] { this.pictureBox2, this.KY_PH_PartNumLabel, this.KYPenHealthLabel });
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Controls.AddRange(new System.Windows.Forms.Control[] { this.pictureBox3, this.MC_PH_PartNumLabel, this.MCPenHealthLabel });
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Controls.AddRange(new System.Windows.Forms.Control[] { this.KInkPic, this.K_Ink_PartNumLabel, this.KInkHealthLabel, this.KInkLevelLabel });
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Controls.AddRange(new System.Windows.Forms.Control[] { this.pictureBox4, this.C_Ink_PartNumLabel, this.CInkHealthLabel, this.CInkLevelLabel });
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Controls.AddRange(new System.Windows.Forms.Control[] { this.pictureBox5, this.M_Ink_PartNumLabel, this.MInkHealthLabel, this.MInkLevelLabel });
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Controls.AddRange(new System.Windows.Forms.Control[] { this.pictureBox6, this.Y_Ink_PartNumLabel, this.YInkHealthLabel, this.YInkLevelLabel });
            // No supply art ships; a box in the supply's colour stands in for each picture.
            this.pictureBox2.BackColor = System.Drawing.Color.DimGray;
            this.pictureBox3.BackColor = System.Drawing.Color.DimGray;
            this.KInkPic.BackColor = System.Drawing.Color.Black;
            this.pictureBox4.BackColor = System.Drawing.Color.Cyan;
            this.pictureBox5.BackColor = System.Drawing.Color.Magenta;
            this.pictureBox6.BackColor = System.Drawing.Color.Yellow;
            foreach (System.Windows.Forms.PictureBox SupplyPic in new System.Windows.Forms.PictureBox[] {
                this.pictureBox2, this.pictureBox3, this.KInkPic, this.pictureBox4, this.pictureBox5, this.pictureBox6 })
            {
                SupplyPic.Location = new System.Drawing.Point(40, 8);
                SupplyPic.Size = new System.Drawing.Size(40, 50);
            }
            foreach (System.Windows.Forms.Label PartNumLabel in new System.Windows.Forms.Label[] {
                this.KY_PH_PartNumLabel, this.MC_PH_PartNumLabel, this.K_Ink_PartNumLabel, this.C_Ink_PartNumLabel, this.M_Ink_PartNumLabel, this.Y_Ink_PartNumLabel })
            {
                PartNumLabel.Location = new System.Drawing.Point(3, 66);
                PartNumLabel.Size = new System.Drawing.Size(120, 20);
                PartNumLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }
            foreach (System.Windows.Forms.Label HealthLabel in new System.Windows.Forms.Label[] {
                this.KYPenHealthLabel, this.MCPenHealthLabel, this.KInkHealthLabel, this.CInkHealthLabel, this.MInkHealthLabel, this.YInkHealthLabel })
            {
                HealthLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
                HealthLabel.Location = new System.Drawing.Point(3, 92);
                HealthLabel.Size = new System.Drawing.Size(120, 20);
                HealthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }
            foreach (System.Windows.Forms.Label LevelLabel in new System.Windows.Forms.Label[] {
                this.KInkLevelLabel, this.CInkLevelLabel, this.MInkLevelLabel, this.YInkLevelLabel })
            {
                LevelLabel.Location = new System.Drawing.Point(3, 118);
                LevelLabel.Size = new System.Drawing.Size(120, 20);
                LevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }
            this.ErrorStatusGroupBox.Location = new System.Drawing.Point(10, 220);
            this.ErrorStatusGroupBox.Size = new System.Drawing.Size(790, 250);
            this.ErrorStatusGroupBox.Controls.Add(this.panel8);
            this.panel8.Location = new System.Drawing.Point(8, 22);
            this.panel8.Size = new System.Drawing.Size(774, 220);
            this.panel8.Controls.Add(this.tableLayoutPanel2);
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Controls.Add(this.PrinterErrorInfoLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.PrinterStatusInfoLabel, 1, 0);
            this.PrinterErrorInfoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrinterErrorInfoLabel.ForeColor = System.Drawing.Color.Red;
            this.PrinterStatusInfoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            //
            // PrinterIDTabPage
            //
            this.PrinterIDTabPage.Controls.AddRange(new System.Windows.Forms.Control[] { this.PrinterIDGroupBox, this.PrinterIDRefreshButton });
            this.PrinterIDGroupBox.Location = new System.Drawing.Point(10, 10);
            this.PrinterIDGroupBox.Size = new System.Drawing.Size(790, 200);
            this.PrinterIDGroupBox.Controls.Add(this.tableLayoutPanel3);
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            for (int i = 0; i < 5; i++)
            {
                this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            }
            this.tableLayoutPanel3.Location = new System.Drawing.Point(10, 25);
            this.tableLayoutPanel3.Size = new System.Drawing.Size(770, 160);
            this.tableLayoutPanel3.Controls.Add(this.MfgCaptionLabel, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.MfgLabel, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.ModelCaptionLabel, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.ModelNameLabel, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.SerialCaptionLabel, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.SerialLabel, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.FmwCaptionLabel, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.FmwLabel, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.PrinterMACCaptionLabel, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.MacAddrLabel, 1, 4);
            foreach (System.Windows.Forms.Label IDLabel in new System.Windows.Forms.Label[] {
                this.MfgCaptionLabel, this.MfgLabel, this.ModelCaptionLabel, this.ModelNameLabel, this.SerialCaptionLabel,
                this.SerialLabel, this.FmwCaptionLabel, this.FmwLabel, this.PrinterMACCaptionLabel, this.MacAddrLabel })
            {
                IDLabel.Dock = System.Windows.Forms.DockStyle.Fill;
                IDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            }
            this.PrinterMACCaptionLabel.Text = "MAC address:";
            this.PrinterIDRefreshButton.Location = new System.Drawing.Point(10, 220);
            this.PrinterIDRefreshButton.Size = new System.Drawing.Size(150, 32);
            this.PrinterIDRefreshButton.Text = "Refresh";
            this.PrinterIDRefreshButton.Click += new System.EventHandler(this.PrinterIDRefreshButton_Click);
            //
            // ServiceTabPage: the service buttons on the left, their results on the right
            //
            this.ServiceTabPage.Controls.AddRange(new System.Windows.Forms.Control[] { this.ServiceGroupBox, this.groupBox16 });
            this.ServiceGroupBox.Location = new System.Drawing.Point(10, 10);
            this.ServiceGroupBox.Size = new System.Drawing.Size(420, 450);
            this.ServiceGroupBox.Enter += new System.EventHandler(this.ServiceGroupBox_Enter);
            System.Windows.Forms.Button[] ServiceButtons = new System.Windows.Forms.Button[] {
                this.APAButton, this.ShelacButton, this.PHServiceButton, this.NozzlePatternButton, this.NWConfigButton,
                this.StrongCleanButton, this.PageCountButton, this.SpitOnPaperButton, this.MaxxaStallButton };
            for (int i = 0; i < ServiceButtons.Length; i++)
            {
                ServiceButtons[i].Location = new System.Drawing.Point(15, 25 + i * 46);
                ServiceButtons[i].Size = new System.Drawing.Size(390, 38);
            }
            this.ServiceGroupBox.Controls.AddRange(ServiceButtons);
            this.APAButton.Click += new System.EventHandler(this.APAButton_Click);
            this.ShelacButton.Click += new System.EventHandler(this.ShelacButton_Click);
            this.PHServiceButton.Click += new System.EventHandler(this.PHServiceButton_Click);
            this.NozzlePatternButton.Click += new System.EventHandler(this.NozzlePatternButton_Click);
            this.NWConfigButton.Click += new System.EventHandler(this.NWConfigButton_Click);
            this.StrongCleanButton.Click += new System.EventHandler(this.StrongCleanButton_Click);
            this.PageCountButton.Click += new System.EventHandler(this.PageCountButton_Click);
            this.SpitOnPaperButton.Click += new System.EventHandler(this.SpitOnPaperButton_Click);
            this.MaxxaStallButton.Click += new System.EventHandler(this.MaxxaStallButton_Click);
            this.groupBox16.Location = new System.Drawing.Point(440, 10);
            this.groupBox16.Size = new System.Drawing.Size(360, 450);
            this.groupBox16.Controls.Add(this.ServiceInfoTextBox);
            this.ServiceInfoTextBox.Location = new System.Drawing.Point(10, 25);
            this.ServiceInfoTextBox.Multiline = true;
            this.ServiceInfoTextBox.ReadOnly = true;
            this.ServiceInfoTextBox.Size = new System.Drawing.Size(340, 410);
            //
            // AboutTabPage
            //
            this.AboutTabPage.Controls.AddRange(new System.Windows.Forms.Control[] { this.AboutCaptionLabel, this.groupBox5 });
            this.AboutCaptionLabel.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.AboutCaptionLabel.Location = new System.Drawing.Point(20, 20);
            this.AboutCaptionLabel.Size = new System.Drawing.Size(600, 40);
            this.groupBox5.Location = new System.Drawing.Point(20, 80);
            this.groupBox5.Size = new System.Drawing.Size(600, 100);
            this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] { this.VersionLabel, this.CopyrightLabel });
            this.VersionLabel.Location = new System.Drawing.Point(15, 28);
            this.VersionLabel.Size = new System.Drawing.Size(570, 24);
            this.VersionLabel.Click += new System.EventHandler(this.VersionLabel_Click);
            this.CopyrightLabel.Location = new System.Drawing.Point(15, 60);
            this.CopyrightLabel.Size = new System.Drawing.Size(570, 24);
            //
            // ContactTabPage
            //
            this.ContactTabPage.Controls.AddRange(new System.Windows.Forms.Control[] { this.KDAddressLabel, this.KDContactLabel, this.WebLinkLabel });
            this.KDAddressLabel.Location = new System.Drawing.Point(20, 20);
            this.KDAddressLabel.Size = new System.Drawing.Size(400, 80);
            this.KDContactLabel.Location = new System.Drawing.Point(20, 110);
            this.KDContactLabel.Size = new System.Drawing.Size(400, 60);
            this.WebLinkLabel.Location = new System.Drawing.Point(20, 180);
            this.WebLinkLabel.Size = new System.Drawing.Size(400, 24);
            this.WebLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebLinkLabel_LinkClicked);
            //
            // AdvancedTabPage: the printer settings, read / write / logout, and the hint below
            //
            this.AdvancedTabPage.Controls.AddRange(new System.Windows.Forms.Control[] { this.FeaturesGroupBox, this.groupBox3, this.AdvFeaturesInfoTextBox });
            this.FeaturesGroupBox.Location = new System.Drawing.Point(10, 10);
            this.FeaturesGroupBox.Size = new System.Drawing.Size(500, 270);
            this.FeaturesGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] { this.groupBox1, this.groupBox2, this.PreloadCheckBox, this.slowEdgeDetectionCheckbox });
            this.groupBox1.Location = new System.Drawing.Point(15, 25);
            this.groupBox1.Size = new System.Drawing.Size(470, 60);
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] { this.PPSCheckBox, this.PPSComboBox });
            this.PPSCheckBox.Location = new System.Drawing.Point(10, 24);
            this.PPSCheckBox.Size = new System.Drawing.Size(200, 24);
            this.PPSCheckBox.CheckedChanged += new System.EventHandler(this.PPSCheckBox_CheckedChanged);
            this.PPSComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PPSComboBox.Enabled = false;
            this.PPSComboBox.Items.AddRange(new object[] { "1", "2", "3", "4" });
            this.PPSComboBox.Location = new System.Drawing.Point(220, 22);
            this.PPSComboBox.Size = new System.Drawing.Size(120, 24);
            this.groupBox2.Location = new System.Drawing.Point(15, 95);
            this.groupBox2.Size = new System.Drawing.Size(470, 60);
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] { this.SkewToleranceCheckBox, this.label1, this.SkewToleranceUpDown });
            this.SkewToleranceCheckBox.Location = new System.Drawing.Point(10, 24);
            this.SkewToleranceCheckBox.Size = new System.Drawing.Size(200, 24);
            this.SkewToleranceCheckBox.CheckedChanged += new System.EventHandler(this.SkewToleranceCheckBox_CheckedChanged);
            this.label1.Location = new System.Drawing.Point(220, 27);
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "Value:";
            this.SkewToleranceUpDown.Enabled = false;
            this.SkewToleranceUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.SkewToleranceUpDown.Location = new System.Drawing.Point(290, 24);
            this.SkewToleranceUpDown.Size = new System.Drawing.Size(80, 22);
            this.PreloadCheckBox.Location = new System.Drawing.Point(25, 170);
            this.PreloadCheckBox.Size = new System.Drawing.Size(300, 24);
            this.PreloadCheckBox.CheckedChanged += new System.EventHandler(this.PreloadCheckBox_CheckedChanged);
            this.slowEdgeDetectionCheckbox.Location = new System.Drawing.Point(25, 205);
            this.slowEdgeDetectionCheckbox.Size = new System.Drawing.Size(300, 24);
            this.groupBox3.Location = new System.Drawing.Point(520, 10);
            this.groupBox3.Size = new System.Drawing.Size(280, 270);
            this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] { this.GetSettingsButton, this.SetSettingsButton, this.Advanced_logoutButton });
            this.GetSettingsButton.Location = new System.Drawing.Point(15, 25);
            this.GetSettingsButton.Size = new System.Drawing.Size(250, 34);
            this.GetSettingsButton.Click += new System.EventHandler(this.GetSettingsButton_Click);
            this.SetSettingsButton.Enabled = false;
            this.SetSettingsButton.Location = new System.Drawing.Point(15, 69);
            this.SetSettingsButton.Size = new System.Drawing.Size(250, 34);
            this.SetSettingsButton.Click += new System.EventHandler(this.SetSettingsButton_Click);
            this.Advanced_logoutButton.Location = new System.Drawing.Point(15, 113);
            this.Advanced_logoutButton.Size = new System.Drawing.Size(250, 34);
            this.Advanced_logoutButton.Text = "Logout";
            this.Advanced_logoutButton.Click += new System.EventHandler(this.Advanced_logoutButton_Click);
            this.AdvFeaturesInfoTextBox.Location = new System.Drawing.Point(10, 290);
            this.AdvFeaturesInfoTextBox.Multiline = true;
            this.AdvFeaturesInfoTextBox.ReadOnly = true;
            this.AdvFeaturesInfoTextBox.Size = new System.Drawing.Size(790, 80);
            //
            // Timers: both stay off until the code enables them
            //
            this.DevIDPollTimer.Interval = 1000;
            this.DevIDPollTimer.Tick += new System.EventHandler(this.DevIDPollTimer_Tick);
            this.MSBlinkTimer.Interval = 500;
            this.MSBlinkTimer.Tick += new System.EventHandler(this.MSBlinkTimer_Tick);
            //
            // Form1
            //
            this.ClientSize = new System.Drawing.Size(820, 640);
            this.Controls.Add(this.MainTabControl);
            this.Controls.Add(this.StatusPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.LeftMarginUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopMarginUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SkewToleranceUpDown)).EndInit();
            this.MainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
