using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Utility;
using System.Data.SqlClient;

namespace MyTaskManager
{
	/// <summary>
	/// Summary description for EmailTasks.
	/// </summary>
	public class EmailTasks : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtRecipientDisplayName;
		private System.Windows.Forms.TextBox txtRecipientEmailAddr;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnSend;
		private System.Windows.Forms.Button btnClose;

		//===============================================//
		// Class Variables                               //
		//===============================================//
		private DataSet dsEmail;
		private string sEmail_SenderAddress;
		private string sEmail_SenderDisplayName;
		private bool bEmail_SMTPUsesAuthentication;
		private string sEmail_SMTPLogonID;
		private string sEmail_SMTPPassword;
		private int nEmail_SMTPMailPort;
		private string sEmail_SMTPServerAddress;
		private DataSet dsRegistrationInformation;
		private DataSet dsTasks;


		private System.ComponentModel.Container components = null;

		public EmailTasks()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EmailTasks));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtRecipientDisplayName = new System.Windows.Forms.TextBox();
			this.txtRecipientEmailAddr = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.btnSend = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.dsEmail = new System.Data.DataSet();
			this.dsRegistrationInformation = new System.Data.DataSet();
			this.dsTasks = new System.Data.DataSet();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dsEmail)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsRegistrationInformation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTasks)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtRecipientDisplayName);
			this.groupBox1.Controls.Add(this.txtRecipientEmailAddr);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(280, 88);
			this.groupBox1.TabIndex = 7;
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
			// 
			// txtRecipientEmailAddr
			// 
			this.txtRecipientEmailAddr.Location = new System.Drawing.Point(120, 24);
			this.txtRecipientEmailAddr.Name = "txtRecipientEmailAddr";
			this.txtRecipientEmailAddr.Size = new System.Drawing.Size(152, 20);
			this.txtRecipientEmailAddr.TabIndex = 8;
			this.txtRecipientEmailAddr.Text = "";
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
			// btnSend
			// 
			this.btnSend.Location = new System.Drawing.Point(128, 104);
			this.btnSend.Name = "btnSend";
			this.btnSend.TabIndex = 8;
			this.btnSend.Text = "&Send";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(208, 104);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 9;
			this.btnClose.Text = "&Close";
			// 
			// dsEmail
			// 
			this.dsEmail.DataSetName = "NewDataSet";
			this.dsEmail.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// dsRegistrationInformation
			// 
			this.dsRegistrationInformation.DataSetName = "NewDataSet";
			this.dsRegistrationInformation.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// dsTasks
			// 
			this.dsTasks.DataSetName = "NewDataSet";
			this.dsTasks.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// EmailTasks
			// 
			this.AcceptButton = this.btnSend;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(296, 134);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSend);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EmailTasks";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "My Task Manager: Email Task List";
			this.Load += new System.EventHandler(this.EmailTasks_Load);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dsEmail)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsRegistrationInformation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTasks)).EndInit();
			this.ResumeLayout(false);

		}

		//===================================================//
		// Form Event Code Section                           //
		//===================================================//

		private void EmailTasks_Load(object sender, System.EventArgs e)
		{
			// Read data from option dataset to retrieve the email configuration
			try
			{
				dsEmail.ReadXmlSchema("Email.xsd");
			}
			catch
			{
				// Inform the user that the XSD file is missing or corrupted
				System.Windows.Forms.MessageBox.Show("Options schema file is missing or corrupted.", "My Task Manager");
			}
			// This still runs when the schema failed to load. If Email.xml then yields no "Email"
			// table, the loop throws and the catch closes the dialog.
			try
			{
				// Read options dataset 
				dsEmail.ReadXml("Email.xml");

				// Load settings dataset into class variables
				foreach (DataRow row in dsEmail.Tables["Email"].Rows)
				{
					// When an ID appears more than once, the last row wins. An ID that never
					// appears leaves its field at the default: null, false or 0.
					if ("Email-RecipientAddress" == row["ID"].ToString())
					{
						txtRecipientEmailAddr.Text = row["Data"].ToString();
					}
					if ("Email-RecipientDisplayName" == row["ID"].ToString())
					{
						txtRecipientDisplayName.Text = row["Data"].ToString();
					}
					if ("Email-SenderAddress" == row["ID"].ToString())
					{
						sEmail_SenderAddress = row["Data"].ToString();
					}
					if ("Email-SenderDisplayName" == row["ID"].ToString())
					{
						sEmail_SenderDisplayName = row["Data"].ToString();
					}
					if ("Email-SMTPUsesAuthentication" == row["ID"].ToString())
					{
						// Only "True" or "False" (in any letter case) is accepted here. Any other
						// text throws and lands in the same catch that closes the dialog.
						bEmail_SMTPUsesAuthentication = Convert.ToBoolean(row["Data"].ToString());
					}
					if ("Email-SMTPLogonID" == row["ID"].ToString())
					{
						sEmail_SMTPLogonID = row["Data"].ToString();
					}
					if ("Email-SMTPPassword" == row["ID"].ToString())
					{
						sEmail_SMTPPassword = row["Data"].ToString();
					}
					if ("Email-SMTPMailPort" == row["ID"].ToString())
					{
						// Convert.ToInt16 only accepts ports up to 32767. A larger value or
						// non-numeric text throws, and the catch below then shows the setup
						// message and closes the dialog.
						nEmail_SMTPMailPort = Convert.ToInt16(row["Data"].ToString());
					}
					if ("Email-SMTPServerAddress" == row["ID"].ToString())
					{
						sEmail_SMTPServerAddress = row["Data"].ToString();
					}
				}

				// Verify that the recipient's Email Address and Display Name are not blank.
				if ((txtRecipientDisplayName.Text.Length == 0) || (txtRecipientEmailAddr.Text.Length == 0))
				{
					// Inform the user that one of the required pieces of the recipient's information is blank
					System.Windows.Forms.MessageBox.Show("The recipient email address nor the display name may be blank.", "My Task Manager");
				
					// Disable recipient data entry and send button
					txtRecipientDisplayName.Enabled = false;
					txtRecipientEmailAddr.Enabled = false;
					// Only Send is disabled. Close stays usable so the user can still leave the
					// dialog.
					btnSend.Enabled = false;
				}

			}
			catch
			{
				// User needs to configure the Email variables in the options screen.
				System.Windows.Forms.MessageBox.Show("Please go to the email tab of the options screen to set up the email configuration before attempting to send your task lisk.", "My Task Manager");
				// This closes the form while its Load handler is still running, so the dialog goes
				// away right after the message.
				this.Close();
				return;
			}
		}

		/// <summary>
		/// Sends the task list, with the SMTP login only when the options enable it. The dialog
		/// closes afterwards whether sending worked or failed.
		/// </summary>
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			// Create an email object and execute the email send
			EmailClass email = new EmailClass();

			// Validate non-blank email information if required
			if ((txtRecipientDisplayName.Text.Length == 0) || (txtRecipientEmailAddr.Text.Length == 0))
			{
				// Inform the user that one of the required pieces of the recipient's information is blank
				System.Windows.Forms.MessageBox.Show("The recipient email address nor the display name may be blank.", "My Task Manager");

				// Return focus to email address text box.
				txtRecipientEmailAddr.Focus();
				return;
			}

			// Without the task data there is no list to send; the message was already shown.
			string sMessage = SetupTaskListEmail();
			if (sMessage.Length == 0)
			{
				this.Close();
				return;
			}

			// We are going to send the email, set the cursor to an hour glass
			Cursor.Current = Cursors.WaitCursor;

			// Disable the input fields and buttons
			txtRecipientEmailAddr.Enabled = false;
			txtRecipientDisplayName.Enabled = false;
			btnSend.Enabled = false;
			btnClose.Enabled = false;
			// Repaints the disabled controls now. SendMail blocks the UI thread, so without this
			// the form would not show them as disabled.
			this.Update();
				
			// Send email with the login information if required
			if (bEmail_SMTPUsesAuthentication)
			{
				// Use email with authentication
				if (!email.SendMail(txtRecipientEmailAddr.Text, txtRecipientDisplayName.Text, sEmail_SenderAddress, 
									sEmail_SenderDisplayName, "My Task Manager List", sMessage, 
									sEmail_SMTPLogonID, sEmail_SMTPPassword, sEmail_SMTPServerAddress, nEmail_SMTPMailPort))
				{
					MessageBox.Show("The email transmittion of the task list failed.", "My Task Manager");
				}
				else
				{
					MessageBox.Show("Successfull email transmittion of task list.", "My Task Manager");
				}
			}
			else
			{
				// Use email without authentication
				if (!email.SendMail(txtRecipientEmailAddr.Text, txtRecipientDisplayName.Text, sEmail_SenderAddress, 
									sEmail_SenderDisplayName, "My Task Manager List", sMessage, 
									sEmail_SMTPServerAddress, nEmail_SMTPMailPort))
				{
					MessageBox.Show("The email transmittion of the task list failed.", "My Task Manager");
				}
				else
				{
					MessageBox.Show("Successfull email transmittion of task list.", "My Task Manager");
				}
			}
					
			// Reset the cursor
			Cursor.Current = Cursors.Default;
			
			// Close
			this.Close();
		}

		//===========================================================//
		// Procedures                                                //
		//===========================================================//
		private string SetupTaskListEmail()
		{
			// This function will set up the email message and the database information
			// that will be sent to the user via the email object.

			string sFullName = "Unknown";
			if (!LoadDatabase())
			{
				// With no task data the body is an empty string, and the caller then sends nothing.
				return "";
			}

			//	Retrieve registration information
			try
			{
				dsRegistrationInformation.ReadXmlSchema("Registration.xsd");
			}
			catch
			{
				// Inform the user that the XSD file is missing or corrupted
				System.Windows.Forms.MessageBox.Show("Registration schema file is missing or corrupted.", "My Task Manager");
			}
			// If the registration data cannot be read, sFullName keeps the value "Unknown" and the
			// message is still built.
			try
			{
				// Read registration dataset 
				dsRegistrationInformation.ReadXml("Registration.xml");

				// Load full name from the registration dataset
				foreach (DataRow row in dsRegistrationInformation.Tables["Registration"].Rows)
				{
					if ("Registration-OwnerFullName" == row["ID"].ToString())
					{
						sFullName = row["Data"].ToString();
					}
				}
			}
			catch
			{
				// Nothing to do here.  The registration information could not be retrieved.
			}
		
			// Construct the email message
			{
				// The timestamp uses the current culture's format, so its layout differs between
				// machines.
				string sMessage = String.Format("Task List for {0} as of {1}.\r\n\r\n", sFullName, DateTime.Now.ToString());
				string temp = "";
				foreach (DataRow row in dsTasks.Tables["Task"].Rows)
				{
					sMessage = sMessage + row["Created"] + " ";
					sMessage = sMessage + row["Due"] + " ";
					temp = row["Priority"].ToString();
					// Pads the priority to 6 characters so the description column lines up. A
					// longer value is not cut and shifts that one row.
					temp = temp.PadRight(6);
					sMessage = sMessage + temp + " ";
					sMessage = sMessage + row["Description"] + " ";
					sMessage = sMessage + "\r\n";
				}

				// Create the total label and value
				sMessage = sMessage + "\r\n";
				// This counts the same table the loop walked. An empty task list gives "Total
				// Tasks: 0" after only the header.
				sMessage = sMessage + "Total Tasks: " + dsTasks.Tables["Task"].Rows.Count.ToString();
				sMessage = sMessage + "\r\n";

				// Return the email text
				return sMessage;
			}
		}

		/// <summary>
		/// Rebuilds dsTasks from the task files each time it is called. It returns false after
		/// showing a message when either file cannot be read.
		/// </summary>
		private bool LoadDatabase()
		{
			// This function will load a dataset with the current database

			// Create new dataset
			dsTasks = new DataSet("Task");

			// Read dataset
			try
			{
				// Unlike the other schemas, a failure here stops the load. Without the schema the
				// "Task" table and its columns may not exist.
				dsTasks.ReadXmlSchema("MyTaskManager.xsd");
			}
			catch
			{
				MessageBox.Show("The Schema file is invalid or missing.", "My Task Manager");
				return false;
			}

			try
			{
				dsTasks.ReadXml("MyTaskManager.xml");
			}
			catch
			{
				MessageBox.Show("Can not read from task data file.", "My Task Manager");
				return false;
			}

			// Return success
			return true;
		}

	}
}
