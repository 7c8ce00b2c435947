/*
 * Presents a tabbed dialog for editing three groups of settings: report and main-window colors,
 * SMTP sender, recipient and server details, and owner registration details. Each group is kept as
 * ID/Data rows in its own DataSet. On load, each DataSet reads an XSD schema and then an XML data
 * file by relative path, and the matching rows are copied into text boxes, a check box or picker
 * button back colors. Edits to a group enable that group's Save button. Saving clears the group's
 * table, rebuilds rows from the controls and writes the XML file back. Each group loads and saves
 * in its own try blocks, so an error in one leaves the others unaffected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace MyTaskManager
{
	/// <summary>
	/// Summary description for Options.
	/// </summary>
	public class Options : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.TabPage tpEmail;
		private System.Windows.Forms.CheckBox cbUsesAuthentication;
		private System.Windows.Forms.GroupBox gbAuthentication;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtLogonID;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox gbSenderInfo;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtSenderEmailAddr;
		private System.Windows.Forms.TextBox txtSenderDisplayName;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtRecipientDisplayName;
		private System.Windows.Forms.TextBox txtRecipientEmailAddr;
		private System.Windows.Forms.GroupBox gbGeneralEmailOptions;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtMailServerSMTPPort;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnClose2;
		/// <summary>
		/// Holds the table named Email once Email.xsd is read; its ID/Data rows are both the source
		/// for the email controls and the buffer that is rewritten on save.
		/// </summary>
		private System.Data.DataSet dsEmailOptions;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtMailServer;
		private System.Windows.Forms.TabPage tpRegistrationInformation;
		private System.Windows.Forms.TextBox txtFullName;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button btnClose3;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtRegistrationNumber;
		private System.Windows.Forms.Button btnSave2;
		/// <summary>
		/// Same ID/Data layout for the Registration table, filled from Registration.xsd and
		/// Registration.xml.
		/// </summary>
		private System.Data.DataSet dsRegistrationInformation;
		private System.Windows.Forms.TabPage tpAbout;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button btnPurchase;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		/// <summary>
		/// One dialog is shared by all eight color buttons; it keeps the last color chosen, so it
		/// opens showing that color rather than the color of the button that was clicked.
		/// </summary>
		private System.Windows.Forms.ColorDialog cdColorPicker;
		/// <summary>
		/// These four report-color buttons and the four main-window ones below have no separate
		/// field for their value: each button's BackColor is the chosen color, and it is read back
		/// when saving.
		/// </summary>
		private System.Windows.Forms.Button btnRHTCPicker;
		private System.Windows.Forms.Button btnRBBCPicker;
		private System.Windows.Forms.Button btnRBTCPicker;
		private System.Windows.Forms.Button btnRHBCPicker;
		/// <summary>
		/// General table of color rows, keyed by short codes such as GeneralOptions-RHTC, each tied
		/// to one picker button.
		/// </summary>
		private System.Data.DataSet dsGeneralOptions;
		private System.Windows.Forms.Button btnSave0;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button btnGridAltRowPicker;
		private System.Windows.Forms.Button btnGridRowPicker;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Button btnGridBackgroundPicker;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Button btnGridTextColorPicker;
		private System.Windows.Forms.Label label24;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls; the settings files are read later, in Options_Load.
		/// </summary>
		public Options()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Creates every control, sets layout and starting state, and wires each handler; the three
		/// Save buttons start disabled and the authentication box starts checked, which is what a
		/// tab shows if its data file cannot be read.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Options));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnGridTextColorPicker = new System.Windows.Forms.Button();
			this.label24 = new System.Windows.Forms.Label();
			this.btnGridBackgroundPicker = new System.Windows.Forms.Button();
			this.label23 = new System.Windows.Forms.Label();
			this.btnGridAltRowPicker = new System.Windows.Forms.Button();
			this.btnGridRowPicker = new System.Windows.Forms.Button();
			this.label21 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.btnSave0 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnRBBCPicker = new System.Windows.Forms.Button();
			this.btnRBTCPicker = new System.Windows.Forms.Button();
			this.btnRHBCPicker = new System.Windows.Forms.Button();
			this.btnRHTCPicker = new System.Windows.Forms.Button();
			this.label20 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.tpRegistrationInformation = new System.Windows.Forms.TabPage();
			this.btnPurchase = new System.Windows.Forms.Button();
			this.btnSave2 = new System.Windows.Forms.Button();
			this.txtRegistrationNumber = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.btnClose3 = new System.Windows.Forms.Button();
			this.txtFullName = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tpEmail = new System.Windows.Forms.TabPage();
			this.btnClose2 = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.gbGeneralEmailOptions = new System.Windows.Forms.GroupBox();
			this.txtMailServer = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtMailServerSMTPPort = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtRecipientDisplayName = new System.Windows.Forms.TextBox();
			this.txtRecipientEmailAddr = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.gbSenderInfo = new System.Windows.Forms.GroupBox();
			this.txtSenderDisplayName = new System.Windows.Forms.TextBox();
			this.txtSenderEmailAddr = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.gbAuthentication = new System.Windows.Forms.GroupBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.txtLogonID = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cbUsesAuthentication = new System.Windows.Forms.CheckBox();
			this.tpAbout = new System.Windows.Forms.TabPage();
			this.button1 = new System.Windows.Forms.Button();
			this.label16 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.dsEmailOptions = new System.Data.DataSet();
			this.dsRegistrationInformation = new System.Data.DataSet();
			this.cdColorPicker = new System.Windows.Forms.ColorDialog();
			this.dsGeneralOptions = new System.Data.DataSet();
			this.tabControl1.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tpRegistrationInformation.SuspendLayout();
			this.tpEmail.SuspendLayout();
			this.gbGeneralEmailOptions.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbSenderInfo.SuspendLayout();
			this.gbAuthentication.SuspendLayout();
			this.tpAbout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dsEmailOptions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsRegistrationInformation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsGeneralOptions)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tpGeneral);
			this.tabControl1.Controls.Add(this.tpRegistrationInformation);
			this.tabControl1.Controls.Add(this.tpEmail);
			this.tabControl1.Controls.Add(this.tpAbout);
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(592, 312);
			this.tabControl1.TabIndex = 0;
			// 
			// tpGeneral
			// 
			this.tpGeneral.Controls.Add(this.groupBox3);
			this.tpGeneral.Controls.Add(this.btnSave0);
			this.tpGeneral.Controls.Add(this.groupBox2);
			this.tpGeneral.Controls.Add(this.btnClose);
			this.tpGeneral.Location = new System.Drawing.Point(4, 22);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Size = new System.Drawing.Size(584, 286);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = "General";
			this.tpGeneral.Click += new System.EventHandler(this.tpGeneral_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btnGridTextColorPicker);
			this.groupBox3.Controls.Add(this.label24);
			this.groupBox3.Controls.Add(this.btnGridBackgroundPicker);
			this.groupBox3.Controls.Add(this.label23);
			this.groupBox3.Controls.Add(this.btnGridAltRowPicker);
			this.groupBox3.Controls.Add(this.btnGridRowPicker);
			this.groupBox3.Controls.Add(this.label21);
			this.groupBox3.Controls.Add(this.label22);
			this.groupBox3.Location = new System.Drawing.Point(296, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(280, 128);
			this.groupBox3.TabIndex = 6;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Main Window Colors";
			// 
			// btnGridTextColorPicker
			// 
			this.btnGridTextColorPicker.Location = new System.Drawing.Point(192, 96);
			this.btnGridTextColorPicker.Name = "btnGridTextColorPicker";
			this.btnGridTextColorPicker.TabIndex = 10;
			this.btnGridTextColorPicker.Text = "Pick Color";
			this.btnGridTextColorPicker.Click += new System.EventHandler(this.btnGridTextColorPicker_Click);
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(8, 96);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(184, 23);
			this.label24.TabIndex = 19;
			this.label24.Text = "Main Display Text Color";
			// 
			// btnGridBackgroundPicker
			// 
			this.btnGridBackgroundPicker.Location = new System.Drawing.Point(192, 72);
			this.btnGridBackgroundPicker.Name = "btnGridBackgroundPicker";
			this.btnGridBackgroundPicker.TabIndex = 9;
			this.btnGridBackgroundPicker.Text = "Pick Color";
			this.btnGridBackgroundPicker.Click += new System.EventHandler(this.btnGridBackgroundPicker_Click);
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(8, 72);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(184, 23);
			this.label23.TabIndex = 17;
			this.label23.Text = "Main Display Background Color";
			// 
			// btnGridAltRowPicker
			// 
			this.btnGridAltRowPicker.Location = new System.Drawing.Point(192, 48);
			this.btnGridAltRowPicker.Name = "btnGridAltRowPicker";
			this.btnGridAltRowPicker.TabIndex = 8;
			this.btnGridAltRowPicker.Text = "Pick Color";
			this.btnGridAltRowPicker.Click += new System.EventHandler(this.btnGridAltRowPicker_Click);
			// 
			// btnGridRowPicker
			// 
			this.btnGridRowPicker.Location = new System.Drawing.Point(192, 24);
			this.btnGridRowPicker.Name = "btnGridRowPicker";
			this.btnGridRowPicker.TabIndex = 7;
			this.btnGridRowPicker.Text = "Pick Color";
			this.btnGridRowPicker.Click += new System.EventHandler(this.btnGridRowPicker_Click);
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(8, 48);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(184, 23);
			this.label21.TabIndex = 14;
			this.label21.Text = "Main Display Alternating Row Color";
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 24);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(184, 23);
			this.label22.TabIndex = 13;
			this.label22.Text = "Main Display Row Color";
			// 
			// btnSave0
			// 
			this.btnSave0.Enabled = false;
			this.btnSave0.Location = new System.Drawing.Point(424, 256);
			this.btnSave0.Name = "btnSave0";
			this.btnSave0.TabIndex = 11;
			this.btnSave0.Text = "&Save";
			this.btnSave0.Click += new System.EventHandler(this.btnSave0_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.btnRBBCPicker);
			this.groupBox2.Controls.Add(this.btnRBTCPicker);
			this.groupBox2.Controls.Add(this.btnRHBCPicker);
			this.groupBox2.Controls.Add(this.btnRHTCPicker);
			this.groupBox2.Controls.Add(this.label20);
			this.groupBox2.Controls.Add(this.label19);
			this.groupBox2.Controls.Add(this.label18);
			this.groupBox2.Controls.Add(this.label17);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(280, 128);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Export/Report Colors";
			// 
			// btnRBBCPicker
			// 
			this.btnRBBCPicker.Location = new System.Drawing.Point(192, 88);
			this.btnRBBCPicker.Name = "btnRBBCPicker";
			this.btnRBBCPicker.TabIndex = 5;
			this.btnRBBCPicker.Text = "Pick Color";
			this.btnRBBCPicker.Click += new System.EventHandler(this.btnRBBCPicker_Click);
			// 
			// btnRBTCPicker
			// 
			this.btnRBTCPicker.Location = new System.Drawing.Point(192, 64);
			this.btnRBTCPicker.Name = "btnRBTCPicker";
			this.btnRBTCPicker.TabIndex = 4;
			this.btnRBTCPicker.Text = "Pick Color";
			this.btnRBTCPicker.Click += new System.EventHandler(this.btnRBTCPicker_Click);
			// 
			// btnRHBCPicker
			// 
			this.btnRHBCPicker.Location = new System.Drawing.Point(192, 40);
			this.btnRHBCPicker.Name = "btnRHBCPicker";
			this.btnRHBCPicker.TabIndex = 3;
			this.btnRHBCPicker.Text = "Pick Color";
			this.btnRHBCPicker.Click += new System.EventHandler(this.btnRHBCPicker_Click);
			// 
			// btnRHTCPicker
			// 
			this.btnRHTCPicker.Location = new System.Drawing.Point(192, 16);
			this.btnRHTCPicker.Name = "btnRHTCPicker";
			this.btnRHTCPicker.TabIndex = 2;
			this.btnRHTCPicker.Text = "Pick Color";
			this.btnRHTCPicker.Click += new System.EventHandler(this.btnRHTCPicker_Click);
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(8, 96);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(184, 23);
			this.label20.TabIndex = 3;
			this.label20.Text = "Report Body Background Color";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 72);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(184, 23);
			this.label19.TabIndex = 2;
			this.label19.Text = "Report Body Text Color";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 48);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(184, 23);
			this.label18.TabIndex = 1;
			this.label18.Text = "Report Header Background Color";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 24);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(184, 23);
			this.label17.TabIndex = 0;
			this.label17.Text = "Report Header Text Color";
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(504, 256);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 12;
			this.btnClose.Text = "&Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// tpRegistrationInformation
			// 
			this.tpRegistrationInformation.Controls.Add(this.btnPurchase);
			this.tpRegistrationInformation.Controls.Add(this.btnSave2);
			this.tpRegistrationInformation.Controls.Add(this.txtRegistrationNumber);
			this.tpRegistrationInformation.Controls.Add(this.label10);
			this.tpRegistrationInformation.Controls.Add(this.btnClose3);
			this.tpRegistrationInformation.Controls.Add(this.txtFullName);
			this.tpRegistrationInformation.Controls.Add(this.label9);
			this.tpRegistrationInformation.Location = new System.Drawing.Point(4, 22);
			this.tpRegistrationInformation.Name = "tpRegistrationInformation";
			this.tpRegistrationInformation.Size = new System.Drawing.Size(584, 286);
			this.tpRegistrationInformation.TabIndex = 2;
			this.tpRegistrationInformation.Text = "Registration Information";
			// 
			// btnPurchase
			// 
			this.btnPurchase.Location = new System.Drawing.Point(344, 256);
			this.btnPurchase.Name = "btnPurchase";
			this.btnPurchase.TabIndex = 3;
			this.btnPurchase.Text = "&Purchase";
			this.btnPurchase.Visible = false;
			this.btnPurchase.Click += new System.EventHandler(this.btnPurchase_Click);
			// 
			// btnSave2
			// 
			this.btnSave2.Enabled = false;
			this.btnSave2.Location = new System.Drawing.Point(424, 256);
			this.btnSave2.Name = "btnSave2";
			this.btnSave2.TabIndex = 4;
			this.btnSave2.Text = "&Save";
			this.btnSave2.Click += new System.EventHandler(this.btnSave2_Click);
			// 
			// txtRegistrationNumber
			// 
			this.txtRegistrationNumber.Location = new System.Drawing.Point(160, 40);
			this.txtRegistrationNumber.Name = "txtRegistrationNumber";
			this.txtRegistrationNumber.Size = new System.Drawing.Size(280, 20);
			this.txtRegistrationNumber.TabIndex = 2;
			this.txtRegistrationNumber.Text = "";
			this.txtRegistrationNumber.Visible = false;
			this.txtRegistrationNumber.TextChanged += new System.EventHandler(this.txtRegistrationNumber_TextChanged);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 48);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(136, 23);
			this.label10.TabIndex = 6;
			this.label10.Text = "Registration Number";
			this.label10.Visible = false;
			// 
			// btnClose3
			// 
			this.btnClose3.Location = new System.Drawing.Point(504, 256);
			this.btnClose3.Name = "btnClose3";
			this.btnClose3.TabIndex = 5;
			this.btnClose3.Text = "&Close";
			this.btnClose3.Click += new System.EventHandler(this.btnClose3_Click);
			// 
			// txtFullName
			// 
			this.txtFullName.Location = new System.Drawing.Point(160, 16);
			this.txtFullName.Name = "txtFullName";
			this.txtFullName.Size = new System.Drawing.Size(280, 20);
			this.txtFullName.TabIndex = 1;
			this.txtFullName.Text = "";
			this.txtFullName.TextChanged += new System.EventHandler(this.txtFullName_TextChanged);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(136, 23);
			this.label9.TabIndex = 3;
			this.label9.Text = "Your Full Name";
			// 
			// tpEmail
			// 
			this.tpEmail.Controls.Add(this.btnClose2);
			this.tpEmail.Controls.Add(this.btnSave);
			this.tpEmail.Controls.Add(this.gbGeneralEmailOptions);
			this.tpEmail.Controls.Add(this.groupBox1);
			this.tpEmail.Controls.Add(this.gbSenderInfo);
			this.tpEmail.Controls.Add(this.gbAuthentication);
			this.tpEmail.Location = new System.Drawing.Point(4, 22);
			this.tpEmail.Name = "tpEmail";
			this.tpEmail.Size = new System.Drawing.Size(584, 286);
			this.tpEmail.TabIndex = 1;
			this.tpEmail.Text = "Email";
			this.tpEmail.Click += new System.EventHandler(this.tpEmail_Click);
			// 
			// btnClose2
			// 
			this.btnClose2.Location = new System.Drawing.Point(504, 256);
			this.btnClose2.Name = "btnClose2";
			this.btnClose2.TabIndex = 23;
			this.btnClose2.Text = "&Close";
			this.btnClose2.Click += new System.EventHandler(this.btnClose2_Click);
			// 
			// btnSave
			// 
			this.btnSave.Enabled = false;
			this.btnSave.Location = new System.Drawing.Point(424, 256);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 22;
			this.btnSave.Text = "S&ave";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// gbGeneralEmailOptions
			// 
			this.gbGeneralEmailOptions.Controls.Add(this.txtMailServer);
			this.gbGeneralEmailOptions.Controls.Add(this.label8);
			this.gbGeneralEmailOptions.Controls.Add(this.txtMailServerSMTPPort);
			this.gbGeneralEmailOptions.Controls.Add(this.label7);
			this.gbGeneralEmailOptions.Location = new System.Drawing.Point(336, 104);
			this.gbGeneralEmailOptions.Name = "gbGeneralEmailOptions";
			this.gbGeneralEmailOptions.Size = new System.Drawing.Size(240, 144);
			this.gbGeneralEmailOptions.TabIndex = 17;
			this.gbGeneralEmailOptions.TabStop = false;
			this.gbGeneralEmailOptions.Text = "Email Server Options";
			// 
			// txtMailServer
			// 
			this.txtMailServer.Location = new System.Drawing.Point(16, 112);
			this.txtMailServer.Name = "txtMailServer";
			this.txtMailServer.Size = new System.Drawing.Size(208, 20);
			this.txtMailServer.TabIndex = 21;
			this.txtMailServer.Text = "";
			this.txtMailServer.TextChanged += new System.EventHandler(this.txtMailServer_TextChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 88);
			this.label8.Name = "label8";
			this.label8.TabIndex = 20;
			this.label8.Text = "Mail Server";
			// 
			// txtMailServerSMTPPort
			// 
			this.txtMailServerSMTPPort.Location = new System.Drawing.Point(16, 56);
			this.txtMailServerSMTPPort.Name = "txtMailServerSMTPPort";
			this.txtMailServerSMTPPort.Size = new System.Drawing.Size(56, 20);
			this.txtMailServerSMTPPort.TabIndex = 19;
			this.txtMailServerSMTPPort.Text = "25";
			this.txtMailServerSMTPPort.TextChanged += new System.EventHandler(this.txtMailServerSMTPPort_TextChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 32);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(136, 23);
			this.label7.TabIndex = 18;
			this.label7.Text = "Mail Server SMTP Port";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtRecipientDisplayName);
			this.groupBox1.Controls.Add(this.txtRecipientEmailAddr);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Location = new System.Drawing.Point(296, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(280, 88);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Recipient Information";
			// 
			// txtRecipientDisplayName
			// 
			this.txtRecipientDisplayName.Location = new System.Drawing.Point(120, 56);
			this.txtRecipientDisplayName.Name = "txtRecipientDisplayName";
			this.txtRecipientDisplayName.Size = new System.Drawing.Size(152, 20);
			this.txtRecipientDisplayName.TabIndex = 10;
			this.txtRecipientDisplayName.Text = "";
			this.txtRecipientDisplayName.TextChanged += new System.EventHandler(this.txtRecipientDisplayName_TextChanged);
			// 
			// txtRecipientEmailAddr
			// 
			this.txtRecipientEmailAddr.Location = new System.Drawing.Point(120, 24);
			this.txtRecipientEmailAddr.Name = "txtRecipientEmailAddr";
			this.txtRecipientEmailAddr.Size = new System.Drawing.Size(152, 20);
			this.txtRecipientEmailAddr.TabIndex = 8;
			this.txtRecipientEmailAddr.Text = "";
			this.txtRecipientEmailAddr.TextChanged += new System.EventHandler(this.txtRecipientEmailAddr_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 23);
			this.label5.TabIndex = 9;
			this.label5.Text = "Display Name";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(96, 23);
			this.label6.TabIndex = 7;
			this.label6.Text = "Email Address";
			// 
			// gbSenderInfo
			// 
			this.gbSenderInfo.Controls.Add(this.txtSenderDisplayName);
			this.gbSenderInfo.Controls.Add(this.txtSenderEmailAddr);
			this.gbSenderInfo.Controls.Add(this.label4);
			this.gbSenderInfo.Controls.Add(this.label3);
			this.gbSenderInfo.Location = new System.Drawing.Point(8, 8);
			this.gbSenderInfo.Name = "gbSenderInfo";
			this.gbSenderInfo.Size = new System.Drawing.Size(280, 88);
			this.gbSenderInfo.TabIndex = 1;
			this.gbSenderInfo.TabStop = false;
			this.gbSenderInfo.Text = "Sender Information";
			// 
			// txtSenderDisplayName
			// 
			this.txtSenderDisplayName.Location = new System.Drawing.Point(120, 56);
			this.txtSenderDisplayName.Name = "txtSenderDisplayName";
			this.txtSenderDisplayName.Size = new System.Drawing.Size(152, 20);
			this.txtSenderDisplayName.TabIndex = 5;
			this.txtSenderDisplayName.Text = "";
			this.txtSenderDisplayName.TextChanged += new System.EventHandler(this.txtSenderDisplayName_TextChanged);
			// 
			// txtSenderEmailAddr
			// 
			this.txtSenderEmailAddr.Location = new System.Drawing.Point(120, 24);
			this.txtSenderEmailAddr.Name = "txtSenderEmailAddr";
			this.txtSenderEmailAddr.Size = new System.Drawing.Size(152, 20);
			this.txtSenderEmailAddr.TabIndex = 3;
			this.txtSenderEmailAddr.Text = "";
			this.txtSenderEmailAddr.TextChanged += new System.EventHandler(this.txtSenderEmailAddr_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "Display Name";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Email Address";
			// 
			// gbAuthentication
			// 
			this.gbAuthentication.Controls.Add(this.txtPassword);
			this.gbAuthentication.Controls.Add(this.txtLogonID);
			this.gbAuthentication.Controls.Add(this.label2);
			this.gbAuthentication.Controls.Add(this.label1);
			this.gbAuthentication.Controls.Add(this.cbUsesAuthentication);
			this.gbAuthentication.Location = new System.Drawing.Point(8, 104);
			this.gbAuthentication.Name = "gbAuthentication";
			this.gbAuthentication.Size = new System.Drawing.Size(320, 144);
			this.gbAuthentication.TabIndex = 11;
			this.gbAuthentication.TabStop = false;
			this.gbAuthentication.Text = "SMTP Authentication";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(160, 96);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(152, 20);
			this.txtPassword.TabIndex = 16;
			this.txtPassword.Text = "";
			this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
			// 
			// txtLogonID
			// 
			this.txtLogonID.Location = new System.Drawing.Point(160, 64);
			this.txtLogonID.Name = "txtLogonID";
			this.txtLogonID.Size = new System.Drawing.Size(152, 20);
			this.txtLogonID.TabIndex = 14;
			this.txtLogonID.Text = "";
			this.txtLogonID.TextChanged += new System.EventHandler(this.txtLogonID_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(72, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 15;
			this.label2.Text = "Password";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(72, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 13;
			this.label1.Text = "Logon ID";
			// 
			// cbUsesAuthentication
			// 
			this.cbUsesAuthentication.Checked = true;
			this.cbUsesAuthentication.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbUsesAuthentication.Location = new System.Drawing.Point(16, 24);
			this.cbUsesAuthentication.Name = "cbUsesAuthentication";
			this.cbUsesAuthentication.Size = new System.Drawing.Size(296, 24);
			this.cbUsesAuthentication.TabIndex = 12;
			this.cbUsesAuthentication.Text = "The Sending Email Server Requires Authentication";
			this.cbUsesAuthentication.CheckedChanged += new System.EventHandler(this.cbUsesAuthentication_CheckedChanged);
			// 
			// tpAbout
			// 
			this.tpAbout.Controls.Add(this.button1);
			this.tpAbout.Controls.Add(this.label16);
			this.tpAbout.Controls.Add(this.label15);
			this.tpAbout.Controls.Add(this.label14);
			this.tpAbout.Controls.Add(this.label13);
			this.tpAbout.Controls.Add(this.label12);
			this.tpAbout.Controls.Add(this.label11);
			this.tpAbout.Location = new System.Drawing.Point(4, 22);
			this.tpAbout.Name = "tpAbout";
			this.tpAbout.Size = new System.Drawing.Size(584, 286);
			this.tpAbout.TabIndex = 3;
			this.tpAbout.Text = "About";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(504, 256);
			this.button1.Name = "button1";
			this.button1.TabIndex = 13;
			this.button1.Text = "&Close";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(272, 184);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(216, 23);
			this.label16.TabIndex = 12;
			this.label16.Text = "support@brightline.example";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(272, 144);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(216, 23);
			this.label15.TabIndex = 11;
			this.label15.Text = "software.brightline.example";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(168, 184);
			this.label14.Name = "label14";
			this.label14.TabIndex = 10;
			this.label14.Text = "Support:";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(168, 144);
			this.label13.Name = "label13";
			this.label13.TabIndex = 9;
			this.label13.Text = "Website:";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(132, 48);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(320, 23);
			this.label12.TabIndex = 8;
			this.label12.Text = "My Task Manager V1.0";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(132, 80);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(320, 23);
			this.label11.TabIndex = 7;
			this.label11.Text = "Copyright 2005, 2006 Brightline. All Rights Reserved.";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dsEmailOptions
			// 
			this.dsEmailOptions.DataSetName = "NewDataSet";
			this.dsEmailOptions.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// dsRegistrationInformation
			// 
			this.dsRegistrationInformation.DataSetName = "NewDataSet";
			this.dsRegistrationInformation.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// dsGeneralOptions
			// 
			this.dsGeneralOptions.DataSetName = "NewDataSet";
			this.dsGeneralOptions.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// Options
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 310);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Options";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "My Task Manager: Options";
			this.Load += new System.EventHandler(this.Options_Load);
			this.tabControl1.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tpRegistrationInformation.ResumeLayout(false);
			this.tpEmail.ResumeLayout(false);
			this.gbGeneralEmailOptions.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.gbSenderInfo.ResumeLayout(false);
			this.gbAuthentication.ResumeLayout(false);
			this.tpAbout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dsEmailOptions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsRegistrationInformation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsGeneralOptions)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Every email field change enables Save, including changes made by code while Options_Load
		/// fills the fields, which is why the load ends by disabling Save again.
		/// </summary>
		private void txtSenderEmailAddr_TextChanged(object sender, System.EventArgs e)
		{
			TurnOnEmailButtons();
		}

		private void txtSenderDisplayName_TextChanged(object sender, System.EventArgs e)
		{
			TurnOnEmailButtons();
		}

		private void txtLogonID_TextChanged(object sender, System.EventArgs e)
		{
			TurnOnEmailButtons();
		}

		private void txtPassword_TextChanged(object sender, System.EventArgs e)
		{
			TurnOnEmailButtons();
		}

		private void txtMailServerSMTPPort_TextChanged(object sender, System.EventArgs e)
		{
			TurnOnEmailButtons();
		}

		private void txtRecipientEmailAddr_TextChanged(object sender, System.EventArgs e)
		{
			TurnOnEmailButtons();
		}

		private void txtRecipientDisplayName_TextChanged(object sender, System.EventArgs e)
		{
			TurnOnEmailButtons();
		}

		/// <summary>
		/// Logon ID and password are only editable while authentication is on; their text is kept
		/// and saved either way, and toggling counts as an edit that enables Save.
		/// </summary>
		private void cbUsesAuthentication_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbUsesAuthentication.Checked)
			{
				txtLogonID.Enabled = true;
				txtPassword.Enabled = true;
			}
				else
			{
				txtLogonID.Enabled = false;
				txtPassword.Enabled = false;
			}

			TurnOnEmailButtons();
	
		}

		/// <summary>
		/// Each of these helpers only toggles the single Save button of its own tab; the Close
		/// buttons are never disabled.
		/// </summary>
		private void TurnOnEmailButtons()
		{
			btnSave.Enabled = true;
		}

		private void TurnOnRegistrationButtons()
		{
			btnSave2.Enabled = true;
		}

		/// <summary>
		/// Called before a save starts and after a load finishes, so the button reflects only edits
		/// made since the last disk read or write.
		/// </summary>
		private void TurnOffEmailButtons()
		{
			btnSave.Enabled = false;
		}

		private void TurnOffRegistrationButtons()
		{
			btnSave2.Enabled = false;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{

			// Disabling first means a failed save, including the missing-table return below,
			// leaves Save off until the next edit.
			TurnOffEmailButtons();

			// Without its schema and its data file the table does not exist, so nothing can be saved.
			if(dsEmailOptions.Tables["Email"] == null)
			{
				MessageBox.Show("Email Options schema file is missing or corrupted.", "My Task Manager");
				return;
			}

			// delete old data so we can rewrite it.
			try
			{
				// Rows are removed from the front until none remain, so after this the table holds
				// only the nine rows added below and no stale keys; any error here is ignored and
				// the rows are added anyway.
				while(dsEmailOptions.Tables["Email"].Rows.Count > 0)
				{
					dsEmailOptions.Tables["Email"].Rows.RemoveAt(0);
				}
			}
			catch
			{
			}


			// populate the dataset with the new updated information
			DataRow dr0;
			// Each ID must match a key tested in Options_Load, or the value is written but never
			// read back into the form.
			dr0 = dsEmailOptions.Tables["Email"].NewRow();
			dr0["ID"] = "Email-SenderAddress";
			dr0["Data"] = txtSenderEmailAddr.Text;
			dsEmailOptions.Tables["Email"].Rows.Add(dr0);


			DataRow dr1;
			dr1 = dsEmailOptions.Tables["Email"].NewRow();
			dr1["ID"] = "Email-SenderDisplayName";
			dr1["Data"] = txtSenderDisplayName.Text;
			dsEmailOptions.Tables["Email"].Rows.Add(dr1);


			DataRow dr2;
			dr2 = dsEmailOptions.Tables["Email"].NewRow();
			dr2["ID"] = "Email-RecipientAddress";
			dr2["Data"] = txtRecipientEmailAddr.Text;
			dsEmailOptions.Tables["Email"].Rows.Add(dr2);


			DataRow dr3;
			dr3 = dsEmailOptions.Tables["Email"].NewRow();
			dr3["ID"] = "Email-RecipientDisplayName";
			dr3["Data"] = txtRecipientDisplayName.Text;
			dsEmailOptions.Tables["Email"].Rows.Add(dr3);


			DataRow dr4;
			dr4 = dsEmailOptions.Tables["Email"].NewRow();
			// Stored as the lowercase strings true or false, matching the loader, which treats
			// only false as off.
			dr4["ID"] = "Email-SMTPUsesAuthentication";
			if(cbUsesAuthentication.Checked)
			{
				dr4["Data"] = "true";
			}
			else
			{
				dr4["Data"] = "false";
			}
			dsEmailOptions.Tables["Email"].Rows.Add(dr4);


			DataRow dr5;
			dr5 = dsEmailOptions.Tables["Email"].NewRow();
			dr5["ID"] = "Email-SMTPLogonID";
			dr5["Data"] = txtLogonID.Text;
			dsEmailOptions.Tables["Email"].Rows.Add(dr5);


			DataRow dr6;
			dr6 = dsEmailOptions.Tables["Email"].NewRow();
			dr6["ID"] = "Email-SMTPPassword";
			dr6["Data"]=txtPassword.Text;
			dsEmailOptions.Tables["Email"].Rows.Add(dr6);


			DataRow dr7;
			dr7 = dsEmailOptions.Tables["Email"].NewRow();
			dr7["ID"] = "Email-SMTPMailPort";
			// The port is stored exactly as typed, with no check that it is a number; the designer
			// default is 25.
			dr7["Data"] = txtMailServerSMTPPort.Text;
			dsEmailOptions.Tables["Email"].Rows.Add(dr7);


			// After this last row the table is written to Email.xml; WriteXml's default mode
			// writes data without an inline schema, which is why loading reads Email.xsd first.
			DataRow dr8;
			dr8 = dsEmailOptions.Tables["Email"].NewRow();
			dr8["ID"] = "Email-SMTPServerAddress";
			dr8["Data"] = txtMailServer.Text;
			dsEmailOptions.Tables["Email"].Rows.Add(dr8);

			// write them to disk
			dsEmailOptions.WriteXml("Email.xml");
		}

		private void tpEmail_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Fills the three tabs in turn from their schema and data files. Each data region ends in
		/// an empty catch, so a missing or malformed file leaves that tab at its designer defaults,
		/// or partly filled if the error came midway. The finally blocks reset the Save buttons
		/// whatever happens.
		/// </summary>
		private void Options_Load(object sender, System.EventArgs e)
		{

			#region Email Options load

			// load the email schema and see if the load was successful
			try
			{
				// If this fails, a message is shown but loading continues; if no Email table
				// exists after ReadXml, the loop below throws and the empty catch leaves the tab
				// at its defaults.
				dsEmailOptions.ReadXmlSchema("Email.xsd");
			}
			catch
			{
				MessageBox.Show("Email Options schema file is missing or corrupted.", "My Task Manager");
			}
	
			// load the data and populate the text boxes on the form
			// then added or change the status of other controls based on the
			// value found.
			try
			{
				dsEmailOptions.ReadXml("Email.xml");	
				// Every row is tested against every key, so row order does not matter; if an ID
				// appears twice the later row wins, and unknown IDs are ignored.
				foreach(DataRow dr in dsEmailOptions.Tables["Email"].Rows)
				{
					if("Email-SenderAddress" == dr["ID"].ToString())
					{
						txtSenderEmailAddr.Text = dr["Data"].ToString();
					}

					if("Email-SenderDisplayName" == dr["ID"].ToString())
					{
						txtSenderDisplayName.Text = dr["Data"].ToString();
					}

					if("Email-RecipientAddress" == dr["ID"].ToString())
					{
						txtRecipientEmailAddr.Text = dr["Data"].ToString();
					}
					
					if("Email-RecipientDisplayName" == dr["ID"].ToString())
					{
						txtRecipientDisplayName.Text = dr["Data"].ToString();
					}
					
					if("Email-SMTPUsesAuthentication" == dr["ID"].ToString())
					{
						// Only the exact text false turns authentication off; any other value,
						// such as False or an empty string, leaves it on. Changing Checked here
						// can also raise CheckedChanged, which sets the same Enabled states.
						if("false" == dr["Data"].ToString())
						{
							cbUsesAuthentication.Checked = false;
							txtLogonID.Enabled = false;
							txtPassword.Enabled = false;
						}
						else
						{
							cbUsesAuthentication.Checked = true; 
							txtLogonID.Enabled = true;
							txtPassword.Enabled = true;
						}

					}
					
					if("Email-SMTPLogonID" == dr["ID"].ToString())
					{
						txtLogonID.Text = dr["Data"].ToString();
					}
					
					if("Email-SMTPPassword" == dr["ID"].ToString())
					{
						txtPassword.Text = dr["Data"].ToString();
					}

					if("Email-SMTPMailPort" == dr["ID"].ToString())
					{
						txtMailServerSMTPPort.Text = dr["Data"].ToString();
					}

					if("Email-SMTPServerAddress" == dr["ID"].ToString())
					{
						txtMailServer.Text = dr["Data"].ToString();
					}
					
				}
			}
			catch
			{
			}
			finally
			{
				// Needed because setting the text boxes above raised their TextChanged handlers,
				// which enabled Save although the user edited nothing.
				TurnOffEmailButtons();
			}

			#endregion

			#region Registration Options Load

			// load the registration schema and see if the load was successful
			try
			{
				// Registration follows the same schema-then-data steps as email, with its own
				// table and file names.
				dsRegistrationInformation.ReadXmlSchema("Registration.xsd");

			}
			catch
			{
				MessageBox.Show("Registration schema file is missing or corrupted.", "My Task Manager");
			}
	
			// load the data and populate the text boxes on the form
			// then added or change the status of other controls based on the
			// value found.
			try
			{
				dsRegistrationInformation.ReadXml("Registration.xml");	
				// The registration number row is loaded into a text box that the designer hides,
				// along with its label.
				foreach(DataRow dr in dsRegistrationInformation.Tables["Registration"].Rows)
				{
					if("Registration-OwnerFullName" == dr["ID"].ToString())
					{
						txtFullName.Text = dr["Data"].ToString();
					}

					if("Registration-RegistrationNumber" == dr["ID"].ToString())
					{
						txtRegistrationNumber.Text = dr["Data"].ToString();
					}
				}
			}
			catch
			{
			}
			finally
			{
				// Reset for the same reason as the email tab: setting the full name or number text
				// enables Save through their TextChanged handlers.
				TurnOffRegistrationButtons();
			}
			#endregion

			#region General Options Load

			// load the general options schema and see if the load was successful
			try
			{
				dsGeneralOptions.ReadXmlSchema("GeneralOptions.xsd");

			}
			catch
			{
				MessageBox.Show("General Options schema file is missing or corrupted.", "My Task Manager");
			}
	
			// load the data and populate the text boxes on the form
			// then added or change the status of other controls based on the
			// value found.
			try
			{
				dsGeneralOptions.ReadXml("GeneralOptions.xml");	
				// Each Data value is an HTML color string such as #FF0000, turned back into a
				// Color by ColorTranslator.FromHtml. A value FromHtml rejects with an exception
				// ends the loop, so buttons for the remaining rows keep their default color.
				foreach(DataRow dr in dsGeneralOptions.Tables["General"].Rows)
				{
					if("GeneralOptions-RHTC" == dr["ID"].ToString())
					{
						btnRHTCPicker.BackColor = 
							ColorTranslator.FromHtml(dr["Data"].ToString());
					}

					if("GeneralOptions-RHBC" == dr["ID"].ToString())
					{
						btnRHBCPicker.BackColor = 
							ColorTranslator.FromHtml(dr["Data"].ToString());
					}

					if("GeneralOptions-RBTC" == dr["ID"].ToString())
					{
						btnRBTCPicker.BackColor = 
							ColorTranslator.FromHtml(dr["Data"].ToString());
					}

					if("GeneralOptions-RBBC" == dr["ID"].ToString())
					{
						btnRBBCPicker.BackColor = 
							ColorTranslator.FromHtml(dr["Data"].ToString());
					}

					if("GeneralOptions-GR" == dr["ID"].ToString())
					{
						btnGridRowPicker.BackColor = 
							ColorTranslator.FromHtml(dr["Data"].ToString());
					}

					if("GeneralOptions-GAR" == dr["ID"].ToString())
					{
						btnGridAltRowPicker.BackColor = 
							ColorTranslator.FromHtml(dr["Data"].ToString());
					}

					if("GeneralOptions-GBC" == dr["ID"].ToString())
					{
						btnGridBackgroundPicker.BackColor = 
							ColorTranslator.FromHtml(dr["Data"].ToString());
					}

					if("GeneralOptions-GFC" == dr["ID"].ToString())
					{
						btnGridTextColorPicker.BackColor = 
							ColorTranslator.FromHtml(dr["Data"].ToString());
					}
				}
			}
			catch
			{
			}
			finally
			{
				// Setting BackColor raises no handler that enables Save, so this only makes sure
				// the button starts off.
				TurnOffGeneralOptionsButtons();
			}
			#endregion

		}

		private void TurnOffGeneralOptionsButtons()
		{
			btnSave0.Enabled = false;
		}

		/// <summary>
		/// All four Close buttons simply close the form; edits that were not saved are not written
		/// to any file.
		/// </summary>
		private void btnClose2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void txtMailServer_TextChanged(object sender, System.EventArgs e)
		{
			TurnOnEmailButtons();
		}

		/// <summary>
		/// Sets the flag directly, with the same effect as TurnOnRegistrationButtons.
		/// </summary>
		private void txtFullName_TextChanged(object sender, System.EventArgs e)
		{
			btnSave2.Enabled = true;
		}

		private void txtRegistrationNumber_TextChanged(object sender, System.EventArgs e)
		{
			btnSave2.Enabled = true;
		}

		private void btnClose3_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnSave2_Click(object sender, System.EventArgs e)
		{

			// As with email, Save is turned off first and the table is rebuilt from scratch, here
			// with exactly two rows.
			TurnOffRegistrationButtons();

			// Without its schema and its data file the table does not exist, so nothing can be saved.
			if(dsRegistrationInformation.Tables["Registration"] == null)
			{
				MessageBox.Show("Registration schema file is missing or corrupted.", "My Task Manager");
				return;
			}

			// delete old data so we can rewrite it.
			try
			{
				while(dsRegistrationInformation.Tables["Registration"].Rows.Count > 0)
				{
					dsRegistrationInformation.Tables["Registration"].Rows.RemoveAt(0);
				}
			}
			catch
			{
			}

			// populate the dataset with the new updated information
			DataRow dr0;
			dr0 = dsRegistrationInformation.Tables["Registration"].NewRow();
			dr0["ID"] = "Registration-OwnerFullName";
			dr0["Data"] = txtFullName.Text;
			dsRegistrationInformation.Tables["Registration"].Rows.Add(dr0);

			DataRow dr1;
			dr1 = dsRegistrationInformation.Tables["Registration"].NewRow();
			// The hidden number field is saved too, so whatever Options_Load put there is written
			// back unchanged.
			dr1["ID"] = "Registration-RegistrationNumber";
			dr1["Data"] = txtRegistrationNumber.Text;
			dsRegistrationInformation.Tables["Registration"].Rows.Add(dr1);

			// write them to disk
			dsRegistrationInformation.WriteXml("Registration.xml");


		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnPurchase_Click(object sender, System.EventArgs e)
		{
			// The designer hides this button, so the handler runs only if the button is made
			// visible.
			MessageBox.Show("Put in purchasing options", "My Task Manager");
		}

		private void tpGeneral_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Only an OK result changes anything: the button's BackColor becomes the chosen color and
		/// Save is enabled; Cancel leaves both as they were.
		/// </summary>
		private void btnRHTCPicker_Click(object sender, System.EventArgs e)
		{
			if(cdColorPicker.ShowDialog() == DialogResult.OK)
			{
				btnRHTCPicker.BackColor = cdColorPicker.Color;
				TurnOnGeneralOptionsButtons();
			}
		}

		private void btnRHBCPicker_Click(object sender, System.EventArgs e)
		{
			if(cdColorPicker.ShowDialog() == DialogResult.OK)
			{
				btnRHBCPicker.BackColor = cdColorPicker.Color;
				TurnOnGeneralOptionsButtons();
			}
		
		}

		private void btnRBTCPicker_Click(object sender, System.EventArgs e)
		{
			if(cdColorPicker.ShowDialog() == DialogResult.OK)
			{
				btnRBTCPicker.BackColor = cdColorPicker.Color;
				TurnOnGeneralOptionsButtons();
			}
		}

		private void btnRBBCPicker_Click(object sender, System.EventArgs e)
		{
			if(cdColorPicker.ShowDialog() == DialogResult.OK)
			{
				btnRBBCPicker.BackColor = cdColorPicker.Color;
				TurnOnGeneralOptionsButtons();
			}
		}

		/// <summary>
		/// Enabled only by a confirmed pick in one of the eight color dialogs.
		/// </summary>
		private void TurnOnGeneralOptionsButtons()
		{
			btnSave0.Enabled = true;
		}

		private void btnSave0_Click(object sender, System.EventArgs e)
		{
			// Unlike the other tabs, the number of rows written here depends on which colors have
			// been picked.
			TurnOffGeneralOptionsButtons();

			// Without its schema and its data file the table does not exist, so nothing can be saved.
			if(dsGeneralOptions.Tables["General"] == null)
			{
				MessageBox.Show("General Options schema file is missing or corrupted.", "My Task Manager");
				return;
			}

			// delete old data so we can rewrite it.
			try
			{
				while(dsGeneralOptions.Tables["General"].Rows.Count > 0)
				{
					dsGeneralOptions.Tables["General"].Rows.RemoveAt(0);
				}
			}
			catch
			{
			}

			// populate the dataset with the new updated information
			if("buttonface" != ColorTranslator.ToHtml(btnRHTCPicker.BackColor))
			{
				// A button never picked keeps the default control BackColor, which ToHtml reports
				// as buttonface, so no row is written for it and the loader leaves that button at
				// its default. A picked color comes back as #RRGGBB; for example, red 255, green
				// 0, blue 0 gives #FF0000.
				DataRow dr0;
				dr0 = dsGeneralOptions.Tables["General"].NewRow();
				dr0["ID"] = "GeneralOptions-RHTC";
				dr0["Data"] = ColorTranslator.ToHtml(btnRHTCPicker.BackColor);
				dsGeneralOptions.Tables["General"].Rows.Add(dr0);
			}

			if("buttonface" != ColorTranslator.ToHtml(btnRHBCPicker.BackColor))
			{
				DataRow dr0;
				dr0 = dsGeneralOptions.Tables["General"].NewRow();
				dr0["ID"] = "GeneralOptions-RHBC";
				dr0["Data"] = ColorTranslator.ToHtml(btnRHBCPicker.BackColor);
				dsGeneralOptions.Tables["General"].Rows.Add(dr0);
			}

			if("buttonface" != ColorTranslator.ToHtml(btnRBTCPicker.BackColor))
			{
				DataRow dr0;
				dr0 = dsGeneralOptions.Tables["General"].NewRow();
				dr0["ID"] = "GeneralOptions-RBTC";
				dr0["Data"] = ColorTranslator.ToHtml(btnRBTCPicker.BackColor);
				dsGeneralOptions.Tables["General"].Rows.Add(dr0);
			}

			if("buttonface" != ColorTranslator.ToHtml(btnRBBCPicker.BackColor))
			{
				DataRow dr0;
				dr0 = dsGeneralOptions.Tables["General"].NewRow();
				dr0["ID"] = "GeneralOptions-RBBC";
				dr0["Data"] = ColorTranslator.ToHtml(btnRBBCPicker.BackColor);
				dsGeneralOptions.Tables["General"].Rows.Add(dr0);
			}

			if("buttonface" != ColorTranslator.ToHtml(btnGridRowPicker.BackColor))
			{
				DataRow dr0;
				dr0 = dsGeneralOptions.Tables["General"].NewRow();
				dr0["ID"] = "GeneralOptions-GR";
				dr0["Data"] = ColorTranslator.ToHtml(btnGridRowPicker.BackColor);
				dsGeneralOptions.Tables["General"].Rows.Add(dr0);
			}

			if("buttonface" != ColorTranslator.ToHtml(btnGridAltRowPicker.BackColor))
			{
				DataRow dr0;
				dr0 = dsGeneralOptions.Tables["General"].NewRow();
				dr0["ID"] = "GeneralOptions-GAR";
				dr0["Data"] = ColorTranslator.ToHtml(btnGridAltRowPicker.BackColor);
				dsGeneralOptions.Tables["General"].Rows.Add(dr0);
			}

			if("buttonface" != ColorTranslator.ToHtml(btnGridBackgroundPicker.BackColor))
			{
				DataRow dr0;
				dr0 = dsGeneralOptions.Tables["General"].NewRow();
				dr0["ID"] = "GeneralOptions-GBC";
				dr0["Data"] = ColorTranslator.ToHtml(btnGridBackgroundPicker.BackColor);
				dsGeneralOptions.Tables["General"].Rows.Add(dr0);
			}

			if("buttonface" != ColorTranslator.ToHtml(btnGridTextColorPicker.BackColor))
			{
				DataRow dr0;
				dr0 = dsGeneralOptions.Tables["General"].NewRow();
				dr0["ID"] = "GeneralOptions-GFC";
				dr0["Data"] = ColorTranslator.ToHtml(btnGridTextColorPicker.BackColor);
				dsGeneralOptions.Tables["General"].Rows.Add(dr0);
			}

			// write them to disk
			dsGeneralOptions.WriteXml("GeneralOptions.xml");

		}

		/// <summary>
		/// Main-window pickers work like the report ones; the codes GR, GAR, GBC and GFC link them
		/// to their saved rows.
		/// </summary>
		private void btnGridRowPicker_Click(object sender, System.EventArgs e)
		{
			if(cdColorPicker.ShowDialog() == DialogResult.OK)
			{
				btnGridRowPicker.BackColor = cdColorPicker.Color;
				TurnOnGeneralOptionsButtons();
			}
		}

		private void btnGridAltRowPicker_Click(object sender, System.EventArgs e)
		{
			if(cdColorPicker.ShowDialog() == DialogResult.OK)
			{
				btnGridAltRowPicker.BackColor = cdColorPicker.Color;
				TurnOnGeneralOptionsButtons();
			}
		
		}

		private void btnGridBackgroundPicker_Click(object sender, System.EventArgs e)
		{
			if(cdColorPicker.ShowDialog() == DialogResult.OK)
			{
				btnGridBackgroundPicker.BackColor = cdColorPicker.Color;
				TurnOnGeneralOptionsButtons();
			}
		
		}

		private void btnGridTextColorPicker_Click(object sender, System.EventArgs e)
		{
			if(cdColorPicker.ShowDialog() == DialogResult.OK)
			{
				btnGridTextColorPicker.BackColor = cdColorPicker.Color;
				TurnOnGeneralOptionsButtons();
			}
	
		}
	}
}
