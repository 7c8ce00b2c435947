/*
 * Starts the task screen over task files written to the current folder and checks its dsTasks
 * table, its status-bar tally and the messages gathered. WriteTasks builds rows from
 * MyTaskManager.xsd in the column order Created, Due, Description, Priority; the email and report
 * tests reuse it. Add and Edit fill the public fields of the AddTask and EditTask dialogs, where
 * priority indexes 0, 1 and 2 mean High, Normal and Low. Exit and the end of the session each
 * leave MyTaskManager.xml for the next start to read.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MyTaskManager;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The main window's task list, driven through its toolbar, tray menu and dialogs.
	/// </summary>
	public class TaskListTests
	{
		public static void WriteTasks(params string[][] tasks)
		{
			DataSet dsTasks = new DataSet();
			// Only the schema is read, so the file holds just the given rows; MyTaskManager.xsd
			// must be in the current folder.
			dsTasks.ReadXmlSchema("MyTaskManager.xsd");
			foreach(string[] task in tasks)
				dsTasks.Tables["Task"].Rows.Add(task);
			dsTasks.WriteXml("MyTaskManager.xml");
		}

		static string Tally(TaskScreen screen)
		{
			// Reads the count followed by Tasks, with no singular form: one task shows as 1 Tasks.
			return Ui.Get<StatusBarPanel>(screen, "sbpTasks").Text;
		}

		[Fact]
		public void StartShowsTheTaskFileOrAnEmptyList()
		{
			Ui.Run(dir =>
			{
				Assert.Equal("0 Tasks", Tally(Ui.Start()));
				WriteTasks(new string[] {"2026/12/01 09:00:00 AM", "2026/12/24 05:30:00 PM", "Buy presents", "High"},
					new string[] {"2026/12/02 10:00:00 AM", "2026/12/31 11:00:00 PM", "Party", "Low"});
				TaskScreen screen = Ui.Start();
				Assert.Equal("2 Tasks", Tally(screen));
				Assert.Equal("Party", screen.dsTasks.Tables["Task"].Rows[1]["Description"]);
				Assert.Empty(Ui.Messages);
				// A bare ampersand leaves the task file unreadable as XML.
				string unreadable = File.ReadAllText("MyTaskManager.xml").Replace("Party", "Party & friends");
				File.WriteAllText("MyTaskManager.xml", unreadable);
				Ui.Start();
				Assert.Equal(new string[] {"Can not read from task data file. It is kept as MyTaskManager.xml.bak."}, Ui.Messages);
				// The unreadable text is kept unchanged in the .bak file.
				Assert.Equal(unreadable, File.ReadAllText("MyTaskManager.xml.bak"));
			});
		}

		[Fact]
		public void AddTakesTheDialogsTask()
		{
			Ui.Run(dir =>
			{
				TaskScreen screen = Ui.Start();
				Ui.Answer("AddTask", form =>
				{
					AddTask dialog = (AddTask) form;
					dialog.mcDate.SelectionStart = new DateTime(2026, 12, 24);
					dialog.txtDueTime.Text = "05:30:00 PM";
					dialog.txtDescription.Text = "Wrap presents";
					// Index 2 is the third item, Low.
					dialog.cbPriority.SelectedIndex = 2;
					dialog.DialogResult = DialogResult.OK;
				});
				Ui.Click(screen, 0);
				DataRow task = screen.dsTasks.Tables["Task"].Rows[0];
				// Created varies per run, so only its shape is checked: four-digit year, two-digit
				// fields, and AM or PM.
				Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d [AP]M$", (string) task["Created"]);
				Assert.Equal("2026/12/24 05:30:00 PM", task["Due"]);
				Assert.Equal("Wrap presents", task["Description"]);
				Assert.Equal("Low", task["Priority"]);
				Assert.Equal("1 Tasks", Tally(screen));
			});
		}

		[Fact]
		public void EditFillsTheDialogFromTheRowAndWritesItBack()
		{
			Ui.Run(dir =>
			{
				// Under a day-first culture, the stored Due must still come back with month and
				// day in place, as shownDate checks.
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB"); // day before month
				WriteTasks(new string[] {"2026/12/01 09:00:00 AM", "2026/12/24 05:30:00 PM", "Buy presents", "Low"},
					new string[] {"2026/12/01 09:00:00 AM", "2026/03/07 08:30:55 PM", "Call Bob", "High"});
				TaskScreen screen = Ui.Start();
				// The second row is the one edited; the first must stay as it was.
				Ui.Get<DataGrid>(screen, "dgTasks").CurrentRowIndex = 1;
				EditTask shown = null;
				DateTime shownDate = DateTime.MinValue;
				Ui.Answer("EditTask", form =>
				{
					shown = (EditTask) form;
					shownDate = shown.mcDate.SelectionStart;
					Assert.Equal("08:30:55 PM", shown.txtDueTime.Text);
					Assert.Equal("Call Bob", shown.txtDescription.Text);
					// High shows as index 0, and index 1 below is saved back as Normal.
					Assert.Equal(0, shown.cbPriority.SelectedIndex);
					shown.mcDate.SelectionStart = new DateTime(2026, 4, 2);
					shown.txtDueTime.Text = "10:00:00 AM";
					shown.txtDescription.Text = "Call Bob back";
					shown.cbPriority.SelectedIndex = 1;
					shown.DialogResult = DialogResult.OK;
				});
				Ui.Click(screen, 1);
				Assert.NotNull(shown);
				Assert.Equal(new DateTime(2026, 3, 7), shownDate);
				DataRow task = screen.dsTasks.Tables["Task"].Rows[1];
				Assert.Equal("2026/04/02 10:00:00 AM", task["Due"]);
				Assert.Equal("Call Bob back", task["Description"]);
				Assert.Equal("Normal", task["Priority"]);
				Assert.Equal("Buy presents", screen.dsTasks.Tables["Task"].Rows[0]["Description"]);
				Assert.Empty(Ui.Messages);
			});
		}

		[Fact]
		public void DeleteRemovesTheSelectedRowOrSaysThereIsNone()
		{
			Ui.Run(dir =>
			{
				WriteTasks(new string[] {"2026/12/01 09:00:00 AM", "2026/12/24 05:30:00 PM", "Buy presents", "High"},
					new string[] {"2026/12/02 10:00:00 AM", "2026/12/31 11:00:00 PM", "Party", "Low"});
				TaskScreen screen = Ui.Start();
				Ui.Get<DataGrid>(screen, "dgTasks").CurrentRowIndex = 1;
				Ui.Click(screen, 2);
				Assert.Equal("Buy presents", screen.dsTasks.Tables["Task"].Rows.Cast<DataRow>().Single()["Description"]);
				Assert.Equal("1 Tasks", Tally(screen));
				Assert.Empty(Ui.Messages);
				// The first of these deletes removes the last row and the second finds none, which
				// gives the single message.
				Ui.Click(screen, 2);
				Ui.Click(screen, 2);
				Assert.Equal(new string[] {"There are no rows to delete."}, Ui.Messages);
			});
		}

		[Fact]
		public void ClosingHidesToTheTrayAndShowBringsItBack()
		{
			Ui.Run(dir =>
			{
				TaskScreen screen = Ui.Start();
				NotifyIcon trayIcon = Ui.Get<NotifyIcon>(screen, "SysIcon");
				// Closing hides the window and shows the tray icon; mnuShow_Click reverses both.
				screen.Close();
				Assert.False(screen.Visible);
				Assert.True(trayIcon.Visible);
				Ui.Call(screen, "mnuShow_Click", null, EventArgs.Empty);
				Assert.True(screen.Visible);
				Assert.False(trayIcon.Visible);
			});
		}

		[Fact]
		public void ExitWritesTheListThatTheNextStartReads()
		{
			Ui.Run(dir =>
			{
				TaskScreen screen = Ui.Start();
				screen.dsTasks.Tables["Task"].Rows.Add(new object[] {"2026/12/01 09:00:00 AM", "2026/12/24 05:30:00 PM", "Buy presents", "High"});
				Ui.Call(screen, "mnuExit_Click", null, EventArgs.Empty);
				Assert.True(screen.IsDisposed);
				Assert.True(File.Exists("MyTaskManager.xml"));
				TaskScreen next = Ui.Start();
				Assert.Equal("Buy presents", next.dsTasks.Tables["Task"].Rows[0]["Description"]);
				// Windows ends the session: WM_QUERYENDSESSION, then the window closes.
				next.dsTasks.Tables["Task"].Rows.Add(new object[] {"2026/12/02 10:00:00 AM", "2026/12/31 11:00:00 PM", "Party", "Low"});
				Ui.Call(next, "WndProc", Message.Create(next.Handle, 0x0011, IntPtr.Zero, IntPtr.Zero));
				// After the end-session message, closing disposes the window rather than hiding it
				// to the tray.
				next.Close();
				Assert.True(next.IsDisposed);
				// Both rows come back, so ending the session saved the row added after the start.
				Assert.Equal(2, Ui.Start().dsTasks.Tables["Task"].Rows.Count);
			});
		}

		[Fact]
		public void TimesAreStoredWithPaddedFieldsAndTwelveHourClock()
		{
			Ui.Run(dir =>
			{
				TaskScreen screen = new TaskScreen();
				Func<DateTime, object> format = date => Ui.Call(screen, "GetTimeFormatted", date);
				// Hours use a twelve-hour clock with noon as 12 PM, yet midnight stays 00 AM. For
				// example, 20:30:55 becomes 08:30:55 PM, and every field is zero-padded.
				Assert.Equal("2026/12/24 12:05:09 PM", format(new DateTime(2026, 12, 24, 12, 5, 9)));
				Assert.Equal("2026/01/02 00:00:00 AM", format(new DateTime(2026, 1, 2, 0, 0, 0)));
				Assert.Equal("2026/03/07 08:30:55 PM", format(new DateTime(2026, 3, 7, 20, 30, 55)));
			});
		}
	}
}
