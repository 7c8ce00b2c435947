using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices; // needed for the Animation
using System.Reflection; // Allows for name of app to be used in the mutex name

using ReportViewerLib;

namespace MyTaskManager
{
	/// <summary>
	/// Main window that shows the task list and minimizes to the system tray.
	/// </summary>
	public class TaskScreen : System.Windows.Forms.Form
	{
		// Provides the rectangles used for the animation
		private struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			public override string ToString() 
			{
				return "Left :" + left.ToString() + ",Top :" 
					+ top.ToString() + ",Right :" 
					+ right.ToString() + ",Bottom :" 
					+ bottom.ToString();
			}
		}
        private const int WM_QUERYENDSESSION = 0x0011; // Needed to detect OS Shutdown
		private const int IDANI_CAPTION = 3;
        private bool systemShutdown = false; // var to save whether its a minimize or shutdown is occuring when close event is called
		private System.Windows.Forms.StatusBarPanel sbpTasks;
		private System.Windows.Forms.StatusBar sbTallies;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu cmSysMenu;
		private System.Windows.Forms.MenuItem mnuShow;
		private System.Windows.Forms.MenuItem mnuExit;
		/// <summary>
		/// A graphical dataset that holds the task information
		/// </summary>
		public System.Data.DataSet dsTasks;
		private System.Windows.Forms.DataGrid dgTasks;
		private System.Windows.Forms.NotifyIcon SysIcon;
		private System.Windows.Forms.ToolBar tbUserOptions;
		private System.Windows.Forms.ToolBarButton tbbAdd;
		private System.Windows.Forms.ToolBarButton tbbDelete;
		private System.Windows.Forms.ToolBarButton tbbOptions;
		private System.Windows.Forms.ToolBarButton tbbEmail;
		private System.Windows.Forms.ToolBarButton tbbExport;
		private System.Windows.Forms.ToolBarButton tbbExit;
		private System.Windows.Forms.ImageList ilButtonPics;
		private System.Windows.Forms.ToolBarButton tbbEdit;
		private System.Data.DataSet dsGeneralOptions;
		private static Mutex singleInstance; // held for the whole run, so it is never collected and released

		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter,
			[MarshalAs(UnmanagedType.LPTStr)] string lpszClass,
			[MarshalAs(UnmanagedType.LPTStr)] string lpszWindow);

		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		static extern bool GetWindowRect(IntPtr hwnd, ref RECT lpRect);

		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		static extern bool DrawAnimatedRects(IntPtr hwnd, int idAni, ref RECT lprcFrom, ref RECT lprcTo);

		public TaskScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Generated Code
		/// <summary>
		/// Required method for Designer support. This method loads the notifyicon's icon.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TaskScreen));
			this.sbTallies = new System.Windows.Forms.StatusBar();
			this.sbpTasks = new System.Windows.Forms.StatusBarPanel();
			this.ilButtonPics = new System.Windows.Forms.ImageList(this.components);
			this.SysIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.cmSysMenu = new System.Windows.Forms.ContextMenu();
			this.mnuShow = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.dsTasks = new System.Data.DataSet();
			this.dgTasks = new System.Windows.Forms.DataGrid();
			this.tbUserOptions = new System.Windows.Forms.ToolBar();
			this.tbbAdd = new System.Windows.Forms.ToolBarButton();
			this.tbbEdit = new System.Windows.Forms.ToolBarButton();
			this.tbbDelete = new System.Windows.Forms.ToolBarButton();
			this.tbbOptions = new System.Windows.Forms.ToolBarButton();
			this.tbbEmail = new System.Windows.Forms.ToolBarButton();
			this.tbbExport = new System.Windows.Forms.ToolBarButton();
			this.tbbExit = new System.Windows.Forms.ToolBarButton();
			this.dsGeneralOptions = new System.Data.DataSet();
			((System.ComponentModel.ISupportInitialize)(this.sbpTasks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTasks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgTasks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsGeneralOptions)).BeginInit();
			this.SuspendLayout();
			// 
			// sbTallies
			// 
			this.sbTallies.Location = new System.Drawing.Point(0, 301);
			this.sbTallies.Name = "sbTallies";
			this.sbTallies.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.sbpTasks});
			this.sbTallies.Size = new System.Drawing.Size(638, 22);
			this.sbTallies.TabIndex = 0;
			// 
			// sbpTasks
			// 
			this.sbpTasks.Text = "0 Tasks";
			// 
			// ilButtonPics
			// 
			this.ilButtonPics.ImageSize = new System.Drawing.Size(16, 16);
			this.ilButtonPics.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtonPics.ImageStream")));
			this.ilButtonPics.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// SysIcon
			// 
			this.SysIcon.ContextMenu = this.cmSysMenu;
			this.SysIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("SysIcon.Icon")));
			this.SysIcon.Text = "My Task Manager";
			this.SysIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
			// 
			// cmSysMenu
			// 
			this.cmSysMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuShow,
																					  this.mnuExit});
			// 
			// mnuShow
			// 
			this.mnuShow.DefaultItem = true;
			this.mnuShow.Index = 0;
			this.mnuShow.Text = "&Show";
			this.mnuShow.Click += new System.EventHandler(this.mnuShow_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 1;
			this.mnuExit.Text = "E&xit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// dsTasks
			// 
			this.dsTasks.DataSetName = "dsnTasks";
			this.dsTasks.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// dgTasks
			// 
			this.dgTasks.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom);
			this.dgTasks.BackgroundColor = System.Drawing.Color.LightGray;
			this.dgTasks.CaptionVisible = false;
			this.dgTasks.DataMember = "";
			this.dgTasks.DataSource = this.dsTasks;
			this.dgTasks.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgTasks.Location = new System.Drawing.Point(-1, 47);
			this.dgTasks.Name = "dgTasks";
			this.dgTasks.ParentRowsVisible = false;
			this.dgTasks.PreferredColumnWidth = 150;
			this.dgTasks.Size = new System.Drawing.Size(640, 255);
			this.dgTasks.TabIndex = 3;
			this.dgTasks.Paint += new System.Windows.Forms.PaintEventHandler(this.dgTasks_Paint);
			// 
			// tbUserOptions
			// 
			this.tbUserOptions.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							 this.tbbAdd,
																							 this.tbbEdit,
																							 this.tbbDelete,
																							 this.tbbOptions,
																							 this.tbbEmail,
																							 this.tbbExport,
																							 this.tbbExit});
			this.tbUserOptions.DropDownArrows = true;
			this.tbUserOptions.ImageList = this.ilButtonPics;
			this.tbUserOptions.Location = new System.Drawing.Point(0, 0);
			this.tbUserOptions.Name = "tbUserOptions";
			this.tbUserOptions.ShowToolTips = true;
			this.tbUserOptions.Size = new System.Drawing.Size(638, 42);
			this.tbUserOptions.TabIndex = 4;
			this.tbUserOptions.Wrappable = false;
			this.tbUserOptions.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbUserOptions_ButtonClick);
			// 
			// tbbAdd
			// 
			this.tbbAdd.ImageIndex = 3;
			this.tbbAdd.Text = "&Add";
			this.tbbAdd.ToolTipText = "Add a task";
			// 
			// tbbEdit
			// 
			this.tbbEdit.ImageIndex = 0;
			this.tbbEdit.Text = "E&dit";
			this.tbbEdit.ToolTipText = "Edit the currently selected task";
			// 
			// tbbDelete
			// 
			this.tbbDelete.ImageIndex = 1;
			this.tbbDelete.Text = "&Delete";
			this.tbbDelete.ToolTipText = "Delete a task";
			// 
			// tbbOptions
			// 
			this.tbbOptions.ImageIndex = 4;
			this.tbbOptions.Text = "&Options";
			this.tbbOptions.ToolTipText = "My Task Manager application options";
			// 
			// tbbEmail
			// 
			this.tbbEmail.ImageIndex = 6;
			this.tbbEmail.Text = "E&mail";
			this.tbbEmail.ToolTipText = "Email your task List";
			// 
			// tbbExport
			// 
			this.tbbExport.ImageIndex = 5;
			this.tbbExport.Text = "Ex&port/Print";
			this.tbbExport.ToolTipText = "Export your task list";
			// 
			// tbbExit
			// 
			this.tbbExit.ImageIndex = 7;
			this.tbbExit.Text = "E&xit";
			this.tbbExit.ToolTipText = "Exit the My Task Manager application";
			this.tbbExit.Visible = false;
			// 
			// dsGeneralOptions
			// 
			this.dsGeneralOptions.DataSetName = "NewDataSet";
			this.dsGeneralOptions.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// TaskScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(638, 323);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tbUserOptions,
																		  this.dgTasks,
																		  this.sbTallies});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "TaskScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "My Task Manager V1.0";
			this.Resize += new System.EventHandler(this.TaskScreen_Resize);
			this.Load += new System.EventHandler(this.TaskScreen_Load);
			((System.ComponentModel.ISupportInitialize)(this.sbpTasks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTasks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgTasks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsGeneralOptions)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			bool createdNew=false;
			// The Local\ prefix scopes the single-instance mutex to the current user session. The
			// name follows the assembly name, so renaming the assembly changes it.
			string mutexName = @"Local\" + Assembly.GetExecutingAssembly().GetName().Name;
			try 
			{
				singleInstance = new Mutex(false, mutexName, out createdNew);
			} 
			catch(Exception ex) 
			{
				MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace + "\n\nApplication Exiting...", "Exception thrown");
				Application.Exit();
				return;
			}

			if(createdNew) // only run one instance
				Application.Run(new TaskScreen());
			else
				MessageBox.Show("Only one instance of My Task Manager may be running at a time.",
					"My Task Manager");
		}
		/// <summary>
		/// Function to set and load all initial values and vars
		/// </summary>
		/// <param name="sender">Not used</param>
		/// <param name="e">Not Used</param>
		private void TaskScreen_Load(object sender, System.EventArgs e)
		{
			sbTallies.ShowPanels=true;

			SetGridColors();

			LoadDatabase();

		}

		/// <summary>
		/// This method sets the dates for the grid and default values
		/// </summary>
		private void SetGridDefaultTimes()
		{
			dsTasks.Tables["Task"].Columns["Created"].DefaultValue=GetNowTimeFormatted();
			dsTasks.Tables["Task"].Columns["Due"].DefaultValue=GetNowTimeFormatted();
		}

		/// <summary>
		/// This function will load the task XML file into the dataset that is bound to
		/// the grid control
		/// </summary>
		private void LoadDatabase()
		{
			try
			{
				// The schema must be read first so the Task table and its columns exist before
				// defaults and read-only flags are set on them.
				dsTasks.ReadXmlSchema("MyTaskManager.xsd");
				SetGridDefaultTimes();
				dsTasks.Tables["Task"].Columns["Created"].ReadOnly=true;
				dsTasks.Tables["Task"].Columns["Due"].ReadOnly=true;
				dsTasks.Tables["Task"].Columns["Description"].DefaultValue="";
				dsTasks.Tables["Task"].Columns["Priority"].DefaultValue="Normal";
				dsTasks.Tables["Task"].Columns["Priority"].ReadOnly=true;
			}
			catch
			{
				MessageBox.Show("The Schema file is invalid or missing.","My Task Manager");
			}

			try
			{
				dsTasks.ReadXml("MyTaskManager.xml");
				// Marks the loaded rows as unchanged so they do not count as pending edits.
				dsTasks.AcceptChanges();
			}
			catch
			{
				// no data file yet: start with an empty task list. A file that is there but can not be
				// read is kept aside, so that the next write of the list does not destroy it.
				if(File.Exists("MyTaskManager.xml"))
				{
					File.Copy("MyTaskManager.xml", "MyTaskManager.xml.bak", true);
					MessageBox.Show("Can not read from task data file. It is kept as MyTaskManager.xml.bak.","My Task Manager");
				}
			}
			finally
			{
				// Runs whether or not the data file loaded, so the status bar always shows the
				// current count, 0 when empty.
				UpdateTallies();
			}

			// Listen for changes to the datatable
			dsTasks.Tables["Task"].RowChanged += 
				new DataRowChangeEventHandler(this.dsTasks_RowChanged);
			dsTasks.Tables["Task"].RowDeleted += 
				new DataRowChangeEventHandler(this.dsTasks_RowDeleted);
			dsTasks.Tables["Task"].RowDeleting += 
				new DataRowChangeEventHandler(this.dsTasks_RowDeleting);

			// Opens the grid on the Task table rather than the data set's table list, bound
			// through the same BindingContext[dsTasks,"Task"] that Edit and Delete read.
			dgTasks.DataMember="Task";
		}

		private void notifyIcon_DoubleClick(object sender, System.EventArgs e)
		{
			// Acts as a toggle: a hidden window is shown and the tray icon removed, while a
			// visible one is restored from minimized and hidden.
			if (!Visible)
			{
				this.Activate();
				this.Visible = true;
				this.SysIcon.Visible = false;
			} 
			else 
			{ 
				if(this.WindowState == FormWindowState.Minimized)
					this.WindowState = FormWindowState.Normal;      
				this.Visible = false;
			}
		}

		/// <summary>
		/// This function is used to listen for evt that the form is closing
		/// so it can decide if it should shutdown or minimize to the system tray
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
            if (systemShutdown == true) // We are doing system shutdown; do not cancel it.
            {
				e.Cancel = false;
            }
            else // not shutting down so lets minimize to system tray as usual
            {
				// Cancelling keeps the process alive and only hides the window. The application
				// ends through CloseApplication, which also saves the task file.
				e.Cancel = true;
				AnimateWindow();
				this.Visible = false;
				this.SysIcon.Visible=true;
			}
		}

        /// <summary>
        /// This function is used to listen for evt where the OS is shutting down
        /// so that it may shutdown application, otherwise we would not know 
        /// the difference from a minimize to system tray and a shut down close evt
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
			switch (m.Msg)
            {
                case WM_QUERYENDSESSION:
                    // Windows sends this before closing the session. Setting the flag makes
                    // OnClosing let the close go through instead of hiding to the tray.
                    this.systemShutdown = true; // Set this to true so we know its shutting down, not just minimize to system tray
                    dsTasks.WriteXml("MyTaskManager.xml"); // the session ends without the tray's Exit, which saves otherwise
                    break;
                default:
                    break;
            }
            base.WndProc (ref m);
        }

		/// <summary>
		/// This function is calls method to animate the window when 
		/// being minimized to or maximized from the system tray
		/// </summary>
		private void AnimateWindow()
		{
			/* Get the Bonds of the Window */
			RECT rectFrom = new RECT();
			GetWindowRect(Handle,ref rectFrom);

			/* Get the Bonds of the Notification Area */        
			RECT rectTo = new RECT();
			IntPtr taskBarHandle = GetNotificationAreaHandle();
			// Animates only when the notification area was found and its bounds were read.
			if(taskBarHandle != IntPtr.Zero && GetWindowRect(taskBarHandle, ref rectTo)) 
			{
				DrawAnimatedRects(Handle,IDANI_CAPTION,ref rectFrom, ref rectTo);	
			}
		}

		private IntPtr GetNotificationAreaHandle()
		{
			// Walks the taskbar window chain down to the notification area. When a step is not
			// found the result is IntPtr.Zero, and AnimateWindow then draws nothing.
			IntPtr taskBarHandle = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "Shell_TrayWnd", null);
			taskBarHandle = FindWindowEx(taskBarHandle, IntPtr.Zero, "TrayNotifyWnd", null);
			taskBarHandle = FindWindowEx(taskBarHandle, IntPtr.Zero, "SysPager", null);
			if(taskBarHandle != IntPtr.Zero) 
			{
				taskBarHandle = FindWindowEx(taskBarHandle, IntPtr.Zero, null, "Notification Area");
			}	    
			return taskBarHandle;
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			// Hides the tray icon before exiting so it does not linger in the notification area.
			SysIcon.Visible = false;
			CloseApplication();
		}
		private void mnuShow_Click(object sender, EventArgs e)
		{
			notifyIcon_DoubleClick(sender, e);
		}
		/// <summary>
		/// Updates the status bar with the number of tasks
		/// </summary>
		private void UpdateTallies()
		{
			int taskCount=dsTasks.Tables["Task"].Rows.Count;
			try
			{
				sbTallies.Panels[0].Text=taskCount.ToString()+" Tasks";
			}
			catch 
			{
				sbTallies.Panels[0].Text="0 Tasks";
			}
		}

		/// <summary>
		/// writes the file (has to due to notify icon issues with close)
		/// and exits
		/// </summary>
		private void CloseApplication()
		{
			// This is the save path for the task list, since a normal close is cancelled in
			// OnClosing.
			dsTasks.WriteXml("MyTaskManager.xml");
			systemShutdown = true; // Application.Exit closes the window too, which OnClosing must let through
			Application.Exit();
		}

		private void tbUserOptions_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The cases follow the order of tbUserOptions.Buttons. Any other index, including the
			// hidden Exit button, closes the application.
			switch(tbUserOptions.Buttons.IndexOf(e.Button))
			{
				case 0: AddItem(); break;
				case 1: EditSelection(); break;
				case 2: DeleteSelections(); break;
				case 3: AppOptions(); break;
				case 4: eMailTasks(); break;
				case 5: ExportTasks(); break;
				default: CloseApplication(); break;
			}
		}

		private void TaskScreen_Resize(object sender, System.EventArgs e)
		{
			// The grid keeps the form's width. It loses 102 pixels of the outer height to leave
			// room for the toolbar above and the status bar below.
			dgTasks.Size=new Size(this.Size.Width,this.Size.Height-102);
		}

		private void AddItem()
		{
			AddTask frmaddTask=new AddTask();
			if(DialogResult.OK==frmaddTask.ShowDialog())
			{
				// Column defaults are strings captured when set, so they are refreshed here to
				// carry the current time.
				SetGridDefaultTimes(); // needed to refresh time for the new entry, etc (since the form has no idea of the actual syntax)

				DataRow newTaskRow = dsTasks.Tables["Task"].NewRow();
				string mydate=GetTimeFormatted(frmaddTask.mcDate.SelectionStart.Date);
				// Keeps only the text before the first space, the date part. For example,
				// "2002/10/26 12:00:00 AM" becomes "2002/10/26".
				mydate=mydate.Substring(0,mydate.IndexOf(" ",0));

				newTaskRow["Created"]=GetNowTimeFormatted();
				// The due value is the formatted date, a space, then whatever time text the dialog
				// holds.
				newTaskRow["Due"]=mydate+" "+frmaddTask.txtDueTime.Text;
				newTaskRow["Description"]=frmaddTask.txtDescription.Text;
				
				// An index outside 0 to 2 leaves Priority at its column default, "Normal".
				switch(frmaddTask.cbPriority.SelectedIndex)
				{
					case 0: newTaskRow["Priority"]="High";
						break;

					case 1: newTaskRow["Priority"]="Normal";
						break;

					case 2: newTaskRow["Priority"]="Low";
						break;

					default:
						break;
				}
				dsTasks.Tables["Task"].Rows.Add(newTaskRow);
			}
		}
		
		private string GetNowTimeFormatted()
		{
			return GetTimeFormatted(DateTime.Now);
		}

		/// <summary>
		/// This function is a basic function that returns the datetime that it
		/// is passed in the proper formatting for the custom task dataset
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		private string GetTimeFormatted(DateTime date)
		{
			int nHour=date.Hour;
			string am_pm="AM";
			string sMonth,sDay,sHour,sMinutes,sSeconds;

			// Hours 12 to 23 are PM, but only hours above 12 are reduced, so 12 keeps its value
			// and 13 becomes 1.
			if(nHour >= 12)
			{
				if(nHour > 12)
					nHour=date.Hour-12;
				am_pm="PM";
			}
			sMonth=date.Month.ToString();
			if(date.Month < 10)
				sMonth="0"+date.Month.ToString();
			sDay=date.Day.ToString();
			if(date.Day < 10)
				sDay="0"+date.Day.ToString();
			sHour=nHour.ToString();
			if(nHour < 10)
				sHour="0"+nHour.ToString();
			sMinutes=date.Minute.ToString();
			if(date.Minute < 10)
				sMinutes="0"+date.Minute.ToString();
			sSeconds=date.Second.ToString();
			if(date.Second < 10)
				sSeconds="0"+date.Second.ToString();
			
			// Builds the stored text form yyyy/MM/dd hh:mm:ss AM|PM. For example, 2002-10-26
			// 20:30:55 gives "2002/10/26 08:30:55 PM". Noon stays 12 with PM, and midnight gives
			// hour "00" with AM. The year is not padded. EditSelection parses this layout by fixed
			// offsets, so changing it breaks editing.
			return date.Year+"/"+sMonth+"/"+sDay+" "+sHour+":"+sMinutes+":"+sSeconds+" "+am_pm;
		}

		private void DeleteSelections()
		{
			try
			{
				// RemoveAt on an empty list throws, and that is reported as there being no rows to
				// delete.
				dgTasks.BindingContext[dsTasks,"Task"].RemoveAt(dgTasks.BindingContext[dsTasks,"Task"].Position);
			}
			catch
			{
				MessageBox.Show("There are no rows to delete.","My Task Manager");
			}
		}

		private void EditSelection()
		{
			try
			{
				EditTask editTaskClass=new EditTask();

				int curRow=dgTasks.BindingContext[dsTasks,"Task"].Position;

				// Column 1 is read as yyyy/MM/dd... Offsets 5 and 8 pick month and day, and offset
				// 0 picks the year. These are rejoined as month/day/year, e.g. "10/26/2002",
				// before conversion.
				string date=dgTasks[curRow,1].ToString();// 2002/10/26 8:30:55 PM  <created>   then  <due>	

				/* Set the date in the MonthCalandar control for the grid */
				DateTime dueDate=System.Convert.ToDateTime(date.Substring(5,2)+"/"+date.Substring(8,2)+"/"+date.Substring(0,4), System.Globalization.CultureInfo.InvariantCulture);
				editTaskClass.mcDate.SelectionStart=dueDate;

				/* Take the time select from the grid and set it into the textbox */			
				date=dgTasks[curRow,1].ToString();
				// Takes everything after the first space, e.g. "08:30:55 PM", so the time box gets
				// the time and the AM/PM part.
				date=date.Substring(date.IndexOf(" ",0)+1,(date.Length-date.IndexOf(" ",0))-1);
				editTaskClass.txtDueTime.Text=date;
				
				/* Take the Description from the grid, and set it in the text box */
				editTaskClass.txtDescription.Text=dgTasks[curRow,2].ToString();

				/* Select the value that was previously selected within the grid */
				if("High"==dgTasks[curRow,3].ToString())
					editTaskClass.cbPriority.SelectedIndex=0;
				if("Normal"==dgTasks[curRow,3].ToString())
					editTaskClass.cbPriority.SelectedIndex=1;
				if("Low"==dgTasks[curRow,3].ToString())
					editTaskClass.cbPriority.SelectedIndex=2;

				if(DialogResult.OK==editTaskClass.ShowDialog())
				{
					/* Take the date from the calandar and format it for the save to the grid */
					string mydate=GetTimeFormatted(editTaskClass.mcDate.SelectionStart.Date);
					mydate=mydate.Substring(0,mydate.IndexOf(" ",0));
					// Due and Priority are read-only so the grid cannot edit them in place. The
					// lock is lifted only while the dialog's values are written back, and restored
					// below.
					dsTasks.Tables["Task"].Columns["Due"].ReadOnly=false;
					dsTasks.Tables["Task"].Columns["Priority"].ReadOnly=false;

					/* Take the data from the form, and update the grid */
					dgTasks[curRow,1]=mydate+" "+editTaskClass.txtDueTime.Text;
					dgTasks[curRow,2]=editTaskClass.txtDescription.Text;

					// An index outside 0 to 2 leaves the priority cell as it was.
					switch(editTaskClass.cbPriority.SelectedIndex)
					{
						case 0: dgTasks[curRow,3]="High";
							break;

						case 1: dgTasks[curRow,3]="Normal";
							break;

						case 2: dgTasks[curRow,3]="Low";
							break;

						default:
							break;
					}
					// save modification
					dgTasks.BindingContext[dsTasks,"Task"].EndCurrentEdit();
					dgTasks.Update();
					dsTasks.Tables["Task"].Columns["Due"].ReadOnly=true;
					dsTasks.Tables["Task"].Columns["Priority"].ReadOnly=true;
				}
			}
			catch
			{
				MessageBox.Show("Error editing record.","My Task Manager");
			}
		}

		private void dgTasks_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Paint fires often, which keeps the tally and the default timestamps current without
			// separate hooks.
			UpdateTallies();
			SetGridDefaultTimes();
		}

		private void dsTasks_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
			System.Console.WriteLine("Row Changed");
			UpdateTallies();
		}
		private void dsTasks_RowDeleting(object sender, System.Data.DataRowChangeEventArgs e)
		{
			System.Console.WriteLine("Row Deleting");
		}
		private void dsTasks_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
		{
			System.Console.WriteLine("Row Deleted");
			// Commits the deletion at once, so the row leaves the table and the tally counts only
			// live rows.
			dsTasks.AcceptChanges();
			UpdateTallies();
		}

		private void AppOptions()
		{
			Options options=new Options();
			Cursor.Current=Cursors.WaitCursor;
			options.ShowDialog();
			// Reapplies the colours after the dialog closes, so settings it saved take effect at
			// once.
			SetGridColors();
		}

		private bool SetGridColors()
		{
			/* Let set the defaults first */
			dgTasks.BackgroundColor=Color.LightGray;
			dgTasks.AlternatingBackColor=Color.LightCyan;
			dgTasks.BackColor=Color.White;
			dgTasks.ForeColor=Color.Black;

			/* Now read the schema this dataset will be loaded from */
			try
			{
				// Read failures only show a message. The data read below still runs and may fail
				// in its own catch.
				dsGeneralOptions.ReadXmlSchema("GeneralOptions.xsd");
			}
			catch
			{
				MessageBox.Show("General Options schema file is missing or corrupted.","My Task Manager");
			}

			try
			{
				/* And lets read in the data from the file */
				dsGeneralOptions.ReadXml("GeneralOptions.xml");
				
				// Every matching row is applied, so a later duplicate ID wins. FromHtml throws on
				// unparseable text, which returns false with the colours set so far kept.
				foreach(DataRow genRow in dsGeneralOptions.Tables["General"].Rows)
				{
					/* take the data rows that are sent and select only the ones that we need */
					if("GeneralOptions-GR"==genRow["ID"].ToString())
					{
						dgTasks.BackColor=System.Drawing.ColorTranslator.FromHtml(genRow["Data"].ToString());
					}

					if("GeneralOptions-GAR"==genRow["ID"].ToString())
					{
						dgTasks.AlternatingBackColor=System.Drawing.ColorTranslator.FromHtml(genRow["Data"].ToString());
					}
					if("GeneralOptions-GBC"==genRow["ID"].ToString())
					{
						dgTasks.BackgroundColor=System.Drawing.ColorTranslator.FromHtml(genRow["Data"].ToString());
					}
					if("GeneralOptions-GFC"==genRow["ID"].ToString())
					{
						dgTasks.ForeColor=System.Drawing.ColorTranslator.FromHtml(genRow["Data"].ToString());
					}
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		private void eMailTasks()
		{
			EmailTasks eMail=new EmailTasks();
			// Writes the current list to disk first, so the file matches the grid when the email
			// dialog opens.
			dsTasks.WriteXml("MyTaskManager.xml");
			eMail.ShowDialog();
		}

		private void ExportTasks()
		{
			System.IO.FileStream UserXMLFile=null;
			try
			{
				Cursor.Current=Cursors.WaitCursor;
				// Writes the schema inline with the data, so the report file carries its column
				// definitions.
				dsTasks.WriteXml("MTMTasksTemp.xml", XmlWriteMode.WriteSchema);

				UserXMLFile=new System.IO.FileStream("MTMTasksTemp.xml", System.IO.FileMode.Open);

				ReportViewer reportViewer=new ReportViewer();
				/* Defualt values for the grid */
				reportViewer.HeaderColor=Color.LightGray;
				reportViewer.HeaderFontColor=Color.Black;
				reportViewer.RowColor=Color.White;
				reportViewer.RowFontColor=Color.Black;
				
				/* These vars are initialized to a Hex value that is impossible
				 * so when we read in the values from the xml file, and they == 
				 * the Hex value, then we know the value is not in the file, and
				 * we just leave the above defaults as they are specified. If found, 
				 * set it*/
				Color HeaderBGColor = System.Drawing.ColorTranslator.FromHtml("#00ffcc");
				Color HeaderFontColor=System.Drawing.ColorTranslator.FromHtml("#00ffcc");
				Color RowFontColor = System.Drawing.ColorTranslator.FromHtml("#00ffcc");
				Color RowBGColor=System.Drawing.ColorTranslator.FromHtml("#00ffcc");

				GetReportColors(ref HeaderBGColor, ref HeaderFontColor, 
					ref RowFontColor, ref RowBGColor);

				// A colour still equal to the marker was not found in the settings file, so the
				// default above stays.
				if(HeaderBGColor != System.Drawing.ColorTranslator.FromHtml("#00ffcc"))
				{
					reportViewer.HeaderColor=HeaderBGColor;
				}
				
				if(HeaderFontColor != System.Drawing.ColorTranslator.FromHtml("#00ffcc"))
				{
					reportViewer.HeaderFontColor=HeaderFontColor;
				}
				
				if(RowBGColor != System.Drawing.ColorTranslator.FromHtml("#00ffcc"))
				{
					reportViewer.RowColor=RowBGColor;
				}
				if(RowFontColor != System.Drawing.ColorTranslator.FromHtml("#00ffcc"))
				{
					reportViewer.RowFontColor=RowFontColor;
				}

				reportViewer.CellScrollBehaviour=ReportViewer.CellScrollBars.Vertical;
				reportViewer.AppTitle="My Task Manager: Exporting/Printing";
				reportViewer.StretchLayout=false;

				reportViewer.ShowReport(UserXMLFile);

				Cursor.Current=Cursors.Arrow;
				// The stream stays open while ShowReport runs and is closed only after it returns.
				UserXMLFile.Close();
			}
			catch
			{
				if(UserXMLFile != null)
					UserXMLFile.Close();
				MessageBox.Show("Could not generate temporary data files.","My Task Manager");
			}
		}

		/// <summary>
		/// This function will overwrite the colors to the reportview based on what
		/// is stored in the GeneralOptions.xml
		/// </summary>
		/// <param name="HeaderColor">Column Header BG</param>
		/// <param name="HeaderFontColor">Column Header FC</param>
		/// <param name="RowFontColor">Row FC</param>
		/// <param name="RowColor">Row BC</param>
		private void GetReportColors(ref Color HeaderColor, ref Color HeaderFontColor, 
			ref Color RowFontColor, ref Color RowColor)
		{
			try
			{
				dsGeneralOptions.ReadXmlSchema("GeneralOptions.xsd");
			}
			catch
			{
				MessageBox.Show("General Options schema file is missing or corrupted.","My Task Manager");
			}

			try
			{
				dsGeneralOptions.ReadXml("GeneralOptions.xml");
				
				// Each reference argument is overwritten only when its ID is present. Otherwise it
				// keeps the caller's marker value, which ExportTasks uses to detect absence.
				foreach(DataRow genRow in dsGeneralOptions.Tables["General"].Rows)
				{
					if("GeneralOptions-RHTC"==genRow["ID"].ToString())
					{
						HeaderFontColor=System.Drawing.ColorTranslator.FromHtml(genRow["Data"].ToString());
					}
					if("GeneralOptions-RHBC"==genRow["ID"].ToString())
					{
						HeaderColor=System.Drawing.ColorTranslator.FromHtml(genRow["Data"].ToString());
					}
					if("GeneralOptions-RBTC"==genRow["ID"].ToString())
					{
						RowFontColor=System.Drawing.ColorTranslator.FromHtml(genRow["Data"].ToString());
					}
					if("GeneralOptions-RBBC"==genRow["ID"].ToString())
					{
						RowColor=System.Drawing.ColorTranslator.FromHtml(genRow["Data"].ToString());
					}
				}
			}
			catch
			{
				/* Silent Return, not a Fatal issue */
			}
		}
	}
}
