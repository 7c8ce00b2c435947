/*
 * Runs ReportViewer.ShowReport on the task list or on a DataSet written with its schema. It
 * catches the report window and parses the HTML file named by that window's m_TempHtmlFileName
 * field as XML. XPath over header cells, row styles, widths and the cell div style then checks
 * several things: colours from GeneralOptions.xml, widths from MaxLength, the fallback and the
 * MaxColumnChars cap, stretch layout, and the scroll settings. XML without an inline schema must
 * throw, with its reason nested.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using MyTaskManager;
using ReportViewerLib;
using Xunit;

namespace Tests
{
	/// <summary>
	/// ReportViewer.ShowReport, its report window closed from a timer and the HTML
	/// file it wrote read back.
	/// </summary>
	public class ReportTests
	{
		/// <summary>Answers the next report window: keeps its title and HTML, then closes it.</summary>
		static XmlDocument AnswerReport(Action<string> title = null)
		{
			// Returned still empty; the handler fills it when the window appears, so callers read
			// it only after the report is shown.
			XmlDocument html = new XmlDocument();
			Ui.Answer("ReportScreen", form =>
			{
				string file = Ui.Get<string>(form, "m_TempHtmlFileName");
				File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close(); // the window holds no handle on it
				html.LoadXml(File.ReadAllText(file));
				// Deleted so that no report file outlives its test.
				File.Delete(file);
				if(title != null)
					title(form.Text);
				form.Close();
			});
			return html;
		}

		static string[] Values(XmlDocument html, string xpath)
		{
			// Attribute nodes give their Value; elements have a null Value and give their
			// InnerText.
			return html.SelectNodes(xpath).Cast<XmlNode>().Select(node => node.Value ?? node.InnerText).ToArray();
		}

		static MemoryStream Xml(DataSet data)
		{
			MemoryStream xml = new MemoryStream();
			data.WriteXml(xml, XmlWriteMode.WriteSchema);
			xml.Seek(0, SeekOrigin.Begin);
			return xml;
		}

		[Fact]
		public void TheTaskReportHoldsEveryTaskInTheReportColours()
		{
			Ui.Run(dir =>
			{
				TaskListTests.WriteTasks(new string[] {"2026/12/01 09:00:00 AM", "2026/12/24 05:30:00 PM", "Buy presents", "High"},
					new string[] {"2026/12/02 10:00:00 AM", "2026/12/31 11:00:00 PM", "Party", "Low"});
				File.WriteAllText("GeneralOptions.xml", "<NewDataSet><General><ID>GeneralOptions-RHBC</ID><Data>#112233</Data></General>"
					+ "<General><ID>GeneralOptions-RBTC</ID><Data>#445566</Data></General></NewDataSet>");
				TaskScreen screen = Ui.Start();
				string title = null;
				XmlDocument html = AnswerReport(text => title = text);
				Ui.Click(screen, 5);
				Assert.Equal("My Task Manager: Exporting/Printing", title);
				Assert.Equal(new string[] {"Created", "Due", "Description", "Priority"}, Values(html, "//table/tr[1]/th"));
				// The header row takes the saved RHBC as background with the default black text.
				// Both task rows keep a white background with the saved RBTC as text.
				Assert.Equal(new string[] {"background-color:#112233; color:Black", "background-color:White; color:#445566", "background-color:White; color:#445566"},
					Values(html, "//table/tr/@style"));
				// tr[3] is the second task, since tr[1] holds the headers.
				Assert.Equal(new string[] {"2026/12/02 10:00:00 AM", "2026/12/31 11:00:00 PM", "Party", "Low"}, Values(html, "//table/tr[3]/td/div"));
				// Without settings, cell divs are 40 px high and scroll only vertically.
				Assert.Equal("height:40px; overflow-x:hidden; overflow-y:auto", html.SelectSingleNode("//td/div/@style").Value);
				Assert.Empty(Ui.Messages);
			});
		}

		[Fact]
		public void ColumnsFollowMaxLengthTheFallbackAndTheCapScaledToThePage()
		{
			DataSet data = new DataSet("Shop");
			DataTable table = data.Tables.Add("Product");
			table.Columns.Add("Name", typeof(string)).MaxLength = 30;
			table.Columns.Add("Count", typeof(int));
			// Note's MaxLength of 200 is cut to the cap of 50; Count, an int without MaxLength,
			// takes the fallback of 10.
			table.Columns.Add("Note", typeof(string)).MaxLength = 200;
			table.Rows.Add(new object[] {"Stapler", 3, "blue"});
			Ui.Run(dir =>
			{
				ReportViewer viewer = new ReportViewer();
				viewer.MaxColumnChars = 50;
				XmlDocument html = AnswerReport();
				viewer.ShowReport(Xml(data));
				// 30, 10 and 50 characters, scaled from 90 to the 650 of the page
				Assert.Equal(new string[] {"217", "72", "361"}, Values(html, "//th/@width"));
				Assert.Equal("650px", html.SelectSingleNode("//table/@style").Value.Split(':').Last().Trim());
				viewer.StretchLayout = true;
				html = AnswerReport();
				viewer.ShowReport(Xml(data));
				// Stretched, the same shares become percentages: 30/90 gives 33, 10/90 gives 11
				// and 50/90 gives 56.
				Assert.Equal(new string[] {"33%", "11%", "56%"}, Values(html, "//td/@width"));
			});
		}

		/// <summary>
		/// default(CellScrollBars) gives hidden on both axes, as None does.
		/// </summary>
		[Theory]
		[InlineData(default(ReportViewer.CellScrollBars), "hidden", "hidden")]
		[InlineData(ReportViewer.CellScrollBars.None, "hidden", "hidden")]
		[InlineData(ReportViewer.CellScrollBars.Horizontal, "auto", "hidden")]
		[InlineData(ReportViewer.CellScrollBars.Vertical, "hidden", "auto")]
		[InlineData(ReportViewer.CellScrollBars.Both, "auto", "auto")]
		public void EachScrollSettingGivesItsOverflowPair(ReportViewer.CellScrollBars scroll, string x, string y)
		{
			DataSet data = new DataSet("Shop");
			data.Tables.Add("Product").Columns.Add("Name");
			data.Tables[0].Rows.Add(new object[] {"Stapler"});
			Ui.Run(dir =>
			{
				ReportViewer viewer = new ReportViewer();
				viewer.CellScrollBehaviour = scroll;
				viewer.RowHeight = 24;
				XmlDocument html = AnswerReport();
				viewer.ShowReport(Xml(data));
				Assert.Equal("height:24px; overflow-x:" + x + "; overflow-y:" + y, html.SelectSingleNode("//td/div/@style").Value);
			});
		}

		[Fact]
		public void XmlWithoutAnInlineSchemaIsABadStructure()
		{
			// With no inline schema, ShowReport throws a plain Exception whose inner exception
			// names the cause.
			MemoryStream xml = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<Shop><Product><Name>Stapler</Name></Product></Shop>"));
			Exception error = Assert.Throws<Exception>(() => new ReportViewer().ShowReport(xml));
			Assert.Equal("Invalid xml scheme Structure received", error.Message);
			Assert.Equal("No tables defined in scheme or scheme structure is invalid", error.InnerException.Message);
		}
	}
}
