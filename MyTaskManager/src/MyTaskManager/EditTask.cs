namespace MyTaskManager
{
	/// <summary>
	/// The AddTask dialog under its own title, filled by the caller from the selected task.
	/// </summary>
	public class EditTask : AddTask
	{
		public EditTask()
		{
			this.Text = "My Task Manager: Edit Task";
		}
	}
}
