// Stand-in for the Windows web browser ActiveX control (AxSHDocVw.AxWebBrowser), which is a
// renderer that cannot be had here. It holds only what ContentsForm calls and shows the plain
// text of the file it is navigated to.
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : TextBox, ISupportInitialize
	{
		public AxWebBrowser()
		{
			Multiline = true;
			ReadOnly = true;
			ScrollBars = ScrollBars.Both;
		}

		public AxHost.State OcxState { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void Navigate(string url, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
		{
			Text = File.ReadAllText(url);
		}
	}
}
