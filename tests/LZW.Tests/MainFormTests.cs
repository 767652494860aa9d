/*
 * Covers the main window's startup, file selection, statistics and output menus, and the help and
 * about forms. Most tests use the form supplied by the base class. The first starts the
 * application through its private static Main, which blocks in a message loop until the window
 * closes, so a WinForms timer performs the checks from inside that loop.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static LZW.Tests.Reflect;

namespace LZW.Tests
{
	public class MainFormTests : FormTest
	{
		[Fact]
		public void MainOpensTheWindowAndExitClosesIt()
		{
			MainForm before = MainForm.GetInstance();
			string title = null, log = null;
			bool exitFailed = false;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				MainForm main = MainForm.GetInstance();
				// Until Main has created and shown a new window, GetInstance still returns the
				// earlier form, so ticks before then do nothing.
				if (main == before || !main.Visible)
					return;
				if (title != null)
				{
					// Still running a tick after Exit: close it so the test ends, and fail.
					exitFailed = true;
					timer.Stop();
					main.Close();
					return;
				}
				title = main.Text;
				log = Log(main);
				Click(main, "menuItemExit");
			};
			timer.Start();
			// Invoke returns only after the message loop ends.
			typeof(MainForm).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
			timer.Dispose();

			Assert.Equal("LZW codec/decodec", title);
			Assert.Contains("Application initialized and ready to work...", log);
			Assert.False(exitFailed);
		}

		[Fact]
		public void SelectedFileGoesToTheCodecAndTitle()
		{
			string file = Path.Combine(Path.GetTempPath(), "data", "book.txt");
			Call(form, "SelectFile", file);
			Assert.Equal(file, Codec.GetInstance().FileName);
			// The title appends only the file name, not its folder, to the fixed caption.
			Assert.Equal("LZW codec/decodec - book.txt", form.Text);
		}

		[Fact]
		public void ClearStatisticsEmptiesTheGraph()
		{
			Statistics.GetInstance().NewInfo("x");
			GraphPanel.GraphOffset = 50;
			Click(form, "menuItemClearStatistics");
			Assert.Empty(Statistics.GetInstance().StatList);
			// Clearing statistics also resets the shared scroll offset to 0.
			Assert.Equal(0, GraphPanel.GraphOffset);
		}

		[Fact]
		public void OutputCopyTakesAllLinesAndClearEmptiesTheList()
		{
			Output.GetInstance().Print("second line", false);
			Click(form, "menuItemCopy");
			// Copy joins every output line with \r\n and ends with one, so Log's \n breaks are
			// converted before comparing.
			Assert.Equal(Log(form).Replace("\n", "\r\n") + "\r\n", Clipboard.GetText());
			Click(form, "menuItemClear");
			Assert.Empty(Get<ListBox>(form, "listBoxOutput").Items);
		}

		[Fact]
		public void ContentsShowsTheHelpPage()
		{
			ContentsForm contents = new ContentsForm();
			string page = File.ReadAllText(Path.Combine(MainForm.homeDirectory.TrimEnd('\\'), "Help", "index.html"));
			// The browser's text must equal the index page in the Help folder under the home
			// directory.
			Assert.Equal(page, Get<AxSHDocVw.AxWebBrowser>(contents, "axWebBrowser").Text);
		}

		[Fact]
		public void AboutOpensWithItsPicture()
		{
			About about = new About();
			Assert.NotNull(Get<PictureBox>(about, "pictureBoxSudoku").Image);
		}
	}
}
