/*
 * Stand-in for the Internet Explorer WebBrowser ActiveX control and its interop assemblies
 * (SHDocVw, AxSHDocVw), which exist on Windows only. It renders nothing: Navigate shows the text
 * of the file it is given, read-only and scrollable; ExecWB saves that file where the user says,
 * or shows the print dialog and nothing more. Only the members that ReportScreen uses are here.
 */
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using SHDocVw;

namespace SHDocVw
{
	public enum OLECMDID
	{
		OLECMDID_SAVEAS = 4,
		OLECMDID_PRINT = 6
	}

	public enum OLECMDEXECOPT
	{
		OLECMDEXECOPT_DODEFAULT = 0,
		OLECMDEXECOPT_PROMPTUSER = 1
	}

	public enum OLECMDF
	{
		OLECMDF_ENABLED = 2
	}

	public enum tagOLECMDF
	{
		OLECMDF_ENABLED = 2
	}
}

namespace AxSHDocVw
{
	/// <summary>
	/// Shows the navigated file as plain text in place of the browser.
	/// </summary>
	public class AxWebBrowser : TextBox, ISupportInitialize
	{
		private string m_Url;

		public AxWebBrowser()
		{
			this.Multiline = true;
			this.ReadOnly = true;
			this.ScrollBars = ScrollBars.Both;
		}

		public AxHost.State OcxState
		{
			get { return null; }
			set { }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			m_Url = URL;
			this.Text = File.ReadAllText(URL);
		}

		public OLECMDF QueryStatusWB(OLECMDID cmdID)
		{
			return OLECMDF.OLECMDF_ENABLED;
		}

		public void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut)
		{
			if(cmdID == OLECMDID.OLECMDID_SAVEAS)
			{
				using(SaveFileDialog saveDialog = new SaveFileDialog())
				{
					saveDialog.Filter = "HTML files (*.html)|*.html";
					if(saveDialog.ShowDialog() == DialogResult.OK)
						File.Copy(m_Url, saveDialog.FileName, true);
				}
			}
			else if(cmdID == OLECMDID.OLECMDID_PRINT)
			{
				using(PrintDialog printDialog = new PrintDialog())
				{
					printDialog.ShowDialog();
				}
			}
		}
	}
}
