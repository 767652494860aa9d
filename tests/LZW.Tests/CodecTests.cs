/*
 * Drives the main form end to end through its menu items and controls. Each test selects a file,
 * clicks compress or decompress, and then checks two things: the files written beside the input
 * and the lines in the output log. Compression writes one file per coder, named after the input
 * plus the coder's extension. Decompressing such a file writes a copy prefixed with dcmp_ next to
 * it, so a round trip compares that copy with the original bytes. The dictionary, statistics and
 * output objects are shared through their GetInstance singletons. The tests read them and also
 * change them to show that the decoder does not depend on their state.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static LZW.Tests.Reflect;

namespace LZW.Tests
{
	public class CodecTests : FormTest
	{
		/// <summary>
		/// These are the extensions compression appends, one per coder. DecompressGivesBack expects
		/// a file for each of them, so the LZWM and LZAP boxes must be checked before compressing.
		/// </summary>
		static readonly string[] Coders = { "LZW", "LZWM", "LZAP" };

		/// <summary>
		/// Seeding Random with the size makes every call with the same size return the same bytes.
		/// Text mode steps through a 45-character line by 7 with a jitter of 0 to 2. For i = 2 with
		/// a jitter of 1, that is (14 + 1) % 45 = 15. The result is repetitive but not strictly
		/// periodic text, unlike the random mode.
		/// </summary>
		static byte[] Sample(bool random, int size)
		{
			Random r = new Random(size);
			byte[] data = new byte[size];
			if (random)
				r.NextBytes(data);
			else
				for (int i = 0; i < size; i++)
					data[i] = (byte)"the quick brown fox jumps over the lazy dog\r\n"[(i * 7 + r.Next(3)) % 45];
			return data;
		}

		/// <summary>
		/// No LZW box is touched here, yet the tests still expect an .LZW file after every
		/// compression.
		/// </summary>
		void CheckAllCoders(string dictSize, bool reset)
		{
			Get<CheckBox>(form, "checkBoxLZWM").Checked = true;
			Get<CheckBox>(form, "checkBoxLZAP").Checked = true;
			Get<ComboBox>(form, "comboBoxDictSize").Text = dictSize;
			Get<CheckBox>(form, "checkBoxResetDictionary").Checked = reset;
		}

		/// <summary>
		/// Every coder's pass writes the same dcmp_ name, so each comparison must run before the
		/// next coder overwrites that file.
		/// </summary>
		void DecompressGivesBack(string file, byte[] data)
		{
			foreach (string coder in Coders)
			{
				Call(form, "SelectFile", file + "." + coder);
				Click(form, "menuItemDecompress");
				Assert.Equal(data, File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(file), "dcmp_" + Path.GetFileName(file))));
			}
		}

		[Theory]
		[InlineData(false, true)]
		[InlineData(false, false)]
		[InlineData(true, true)]
		[InlineData(true, false)]
		public void DecompressGivesBackTheInputOfEachCoder(bool random, bool reset)
		{
			CheckAllCoders("512", reset);
			string dir = TempDir();
			string file = Path.Combine(dir, "in.dat");
			byte[] data = Sample(random, 30000);
			File.WriteAllBytes(file, data);
			Call(form, "SelectFile", file);
			Click(form, "menuItemCompress");

			// The decoder must take coder, size and reset from the file's last byte, not from
			// whatever the dictionary was left at.
			Dictionary.GetInstance().DictSize = 65536;
			// Both values differ from what compression used, so a decoder that read them instead
			// of the file would not give back the input.
			Dictionary.GetInstance().ResetEnable = !reset;
			DecompressGivesBack(file, data);
			// With reset on, 30000 bytes through a 512-entry dictionary must log some resets. With
			// reset off, the logged count must stay at zero.
			Assert.Equal(!reset, Log(form).Contains("Reset count (Entire): 0"));
		}

		[Fact]
		public void CompressWritesEachCheckedCoderAndReports()
		{
			CheckAllCoders("4096", true);
			Get<CheckBox>(form, "checkBoxLZWM").Checked = false;
			string dir = TempDir();
			string file = Path.Combine(dir, "text.txt");
			File.WriteAllBytes(file, Sample(false, 5000));
			Call(form, "SelectFile", file);
			// the last line of a run is printed while it still runs
			bool[] duringRun = null;
			// Each selection change overwrites duringRun, so after the click it holds the menu and
			// drop state seen at the last change.
			Get<ListBox>(form, "listBoxOutput").SelectedIndexChanged += (sender, e) =>
				duringRun = new[] { Get<MenuItem>(form, "menuFile").Enabled, Get<MenuItem>(form, "menuOptions").Enabled, form.AllowDrop };
			Click(form, "menuItemCompress");
			Assert.Equal(new[] { false, false, false }, duringRun);
			// Dropping is allowed again once the run has finished.
			Assert.True(form.AllowDrop);

			Assert.False(File.Exists(file + ".LZWM"));
			CompressInfo info = Statistics.GetInstance().GetLastInfo();
			Assert.Equal(5000, info.inFileSize);
			foreach (Variant v in new[] { Variant.LZW, Variant.LZAP })
			{
				long size = new FileInfo(file + "." + v).Length;
				// outFileSize is indexed by the Variant's integer value. The size recorded for
				// each coder that ran must match its file on disk.
				Assert.Equal(size, info.outFileSize[(int)v]);
				Assert.Contains("File 'text.txt." + v + "' saved (size: " + size + " bytes)", Log(form));
				// The bit rate is output bits per input byte, printed with six decimals. For
				// example, 2500 bytes out of 5000 gives 8 * 2500 / 5000 = 4.000000.
				Assert.Contains("Bit rate: " + (8f * size / 5000).ToString("f6"), Log(form));
			}
			Assert.Equal(0, form.CompressionProgress);
		}

		[Fact]
		public void MissingFileIsReportedAndNothingWritten()
		{
			string file = Path.Combine(TempDir(), "none.txt");
			Call(form, "SelectFile", file);
			Click(form, "menuItemCompress");
			Assert.Contains("File '" + file + "' does not exist!", Log(form));
			// The temp directory is still empty, so no output was created for the missing input.
			Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(file)));
		}

		[Fact]
		public void DecompressOfANameWithoutLZIsInvalid()
		{
			// no extension, in a folder whose name has LZ in it
			string file = Path.Combine(TempDir(), "LZ", "plain");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
			Call(form, "SelectFile", file);
			Click(form, "menuItemDecompress");
			Assert.Contains("File '" + file + "' is invalid.", Log(form));
			// Only the input remains, so nothing was written for the rejected name.
			Assert.Single(Directory.GetFiles(Path.GetDirectoryName(file)));
		}

		[Fact]
		public void TypedDictionarySizeIsCheckedAndTakenUpToAPowerOfTwo()
		{
			CheckAllCoders("1024", true);
			string file = Path.Combine(TempDir(), "a.txt");
			File.WriteAllText(file, "abcabcabc");
			Call(form, "SelectFile", file);
			Click(form, "menuItemCompress");
			// A non-numeric size is rejected on the next compress. A warning is logged, and both
			// the box text and the dictionary fall back to the last accepted 1024.
			Get<ComboBox>(form, "comboBoxDictSize").Text = "big";
			Click(form, "menuItemCompress");
			Assert.Contains("WARNING!!! - Invalid size of dictionary.", Log(form));
			Assert.Equal("1024", Get<ComboBox>(form, "comboBoxDictSize").Text);
			Assert.Equal(1024, Dictionary.GetInstance().DictSize);

			// a size between powers of two is taken up to the one the file's header records
			byte[] data = Sample(false, 30000);
			File.WriteAllBytes(file, data);
			// 1000 lies between 512 and 1024, so it is raised to 1024 and the box is updated to
			// show that value.
			Get<ComboBox>(form, "comboBoxDictSize").Text = "1000";
			Click(form, "menuItemCompress");
			Assert.Equal("1024", Get<ComboBox>(form, "comboBoxDictSize").Text);
			DecompressGivesBack(file, data);
		}

		[Fact]
		public void DroppedFilesAreHandledInNameOrder()
		{
			string dir = TempDir();
			string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
			File.WriteAllText(a, "to be or not to be");
			File.WriteAllText(b, "that is the question");
			Call(form, "SelectFile", a);
			Click(form, "menuItemCompress");
			// Clearing the output leaves only the drop's lines for the order check at the end.
			Output.GetInstance().Clear();

			// The drop lists b before a's .LZW file, yet the log must show a's file handled first.
			// The .LZW file is decompressed and the plain file is compressed.
			DataObject data = new DataObject(DataFormats.FileDrop, new[] { b, a + ".LZW" });
			Call(form, "MainForm_DragDrop", form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));

			Assert.Equal(File.ReadAllBytes(a), File.ReadAllBytes(Path.Combine(dir, "dcmp_a.txt")));
			Assert.True(File.Exists(b + ".LZW"));
			string log = Log(form);
			Assert.True(log.IndexOf("'a.txt.LZW'") < log.IndexOf("'b.txt'"), log);
		}
	}
}
