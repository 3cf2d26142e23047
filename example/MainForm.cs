/*
 * Пример вызывающей программы: загружает настройки стартовой папки, показывает записи баз,
 * ищет по ним и открывает диалоги библиотеки.
 */
using System;
using System.Windows.Forms;
using LoadOptions;
using Show;
using View;
using SeatchMachine;
using SeatchForm;
using CopyTheBase;
using RenameBase;

namespace Example
{
	public class MainForm : System.Windows.Forms.Form
	{
		private string StartPath;
		private Options options;
		/// <summary>
		/// Base file names the grid shows, ending at the first null; taken from the options'
		/// start-up list, or from every found base when that list is empty.
		/// </summary>
		private string[] ShownBase;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;

		public MainForm(string StartPath)
		{
			InitializeComponent();
			this.StartPath = StartPath;
			LoadBase();
		}

		[STAThread]
		static void Main(string[] args)
		{
			//Стартовая папка - первый аргумент, иначе папка программы
			Application.Run(new MainForm(args.Length > 0 ? args[0] : Application.StartupPath));
		}

		#region Создание формы
		private void InitializeComponent()
		{
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(8, 8);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(240, 20);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "";
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(256, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(104, 24);
			this.button1.TabIndex = 1;
			this.button1.Text = "Поиск...";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(368, 8);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(104, 24);
			this.button2.TabIndex = 2;
			this.button2.Text = "Копировать...";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(480, 8);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(112, 24);
			this.button3.TabIndex = 3;
			this.button3.Text = "Переименовать...";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// dataGrid1
			// 
			this.dataGrid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.Location = new System.Drawing.Point(8, 40);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(584, 320);
			this.dataGrid1.TabIndex = 4;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 368);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.dataGrid1,
																		  this.button3,
																		  this.button2,
																		  this.button1,
																		  this.textBox1});
			this.Name = "MainForm";
			this.Text = "Адресная книга";
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//Настройки, список баз и записи
		private void LoadBase()
		{
			options = new Options(StartPath);
			options.LoadOptions();
			ShownBase = options.NamesLoadFirstBase;
			// The default options leave the start-up list empty, so its first entry is null and
			// all bases are shown.
			if (ShownBase[0] == null) ShownBase = options.NameBase;
			ShowNotes("SELECT * FROM nb");
		}

		private void ShowNotes(string strSQL)
		{
			// AddCommand appends the saved sort to the query, ShowBase runs it against every base
			// in ShownBase, and binding ViewBase replaces the grid's rows.
			ShowBase show = new ShowBase(StartPath, new ViewText().AddCommand(strSQL, options.NoSort, options.IncreaseSort, options.ObjectSort));
			show.LoadData(ShownBase);
			dataGrid1.DataSource = show.ViewBase;
		}

		//Имена баз без '.mdb'
		private string[] BaseNames()
		{
			ViewText view = new ViewText();
			// The loop copies names up to the first null in NameBase and the remaining slots stay
			// null, so the result ends in null like the lists the dialogs receive in the tests.
			string[] names = new string[51];
			for (byte i = 0; options.NameBase[i] != null; i++)
				names[i] = view.GetName(options.NameBase[i]);
			return names;
		}

		#region Обработчики событий
		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			string strSQL = new Seatch(StartPath, options.SeatchWord, true, false).SeatchWord(textBox1.Text);
			// Empty search text gives an empty query string, so the grid goes back to listing all
			// notes.
			ShowNotes(strSQL != "" ? strSQL : "SELECT * FROM nb");
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			SeatchBox seatchBox = new SeatchBox(options.TimerDeley, BaseNames(), options.NoSort, options.IncreaseSort, options.ObjectSort);
			seatchBox.SeatchWord = options.SeatchWord;
			seatchBox.UseSeatch = options.UseSeath;
			seatchBox.ListOfBase(ShownBase);
			if (seatchBox.ShowDialog() != DialogResult.OK) return;

			//Настройки в порядке, в котором их читает LoadOptions
			string[] lines = {
				new ViewText().LinkupWords(seatchBox.SeatchList),
				options.LoadFirstPix ? "TRUE" : "FALSE",
				options.LoadFirstPixPath,
				(200 + 30 * seatchBox.TimerDelay).ToString(),
				seatchBox.SeatchWord ? "TRUE" : "FALSE",
				seatchBox.UseSeatch ? "TRUE" : "FALSE",
				options.BirthRemember ? "TRUE" : "FALSE",
				options.CauntDayRemember.ToString(),
				seatchBox.NoSort ? "TRUE" : "FALSE",
				seatchBox.IncreaseSort ? "TRUE" : "FALSE",
				options.ExplorerSelectBaseOnBirth ? "TRUE" : "FALSE",
				seatchBox.ObjectSort.ToString(),
				options.ShowBaseFoto ? "TRUE" : "FALSE"};
			// The delay is kept in milliseconds: a box step of 10 is saved as 200 + 30 * 10 = 500,
			// the reverse of how SeatchBox turned 500 into 10. Reloading afterwards applies the
			// new base list and sort.
			options.SetOptions(lines, 12);
			LoadBase();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// The dialogs get names without '.mdb'; only an accepted copy or rename reloads, so
			// the grid then lists the changed files.
			if (new CopyBase(StartPath, BaseNames(), 0).ShowDialog() == DialogResult.OK) LoadBase();
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			if (new Rename(StartPath, BaseNames(), 0).ShowDialog() == DialogResult.OK) LoadBase();
		}
		#endregion
	}
}
