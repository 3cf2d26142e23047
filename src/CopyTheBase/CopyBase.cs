/*
 * Dialog that copies one data source under a new name. It copies the source's file under
 * StartPath, and the files in the source's same-named folder into a new folder named after the
 * copy. The caller passes the known names and reads AddName after an OK result.
 */
using System;
using View;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace CopyTheBase
{
	public class CopyBase : System.Windows.Forms.Form
	{
		/// <summary>
		/// LoadedBase must contain a null entry after the last name, since the loop stops only at
		/// the first null. The entry at index select, if reached, replaces the first name as the
		/// preselected source.
		/// </summary>
		public  CopyBase(string StartPath,string[] LoadedBase,int select)
		{
			InitializeComponent();
			this.StartPath=StartPath;
			this.LoadedBase=LoadedBase;
			comboBox1.Text=LoadedBase[0];
			textBox1.Text=LoadedBase[0];
			selectBase=LoadedBase[0];
			for (byte i=0;LoadedBase[i]!=null;i++)
			{
				comboBox1.Items.AddRange(new Object[]{LoadedBase[i]});
				if (i==select)
				{
					comboBox1.Text=LoadedBase[i];
					textBox1.Text=LoadedBase[i];
					selectBase=LoadedBase[i];
				}
			}
		}
		#region Declaration
		private string[] LoadedBase=new String[51];
		private string StartPath;
		private string addName;
		private string selectBase;
		public string AddName
		{
			get{return addName;}
		}
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.Container components = null;
		#endregion	

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CopyBase));
			this.label3 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(32, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 18;
			this.label3.Text = "Копируемая база";
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(32, 72);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(256, 21);
			this.comboBox1.TabIndex = 17;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(184, 16);
			this.label2.TabIndex = 16;
			this.label2.Text = "Новое имя копии";
			// 
			// button2
			// 
			this.button2.Enabled = false;
			this.button2.Location = new System.Drawing.Point(176, 144);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(112, 24);
			this.button2.TabIndex = 15;
			this.button2.Text = "Копировать";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(32, 144);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(112, 24);
			this.button1.TabIndex = 14;
			this.button1.Text = "Отмена";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(64, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(256, 32);
			this.label1.TabIndex = 13;
			this.label1.Text = "Введите новое имя источника данных не совпадающее с уже ранее существующими.";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(32, 112);
			this.textBox1.MaxLength = 20;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(256, 20);
			this.textBox1.TabIndex = 12;
			this.textBox1.Text = "";
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 40);
			this.pictureBox1.TabIndex = 11;
			this.pictureBox1.TabStop = false;
			// 
			// CopyBase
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
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "CopyBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Копирование источника данных";
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// The button stays disabled after a click until the text changes again. When the name is
		/// rejected, a name equal to the selected source just closes the dialog without an OK
		/// result; any other name shows the name-exists warning in label2.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			button2.Enabled=false;
			ViewText View=new ViewText();
			textBox1.Text=View.DeleteSymbol(textBox1.Text);
			if ((!View.IncludSubString(LoadedBase,textBox1.Text))&&(textBox1.Text!=""))
			{
				FileInfo f = new FileInfo(StartPath+"\\"+View.SetName(selectBase));
				f.CopyTo(StartPath+"\\"+View.SetName(textBox1.Text));
				try
				{
					DirectoryInfo folder=new DirectoryInfo(StartPath+"\\"+textBox1.Text);
					folder.Create();
				}
				catch{}
				try
				{
					DirectoryInfo dir=new DirectoryInfo(StartPath+"\\"+selectBase); 
					FileInfo[] files = dir.GetFiles("*.*"); 
					// The first file that fails to copy ends the loop, so later files are skipped.
					// Errors creating the folder or listing the source folder are ignored.
					foreach(FileInfo file in files)
					{
						try
						{
							file.CopyTo(StartPath+"\\"+textBox1.Text+"\\"+file.Name);
						}
						catch
						{break;}
					}	
				}
				catch{}
				Form.ActiveForm.DialogResult=DialogResult.OK;
				addName=this.textBox1.Text;
				Form.ActiveForm.Close();
			}
			else
				if (textBox1.Text==selectBase)Form.ActiveForm.Close();
				else label2.Text="Такое имя уже существует!";
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			button2.Enabled=true;
			if (textBox1.Text=="")button2.Enabled=false;
			else 
				{
					label2.Text="Новое имя копии";
					button2.Enabled=true;
				}
		}

		/// <summary>
		/// Selecting a source both retargets the copy and prefills the new-name box with that same
		/// name.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			selectBase=comboBox1.Text;
			textBox1.Text=comboBox1.Text;
		}
	}
}
