/*
 * Builds a two-table DataSet and writes it, with its schema, into a memory stream. It then hands
 * the stream to a ReportViewer whose colours, font size, row height, column cap, cell scrolling
 * and stretch layout are set first.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using ReportViewerLib;

namespace ReportExample
{
	/// <summary>
	/// Shows a caller's own two-table DataSet as a report, with the viewer's layout properties set.
	/// </summary>
	public class ReportExample
	{
		[STAThread]
		static void Main()
		{
			DataSet dsShop = new DataSet("Shop");
			DataTable products = dsShop.Tables.Add("Product");
			products.Columns.Add("Name", typeof(string)).MaxLength = 30;
			products.Columns.Add("Price", typeof(decimal));
			products.Rows.Add(new object[] {"Stapler", 12.50m});
			products.Rows.Add(new object[] {"Copier paper, five reams", 24.99m});
			DataTable customers = dsShop.Tables.Add("Customer");
			customers.Columns.Add("Name", typeof(string)).MaxLength = 40;
			customers.Columns.Add("City", typeof(string)).MaxLength = 20;
			customers.Rows.Add(new object[] {"Ann Smith", "Leeds"});

			MemoryStream xmlStream = new MemoryStream();
			dsShop.WriteXml(xmlStream, XmlWriteMode.WriteSchema);
			// Rewinds so the viewer reads from the first byte; WriteXml leaves the position after
			// the last one.
			xmlStream.Seek(0, SeekOrigin.Begin);

			ReportViewer viewer = new ReportViewer();
			viewer.HeaderColor = Color.Navy;
			viewer.HeaderFontColor = Color.White;
			viewer.RowColor = Color.Ivory;
			viewer.RowFontColor = Color.Black;
			viewer.FontSize = 12;
			viewer.RowHeight = 24;
			// Caps column widths in characters, so the Name columns' MaxLength of 30 and 40 both
			// count as 25.
			viewer.MaxColumnChars = 25;
			viewer.CellScrollBehaviour = ReportViewer.CellScrollBars.Both;
			viewer.StretchLayout = true;
			viewer.Icon = SystemIcons.Information;
			viewer.AppTitle = "Report Viewer Example";
			viewer.ShowReport(xmlStream);
		}
	}
}
