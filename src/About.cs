/*
 * Shows a fixed-size dialog with project details, a picture and several link labels, and all the
 * link labels share one click handler that opens a mail link through the shell. The OK button
 * carries DialogResult.Cancel, so clicking it closes the dialog when it is shown with ShowDialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;


namespace LZW
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelSubject;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.LinkLabel linkLabelSelvizo;
		private System.Windows.Forms.Label labelProwadzacy;
		private System.Windows.Forms.Label labelAutorzy;
		private System.Windows.Forms.Label labelTemat;
		private System.Windows.Forms.Label labelTematProjektu;
		private System.Windows.Forms.LinkLabel linkLabelLandelin;
		private System.Windows.Forms.LinkLabel linkLabelTelnoza;
		private System.Windows.Forms.LinkLabel linkLabelNorrivio;
		private System.Windows.Forms.LinkLabel linkLabelObvelix;
		private System.Windows.Forms.PictureBox pictureBoxSudoku;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public About()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true, while the base class
			// Dispose runs in both cases.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
			this.labelSubject = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.linkLabelLandelin = new System.Windows.Forms.LinkLabel();
			this.linkLabelSelvizo = new System.Windows.Forms.LinkLabel();
			this.labelProwadzacy = new System.Windows.Forms.Label();
			this.labelAutorzy = new System.Windows.Forms.Label();
			this.linkLabelTelnoza = new System.Windows.Forms.LinkLabel();
			this.labelTemat = new System.Windows.Forms.Label();
			this.labelTematProjektu = new System.Windows.Forms.Label();
			this.linkLabelNorrivio = new System.Windows.Forms.LinkLabel();
			this.linkLabelObvelix = new System.Windows.Forms.LinkLabel();
			this.pictureBoxSudoku = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSudoku)).BeginInit();
			this.SuspendLayout();
			// 
			// labelSubject
			// 
			this.labelSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelSubject.ForeColor = System.Drawing.SystemColors.Desktop;
			this.labelSubject.Location = new System.Drawing.Point(17, 16);
			this.labelSubject.Name = "labelSubject";
			this.labelSubject.Size = new System.Drawing.Size(426, 23);
			this.labelSubject.TabIndex = 1;
			this.labelSubject.Text = "Kompresja danych     Z05";
			this.labelSubject.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonOK.Location = new System.Drawing.Point(176, 238);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			// 
			// linkLabelLandelin
			// 
			this.linkLabelLandelin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.linkLabelLandelin.Location = new System.Drawing.Point(267, 216);
			this.linkLabelLandelin.Name = "linkLabelLandelin";
			this.linkLabelLandelin.Size = new System.Drawing.Size(88, 16);
			this.linkLabelLandelin.TabIndex = 7;
			this.linkLabelLandelin.TabStop = true;
			this.linkLabelLandelin.Text = "Nowak Adam";
			this.linkLabelLandelin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabelLandelin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
			// 
			// linkLabelSelvizo
			// 
			this.linkLabelSelvizo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.linkLabelSelvizo.Location = new System.Drawing.Point(267, 192);
			this.linkLabelSelvizo.Name = "linkLabelSelvizo";
			this.linkLabelSelvizo.Size = new System.Drawing.Size(128, 16);
			this.linkLabelSelvizo.TabIndex = 8;
			this.linkLabelSelvizo.TabStop = true;
			this.linkLabelSelvizo.Text = "Kowalski Jan";
			this.linkLabelSelvizo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabelSelvizo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
			// 
			// labelProwadzacy
			// 
			this.labelProwadzacy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelProwadzacy.Location = new System.Drawing.Point(163, 104);
			this.labelProwadzacy.Name = "labelProwadzacy";
			this.labelProwadzacy.Size = new System.Drawing.Size(88, 16);
			this.labelProwadzacy.TabIndex = 9;
			this.labelProwadzacy.Text = "Prowadzący:";
			this.labelProwadzacy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelAutorzy
			// 
			this.labelAutorzy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelAutorzy.Location = new System.Drawing.Point(163, 144);
			this.labelAutorzy.Name = "labelAutorzy";
			this.labelAutorzy.Size = new System.Drawing.Size(88, 16);
			this.labelAutorzy.TabIndex = 10;
			this.labelAutorzy.Text = "Autorzy:";
			this.labelAutorzy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// linkLabelTelnoza
			// 
			this.linkLabelTelnoza.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.linkLabelTelnoza.Location = new System.Drawing.Point(267, 104);
			this.linkLabelTelnoza.Name = "linkLabelTelnoza";
			this.linkLabelTelnoza.Size = new System.Drawing.Size(128, 16);
			this.linkLabelTelnoza.TabIndex = 11;
			this.linkLabelTelnoza.TabStop = true;
			this.linkLabelTelnoza.Text = "Tomasz Wiśniewski";
			this.linkLabelTelnoza.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabelTelnoza.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
			// 
			// labelTemat
			// 
			this.labelTemat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelTemat.Location = new System.Drawing.Point(163, 56);
			this.labelTemat.Name = "labelTemat";
			this.labelTemat.Size = new System.Drawing.Size(88, 16);
			this.labelTemat.TabIndex = 12;
			this.labelTemat.Text = "Temat:";
			this.labelTemat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelTematProjektu
			// 
			this.labelTematProjektu.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelTematProjektu.ForeColor = System.Drawing.Color.MidnightBlue;
			this.labelTematProjektu.Location = new System.Drawing.Point(267, 56);
			this.labelTematProjektu.Name = "labelTematProjektu";
			this.labelTematProjektu.Size = new System.Drawing.Size(144, 32);
			this.labelTematProjektu.TabIndex = 13;
			this.labelTematProjektu.Text = "A9. Kodek słownikowy Modyfikacja LZW";
			this.labelTematProjektu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// linkLabelNorrivio
			// 
			this.linkLabelNorrivio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.linkLabelNorrivio.Location = new System.Drawing.Point(267, 144);
			this.linkLabelNorrivio.Name = "linkLabelNorrivio";
			this.linkLabelNorrivio.Size = new System.Drawing.Size(88, 16);
			this.linkLabelNorrivio.TabIndex = 15;
			this.linkLabelNorrivio.TabStop = true;
			this.linkLabelNorrivio.Text = "Lewandowski Marek";
			this.linkLabelNorrivio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabelNorrivio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
			// 
			// linkLabelObvelix
			// 
			this.linkLabelObvelix.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.linkLabelObvelix.Location = new System.Drawing.Point(267, 168);
			this.linkLabelObvelix.Name = "linkLabelObvelix";
			this.linkLabelObvelix.Size = new System.Drawing.Size(128, 16);
			this.linkLabelObvelix.TabIndex = 16;
			this.linkLabelObvelix.TabStop = true;
			this.linkLabelObvelix.Text = "Zieliński Michał";
			this.linkLabelObvelix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabelObvelix.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
			// 
			// pictureBoxSudoku
			// 
			this.pictureBoxSudoku.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxSudoku.Image")));
			this.pictureBoxSudoku.Location = new System.Drawing.Point(22, 56);
			this.pictureBoxSudoku.Name = "pictureBoxSudoku";
			this.pictureBoxSudoku.Size = new System.Drawing.Size(121, 191);
			this.pictureBoxSudoku.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxSudoku.TabIndex = 0;
			this.pictureBoxSudoku.TabStop = false;
			// 
			// About
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(412, 274);
			this.ControlBox = false;
			this.Controls.Add(this.linkLabelObvelix);
			this.Controls.Add(this.linkLabelNorrivio);
			this.Controls.Add(this.labelTematProjektu);
			this.Controls.Add(this.labelTemat);
			this.Controls.Add(this.linkLabelTelnoza);
			this.Controls.Add(this.labelAutorzy);
			this.Controls.Add(this.labelProwadzacy);
			this.Controls.Add(this.linkLabelSelvizo);
			this.Controls.Add(this.linkLabelLandelin);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.pictureBoxSudoku);
			this.Controls.Add(this.labelSubject);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSudoku)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Help
		/// <summary>
		/// Finds the clicked label by comparing the sender by reference against each field, then
		/// starts the matching mailto URI, which Process.Start hands to the default mail program. A
		/// sender that matches no field does nothing. A new link label needs its own branch here as
		/// well as its LinkClicked subscription in InitializeComponent.
		/// </summary>
		private void linkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel ll = (LinkLabel)sender;
			if (ll == linkLabelTelnoza)
			{
				Process.Start("mailto:twisniewski@university.example");
				return;
			}
			if (ll == linkLabelNorrivio)
			{
				Process.Start("mailto:mlewandowski@students.example");
				return;
			}
			if (ll == linkLabelObvelix)
			{
				Process.Start("mailto:mzielinski@students.example");
				return;
			}
			if (ll == linkLabelSelvizo)
			{
				Process.Start("mailto:jkowalski@mail.example");
				return;
			}
			if (ll == linkLabelLandelin)
			{
				Process.Start("mailto:anowak@students.example"); 
				return;
			}
		}
		#endregion

	}
}
