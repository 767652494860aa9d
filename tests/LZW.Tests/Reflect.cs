using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LZW.Tests
{
	/// <summary>
	/// Gives each test a main window of its own. A form left to the finalizer would release the
	/// output log in the middle of a later test, so it is disposed when the test ends.
	/// </summary>
	public abstract class FormTest : IDisposable
	{
		protected MainForm form = new MainForm();

		public void Dispose()
		{
			form.Dispose();
		}
	}

	/// <summary>
	/// Reaches the forms' private controls and handlers, the way their own events call them.
	/// </summary>
	static class Reflect
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

		public static T Get<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, Flags).GetValue(o);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, Flags).Invoke(o, args);
		}

		public static void Click(Form form, string menuItem)
		{
			Call(form, "menuItem_Click", Get<MenuItem>(form, menuItem), EventArgs.Empty);
		}

		public static string Log(MainForm form)
		{
			return string.Join("\n", Get<ListBox>(form, "listBoxOutput").Items.Cast<object>());
		}

		public static string TempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "codec-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
