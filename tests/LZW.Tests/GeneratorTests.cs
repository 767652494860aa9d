/*
 * Drives the file generator dialog through its text boxes, radio buttons and handlers, then checks
 * the numbered files it writes. Generate fills the boxes, runs the Leave handlers that check them
 * and shows the dialog modally. A timer presses OK so that ShowDialog returns without a user.
 * Files are named "1 test.txt" upward, with sizes running from the minimum towards the maximum by
 * adding or multiplying by the delta.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static LZW.Tests.Reflect;

namespace LZW.Tests
{
	public class GeneratorTests
	{
		static readonly string[] Names = { "1 test.txt", "2 test.txt", "3 test.txt", "4 test.txt", "5 test.txt" };

		/// <summary>
		/// Holds the DialogResult of the latest Generate call, since that method returns only the
		/// directory.
		/// </summary>
		static DialogResult result;

		static string Generate(bool mul, bool regular, string min, string max, string delta)
		{
			// The typed subfolder does not exist yet, so files found in it later show that the
			// generator creates the folder it is given.
			string dir = Path.Combine(TempDir(), "typed");
			Generator gen = new Generator();
			Get<TextBox>(gen, "textBoxDirectory").Text = dir;
			Call(gen, "textBoxDirectory_Leave", gen, EventArgs.Empty);
			Get<RadioButton>(gen, mul ? "radioButtonMul" : "radioButtonAdd").Checked = true;
			Get<RadioButton>(gen, regular ? "radioButtonRegular" : "radioButtonRandom").Checked = true;
			Get<TextBox>(gen, "textBoxMinSize").Text = min;
			Get<TextBox>(gen, "textBoxMaxSize").Text = max;
			Get<TextBox>(gen, "textBoxDeltaSize").Text = delta;
			// Runs size validation, so the values checked here are the ones in use when OK is
			// pressed.
			Call(gen, "textBoxSize_Leave", gen, EventArgs.Empty);

			// OK is pressed once the dialog runs; a dialog still open a tick later is closed.
			int ticks = 0;
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				if (ticks++ == 0)
					Call(gen, "buttonOK_Click", gen, EventArgs.Empty);
				else
					gen.Close();
			};
			timer.Start();
			result = gen.ShowDialog();
			timer.Dispose();
			gen.Dispose();
			return dir;
		}

		static string[] FileNames(string dir)
		{
			// Sorting makes the comparison independent of the order in which Directory.GetFiles
			// lists names.
			return Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n).ToArray();
		}

		[Fact]
		public void AddMethodWritesNumberedFilesOfEachSize()
		{
			string dir = Generate(false, false, "10", "100", "30");
			Assert.Equal(DialogResult.OK, result);
			Assert.Equal(Names.Take(4), FileNames(dir));
			// Add mode with min 10, max 100 and delta 30 gives sizes 10, 40, 70 and 100. The next,
			// 130, is past the maximum, so there are four files.
			Assert.Equal(new long[] { 10, 40, 70, 100 }, Names.Take(4).Select(n => new FileInfo(Path.Combine(dir, n)).Length));

			dir = Generate(false, true, "10", "100", "30");
			Assert.Equal(Names.Take(4), FileNames(dir));
			string text = File.ReadAllText(Path.Combine(dir, "4 test.txt"));
			// Regular files are built from whole words, so the fourth may run over 100 bytes but
			// never under.
			Assert.True(text.Length >= 100);
			Assert.All(text.TrimEnd(' ').Split(' '), w => Assert.Contains(w, new[] { "wlazl", "kotek", "na", "plotek", "i", "mruga", "ladna", "to", "piosenka", "nie", "dluga" }));
		}

		[Fact]
		public void RandomFilesHoldBytesAndNoFileStartsWithAMark()
		{
			byte[] random = File.ReadAllBytes(Path.Combine(Generate(false, false, "1000", "1000", "10"), "1 test.txt"));
			Assert.Equal(1000, random.Length);
			// Random mode writes arbitrary bytes, so among 1000 of them at least one has its high
			// bit set.
			Assert.Contains(random, b => b >= 128);
			byte[] regular = File.ReadAllBytes(Path.Combine(Generate(false, true, "10", "10", "10"), "1 test.txt"));
			// The first byte of regular text output must not be 0xEF.
			Assert.NotEqual(0xEF, regular[0]);
		}

		[Fact]
		public void NoFileIsCreatedPastTheMaximum()
		{
			string dir = Generate(true, false, "10", "500000", "10");
			Assert.Equal(Names, FileNames(dir));
			// Multiply mode from 10 by 10 gives 10, 100, 1000, 10000 and 100000. The next,
			// 1000000, exceeds 500000, so there are five files and the last is 100000 bytes.
			Assert.Equal(100000, new FileInfo(Path.Combine(dir, "5 test.txt")).Length);
		}

		[Fact]
		public void WordListWithPolishLettersIsReadToTheEnd()
		{
			string list = MainForm.homeDirectory + "Words.txt";
			// The list is written as UTF-8 without a byte order mark, with mixed \n and \r\n line
			// ends and no final newline. The last word therefore appears only if the list is read
			// to its end.
			File.WriteAllText(list, "wlazł\nkotek\r\nna\npłotek", new UTF8Encoding(false));
			try
			{
				string dir = Generate(false, true, "2000", "2000", "10");
				string file = Path.Combine(dir, "1 test.txt");
				string[] words = File.ReadAllText(file).TrimEnd(' ').Split(' ');
				// sizes are in bytes: at most one word ("płotek", 7 bytes) and a space over
				Assert.InRange(new FileInfo(file).Length, 2000, 2008);
				// Under ordinal order, "płotek" sorts after "na" and before "wlazł". Every listed
				// word must occur, the last line's included.
				Assert.Equal(new[] { "kotek", "na", "płotek", "wlazł" }, words.Distinct().OrderBy(w => w, StringComparer.Ordinal));
			}
			finally
			{
				// The list sits in the application's home directory, so it is removed even when an
				// assertion fails.
				File.Delete(list);
			}
		}

		[Fact]
		public void SizesAreClampedAndTheFileCountFollows()
		{
			Generator gen = new Generator();
			Get<TextBox>(gen, "textBoxMinSize").Text = "5";
			Get<TextBox>(gen, "textBoxMaxSize").Text = "many";
			Get<TextBox>(gen, "textBoxDeltaSize").Text = "20000000";
			Call(gen, "textBoxSize_Leave", gen, EventArgs.Empty);
			// A min of 5 is raised to 10, the unreadable max becomes 1000000, and the delta is cut
			// to 10000000.
			Assert.Equal("10", Get<TextBox>(gen, "textBoxMinSize").Text);
			Assert.Equal("1000000", Get<TextBox>(gen, "textBoxMaxSize").Text);
			Assert.Equal("10000000", Get<TextBox>(gen, "textBoxDeltaSize").Text);
			// Adding 10000000 to 10 passes the maximum of 1000000 after the first file, so the
			// count is one.
			Assert.Equal("File count: 1", Get<Label>(gen, "labelFileCount").Text);
			Get<RadioButton>(gen, "radioButtonMul").Checked = true;
			// Switching to multiply updates the label at once. 10 times 10000000 also passes
			// 1000000, so the count stays at one.
			Assert.Equal("File count: 1", Get<Label>(gen, "labelFileCount").Text);
		}

		[Fact]
		public void DirectoryThatCannotBeMadeKeepsThePreviousOne()
		{
			Generator gen = new Generator();
			TextBox box = Get<TextBox>(gen, "textBoxDirectory");
			string dir = TempDir();
			box.Text = dir;
			Call(gen, "textBoxDirectory_Leave", gen, EventArgs.Empty);
			box.Text = "";
			// An empty path cannot be created, so the handler puts the previous directory back in
			// the box.
			Call(gen, "textBoxDirectory_Leave", gen, EventArgs.Empty);
			Assert.Equal(dir, box.Text);
		}
	}
}
