/*
 * A dialog that lets the user pick one of the database names passed in and give it a new name. It
 * renames both the database file and the folder of the same name in the start folder. The caller
 * reads OldName and NewName after the dialog closes with OK, and NewName stays null otherwise. The
 * combo box and the text box stay in step: choosing an entry copies it into the text box and makes
 * it the name to rename.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using View;

namespace RenameBase
{
	/// <summary>
	/// Summary description for Rename.
	/// </summary>
	public class Rename : System.Windows.Forms.Form
	{
		private	PictureBox pictureBox1;
		private string[]	LoadedBase = new string[51];
        private	TextBox	textBox1;
        private	Label	label1;
        private	Button	button1;
        private	Button	button2;
        private	Label	label2;
        /// <summary>
        /// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string	StartPath;
		private string	newName;
		private	string	selectBase;
		private	Label	label3;
		private	ComboBox	comboBox1;

		public	Rename(string StartPath, string[]	LoadedBase, int select)
		{
			InitializeComponent();
			this.StartPath		=	StartPath;
			this.LoadedBase		=	LoadedBase;

			comboBox1.Text		=	LoadedBase[0];
			textBox1.Text		=	LoadedBase[0];
			selectBase			=	LoadedBase[0];
			// Walks the array until its first null, so a null must follow the last name. The entry
			// at index select is preselected, and otherwise the first entry is.
			for	(byte i	= 0; LoadedBase[i] != null; i++)
			{
				comboBox1.Items.AddRange(new object[]
				{LoadedBase[i]});
				if (select == i)
				{
					comboBox1.Text		=	LoadedBase[i];
					textBox1.Text		=	LoadedBase[i];
					selectBase			=	LoadedBase[i];
				}
			}
			textBox1.Select();

		}
		public	string	NewName
		{
			get	{return	newName;}
		}
		public	string	OldName
		{
			get	{return	selectBase	;}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Rename));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 40);
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(32, 112);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(256, 20);
			this.textBox1.TabIndex = 4;
			this.textBox1.Text = "";
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(64, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(256, 32);
			this.label1.TabIndex = 5;
			this.label1.Text = "Введите новое имя источника данных не совпадающее с уже ранее существующими.";
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(32, 144);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(112, 24);
			this.button1.TabIndex = 6;
			this.button1.Text = "Отмена";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(176, 144);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(112, 24);
			this.button2.TabIndex = 7;
			this.button2.Text = "Применить";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(184, 16);
			this.label2.TabIndex = 8;
			this.label2.Text = "Новое имя";
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(32, 72);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(256, 21);
			this.comboBox1.TabIndex = 9;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(32, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "Старое имя";
			// 
			// Rename
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(322, 176);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label3,
																		  this.comboBox1,
																		  this.label2,
																		  this.button2,
																		  this.button1,
																		  this.label1,
																		  this.textBox1,
																		  this.pictureBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Rename";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Переименование источника данных";
			this.ResumeLayout(false);

		}
		#endregion

		private void button2_Click(object sender, System.EventArgs e)
		{
			ViewText	viewT = new ViewText();
			textBox1.Text = viewT.DeleteSymbol(textBox1.Text);
			// The cleaned text must be non-empty and must not be found by IncludSubString among
			// the loaded names before anything is moved.
			if	(!viewT.IncludSubString(LoadedBase, textBox1.Text)&&	textBox1.Text != "")
			{
				// The file path is built through SetName, while the folder uses the bare name.
				FileInfo fi = new FileInfo(StartPath + "\\" + viewT.SetName(selectBase));
				fi.MoveTo(StartPath + "\\" + viewT.SetName(textBox1.Text));
				DirectoryInfo di = new DirectoryInfo(StartPath + "\\" + selectBase);
				// Папки у базы может не быть; если её не перенести, файлу возвращается старое имя
				try
				{
					if	(di.Exists)
						di.MoveTo(StartPath + "\\" + textBox1.Text);
				}
				catch
				{
					fi.MoveTo(StartPath + "\\" + viewT.SetName(selectBase));
					label2.Text = "Папку базы переименовать не удалось!";
					return;
				}
				Form.ActiveForm.DialogResult = DialogResult.OK;
				newName = textBox1.Text;
				Form.ActiveForm.Close();
			}
			else
				if	(textBox1.Text == selectBase)
				Form.ActiveForm.Close();
			else
				label2.Text = "Такое имя уже существует!";
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			// Apply is disabled while the text is empty. Typing any text restores label2's caption
			// after a warning.
			if (textBox1.Text == "")
				button2.Enabled = false;
			else
			{
				label2.Text = "Новое имя";
				button2.Enabled = true;
			}
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			selectBase = comboBox1.Text;
			textBox1.Text = comboBox1.Text;
		}
	}
}
