/*
 * Shows generated report HTML in a modal window that hosts the Internet Explorer browser control.
 * The constructor only keeps the HTML stream. On Load, the stream's bytes are written to a
 * uniquely named .html file in the internet cache folder, and the browser navigates to it. The
 * toolbar then drives the browser through its command interface to save or print, or hands the
 * same file path to the shell to open externally. The temp file name set at Load is therefore
 * shared by every toolbar action.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SHDocVw;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ReportViewerLib
{
	internal class ReportScreen : System.Windows.Forms.Form
	{
		#region screen elements

		private AxSHDocVw.AxWebBrowser axResultBrowser;
        private const string C_HTML_FILE_EXT = ".html";
		private string m_TempHtmlFileName;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton tbbBrowser;
		private System.Windows.Forms.ToolBarButton tbbPrint;
		private System.Windows.Forms.ToolBarButton tbbClose;
        private System.Windows.Forms.ToolBarButton tbbSave;
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Read from its current position when the form loads, so it must be positioned at the
        /// start and still open by then.
        /// </summary>
        public MemoryStream m_HtmlStream = null;
		#endregion

		public ReportScreen(MemoryStream HtmlStream)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_HtmlStream = HtmlStream;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportScreen));
			this.axResultBrowser = new AxSHDocVw.AxWebBrowser();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tbbSave = new System.Windows.Forms.ToolBarButton();
			this.tbbBrowser = new System.Windows.Forms.ToolBarButton();
			this.tbbPrint = new System.Windows.Forms.ToolBarButton();
			this.tbbClose = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.axResultBrowser)).BeginInit();
			this.SuspendLayout();
			// 
			// axResultBrowser
			// 
			this.axResultBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.axResultBrowser.Enabled = true;
			this.axResultBrowser.Location = new System.Drawing.Point(8, 48);
			this.axResultBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axResultBrowser.OcxState")));
			this.axResultBrowser.Size = new System.Drawing.Size(696, 248);
			this.axResultBrowser.TabIndex = 0;
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tbbSave,
																						this.tbbBrowser,
																						this.tbbPrint,
																						this.tbbClose});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(712, 42);
			this.toolBar1.TabIndex = 1;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// tbbSave
			// 
			this.tbbSave.ImageIndex = 0;
			this.tbbSave.Text = "&Save As HTML";
			// 
			// tbbBrowser
			// 
			this.tbbBrowser.ImageIndex = 1;
			this.tbbBrowser.Text = "E&xport To Brower";
			this.tbbBrowser.ToolTipText = "Launches an external browser to view or save the report from";
			// 
			// tbbPrint
			// 
			this.tbbPrint.ImageIndex = 2;
			this.tbbPrint.Text = "&Print";
			this.tbbPrint.ToolTipText = "Prints the report";
			// 
			// tbbClose
			// 
			this.tbbClose.ImageIndex = 3;
			this.tbbClose.Text = "&Close";
			this.tbbClose.ToolTipText = "Close the report window";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ReportScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(712, 302);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.axResultBrowser);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(700, 300);
			this.Name = "ReportScreen";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Report Viewer";
			this.Load += new System.EventHandler(this.ReportScreen_Load);
			((System.ComponentModel.ISupportInitialize)(this.axResultBrowser)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ReportScreen_Load(object sender, System.EventArgs e)
		{
            string internetCacheFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.InternetCache); 
            // A new GUID per load keeps repeated or concurrent reports from overwriting each
            // other's file.
            m_TempHtmlFileName = internetCacheFolder + "\\" + System.Guid.NewGuid().ToString() + C_HTML_FILE_EXT;
			
			// The file is closed before the browser reads it, also when the write fails.
			using(FileStream outputFile = new FileStream (m_TempHtmlFileName, FileMode.Create))
			{
				// MemoryStream.Read returns every requested byte in one call, so a single read fills
				// the whole buffer.
				Byte [] memoryInBytes = new byte [m_HtmlStream.Length];
				m_HtmlStream.Read(memoryInBytes, 0, (int) m_HtmlStream.Length);
				outputFile.Write(memoryInBytes, 0, (int) m_HtmlStream.Length);
				outputFile.Flush();
			}

			Object binaryFlag = "";
			Object undefined = 0;
			axResultBrowser.Navigate(m_TempHtmlFileName, ref undefined, ref undefined, ref binaryFlag, ref binaryFlag);
		}
	
		private void mnuClose_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private bool IsPrinterEnabled()
		{
			int iCmdFlag = (int) axResultBrowser.QueryStatusWB(OLECMDID.OLECMDID_PRINT);
			if((iCmdFlag & (int) tagOLECMDF.OLECMDF_ENABLED) != 0)
				return true;
			else
				return false;
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The index comes from the button order in AddRange (Save, Browser, Print, Close), so
			// reordering the buttons there changes which action runs. Any index not listed,
			// including Close, closes the form.
			switch(toolBar1.Buttons.IndexOf(e.Button))
			{
				case 0: // save as HTML
					Object binaryFlag = "";
					axResultBrowser.ExecWB(OLECMDID.OLECMDID_SAVEAS, OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT, ref binaryFlag, ref binaryFlag);
					break;
                case 1:// view external browser
					// Opens the temp file with whatever program the shell associates with .html,
					// independent of the embedded browser.
					Process.Start(m_TempHtmlFileName);
					break;
				case 2: // print
					Object binaryFlag1 = "";
					// PROMPTUSER shows the print dialog instead of printing straight to the
					// default printer.
                    axResultBrowser.ExecWB(OLECMDID.OLECMDID_PRINT, OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER, ref binaryFlag1, ref binaryFlag1);
					break;
				default:
					this.Close();
					break;
			}
		}
	}
}
