/*
 * Holds a modal, fixed-size form with a one-day calendar, a due-time box, a multiline description
 * and a three-item priority list. Those four controls are public, so the caller fills them before
 * showing the form and reads them afterwards. OK and Cancel set the form's DialogResult and answer
 * Enter and Escape, so the result tells the caller whether to take the inputs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyTaskManager
{
	/// <summary>
	/// Dialog that asks for a task's due date and time, description and priority.
	/// </summary>
	public class AddTask : System.Windows.Forms.Form
	{
		public System.Windows.Forms.MonthCalendar mcDate;
		public System.Windows.Forms.TextBox txtDueTime;
		public System.Windows.Forms.TextBox txtDescription;
		/// <summary>
		/// Items High, Normal and Low, in the order of the indexes the callers map.
		/// </summary>
		public System.Windows.Forms.ComboBox cbPriority;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddTask()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mcDate = new System.Windows.Forms.MonthCalendar();
			this.label1 = new System.Windows.Forms.Label();
			this.txtDueTime = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cbPriority = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// mcDate
			// 
			this.mcDate.Location = new System.Drawing.Point(8, 8);
			this.mcDate.MaxSelectionCount = 1;
			this.mcDate.Name = "mcDate";
			this.mcDate.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(248, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Due Time";
			// 
			// txtDueTime
			// 
			this.txtDueTime.Location = new System.Drawing.Point(328, 16);
			this.txtDueTime.Name = "txtDueTime";
			this.txtDueTime.Size = new System.Drawing.Size(144, 20);
			this.txtDueTime.TabIndex = 2;
			this.txtDueTime.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(248, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Description";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(328, 48);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(144, 72);
			this.txtDescription.TabIndex = 4;
			this.txtDescription.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(248, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 23);
			this.label3.TabIndex = 5;
			this.label3.Text = "Priority";
			// 
			// cbPriority
			// 
			this.cbPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPriority.Items.AddRange(new object[] {
															"High",
															"Normal",
															"Low"});
			this.cbPriority.Location = new System.Drawing.Point(328, 128);
			this.cbPriority.Name = "cbPriority";
			this.cbPriority.Size = new System.Drawing.Size(144, 21);
			this.cbPriority.TabIndex = 6;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(312, 168);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = "&OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(392, 168);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "&Cancel";
			// 
			// AddTask
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(480, 200);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cbPriority);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtDueTime);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mcDate);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddTask";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "My Task Manager: Add Task";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
