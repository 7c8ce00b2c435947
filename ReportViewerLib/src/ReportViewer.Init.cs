namespace ReportViewerLib
{
	public partial class ReportViewer
	{
		/// <summary>
		/// Takes the page size from the default printer's printable area, which falls back to
		/// 650 x 900 when no printer can be read.
		/// </summary>
		private void Init()
		{
			m_PageSize = PrinterInterop.GetRealMarginBounds().Size;
		}
	}
}
