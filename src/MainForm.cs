/*
 * Hosts the main window, which collects the file name, the variant choices and the dictionary
 * options from its controls and pushes them into the shared single instances (Codec, Dictionary,
 * Statistics, Output) before each run. A file comes from the File menu or from a drop. Options
 * then compress it once per checked variant, or decompress it, and the graph panel is repainted
 * afterwards. During a run, CompressionProgress repaints the owner-drawn status bar panel and
 * pumps window messages, so EnableGroups disables the menus, the settings and dropping around each
 * run. The checkbox and track bar handlers write straight into static Statistics arrays that the
 * graph reads when it redraws.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using System.Resources;


namespace LZW
{
	/// <summary>
	/// Main window of the codec / decodec.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.MenuItem menuItemCompress;
		private System.Windows.Forms.MenuItem menuItemDecompress;
		private System.Windows.Forms.MenuItem menuItemSeparator;
		private System.Windows.Forms.Splitter splitter1;

		/// <summary>
		/// Taken once, when the type is initialized, from the working directory at that moment. It
		/// ends with a backslash so a file name can be appended directly.
		/// </summary>
		public static readonly string homeDirectory = Directory.GetCurrentDirectory() + @"\";


		// progress
		private int compressionProgress = -1;
		/// <summary>
		/// Percent shown in the status bar; a value of 0 or less clears the panel instead of
		/// drawing a bar. Only a changed value repaints, and DoEvents lets that repaint and other
		/// queued messages run while the work continues on the UI thread. Those messages can
		/// include clicks and drops, which is why runs are wrapped in EnableGroups.
		/// </summary>
		public int CompressionProgress
		{
			get { return compressionProgress; }
			set
			{
				if(compressionProgress != value)
				{
					compressionProgress = value;
					statusBar.Invalidate();    // redraw statusBar
					Application.DoEvents();
				}
			}
		}

		private GraphPanel panelGraph;
		private System.Windows.Forms.GroupBox groupBoxSettings;
		private System.Windows.Forms.ListBox listBoxOutput;
		private System.Windows.Forms.ContextMenu contextMenuOutput;
		private System.Windows.Forms.MenuItem menuItemCopy;
		private System.Windows.Forms.MenuItem menuItemClear;
		private System.Windows.Forms.MenuItem menuItemSelectFile;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.MenuItem menuItemContents;
		private System.Windows.Forms.Panel panelContainer;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.StatusBarPanel statusBarPanelProgress;

		private System.Windows.Forms.CheckBox checkBoxResetDictionary;
		private System.Windows.Forms.ComboBox comboBoxDictSize;
		private System.Windows.Forms.Label labelDictSize;

		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemClearStatistics;
		private System.Windows.Forms.CheckBox checkBoxLZW;
		private System.Windows.Forms.CheckBox checkBoxLZWM;
		private System.Windows.Forms.CheckBox checkBoxLZAP;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItemGenerateFiles;
		private System.Windows.Forms.CheckBox checkBoxCompressRatio;
		private System.Windows.Forms.CheckBox checkBoxCompressTime;
		private System.Windows.Forms.GroupBox groupBoxDictionary;
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.TrackBar trackBar2;
		private System.Windows.Forms.TrackBar trackBar3;
		private System.Windows.Forms.TrackBar trackBar4;
		private System.Windows.Forms.RadioButton radioButtonResetWhole;
		private System.Windows.Forms.RadioButton radioButtonResetSmart;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set before InitializeComponent, so GetInstance already returns this form during
		/// construction. If more than one MainForm is created, it holds the last one.
		/// </summary>
		private static MainForm s_Instance;

		/// <summary>
		/// Created once with the form and shown again on every Generate random files click, rather
		/// than being recreated.
		/// </summary>
		private Generator genForm = new Generator();

		public MainForm()
		{
			s_Instance = this;

			InitializeComponent();
			PostInit();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			// This call is outside the disposing check, so it runs on explicit disposal and on
			// finalization alike.
			Output.Release();
			base.Dispose( disposing );
		}
	
		/// <summary>
		/// Returns null until a MainForm has been constructed.
		/// </summary>
		public static MainForm GetInstance()
		{
			return s_Instance;		
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuItemSelectFile = new System.Windows.Forms.MenuItem();
			this.menuItemSeparator = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuItemCompress = new System.Windows.Forms.MenuItem();
			this.menuItemDecompress = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemClearStatistics = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemGenerateFiles = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuItemContents = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanelProgress = new System.Windows.Forms.StatusBarPanel();
			this.listBoxOutput = new System.Windows.Forms.ListBox();
			this.contextMenuOutput = new System.Windows.Forms.ContextMenu();
			this.menuItemCopy = new System.Windows.Forms.MenuItem();
			this.menuItemClear = new System.Windows.Forms.MenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.groupBoxSettings = new System.Windows.Forms.GroupBox();
			this.checkBoxCompressTime = new System.Windows.Forms.CheckBox();
			this.checkBoxCompressRatio = new System.Windows.Forms.CheckBox();
			this.checkBoxLZAP = new System.Windows.Forms.CheckBox();
			this.checkBoxLZWM = new System.Windows.Forms.CheckBox();
			this.checkBoxLZW = new System.Windows.Forms.CheckBox();
			this.comboBoxDictSize = new System.Windows.Forms.ComboBox();
			this.labelDictSize = new System.Windows.Forms.Label();
			this.checkBoxResetDictionary = new System.Windows.Forms.CheckBox();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.panelContainer = new System.Windows.Forms.Panel();
			this.panelGraph = new LZW.GraphPanel();
			this.groupBoxDictionary = new System.Windows.Forms.GroupBox();
			this.radioButtonResetSmart = new System.Windows.Forms.RadioButton();
			this.radioButtonResetWhole = new System.Windows.Forms.RadioButton();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.trackBar4 = new System.Windows.Forms.TrackBar();
			this.trackBar3 = new System.Windows.Forms.TrackBar();
			this.trackBar2 = new System.Windows.Forms.TrackBar();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelProgress)).BeginInit();
			this.groupBoxSettings.SuspendLayout();
			this.panelContainer.SuspendLayout();
			this.groupBoxDictionary.SuspendLayout();
			this.panelBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile,
            this.menuOptions,
            this.menuHelp});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSelectFile,
            this.menuItemSeparator,
            this.menuItemExit});
			this.menuFile.Text = "&File";
			// 
			// menuItemSelectFile
			// 
			this.menuItemSelectFile.Index = 0;
			this.menuItemSelectFile.Text = "&Select file...";
			this.menuItemSelectFile.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItemSeparator
			// 
			this.menuItemSeparator.Index = 1;
			this.menuItemSeparator.Text = "-";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 2;
			this.menuItemExit.Text = "&Exit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuOptions
			// 
			this.menuOptions.Index = 1;
			this.menuOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemCompress,
            this.menuItemDecompress,
            this.menuItem1,
            this.menuItemClearStatistics,
            this.menuItem3,
            this.menuItemGenerateFiles});
			this.menuOptions.Text = "&Options";
			// 
			// menuItemCompress
			// 
			this.menuItemCompress.Index = 0;
			this.menuItemCompress.Text = "&Compress...";
			this.menuItemCompress.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItemDecompress
			// 
			this.menuItemDecompress.Index = 1;
			this.menuItemDecompress.Text = "&Decompress...";
			this.menuItemDecompress.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// menuItemClearStatistics
			// 
			this.menuItemClearStatistics.Index = 3;
			this.menuItemClearStatistics.Text = "Clear statistics";
			this.menuItemClearStatistics.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 4;
			this.menuItem3.Text = "-";
			// 
			// menuItemGenerateFiles
			// 
			this.menuItemGenerateFiles.Index = 5;
			this.menuItemGenerateFiles.Text = "Generate random files";
			this.menuItemGenerateFiles.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 2;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemContents,
            this.menuItemAbout});
			this.menuHelp.Text = "&Help";
			// 
			// menuItemContents
			// 
			this.menuItemContents.Index = 0;
			this.menuItemContents.Text = "Co&ntents...";
			this.menuItemContents.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 1;
			this.menuItemAbout.Text = "&About...";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 434);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanelProgress});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(792, 22);
			this.statusBar.TabIndex = 0;
			this.statusBar.Text = "KODA";
			this.statusBar.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.statusBar_DrawItem);
			// 
			// statusBarPanelProgress
			// 
			this.statusBarPanelProgress.Name = "statusBarPanelProgress";
			this.statusBarPanelProgress.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.statusBarPanelProgress.Text = "ProgressBar";
			this.statusBarPanelProgress.Width = 150;
			// 
			// listBoxOutput
			// 
			this.listBoxOutput.ContextMenu = this.contextMenuOutput;
			this.listBoxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxOutput.IntegralHeight = false;
			this.listBoxOutput.Items.AddRange(new object[] {
            "\tWelcome in   Modified LZW Coder / Decoder 2005",
            "------------------------------------------------------------------------------------" +
                "------------------------------------------"});
			this.listBoxOutput.Location = new System.Drawing.Point(0, 0);
			this.listBoxOutput.Name = "listBoxOutput";
			this.listBoxOutput.ScrollAlwaysVisible = true;
			this.listBoxOutput.Size = new System.Drawing.Size(790, 214);
			this.listBoxOutput.TabIndex = 1;
			// 
			// contextMenuOutput
			// 
			this.contextMenuOutput.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemCopy,
            this.menuItemClear});
			// 
			// menuItemCopy
			// 
			this.menuItemCopy.Index = 0;
			this.menuItemCopy.Text = "Copy";
			this.menuItemCopy.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItemClear
			// 
			this.menuItemClear.Index = 1;
			this.menuItemClear.Text = "Clear";
			this.menuItemClear.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 214);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(792, 4);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			this.splitter1.LocationChanged += new System.EventHandler(this.splitter1_LocationChanged);
			// 
			// groupBoxSettings
			// 
			this.groupBoxSettings.Controls.Add(this.checkBoxCompressTime);
			this.groupBoxSettings.Controls.Add(this.checkBoxCompressRatio);
			this.groupBoxSettings.Controls.Add(this.checkBoxLZAP);
			this.groupBoxSettings.Controls.Add(this.checkBoxLZWM);
			this.groupBoxSettings.Controls.Add(this.checkBoxLZW);
			this.groupBoxSettings.Location = new System.Drawing.Point(8, 8);
			this.groupBoxSettings.Name = "groupBoxSettings";
			this.groupBoxSettings.Size = new System.Drawing.Size(168, 120);
			this.groupBoxSettings.TabIndex = 8;
			this.groupBoxSettings.TabStop = false;
			this.groupBoxSettings.Text = "General settings";
			// 
			// checkBoxCompressTime
			// 
			this.checkBoxCompressTime.Location = new System.Drawing.Point(16, 88);
			this.checkBoxCompressTime.Name = "checkBoxCompressTime";
			this.checkBoxCompressTime.Size = new System.Drawing.Size(128, 16);
			this.checkBoxCompressTime.TabIndex = 13;
			this.checkBoxCompressTime.Text = "Compression time";
			this.checkBoxCompressTime.CheckedChanged += new System.EventHandler(this.checkBoxLZW_CheckedChanged);
			// 
			// checkBoxCompressRatio
			// 
			this.checkBoxCompressRatio.Checked = true;
			this.checkBoxCompressRatio.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxCompressRatio.Location = new System.Drawing.Point(16, 72);
			this.checkBoxCompressRatio.Name = "checkBoxCompressRatio";
			this.checkBoxCompressRatio.Size = new System.Drawing.Size(128, 16);
			this.checkBoxCompressRatio.TabIndex = 12;
			this.checkBoxCompressRatio.Text = "Bitrate";
			this.checkBoxCompressRatio.CheckedChanged += new System.EventHandler(this.checkBoxLZW_CheckedChanged);
			// 
			// checkBoxLZAP
			// 
			this.checkBoxLZAP.Location = new System.Drawing.Point(88, 24);
			this.checkBoxLZAP.Name = "checkBoxLZAP";
			this.checkBoxLZAP.Size = new System.Drawing.Size(64, 16);
			this.checkBoxLZAP.TabIndex = 10;
			this.checkBoxLZAP.Text = "LZAP";
			this.checkBoxLZAP.CheckedChanged += new System.EventHandler(this.checkBoxLZW_CheckedChanged);
			// 
			// checkBoxLZWM
			// 
			this.checkBoxLZWM.Location = new System.Drawing.Point(16, 40);
			this.checkBoxLZWM.Name = "checkBoxLZWM";
			this.checkBoxLZWM.Size = new System.Drawing.Size(64, 16);
			this.checkBoxLZWM.TabIndex = 9;
			this.checkBoxLZWM.Text = "LZWM";
			this.checkBoxLZWM.CheckedChanged += new System.EventHandler(this.checkBoxLZW_CheckedChanged);
			// 
			// checkBoxLZW
			// 
			this.checkBoxLZW.Checked = true;
			this.checkBoxLZW.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxLZW.Location = new System.Drawing.Point(16, 24);
			this.checkBoxLZW.Name = "checkBoxLZW";
			this.checkBoxLZW.Size = new System.Drawing.Size(64, 16);
			this.checkBoxLZW.TabIndex = 8;
			this.checkBoxLZW.Text = "LZW";
			this.checkBoxLZW.CheckedChanged += new System.EventHandler(this.checkBoxLZW_CheckedChanged);
			// 
			// comboBoxDictSize
			// 
			this.comboBoxDictSize.Items.AddRange(new object[] {
            "512",
            "1024",
            "2048",
            "4096",
            "8192",
            "16384",
            "32768",
            "65536"});
			this.comboBoxDictSize.Location = new System.Drawing.Point(96, 21);
			this.comboBoxDictSize.Name = "comboBoxDictSize";
			this.comboBoxDictSize.Size = new System.Drawing.Size(64, 21);
			this.comboBoxDictSize.TabIndex = 1;
			this.comboBoxDictSize.Text = "4096";
			// 
			// labelDictSize
			// 
			this.labelDictSize.Location = new System.Drawing.Point(16, 24);
			this.labelDictSize.Name = "labelDictSize";
			this.labelDictSize.Size = new System.Drawing.Size(88, 16);
			this.labelDictSize.TabIndex = 2;
			this.labelDictSize.Text = "Dictionary size:";
			// 
			// checkBoxResetDictionary
			// 
			this.checkBoxResetDictionary.Checked = true;
			this.checkBoxResetDictionary.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxResetDictionary.Location = new System.Drawing.Point(16, 49);
			this.checkBoxResetDictionary.Name = "checkBoxResetDictionary";
			this.checkBoxResetDictionary.Size = new System.Drawing.Size(120, 16);
			this.checkBoxResetDictionary.TabIndex = 0;
			this.checkBoxResetDictionary.Text = "Reset dictionary";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Title = "Select file";
			// 
			// panelContainer
			// 
			this.panelContainer.Controls.Add(this.panelGraph);
			this.panelContainer.Controls.Add(this.groupBoxSettings);
			this.panelContainer.Controls.Add(this.groupBoxDictionary);
			this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelContainer.Location = new System.Drawing.Point(0, 0);
			this.panelContainer.Name = "panelContainer";
			this.panelContainer.Size = new System.Drawing.Size(792, 214);
			this.panelContainer.TabIndex = 10;
			// 
			// panelGraph
			// 
			this.panelGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelGraph.AxisColor = System.Drawing.Color.Red;
			this.panelGraph.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.panelGraph.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelGraph.Grid = new System.Drawing.Size(10, 15);
			this.panelGraph.GridColor = System.Drawing.Color.Gray;
			this.panelGraph.Location = new System.Drawing.Point(184, 0);
			this.panelGraph.Name = "panelGraph";
			this.panelGraph.Size = new System.Drawing.Size(608, 214);
			this.panelGraph.TabIndex = 9;
			// 
			// groupBoxDictionary
			// 
			this.groupBoxDictionary.Controls.Add(this.radioButtonResetSmart);
			this.groupBoxDictionary.Controls.Add(this.radioButtonResetWhole);
			this.groupBoxDictionary.Controls.Add(this.comboBoxDictSize);
			this.groupBoxDictionary.Controls.Add(this.labelDictSize);
			this.groupBoxDictionary.Controls.Add(this.checkBoxResetDictionary);
			this.groupBoxDictionary.Location = new System.Drawing.Point(8, 128);
			this.groupBoxDictionary.Name = "groupBoxDictionary";
			this.groupBoxDictionary.Size = new System.Drawing.Size(168, 80);
			this.groupBoxDictionary.TabIndex = 11;
			this.groupBoxDictionary.TabStop = false;
			this.groupBoxDictionary.Text = "Dictionary settings";
			// 
			// radioButtonResetSmart
			// 
			this.radioButtonResetSmart.AutoSize = true;
			this.radioButtonResetSmart.Location = new System.Drawing.Point(35, 84);
			this.radioButtonResetSmart.Name = "radioButtonResetSmart";
			this.radioButtonResetSmart.Size = new System.Drawing.Size(52, 17);
			this.radioButtonResetSmart.TabIndex = 4;
			this.radioButtonResetSmart.Text = "Smart";
			this.radioButtonResetSmart.UseVisualStyleBackColor = true;
			this.radioButtonResetSmart.Visible = false;
			// 
			// radioButtonResetWhole
			// 
			this.radioButtonResetWhole.AutoSize = true;
			this.radioButtonResetWhole.Checked = true;
			this.radioButtonResetWhole.Location = new System.Drawing.Point(35, 67);
			this.radioButtonResetWhole.Name = "radioButtonResetWhole";
			this.radioButtonResetWhole.Size = new System.Drawing.Size(52, 17);
			this.radioButtonResetWhole.TabIndex = 3;
			this.radioButtonResetWhole.TabStop = true;
			this.radioButtonResetWhole.Text = "Entire";
			this.radioButtonResetWhole.UseVisualStyleBackColor = true;
			this.radioButtonResetWhole.Visible = false;
			// 
			// panelBottom
			// 
			this.panelBottom.BackColor = System.Drawing.SystemColors.Control;
			this.panelBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelBottom.Controls.Add(this.trackBar4);
			this.panelBottom.Controls.Add(this.trackBar3);
			this.panelBottom.Controls.Add(this.trackBar2);
			this.panelBottom.Controls.Add(this.trackBar1);
			this.panelBottom.Controls.Add(this.listBoxOutput);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 218);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(792, 216);
			this.panelBottom.TabIndex = 11;
			// 
			// trackBar4
			// 
			this.trackBar4.AutoSize = false;
			this.trackBar4.LargeChange = 10;
			this.trackBar4.Location = new System.Drawing.Point(296, 136);
			this.trackBar4.Maximum = 255;
			this.trackBar4.Name = "trackBar4";
			this.trackBar4.Size = new System.Drawing.Size(296, 32);
			this.trackBar4.TabIndex = 5;
			this.trackBar4.TickFrequency = 10;
			this.trackBar4.Visible = false;
			this.trackBar4.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// trackBar3
			// 
			this.trackBar3.AutoSize = false;
			this.trackBar3.LargeChange = 10;
			this.trackBar3.Location = new System.Drawing.Point(296, 96);
			this.trackBar3.Maximum = 255;
			this.trackBar3.Name = "trackBar3";
			this.trackBar3.Size = new System.Drawing.Size(296, 32);
			this.trackBar3.TabIndex = 4;
			this.trackBar3.TickFrequency = 10;
			this.trackBar3.Visible = false;
			this.trackBar3.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// trackBar2
			// 
			this.trackBar2.AutoSize = false;
			this.trackBar2.LargeChange = 10;
			this.trackBar2.Location = new System.Drawing.Point(296, 56);
			this.trackBar2.Maximum = 255;
			this.trackBar2.Name = "trackBar2";
			this.trackBar2.Size = new System.Drawing.Size(296, 32);
			this.trackBar2.TabIndex = 3;
			this.trackBar2.TickFrequency = 10;
			this.trackBar2.Visible = false;
			this.trackBar2.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// trackBar1
			// 
			this.trackBar1.AutoSize = false;
			this.trackBar1.LargeChange = 10;
			this.trackBar1.Location = new System.Drawing.Point(296, 16);
			this.trackBar1.Maximum = 255;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(296, 32);
			this.trackBar1.TabIndex = 2;
			this.trackBar1.TickFrequency = 10;
			this.trackBar1.Value = 255;
			this.trackBar1.Visible = false;
			this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 456);
			this.Controls.Add(this.panelContainer);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.statusBar);
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(600, 490);
			this.Name = "MainForm";
			this.Text = "LZW codec/decodec";
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelProgress)).EndInit();
			this.groupBoxSettings.ResumeLayout(false);
			this.panelContainer.ResumeLayout(false);
			this.groupBoxDictionary.ResumeLayout(false);
			this.groupBoxDictionary.PerformLayout();
			this.panelBottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Post initialization.
		/// </summary>
		private void PostInit()
		{
			// set output
			Output.GetInstance().SetListBox( listBoxOutput );
			// The list box is attached on the line above, before this first Print, so the message
			// appears in the window.
			Output.GetInstance().Print("Application initialized and ready to work...");
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Select file for codec / decodec
		/// If file name is empty then use open file dialog
		/// </summary>
		/// <param name="filename">Name of the file or empty string</param>
		private void SelectFile(string filename)
		{
			// An empty name opens the dialog. If the user cancels, the file selected before stays.
			if(filename == "")
			{
				// show open file dialog
				if(openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					filename = openFileDialog.FileName;
				}
				else
				{
					return;
				}
			}

			// set filename to codec
			Codec.GetInstance().FileName = filename;
			// LastIndexOf returns -1 when there is no directory separator, so i becomes 0 and the
			// whole name is used as the title.
			int i = filename.LastIndexOf(Path.DirectorySeparatorChar) + 1;
			// For example, C:\data\a.txt gives i = 8, and the title ends with a.txt.
			this.Text = "LZW codec/decodec - " + filename.Substring(i,filename.Length - i);
		}

		/// <summary>
		/// Change dictionary size
		/// </summary>
		private void ChangeDictSize()
		{
			// This default is overwritten on both paths below, so it never reaches the dictionary
			// itself.
			int dictSize = Dictionary.MAX_DICTIONARY_SIZE;
			try
			{
				// Text that is not a whole number, including an empty box, throws here and falls
				// back to the dictionary's current size.
				dictSize = int.Parse( comboBoxDictSize.Text );
			}
			catch(Exception)
			{
				// set last valid size
				dictSize = Dictionary.GetInstance().DictSize;
				Output.GetInstance().Print("WARNING!!! - Invalid size of dictionary.");
			}
			Dictionary.GetInstance().DictSize = dictSize;
			// The box is refilled from what the Dictionary reports after the assignment, so it
			// shows the size actually kept; typing abc restores the previous value.
			comboBoxDictSize.Text = "" + Dictionary.GetInstance().DictSize;
		}

		/// <summary>
		/// Compress
		/// </summary>
		private void Compress()
		{	
			// The reset options are read from the controls at the start of every run, so changes
			// made between runs take effect.
			Dictionary.GetInstance().ResetEnable = checkBoxResetDictionary.Checked;
			Dictionary.GetInstance().ResetSmart = radioButtonResetSmart.Checked;
			ChangeDictSize();

			string filename = Codec.GetInstance().FileName;
			int i = filename.LastIndexOf(Path.DirectorySeparatorChar) + 1;
			// A statistics entry named after the file alone is created even when no variant is
			// checked.
			Statistics.GetInstance().NewInfo(filename.Substring(i, filename.Length - i));

			// Each checked variant runs a full compression of the same file, in the order LZW,
			// LZWM, LZAP, with VariantLZW switched before each call.
			if(checkBoxLZW.Checked)
			{
				Codec.GetInstance().VariantLZW = Variant.LZW;
				Codec.GetInstance().Compress();
			}

			if(checkBoxLZWM.Checked)
			{
				Codec.GetInstance().VariantLZW = Variant.LZWM;
				Codec.GetInstance().Compress();
			}

			if(checkBoxLZAP.Checked)
			{
				Codec.GetInstance().VariantLZW = Variant.LZAP;
				Codec.GetInstance().Compress();
			}

			panelGraph.Invalidate();
		}

		/// <summary>
		/// Decompress
		/// </summary>
		private void Decompress()
		{
			// Unlike Compress, nothing is pushed to Dictionary or Codec before this call.
			Codec.GetInstance().Decompress();
			panelGraph.Invalidate();
		}

		/// <summary>
		/// Enable / Disable group controls
		/// </summary>
		/// <param name="bEnable"></param>
		private void EnableGroups(bool bEnable)
		{
			groupBoxSettings.Enabled = bEnable;
			groupBoxDictionary.Enabled = bEnable;
			// no other run, file change or exit can start while DoEvents runs in the middle of one
			menuFile.Enabled = menuOptions.Enabled = AllowDrop = bEnable;
		}

		/// <summary>
		/// Called if user click on some menu item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItem_Click(object sender, System.EventArgs e)
		{
			// Every menu item, including the output list's context menu, shares this handler,
			// which dispatches by comparing the sender with each field.
			System.Windows.Forms.MenuItem menuItem = (MenuItem)sender;

			// 
			// File
			// 
			if(menuItem == menuItemSelectFile)
			{
				SelectFile("");
			}
			else if(menuItem == menuItemExit)
			{
				Application.Exit();
			}

			// 
			// Options
			// 
			else if(menuItem == menuItemCompress)
			{
				// Disabling first keeps DoEvents, called during the run, from starting another run
				// or a file change.
				EnableGroups(false);
				Compress();
				EnableGroups(true);
			}
			else if(menuItem == menuItemDecompress)
			{
				EnableGroups(false);
				Decompress();
				EnableGroups(true);
			}
			else if(menuItem == menuItemClearStatistics)
			{
				Statistics.GetInstance().Clear();
				panelGraph.Invalidate();
			}

			// 
			// Help
			// 
			else if(menuItem == menuItemAbout)
			{
				About about = new About();
				about.ShowDialog(this);
				// A form shown with ShowDialog is not disposed when it closes, so it is disposed
				// here.
				about.Dispose();
			}
			else if(menuItem == menuItemContents)
			{
				ContentsForm contents = new ContentsForm();
				contents.ShowDialog(this);
				contents.Dispose();
			}

			// 
			// Output
			//
			else if(menuItem == menuItemCopy)
			{
				string strData = "";

				foreach(object item in listBoxOutput.Items)
				{
					// Every line, including the last, ends with CRLF. Passing true keeps the text
					// on the clipboard after the application exits.
					strData += item.ToString() + "\r\n";
				}

				Clipboard.SetDataObject(strData, true);
			}
			else if(menuItem == menuItemClear)
			{
				Output.GetInstance().Clear();
			}
			else if(menuItem == menuItemGenerateFiles)
			{
				if(genForm != null)
					genForm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Called if is necessary to draw progress
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="sbdevent"></param>
		private void statusBar_DrawItem(object sender, StatusBarDrawItemEventArgs sbdevent)
		{
			// Only the progress panel is owner-drawn, so every other panel is ignored.
			if(sbdevent.Panel == statusBarPanelProgress)
			{
				if(compressionProgress > 0)
				{
					Graphics g = sbdevent.Graphics;

					// create string format
					StringFormat sf = new StringFormat();
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;

					// create highlight rectangle
					Rectangle r = sbdevent.Bounds;
					// For example, progress 40 on a 150-pixel panel gives a 60-pixel highlight.
					r.Width = (int)(0.01f * compressionProgress * r.Width);

					// create brushes
					SolidBrush sb1 = new SolidBrush(SystemColors.Highlight);
					SolidBrush sb2 = new SolidBrush(SystemColors.Control);

					// paint
					g.FillRectangle(sb1, r);

					// create text
					string strProgress = compressionProgress.ToString() + " %";

					// paint after clip
					Rectangle rec = sbdevent.Bounds;
					rec.Width = (int)(rec.Width * 0.01f * compressionProgress);
					// The same text is drawn twice over the full bounds. It is clipped first to
					// the filled part in the control color, then to the rest in the highlight
					// color, so the label stays readable where the bar ends under it.
					g.SetClip(rec,System.Drawing.Drawing2D.CombineMode.Replace);
					g.DrawString(strProgress, statusBar.Font, sb2, sbdevent.Bounds, sf);

					// paint before clip
					rec.X = rec.Width;
					rec.Width = sbdevent.Bounds.Width - rec.X;
					g.SetClip(rec,System.Drawing.Drawing2D.CombineMode.Replace);
					g.DrawString(strProgress, statusBar.Font, sb1, sbdevent.Bounds, sf);
					sf.Dispose();
					sb1.Dispose();
					sb2.Dispose();
				}
				else
				{
					// A progress of 0 or -1 fills the panel with its background, which wipes the
					// bar left by the last run.
					SolidBrush sb = new SolidBrush(sbdevent.BackColor);
					sbdevent.Graphics.FillRectangle(sb, sbdevent.Bounds);
					sb.Dispose();
				}
			}
		}

		/// <summary>
		/// User drags something over the main window
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainForm_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// say 'copy', the files are only read
			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// User droped files to the main window
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainForm_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string[] files = null;
			try
			{
				// A drop without a file list returns null and ends here. If the cast throws
				// instead, an error is printed and the method returns because files is still null.
				object data = e.Data.GetData(DataFormats.FileDrop);
				if(data == null)
					return;
				files = (string[])data;
			}
			catch(System.Exception)
			{
				Output.GetInstance().Print("Drag and drop error!");
			}
			if(files == null)
			{
				return;
			}

			// Files are processed in sorted order, not in the order they were dropped.
			Array.Sort(files);

			EnableGroups(false);

			for(int i=0 ; i<files.Length ; i++)
			{
				if(files[i].Length > 0)
				{
					// Each file becomes the Codec's current file and the window title before its
					// run, so the last file stays selected after the loop.
					SelectFile( files[i] );

					// Names with an extension starting ".LZ", in any case, are decompressed and all
					// others are compressed.
					if(Path.GetExtension(files[i]).ToUpper().IndexOf(".LZ") == -1)
					{
						Compress();
					}
					else
					{
						Decompress();
					}
				}
			}

			EnableGroups(true);
		}

		/// <summary>
		/// User check / uncheck some checkbox => enable / disable some coder / decode
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxLZW_CheckedChanged(object sender, System.EventArgs e)
		{
			// Shared by five checkboxes. MethodEnabled indices 0 to 2 are LZW, LZWM and LZAP;
			// GraphEnabled 0 is bitrate and 1 is time.
			System.Windows.Forms.CheckBox checkBox = sender as CheckBox;

			// 
			// coders
			//
			if(checkBox == checkBoxLZW)
			{
				Statistics.MethodEnabled[0] = checkBox.Checked;
			}
			else if(checkBox == checkBoxLZWM)
			{
				Statistics.MethodEnabled[1] = checkBox.Checked;
			}
			else if(checkBox == checkBoxLZAP)
			{
				Statistics.MethodEnabled[2] = checkBox.Checked;
			}

			
			// 
			// graph
			//
			else if(checkBox == checkBoxCompressRatio)
			{
				Statistics.GraphEnabled[0] = checkBox.Checked;
			}
			else if(checkBox == checkBoxCompressTime)
			{
				Statistics.GraphEnabled[1] = checkBox.Checked;
			}
	
			// Repaints for every change, so the graph reflects the new flags at once.
			panelGraph.Invalidate();
		}

		private void trackBar1_Scroll(object sender, System.EventArgs e)
		{
			// The four sliders give alpha, red, green and blue, each from 0 to 255. trackBar1
			// starts at 255 and the others at 0, so the first color is opaque black.
			Color color = Color.FromArgb( trackBar1.Value,
										trackBar2.Value,
										trackBar3.Value,
										trackBar4.Value);

			// Only index 0 is recolored, and each scroll replaces its pen and brush with new ones.
			Statistics.penLine[0] = new Pen(color, 2.0f);
			Statistics.barOutBrush[0] = new SolidBrush(color);

			panelGraph.Invalidate();
		}

		private void splitter1_LocationChanged(object sender, System.EventArgs e)
		{
			// For example, a form 490 pixels high, its minimum, allows a split position of at most
			// 195. No clamp happens when the window is so short that the limit is zero or less.
			int maxSplitPosition = Height - 328 + 33;

			if(splitter1.SplitPosition > maxSplitPosition && maxSplitPosition > 0)
			{
				splitter1.SplitPosition = maxSplitPosition;
			}
		}
	}
}
