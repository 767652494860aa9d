/*
 * Displays HTML help inside an embedded WebBrowser ActiveX control that fills the form, and the
 * constructor finds the help file and navigates to it once the controls exist.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace LZW
{
	/// <summary>
	/// Summary description for ContentsForm.
	/// </summary>
	public class ContentsForm : System.Windows.Forms.Form
	{
		private AxSHDocVw.AxWebBrowser axWebBrowser;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private static readonly string helpPath = @"Help\index.html";

		public ContentsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This is plain string concatenation, so MainForm.homeDirectory must end with a
			// separator.
			string path = MainForm.homeDirectory + helpPath;

			// Falls back to two levels up, e.g. a home of C:\app\bin\Debug\ gives
			// C:\app\Help\index.html.
			if (!File.Exists(path))
			{
				//if _debug
				path = MainForm.homeDirectory + @"..\..\" + helpPath;
			}
			// If neither path exists, the browser stays empty and no error is shown.
			if (File.Exists(path))
			{
				RedirectWeb(path);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentsForm));
			this.axWebBrowser = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser)).BeginInit();
			this.SuspendLayout();
			// 
			// axWebBrowser
			// 
			this.axWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axWebBrowser.Enabled = true;
			this.axWebBrowser.Location = new System.Drawing.Point(0, 0);
			this.axWebBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser.OcxState")));
			this.axWebBrowser.Size = new System.Drawing.Size(914, 607);
			this.axWebBrowser.TabIndex = 0;
			// 
			// ContentsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(914, 607);
			this.Controls.Add(this.axWebBrowser);
			this.DoubleBuffered = true;
			this.MinimumSize = new System.Drawing.Size(400, 360);
			this.Name = "ContentsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Contents";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Help

		/// <summary>
		/// Failures while showing or navigating are reported in a message box instead of escaping
		/// the constructor.
		/// </summary>
		void RedirectWeb(string sUrl)
		{
			try
			{
				axWebBrowser.Visible = true;

				axWebBrowser.BringToFront();

				object missing = null;
				axWebBrowser.Navigate(sUrl,ref missing,ref missing,ref missing,ref missing);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}


		#endregion

	}
}
