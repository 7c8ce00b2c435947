/*
 * Works the Options form through its private click handlers, checks the settings file each save
 * writes, and reopens the form to see the values shown again. Picker colours go to
 * GeneralOptions.xml and also reach the task grid. The owner name goes to Registration.xml and the
 * email fields to Email.xml. A registration file without its schema brings the program's message
 * instead.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyTaskManager;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The Options dialog's three tabs, opened from the main window's toolbar.
	/// </summary>
	public class OptionsTests
	{
		/// <summary>Opens Options from the toolbar, lets use fill it, then closes it.</summary>
		static void WithOptions(TaskScreen screen, Action<Options> use)
		{
			Ui.Answer("Options", form =>
			{
				use((Options) form);
				form.Close();
			});
			Ui.Click(screen, 3);
		}

		static string Text(Options options, string field)
		{
			return Ui.Get<TextBox>(options, field).Text;
		}

		static DataRow[] Rows(string file)
		{
			// ReadXml infers the table from the data, so ID and Data come back as strings in file
			// order.
			DataSet settings = new DataSet();
			settings.ReadXml(file);
			return settings.Tables[0].Rows.Cast<DataRow>().ToArray();
		}

		[Fact]
		public void ColoursArePickedSavedShownAgainAndTakenByTheGrid()
		{
			string[] pickers = {"btnRHTCPicker", "btnRHBCPicker", "btnRBTCPicker", "btnRBBCPicker",
				"btnGridRowPicker", "btnGridAltRowPicker", "btnGridBackgroundPicker", "btnGridTextColorPicker"};
			string[] ids = {"RHTC", "RHBC", "RBTC", "RBBC", "GR", "GAR", "GBC", "GFC"};
			Ui.Run(dir =>
			{
				TaskScreen screen = Ui.Start();
				WithOptions(screen, options =>
				{
					for(int i = 0; i < pickers.Length; i++)
					{
						// Each picker gets its own colour: i = 0 gives RGB 0, 100, 200, which is
						// saved as #0064C8.
						Color colour = Color.FromArgb(10 * i, 100 + i, 200 - i);
						Ui.Answer("DialogForm", picker =>
						{
							// All eight pickers share the form's cdColorPicker. Its Color is set
							// while its dialog is open, and that dialog is then closed with OK.
							Ui.Get<ColorDialog>(options, "cdColorPicker").Color = colour;
							picker.DialogResult = DialogResult.OK;
						});
						Ui.Call(options, pickers[i] + "_Click", null, EventArgs.Empty);
					}
					Ui.Call(options, "btnSave0_Click", null, EventArgs.Empty);
				});
				DataRow[] saved = Rows("GeneralOptions.xml");
				// Rows keep picker order, so saved[i] belongs to pickers[i] and saved[4] to
				// saved[7] hold the four grid colours.
				Assert.Equal(ids.Select(id => "GeneralOptions-" + id), saved.Select(row => (string) row["ID"]));
				Assert.Equal("#0064C8", saved[0]["Data"]);
				DataGrid grid = Ui.Get<DataGrid>(screen, "dgTasks");
				Assert.Equal(ColorTranslator.FromHtml((string) saved[4]["Data"]), grid.BackColor);
				Assert.Equal(ColorTranslator.FromHtml((string) saved[5]["Data"]), grid.AlternatingBackColor);
				Assert.Equal(ColorTranslator.FromHtml((string) saved[6]["Data"]), grid.BackgroundColor);
				Assert.Equal(ColorTranslator.FromHtml((string) saved[7]["Data"]), grid.ForeColor);
				WithOptions(screen, options =>
				{
					for(int i = 0; i < pickers.Length; i++)
						Assert.Equal(saved[i]["Data"], ColorTranslator.ToHtml(Ui.Get<Button>(options, pickers[i]).BackColor));
				});
				// A newly started screen reads the same grid text colour back from the file.
				Assert.Equal(grid.ForeColor, Ui.Get<DataGrid>(Ui.Start(), "dgTasks").ForeColor);
				Assert.Empty(Ui.Messages);
			});
		}

		[Fact]
		public void RegistrationNameIsSavedAndShownAgain()
		{
			Ui.Run(dir =>
			{
				TaskScreen screen = Ui.Start();
				WithOptions(screen, options =>
				{
					Ui.Get<TextBox>(options, "txtFullName").Text = "Ann Smith";
					Ui.Call(options, "btnSave2_Click", null, EventArgs.Empty);
				});
				Assert.Equal("Ann Smith", Rows("Registration.xml").Single(row => (string) row["ID"] == "Registration-OwnerFullName")["Data"]);
				WithOptions(screen, options => Assert.Equal("Ann Smith", Text(options, "txtFullName")));
			});
		}

		[Fact]
		public void EmailSettingsAreSavedAndShownAgain()
		{
			string[] boxes = {"txtSenderEmailAddr", "txtSenderDisplayName", "txtRecipientEmailAddr", "txtRecipientDisplayName",
				"txtLogonID", "txtPassword", "txtMailServerSMTPPort", "txtMailServer"};
			string[] values = {"ann@example.org", "Ann", "bob@example.org", "Bob", "ann", "secret", "2525", "127.0.0.1"};
			Ui.Run(dir =>
			{
				TaskScreen screen = Ui.Start();
				WithOptions(screen, options =>
				{
					for(int i = 0; i < boxes.Length; i++)
						Ui.Get<TextBox>(options, boxes[i]).Text = values[i];
					// With authentication off, the reopened form shows the logon and password
					// boxes holding their saved text but disabled.
					Ui.Get<CheckBox>(options, "cbUsesAuthentication").Checked = false;
					Ui.Call(options, "btnSave_Click", null, EventArgs.Empty);
				});
				// Nine rows: the eight boxes plus the authentication flag.
				Assert.Equal(9, Rows("Email.xml").Length);
				WithOptions(screen, options =>
				{
					Assert.Equal(values, boxes.Select(box => Text(options, box)));
					Assert.False(Ui.Get<CheckBox>(options, "cbUsesAuthentication").Checked);
					Assert.False(Ui.Get<TextBox>(options, "txtLogonID").Enabled);
					Assert.False(Ui.Get<TextBox>(options, "txtPassword").Enabled);
				});
				Assert.Empty(Ui.Messages);
			});
		}

		[Fact]
		public void ASettingsFileWithoutItsSchemaBringsTheProgramsMessage()
		{
			Ui.Run(dir =>
			{
				// Only the schema is removed; the data file itself stays valid.
				File.Delete("Registration.xsd");
				File.WriteAllText("Registration.xml", "<NewDataSet><Registration><ID>Registration-OwnerFullName</ID><Data>Ann</Data></Registration></NewDataSet>");
				WithOptions(Ui.Start(), options => { });
				Assert.Equal(new string[] {"Registration schema file is missing or corrupted."}, Ui.Messages);
			});
		}
	}
}
