using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MyTaskManager;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Runs a test on its own UI thread in a scratch working folder that holds the program's
	/// schemas, and answers the modal dialogs the program opens from a timer.
	/// </summary>
	static class Ui
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>Messages shown by MessageBox since the test began.</summary>
		public static List<string> Messages = new List<string>();
		static HashSet<Form> answered = new HashSet<Form>();

		public static string Run(Action<string> body)
		{
			string dir = Path.Combine(Path.GetTempPath(), "mtm-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			foreach(string xsd in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.xsd"))
				File.Copy(xsd, Path.Combine(dir, Path.GetFileName(xsd)));
			Environment.CurrentDirectory = dir;
			Messages = new List<string>();
			answered = new HashSet<Form>();
			Exception failure = null;
			Thread ui = new Thread(() =>
			{
				try
				{
					Answer(null, null);
					body(dir);
				}
				catch(Exception e) { failure = e; }
				foreach(Form form in Application.OpenForms.Cast<Form>().ToArray())
					form.Dispose();
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			if(!ui.Join(60000))
				throw new TimeoutException("the UI thread did not finish");
			if(failure != null)
				throw new Exception(failure.Message, failure);
			return dir;
		}

		/// <summary>
		/// Once a form whose type is named typeName is showing, hands it to answer, which must
		/// close it, once no message box shows. With no answer, closes every message box and keeps
		/// its text in Messages.
		/// </summary>
		public static void Answer(string typeName, Action<Form> answer)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += (s, e) =>
			{
				Form[] forms = Application.OpenForms.Cast<Form>().Where(form => form.Visible).ToArray();
				bool messageShown = forms.Any(form => form.GetType().Name == "MessageBoxForm");
				foreach(Form form in forms)
				{
					if(answer == null && form.GetType().Name == "MessageBoxForm")
					{
						if(answered.Add(form))
							Messages.Add(Get<string>(form, "msgbox_text"));
						form.Close();
					}
					else if(form.GetType().Name == typeName && timer.Enabled && !messageShown)
					{
						timer.Stop();
						answer(form);
					}
				}
			};
			timer.Start();
		}

		public static TaskScreen Start()
		{
			TaskScreen screen = new TaskScreen();
			screen.Show();
			return screen;
		}

		/// <summary>Presses a toolbar button of the main window, as its ButtonClick does.</summary>
		public static void Click(TaskScreen screen, int button)
		{
			ToolBar toolBar = Get<ToolBar>(screen, "tbUserOptions");
			Call(screen, "tbUserOptions_ButtonClick", toolBar, new ToolBarButtonClickEventArgs(toolBar.Buttons[button]));
		}

		public static object Call(object target, string method, params object[] args)
		{
			try
			{
				return target.GetType().GetMethod(method, Any).Invoke(target, args);
			}
			catch(TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		public static T Get<T>(object target, string field)
		{
			for(Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, Any);
				if(info != null)
					return (T) info.GetValue(target);
			}
			throw new MissingFieldException(field);
		}
	}
}
