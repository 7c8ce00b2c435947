/*
 * Starts a Python SMTP script per test on a free loopback port and checks what EmailClass.SendMail
 * delivers, or the reason it keeps in GetErr. It also works the Email dialog over settings files
 * written to the current folder. Each SmtpServer waits for the script's listening line, reads mail
 * back from the new subfolder of its scratch folder, and kills the script on Dispose. Two failure
 * checks need no server, since nothing listens on a port that FreePort has released.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using MyTaskManager;
using Utility;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The SMTP client and the Email dialog, against the SMTP replacement in stubs/smtp.
	/// </summary>
	public class EmailTests
	{
		/// <summary>The replacement server on a free loopback port, delivering into a scratch folder.</summary>
		class SmtpServer : IDisposable
		{
			public readonly int Port = FreePort();
			/// <summary>
			/// A new folder for each server, so Messages sees only this server's mail.
			/// </summary>
			readonly string folder = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid().ToString("N"));
			readonly Process process;

			public SmtpServer(string login = "", string password = "")
			{
				// The arguments are joined with single spaces. An empty login and password add
				// only trailing spaces, so the script gets just its path, port and folder.
				ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3",
					string.Join(" ", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "smtpd.py"), Port, folder, login, password));
				start.UseShellExecute = false;
				start.RedirectStandardOutput = true;
				process = Process.Start(start);
				// Blocks until the first output line, so no test connects before the server
				// listens; any other first line fails the constructor.
				Assert.StartsWith("listening", process.StandardOutput.ReadLine());
			}

			public string[] Messages
			{
				// Files come in Directory.GetFiles order, so the tests only use Single or Empty on
				// the result.
				get { return Directory.GetFiles(Path.Combine(folder, "new")).Select(File.ReadAllText).ToArray(); }
			}

			public void Dispose()
			{
				process.Kill();
			}
		}

		/// <summary>A free port below 32768, as the dialog reads its port with Convert.ToInt16.</summary>
		static int FreePort()
		{
			Random random = new Random();
			while(true)
			{
				// Next's upper bound is exclusive, so a port is at most 32767 and fits the
				// dialog's short.
				TcpListener listener = new TcpListener(IPAddress.Loopback, random.Next(20000, 32768));
				try
				{
					listener.Start();
					return ((IPEndPoint) listener.LocalEndpoint).Port;
				}
				catch(SocketException)
				{
				}
				finally
				{
					// Stop also runs after the return value is taken, so the port is free again
					// when the caller gets it.
					listener.Stop();
				}
			}
		}

		static bool Send(EmailClass email, int port, string body, string toName = "Bob", string login = "", string password = "")
		{
			return email.SendMail("bob@example.org", toName, "ann@example.org", "Ann", "My Task Manager List", body, login, password, "127.0.0.1", port);
		}

		/// <summary>
		/// The overload without login sends no AUTH, also to a server that offers it; the envelope
		/// sender is the sender's address.
		/// </summary>
		[Theory]
		[InlineData("", "", false)]
		[InlineData("ann", "secret", false)]
		[InlineData("ann", "secret", true)]
		public void SendsTheMessageWithOrWithoutLogin(string login, string password, bool logIn)
		{
			using(SmtpServer server = new SmtpServer(login, password))
			{
				EmailClass email = new EmailClass();
				// When logIn is false, the overload without credentials is used even against a
				// server started with them. The first two cases therefore cover no login, with and
				// without AUTH on offer.
				bool sent = !logIn
					? email.SendMail("bob@example.org", "Bob Jones", "ann@example.org", "Ann", "My Task Manager List", "Line one\r\nLine two", "127.0.0.1", server.Port)
					: Send(email, server.Port, "Line one\r\nLine two", "Bob Jones", login, password);
				Assert.True(sent, email.GetErr.ToString());
				string message = server.Messages.Single();
				Assert.Contains("Subject: My Task Manager List", message);
				Assert.Contains("To: \"Bob Jones\" <bob@example.org>", message);
				Assert.Contains("From: \"Ann\" <ann@example.org>", message);
				// Stored lines end in a bare \n, which is why the CRLF in the sent body reads back
				// as \n.
				Assert.Contains("X-MailFrom: ann@example.org\n", message);
				Assert.Contains("Line one\nLine two", message);
			}
		}

		[Fact]
		public void AWrongPasswordOrNoServerFailsWithTheReason()
		{
			using(SmtpServer server = new SmtpServer("ann", "secret"))
			{
				EmailClass email = new EmailClass();
				Assert.False(Send(email, server.Port, "body", "Bob", "ann", "wrong"));
				Assert.Equal("Error Authenticating to SMTP Server", email.GetErr.InnerException.Message);
				Assert.Empty(server.Messages);
			}
			EmailClass refused = new EmailClass();
			Assert.False(Send(refused, FreePort(), "body"));
			Assert.Equal("Error Connection to SMTP Server", refused.GetErr.InnerException.Message);
		}

		[Fact]
		public void AHeaderValueWithALineBreakIsRefusedBeforeConnecting()
		{
			EmailClass email = new EmailClass();
			// The display name carries a CRLF and a second header; the send fails before
			// connecting, so a released port is enough.
			Assert.False(Send(email, FreePort(), "body", "Bob\r\nBcc: eve@example.org"));
			Assert.Equal("Line breaks are not allowed in the destination display name", email.GetErr.InnerException.Message);
		}

		[Fact]
		public void BodyLinesStartingWithADotArriveWhole()
		{
			using(SmtpServer server = new SmtpServer())
			{
				EmailClass email = new EmailClass();
				Assert.True(Send(email, server.Port, ".first\r\n.\r\nlast"), email.GetErr.ToString());
				// A body line holding a lone dot would end the SMTP data early, so dotted lines
				// must survive the transfer unchanged.
				Assert.EndsWith("\n.first\n.\nlast\n", server.Messages.Single());
			}
		}

		/// <summary>
		/// Settings alternate name and value, hence the step of 2. Each pair becomes an Email row
		/// whose ID is Email- plus the name, with authentication off.
		/// </summary>
		static void WriteEmailSettings(int port, string recipient)
		{
			string[] settings = {"SenderAddress", "ann@example.org", "SenderDisplayName", "Ann", "RecipientAddress", recipient,
				"RecipientDisplayName", "Bob", "SMTPUsesAuthentication", "false", "SMTPLogonID", "", "SMTPPassword", "",
				"SMTPMailPort", port.ToString(), "SMTPServerAddress", "127.0.0.1"};
			string rows = "";
			for(int i = 0; i < settings.Length; i += 2)
				rows += "<Email><ID>Email-" + settings[i] + "</ID><Data>" + settings[i + 1] + "</Data></Email>";
			File.WriteAllText("Email.xml", "<NewDataSet>" + rows + "</NewDataSet>");
		}

		[Fact]
		public void TheEmailDialogSendsEveryTaskAndTheTotal()
		{
			using(SmtpServer server = new SmtpServer())
			{
				Ui.Run(dir =>
				{
					WriteEmailSettings(server.Port, "bob@example.org");
					File.WriteAllText("Registration.xml", "<NewDataSet><Registration><ID>Registration-OwnerFullName</ID><Data>Ann Smith</Data></Registration></NewDataSet>");
					TaskListTests.WriteTasks(new string[] {"2026/12/01 09:00:00 AM", "2026/12/24 05:30:00 PM", "Buy presents", "High"},
						new string[] {"2026/12/02 10:00:00 AM", "2026/12/31 11:00:00 PM", "Party", "Low"});
					TaskScreen screen = Ui.Start();
					Ui.Answer("EmailTasks", form => Ui.Call(form, "btnSend_Click", null, EventArgs.Empty));
					Ui.Click(screen, 4);
					Assert.Equal(new string[] {"Successfull email transmittion of task list."}, Ui.Messages);
				});
				string message = server.Messages.Single();
				Assert.Contains("Task List for Ann Smith as of ", message);
				// Each line holds Created, Due, the priority padded to six characters plus a
				// space, then the description and a space. High is therefore followed by three
				// spaces and Low by four.
				Assert.Contains("2026/12/01 09:00:00 AM 2026/12/24 05:30:00 PM High   Buy presents \n", message);
				Assert.Contains("2026/12/02 10:00:00 AM 2026/12/31 11:00:00 PM Low    Party \n", message);
				Assert.Contains("Total Tasks: 2", message);
			}
		}

		[Fact]
		public void TheEmailDialogSaysWhatIsMissing()
		{
			Ui.Run(dir =>
			{
				TaskScreen screen = Ui.Start();
				Ui.Click(screen, 4);
				Assert.StartsWith("Please go to the email tab of the options screen", Ui.Messages.Single());
				// With the recipient address blank, the captured dialog is closed at once. Its
				// Send button is disabled and the blank-recipient message comes last.
				WriteEmailSettings(25, "");
				Form shown = null;
				Ui.Answer("EmailTasks", form =>
				{
					shown = form;
					form.Close();
				});
				Ui.Click(screen, 4);
				Assert.False(Ui.Get<Button>(shown, "btnSend").Enabled);
				Assert.Equal("The recipient email address nor the display name may be blank.", Ui.Messages.Last());
			});
		}
	}
}
