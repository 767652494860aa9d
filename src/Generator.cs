/*
 * Shows a fixed modal dialog that writes a numbered series of test files whose sizes step from a
 * minimum toward a maximum, by adding or by multiplying a delta. Recalculate parses and clamps the
 * three size boxes into minSize, maxSize and deltaSize and shows the resulting file count; it runs
 * at construction, when a size box loses focus and when the size method changes. On OK, Generate
 * picks the size function and writes either random Latin-1 bytes or space-separated words into
 * initDirectory. The word list is loaded when the form loads, and initDirectory is static, so the
 * chosen folder carries over to later dialogs.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
	
namespace LZW {
	/// <summary>
	/// Generator plików
	/// </summary>
	public class Generator : System.Windows.Forms.Form {
	private System.Windows.Forms.Button buttonOK;
	private System.Windows.Forms.Button buttonCancel;
	private System.Windows.Forms.Button buttonBrowse;
	private System.Windows.Forms.Label labelDirectory;
	private System.Windows.Forms.GroupBox groupBoxOutput;
	private System.Windows.Forms.TextBox textBoxFile;
	private System.Windows.Forms.Label labelFile;
	private System.Windows.Forms.TextBox textBoxDirectory;
	private System.Windows.Forms.GroupBox groupBoxGeneratorSettings;
	private System.Windows.Forms.GroupBox groupBoxSize;
	private System.Windows.Forms.Label labelMinSize;
	private System.Windows.Forms.Label labelMaxSize;
	private System.Windows.Forms.Label labelFileCount;
	private System.Windows.Forms.TextBox textBoxMinSize;
	private System.Windows.Forms.Label labelBytes1;
	private System.Windows.Forms.Label labelBytes2;
	private System.Windows.Forms.TextBox textBoxMaxSize;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.RadioButton radioButtonRandom;
	private System.Windows.Forms.RadioButton radioButtonRegular;
	private System.Windows.Forms.RadioButton radioButtonAdd;
	private System.Windows.Forms.RadioButton radioButtonMul;
	private System.Windows.Forms.Label labelBytes3;
	private System.Windows.Forms.TextBox textBoxDeltaSize;
	private System.Windows.Forms.Label labelDeltaSize;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clamp bounds applied by Recalculate to the minimum size and to the delta, and upper
		/// bound for all three size values.
		/// </summary>
		private static readonly int MINFILESIZE = 10;
		private static readonly int MAXFILESIZE = 10000000;

		private int minSize = MINFILESIZE;
		private int maxSize = MAXFILESIZE;
		private int deltaSize = 10;

		/// <summary>
		/// Static, so the folder chosen in one dialog is the starting folder of the next one.
		/// </summary>
		private static string initDirectory = MainForm.homeDirectory;
		
		/// <summary>
		/// Fallback list used when no word file is found or the file yields no words.
		/// </summary>
		private static readonly string[] DEFAULTWORDS = new string[] { 
																		 "wlazl",
																		 "kotek",
																		 "na",
																		 "plotek",
																		 "i",
																		 "mruga",
																		 "ladna",
																		 "to",
																		 "piosenka",
																		 "nie",
																		 "dluga"
																	 };

		/// <summary>
		/// Words written by GenerateRegular, filled by LoadWords before OK can be pressed.
		/// </summary>
		ArrayList words = new ArrayList();
		
		public Generator()
			{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			textBoxDirectory.Text = initDirectory;
			// Reads the designer defaults 10, 1000000 and 50000, so the dialog opens showing 20
			// files for the additive method.
			Recalculate();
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
			{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.textBoxFile = new System.Windows.Forms.TextBox();
			this.labelFile = new System.Windows.Forms.Label();
			this.textBoxDirectory = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.labelDirectory = new System.Windows.Forms.Label();
			this.groupBoxOutput = new System.Windows.Forms.GroupBox();
			this.groupBoxGeneratorSettings = new System.Windows.Forms.GroupBox();
			this.radioButtonAdd = new System.Windows.Forms.RadioButton();
			this.radioButtonMul = new System.Windows.Forms.RadioButton();
			this.labelFileCount = new System.Windows.Forms.Label();
			this.groupBoxSize = new System.Windows.Forms.GroupBox();
			this.labelBytes3 = new System.Windows.Forms.Label();
			this.textBoxDeltaSize = new System.Windows.Forms.TextBox();
			this.labelDeltaSize = new System.Windows.Forms.Label();
			this.labelBytes2 = new System.Windows.Forms.Label();
			this.textBoxMaxSize = new System.Windows.Forms.TextBox();
			this.labelBytes1 = new System.Windows.Forms.Label();
			this.textBoxMinSize = new System.Windows.Forms.TextBox();
			this.labelMaxSize = new System.Windows.Forms.Label();
			this.labelMinSize = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonRegular = new System.Windows.Forms.RadioButton();
			this.radioButtonRandom = new System.Windows.Forms.RadioButton();
			this.groupBoxOutput.SuspendLayout();
			this.groupBoxGeneratorSettings.SuspendLayout();
			this.groupBoxSize.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.buttonOK.Location = new System.Drawing.Point(168, 224);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(264, 224);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			// 
			// textBoxFile
			// 
			this.textBoxFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textBoxFile.Location = new System.Drawing.Point(80, 56);
			this.textBoxFile.Name = "textBoxFile";
			this.textBoxFile.Size = new System.Drawing.Size(160, 20);
			this.textBoxFile.TabIndex = 2;
			this.textBoxFile.Text = "test.txt";
			// 
			// labelFile
			// 
			this.labelFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelFile.Location = new System.Drawing.Point(8, 58);
			this.labelFile.Name = "labelFile";
			this.labelFile.Size = new System.Drawing.Size(64, 16);
			this.labelFile.TabIndex = 3;
			this.labelFile.Text = "File name :";
			this.labelFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxDirectory
			// 
			this.textBoxDirectory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textBoxDirectory.Location = new System.Drawing.Point(80, 24);
			this.textBoxDirectory.Name = "textBoxDirectory";
			this.textBoxDirectory.Size = new System.Drawing.Size(312, 20);
			this.textBoxDirectory.TabIndex = 4;
			this.textBoxDirectory.Text = "\\";
			this.textBoxDirectory.WordWrap = false;
			this.textBoxDirectory.Leave += new System.EventHandler(this.textBoxDirectory_Leave);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.buttonBrowse.Location = new System.Drawing.Point(400, 23);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.TabIndex = 5;
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// labelDirectory
			// 
			this.labelDirectory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelDirectory.Location = new System.Drawing.Point(8, 24);
			this.labelDirectory.Name = "labelDirectory";
			this.labelDirectory.Size = new System.Drawing.Size(64, 16);
			this.labelDirectory.TabIndex = 6;
			this.labelDirectory.Text = "Directory :";
			this.labelDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBoxOutput
			// 
			this.groupBoxOutput.Controls.Add(this.labelDirectory);
			this.groupBoxOutput.Controls.Add(this.textBoxFile);
			this.groupBoxOutput.Controls.Add(this.textBoxDirectory);
			this.groupBoxOutput.Controls.Add(this.labelFile);
			this.groupBoxOutput.Controls.Add(this.buttonBrowse);
			this.groupBoxOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.groupBoxOutput.Location = new System.Drawing.Point(8, 112);
			this.groupBoxOutput.Name = "groupBoxOutput";
			this.groupBoxOutput.Size = new System.Drawing.Size(488, 96);
			this.groupBoxOutput.TabIndex = 7;
			this.groupBoxOutput.TabStop = false;
			this.groupBoxOutput.Text = "Output settings";
			// 
			// groupBoxGeneratorSettings
			// 
			this.groupBoxGeneratorSettings.Controls.Add(this.radioButtonAdd);
			this.groupBoxGeneratorSettings.Controls.Add(this.radioButtonMul);
			this.groupBoxGeneratorSettings.Controls.Add(this.labelFileCount);
			this.groupBoxGeneratorSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.groupBoxGeneratorSettings.Location = new System.Drawing.Point(8, 8);
			this.groupBoxGeneratorSettings.Name = "groupBoxGeneratorSettings";
			this.groupBoxGeneratorSettings.Size = new System.Drawing.Size(192, 104);
			this.groupBoxGeneratorSettings.TabIndex = 8;
			this.groupBoxGeneratorSettings.TabStop = false;
			this.groupBoxGeneratorSettings.Text = "Next size method";
			// 
			// radioButtonAdd
			// 
			this.radioButtonAdd.Checked = true;
			this.radioButtonAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.radioButtonAdd.Location = new System.Drawing.Point(8, 32);
			this.radioButtonAdd.Name = "radioButtonAdd";
			this.radioButtonAdd.Size = new System.Drawing.Size(176, 16);
			this.radioButtonAdd.TabIndex = 1;
			this.radioButtonAdd.TabStop = true;
			this.radioButtonAdd.Text = "10, 20, 30, 40, 50, ...";
			this.radioButtonAdd.CheckedChanged += new System.EventHandler(this.radioButtonMethod_CheckedChanged);
			// 
			// radioButtonMul
			// 
			this.radioButtonMul.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.radioButtonMul.Location = new System.Drawing.Point(8, 56);
			this.radioButtonMul.Name = "radioButtonMul";
			this.radioButtonMul.Size = new System.Drawing.Size(176, 16);
			this.radioButtonMul.TabIndex = 0;
			this.radioButtonMul.Text = "10, 100, 1000, ...";
			this.radioButtonMul.CheckedChanged += new System.EventHandler(this.radioButtonMethod_CheckedChanged);
			// 
			// labelFileCount
			// 
			this.labelFileCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelFileCount.Location = new System.Drawing.Point(8, 80);
			this.labelFileCount.Name = "labelFileCount";
			this.labelFileCount.Size = new System.Drawing.Size(176, 16);
			this.labelFileCount.TabIndex = 6;
			this.labelFileCount.Text = "File count :";
			// 
			// groupBoxSize
			// 
			this.groupBoxSize.Controls.Add(this.labelBytes3);
			this.groupBoxSize.Controls.Add(this.textBoxDeltaSize);
			this.groupBoxSize.Controls.Add(this.labelDeltaSize);
			this.groupBoxSize.Controls.Add(this.labelBytes2);
			this.groupBoxSize.Controls.Add(this.textBoxMaxSize);
			this.groupBoxSize.Controls.Add(this.labelBytes1);
			this.groupBoxSize.Controls.Add(this.textBoxMinSize);
			this.groupBoxSize.Controls.Add(this.labelMaxSize);
			this.groupBoxSize.Controls.Add(this.labelMinSize);
			this.groupBoxSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.groupBoxSize.Location = new System.Drawing.Point(200, 8);
			this.groupBoxSize.Name = "groupBoxSize";
			this.groupBoxSize.Size = new System.Drawing.Size(200, 104);
			this.groupBoxSize.TabIndex = 9;
			this.groupBoxSize.TabStop = false;
			this.groupBoxSize.Text = "Size";
			// 
			// labelBytes3
			// 
			this.labelBytes3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelBytes3.Location = new System.Drawing.Point(152, 74);
			this.labelBytes3.Name = "labelBytes3";
			this.labelBytes3.Size = new System.Drawing.Size(40, 16);
			this.labelBytes3.TabIndex = 8;
			this.labelBytes3.Text = "Bytes";
			this.labelBytes3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxDeltaSize
			// 
			this.textBoxDeltaSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textBoxDeltaSize.Location = new System.Drawing.Point(72, 74);
			this.textBoxDeltaSize.MaxLength = 8;
			this.textBoxDeltaSize.Name = "textBoxDeltaSize";
			this.textBoxDeltaSize.Size = new System.Drawing.Size(72, 20);
			this.textBoxDeltaSize.TabIndex = 7;
			this.textBoxDeltaSize.Text = "50000";
			this.textBoxDeltaSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxDeltaSize.WordWrap = false;
			this.textBoxDeltaSize.Leave += new System.EventHandler(this.textBoxSize_Leave);
			// 
			// labelDeltaSize
			// 
			this.labelDeltaSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelDeltaSize.Location = new System.Drawing.Point(8, 74);
			this.labelDeltaSize.Name = "labelDeltaSize";
			this.labelDeltaSize.Size = new System.Drawing.Size(64, 16);
			this.labelDeltaSize.TabIndex = 6;
			this.labelDeltaSize.Text = "Delta size :";
			this.labelDeltaSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelBytes2
			// 
			this.labelBytes2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelBytes2.Location = new System.Drawing.Point(152, 49);
			this.labelBytes2.Name = "labelBytes2";
			this.labelBytes2.Size = new System.Drawing.Size(40, 16);
			this.labelBytes2.TabIndex = 5;
			this.labelBytes2.Text = "Bytes";
			this.labelBytes2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxMaxSize
			// 
			this.textBoxMaxSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textBoxMaxSize.Location = new System.Drawing.Point(72, 48);
			this.textBoxMaxSize.MaxLength = 8;
			this.textBoxMaxSize.Name = "textBoxMaxSize";
			this.textBoxMaxSize.Size = new System.Drawing.Size(72, 20);
			this.textBoxMaxSize.TabIndex = 4;
			this.textBoxMaxSize.Text = "1000000";
			this.textBoxMaxSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxMaxSize.WordWrap = false;
			this.textBoxMaxSize.Leave += new System.EventHandler(this.textBoxSize_Leave);
			// 
			// labelBytes1
			// 
			this.labelBytes1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelBytes1.Location = new System.Drawing.Point(152, 25);
			this.labelBytes1.Name = "labelBytes1";
			this.labelBytes1.Size = new System.Drawing.Size(40, 16);
			this.labelBytes1.TabIndex = 3;
			this.labelBytes1.Text = "Bytes";
			this.labelBytes1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxMinSize
			// 
			this.textBoxMinSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textBoxMinSize.Location = new System.Drawing.Point(72, 22);
			this.textBoxMinSize.MaxLength = 8;
			this.textBoxMinSize.Name = "textBoxMinSize";
			this.textBoxMinSize.Size = new System.Drawing.Size(72, 20);
			this.textBoxMinSize.TabIndex = 2;
			this.textBoxMinSize.Text = "10";
			this.textBoxMinSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxMinSize.WordWrap = false;
			this.textBoxMinSize.Leave += new System.EventHandler(this.textBoxSize_Leave);
			// 
			// labelMaxSize
			// 
			this.labelMaxSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelMaxSize.Location = new System.Drawing.Point(8, 48);
			this.labelMaxSize.Name = "labelMaxSize";
			this.labelMaxSize.Size = new System.Drawing.Size(64, 16);
			this.labelMaxSize.TabIndex = 1;
			this.labelMaxSize.Text = "Max size :";
			this.labelMaxSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelMinSize
			// 
			this.labelMinSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelMinSize.Location = new System.Drawing.Point(8, 24);
			this.labelMinSize.Name = "labelMinSize";
			this.labelMinSize.Size = new System.Drawing.Size(64, 16);
			this.labelMinSize.TabIndex = 0;
			this.labelMinSize.Text = "Min size :";
			this.labelMinSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonRegular);
			this.groupBox1.Controls.Add(this.radioButtonRandom);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.groupBox1.Location = new System.Drawing.Point(400, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(96, 104);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "File type";
			// 
			// radioButtonRegular
			// 
			this.radioButtonRegular.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.radioButtonRegular.Location = new System.Drawing.Point(8, 48);
			this.radioButtonRegular.Name = "radioButtonRegular";
			this.radioButtonRegular.Size = new System.Drawing.Size(72, 32);
			this.radioButtonRegular.TabIndex = 1;
			this.radioButtonRegular.Text = "Regular words";
			// 
			// radioButtonRandom
			// 
			this.radioButtonRandom.Checked = true;
			this.radioButtonRandom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.radioButtonRandom.Location = new System.Drawing.Point(8, 16);
			this.radioButtonRandom.Name = "radioButtonRandom";
			this.radioButtonRandom.Size = new System.Drawing.Size(72, 32);
			this.radioButtonRandom.TabIndex = 0;
			this.radioButtonRandom.TabStop = true;
			this.radioButtonRandom.Text = "Random bytes";
			// 
			// Generator
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(506, 264);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxSize);
			this.Controls.Add(this.groupBoxGeneratorSettings);
			this.Controls.Add(this.groupBoxOutput);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Generator";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "File generator";
			this.Load += new System.EventHandler(this.Generator_Load);
			this.groupBoxOutput.ResumeLayout(false);
			this.groupBoxGeneratorSettings.ResumeLayout(false);
			this.groupBoxSize.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		private void LoadWords(string filename) {
			// Each non-empty line becomes one entry, spaces inside it included.
			if (words == null) {
				words = new ArrayList();
				}
			words.Clear();

			// Load the words data
			string path = MainForm.homeDirectory + filename;
			if (!File.Exists(path)) {
				// Falls back to two folders above the home directory.
				path = MainForm.homeDirectory + "..\\..\\" + filename;
				}
			if (!File.Exists(path)) {
				for (int i = 0; i < DEFAULTWORDS.Length; i++) {
					words.Add(DEFAULTWORDS[i]);
					}
				return;
				}
			
			FileStream srcStream = new FileStream(path, FileMode.Open, System.IO.FileAccess.Read);
			using (BinaryReader srcReader = new BinaryReader(srcStream)) {
				string word = "";
				// The loop runs until the end of the stream, since ReadChar can read more than one
				// byte per char.
				while (srcReader.PeekChar() != -1) {
					char ch = srcReader.ReadChar();
					// CR and LF both end a word, so a CRLF pair produces one empty word, which is
					// skipped.
					switch (ch) {
						case '\n':
						case '\r':
							if (word.Length > 0) {
								words.Add(word);
								}
							word = "";
							break;
						default:
							word = word + ch;
							break;
						}
					}
				if (word.Length > 0) {
					words.Add(word);
					}
				}
			// An empty list file also leaves the built-in words.
			if (words.Count == 0) {
				words.AddRange(DEFAULTWORDS);
				}
			}

		/// <summary>
		/// Set by Generate just before either writer runs; it maps a zero-based file index to a
		/// size, or -1 past maxSize.
		/// </summary>
		GetNextSizeDelegate getNextSize = null;
		
		private void Generate() {
			this.Cursor = Cursors.WaitCursor;
			// The folder is stored without a trailing backslash after manual entry, and file names
			// are built by plain concatenation.
			if (initDirectory[initDirectory.Length-1] != '\\') {
				initDirectory = initDirectory + '\\';
				}

			// If neither method is checked it stays null, but GetFilesCount then returns 0 and the
			// writers never call it.
			getNextSize = null;
			if (radioButtonAdd.Checked) {
				getNextSize = new GetNextSizeDelegate(GetNextSizeAdd);
				}
			else if (radioButtonMul.Checked) {
				getNextSize = new GetNextSizeDelegate(GetNextSizeMul);
				}

			// Generate the files
			if (radioButtonRandom.Checked) {
				GenerateRandom();
				}
			else {
				GenerateRegular();
				}
			this.Cursor = Cursors.Default;
			}

		private void GenerateRandom() {
			Random r = new Random((int)DateTime.Now.Ticks);
			int filesCount = GetFilesCount();
			// Zero-pads the index to the digit count of filesCount: 20 files gives D2, so names
			// run from 01 to 20 and sort in order.
			string format = "D" + (int)(Math.Log10(filesCount) + 1);
			string name = "";
			StreamWriter dstWriter = null;
			for (int i = 1; i <= filesCount; i++) {
				// Index i-1 so the first file gets exactly minSize.
				int size = getNextSize(i-1);
				// -1 means the next size would pass maxSize, so no file is created for it.
				if (size == -1) {
					return;
					}
				name = initDirectory + i.ToString(format) + " " + textBoxFile.Text;
				dstWriter = new StreamWriter(name, false, System.Text.Encoding.GetEncoding("iso-8859-1"));
				if (dstWriter == null) {
					return;
					}
				
				// Write contents
				for (int j = 0; j < size; j++) {
					// Latin-1 writes each char from 0 to 255 as the one byte of that value, with
					// no byte-order mark, so the file holds exactly size bytes.
					dstWriter.Write((char)r.Next(256));
					}
				
				// Closing flushes this file before the next name is opened.
				dstWriter.Close();
				dstWriter = null;
				}
			}

		private void GenerateRegular() {
			Random r = new Random((int)DateTime.Now.Ticks);
			int filesCount = GetFilesCount();
			string format = "D" + (int)(Math.Log10(filesCount) + 1);
			string name = "";
			int wordsCount = words.Count;
			StreamWriter dstWriter = null;
			for (int i = 1; i <= filesCount; i++) {
				int size = getNextSize(i-1);
				if (size == -1) {
					return;
					}
				name = initDirectory + i.ToString(format) + " " + textBoxFile.Text;
				// UTF-8 without a byte-order mark, so GetByteCount below matches the bytes
				// actually written.
				dstWriter = new StreamWriter(name, false, new System.Text.UTF8Encoding(false));
				if (dstWriter == null) {
					return;
					}
				
				// Write contents
				int rand = 0;
				// Stops once at least size bytes are written, so a file can exceed size by up to
				// one word plus its space: size 10 with kotek twice gives 12 bytes.
				for (int j = 0; j < size; ) {
					rand = r.Next(wordsCount);
					dstWriter.Write(words[rand] as string);
					dstWriter.Write(" ");
					j += dstWriter.Encoding.GetByteCount((words[rand] as string) + " ");
					}
				
				dstWriter.Close();
				dstWriter = null;
				}
			}

		private int GetNextSizeAdd(int index) {
			// Example: min 10, delta 50000, index 2 gives 100010.
			int size = minSize + deltaSize * index;
			if (size > maxSize) {
				return -1;
				}
			return size;
			}

		private int GetNextSizeMul(int index) {
			// Example: min 10, delta 10, index 3 gives 10000.
			int size = minSize * (int)Math.Pow(deltaSize, index);
			if (size > maxSize) {
				return -1;
				}
			return size;
			}

		private int GetFilesCount() {
			if (radioButtonAdd.Checked) {
				// Example: min 10, max 1000000, delta 50000 gives 999990/50000 = 19, plus 1 = 20
				// files, the last being 950010 bytes.
				return (maxSize-minSize)/deltaSize+1;
				}
			else if (radioButtonMul.Checked) {
				// The count is the number of whole factors that fit from min to max, plus the first
				// file. Example: min 10, max 400000, factor 10 gives 4 + 1 = 5 files, up to 100000.
				int max = (int)(Math.Log((double)maxSize / minSize, deltaSize) + 1e-9);
				return max+1;
				}
			return 0;
			}

		private void Recalculate() {
			int size = 0;
			// Unparsable text keeps the previous value, and each box is rewritten with the clamped
			// value.
			try {
				size = Int32.Parse(textBoxMinSize.Text);
				}
			catch (Exception) {
				size = minSize;
				}
			minSize = Math.Max(MINFILESIZE, Math.Min(size, MAXFILESIZE));
			textBoxMinSize.Text = "" + minSize;

			try {
				size = Int32.Parse(textBoxMaxSize.Text);
				}
			catch (Exception) {
				size = maxSize;
				}
			// Max is raised to at least min, so max 5 with min 100 becomes 100 and the count stays
			// at least 1.
			maxSize = Math.Max(minSize, Math.Min(size, MAXFILESIZE));
			textBoxMaxSize.Text = "" + maxSize;

			try {
				size = Int32.Parse(textBoxDeltaSize.Text);
				}
			catch (Exception) {
				size = deltaSize;
				}
			// Delta is at least 10, which keeps the additive count division from being by zero and
			// the multiplicative factor above 1.
			deltaSize = Math.Max(MINFILESIZE, Math.Min(size, MAXFILESIZE));
			textBoxDeltaSize.Text = "" + deltaSize;

			labelFileCount.Text = "File count: " + GetFilesCount();
			}

		private void Generator_Load(object sender, System.EventArgs e) {
			// Runs after the constructor, once the form is about to show.
			LoadWords("Words.txt");
			}

		private void buttonBrowse_Click(object sender, System.EventArgs e) {
			FolderBrowserDialog openDiagBrowse = new FolderBrowserDialog();
			openDiagBrowse.RootFolder    = Environment.SpecialFolder.Desktop;
			openDiagBrowse.Description   = "Select destination folder for random generated files.";
			openDiagBrowse.SelectedPath  = initDirectory;
			
			string path = "";
			// On cancel path stays empty, which Directory.Exists rejects, so the previous folder
			// is kept.
			if (openDiagBrowse.ShowDialog(this) == DialogResult.OK) {
				path += openDiagBrowse.SelectedPath + "\\";
				}
			if (Directory.Exists(path)) {
				initDirectory = path;
				}
			textBoxDirectory.Text = initDirectory;
			}

		private void buttonOK_Click(object sender, System.EventArgs e) {
			Generate();
			// Setting the result ends the dialog; Hide() alone leaves Mono's modal loop running.
			DialogResult = DialogResult.OK;
			}

		private void radioButtonMethod_CheckedChanged(object sender, System.EventArgs e) {
			Recalculate();
			}

		private void textBoxSize_Leave(object sender, System.EventArgs e) {
			Recalculate();
			}

		private void textBoxDirectory_Leave(object sender, System.EventArgs e) {
			string path = textBoxDirectory.Text;
			try {
				// Leaving the box creates the typed folder if it is missing.
				if (!Directory.Exists(path)) {
					Directory.CreateDirectory(path);
					}
				}
			catch (Exception) {
				// A path that cannot be created, an empty one among them, keeps the previous one.
				path = initDirectory;
				textBoxDirectory.Text = path;
				}
			// Stored as typed; Generate appends the trailing backslash.
			initDirectory = path;
			}
		}
}
