/*
 * A settings dialog for the advanced search. The caller passes the delay, the base names and the
 * sort options to the constructor, and may then call ListOfBase to fill and pre-tick the base
 * list. Once the dialog closes, the caller reads the choices back through the properties. The
 * Accept button copies the chosen base names into the array that SeatchList returns, using the
 * count ListOfBase left in HaveBase.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SeatchForm
{
	public class SeatchBox : System.Windows.Forms.Form
	{	
		/// <summary>
		/// Number of names ListOfBase added to the checked list. button1_Click walks only this
		/// many, so if ListOfBase was never called it stays 0 and nothing is copied.
		/// </summary>
		int HaveBase = 0;

		#region Arrays
		string[] seatchList = new string[51];
		string[] BaseList = new string[51];
		#endregion

		#region WinForm
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.ComboBox comboBox1;
		#endregion

		private System.ComponentModel.IContainer components;
		
		//Конструктор
		public SeatchBox(int interval, string[] BaseList, bool NoSort, bool IncreaseSeatch, byte ObjectSort)
		{
			// Controls must exist before any setting is written. The delay becomes a step by
			// (interval - 200) / 30 with integer division, e.g. 500 gives 300 / 30 = 10. The
			// result must lie in the control's 1..50 range, so interval must be 230 to 1729, or
			// assigning Value throws.
			InitializeComponent();
			//Автоматический поиск с задержкой
			numericUpDown1.Value = (interval - 200) / 30;
			//Занесение в локальный массив списка имён баз
			this.BaseList = BaseList;
			//Выставляем сортировку
			radioButton5.Checked    = NoSort;
			// The three radio buttons share groupBox4, so checking one clears the others. If both
			// flags are false, radioButton5 has just been unchecked and none is set, which the
			// next step but one fixes by choosing radioButton4.
			radioButton3.Checked    = IncreaseSeatch;
			// radioButton5 is already checked by the designer, so setting it true again raises no
			// CheckedChanged and the combo box must be disabled here.
			if (NoSort) comboBox1.Enabled = false;
			if (!NoSort && !IncreaseSeatch) radioButton4.Checked = true;
			//Поиск по объекту
			switch(ObjectSort)
			{
				// Only 0 to 2 match a combo item; 3 to 5 clear the text, and any other value
				// leaves the box untouched.
				case 0: 
					comboBox1.Text = "По имени";
					break;
				case 1:
					comboBox1.Text = "По дате создания";
					break;
				case 2:
					comboBox1.Text = "По дням рождения";
					break;
				case 3:
					comboBox1.Text = "";
					break;
				case 4:
					comboBox1.Text = "";
					break;
				case 5:
					comboBox1.Text = "";
					break;
			}
		}
		
		//Сортировка по объекту
		public byte ObjectSort { get { return (byte)comboBox1.SelectedIndex; } }
		
		//Автоматический поиск и задержка поиска
		public int TimerDelay { get { return (int)numericUpDown1.Value; } }

		//Набор строк для поиска
		public string[] SeatchList { get { return seatchList; } }
		
		//Без сортировки
		public bool NoSort {  get { return radioButton5.Checked; } }

		//Сортировка в обратном порядке
		public bool IncreaseSort { get { return radioButton3.Checked; } }

		//Слово целиком или часть слова
		public bool SeatchWord { get { return radioButton1.Checked; } set { if (value) radioButton1.Checked = true; else radioButton2.Checked = true; } }
		
		//Использовать поиск при вводе
		public bool UseSeatch { get { return !checkBox1.Checked; } set { checkBox1.Checked = !value; } }
        
        //Очистка ресурсов, занятых приложением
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

		#region Создание формы
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SeatchBox));
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.button2 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(480, 40);
            this.label2.TabIndex = 2;
            this.label2.Text = "Поиск производиться автоматически на главной форме приложения в соответствии с ни" +
                "же указанными установками.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.radioButton2,
                                                                                    this.radioButton1});
            this.groupBox1.Location = new System.Drawing.Point(8, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(236, 112);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ищете";
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(16, 64);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(168, 16);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "Часть слова";
            // 
            // radioButton1
            // 
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(16, 24);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(176, 24);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Слово целиком";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(80, 40);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(72, 24);
            this.button2.TabIndex = 9;
            this.button2.Text = "Настроить";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(16, 16);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(216, 24);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "Автоматический поиск с задержкой:";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(16, 40);
            this.numericUpDown1.Maximum = new System.Decimal(new int[] {
                                                                           50,
                                                                           0,
                                                                           0,
                                                                           0});
            this.numericUpDown1.Minimum = new System.Decimal(new int[] {
                                                                           1,
                                                                           0,
                                                                           0,
                                                                           0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(48, 20);
            this.numericUpDown1.TabIndex = 5;
            this.numericUpDown1.Value = new System.Decimal(new int[] {
                                                                         1,
                                                                         0,
                                                                         0,
                                                                         0});
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.checkBox2,
                                                                                    this.checkedListBox1});
            this.groupBox2.Location = new System.Drawing.Point(250, 48);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(236, 112);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Где ищем";
            // 
            // checkBox2
            // 
            this.checkBox2.Location = new System.Drawing.Point(8, 88);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(72, 16);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "Везде";
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Location = new System.Drawing.Point(8, 24);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(216, 64);
            this.checkedListBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(269, 280);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(112, 24);
            this.button1.TabIndex = 7;
            this.button1.Text = "Принять";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Location = new System.Drawing.Point(112, 280);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(112, 24);
            this.button3.TabIndex = 8;
            this.button3.Text = "Отмена";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.checkBox1,
                                                                                    this.numericUpDown1,
                                                                                    this.button2});
            this.groupBox3.Location = new System.Drawing.Point(8, 168);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(236, 104);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Поиск";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.comboBox1,
                                                                                    this.radioButton5,
                                                                                    this.radioButton4,
                                                                                    this.radioButton3});
            this.groupBox4.Location = new System.Drawing.Point(250, 168);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(236, 104);
            this.groupBox4.TabIndex = 10;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Сортировка строк";
            // 
            // comboBox1
            // 
            this.comboBox1.Items.AddRange(new object[] {
                                                           "По имени",
                                                           "По дате создания",
                                                           "По дням рождения"});
            this.comboBox1.Location = new System.Drawing.Point(8, 24);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(216, 21);
            this.comboBox1.TabIndex = 4;
            // 
            // radioButton5
            // 
            this.radioButton5.Checked = true;
            this.radioButton5.Location = new System.Drawing.Point(8, 56);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(112, 16);
            this.radioButton5.TabIndex = 2;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = "Не сортировать";
            this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.Location = new System.Drawing.Point(128, 80);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(96, 16);
            this.radioButton4.TabIndex = 1;
            this.radioButton4.Text = "Убывание";
            // 
            // radioButton3
            // 
            this.radioButton3.Location = new System.Drawing.Point(128, 56);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(96, 16);
            this.radioButton3.TabIndex = 0;
            this.radioButton3.Text = "Возростание";
            // 
            // SeatchBox
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(496, 312);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.groupBox4,
                                                                          this.groupBox3,
                                                                          this.button3,
                                                                          this.button1,
                                                                          this.groupBox2,
                                                                          this.groupBox1,
                                                                          this.label2});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SeatchBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Расширенный поиск";
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region Обработчики событий
		private void button2_Click(object sender, System.EventArgs e)
		{
            TestTimerBox.TestTimer testTimer = new TestTimerBox.TestTimer(numericUpDown1.Value);
			if (testTimer.ShowDialog() == DialogResult.OK) numericUpDown1.Value  = testTimer.TimerValue;
		}



		/// <summary>
		/// Adds names in order, stopping at the first null, the array end or after index 50, and
		/// ticks each whose SetName form IncludSubString finds in SeatchList. If all names are
		/// ticked, or there are none, the everywhere box is ticked, which locks the list through
		/// checkBox2_CheckedChanged. An exception ends the loop silently, and HaveBase keeps how
		/// far it got.
		/// </summary>
		public void ListOfBase(string[] SeatchList)
		{
			View.ViewText view = new View.ViewText();

			byte i = 0;

			try
			{
				bool Checked = true;
	
				//Цикл
				for (; i < BaseList.Length && i <= 50 && BaseList[i] != null;i++)
				{
					checkedListBox1.Items.AddRange(new object[]{BaseList[i]});

					if (view.IncludSubString(SeatchList, view.SetName(BaseList[i]))) checkedListBox1.SetItemChecked(i, true);
					else Checked = false;
				}

				//Если проверяли поиск везде выставляем его
				if (Checked) checkBox2.Checked = true;
			}
			catch
			{
			}

			//Устанавливаем итераци переменной
			HaveBase = i;
		}

		/// <summary>
		/// Ticking the everywhere box locks the list and clears its selection. With nothing
		/// selected, SelectedIndex is -1, SetSelected throws and the catch ignores it.
		/// </summary>
		private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{
			//Флаг Выбора
			const bool ItChecked = true;
			
			//Если не выбрано, разлочим список
			if (checkBox2.Checked != ItChecked ) checkedListBox1.Enabled = true;

			//иначе заблочим
			else
			{
				if (checkBox2.Checked == ItChecked)
				{
					checkedListBox1.Enabled = false;

					//Снимает выделения с элемента
					try
					{
						checkedListBox1.SetSelected(checkedListBox1.SelectedIndex,false);
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// With the everywhere box ticked, every one of the first HaveBase names is copied by
		/// index; otherwise only the ticked ones are copied, packed from index 0. Either way
		/// SetName is applied, and the active form's DialogResult is then set to OK.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			View.ViewText view = new View.ViewText();

			//Счётчик количества выбранных значений
			byte i = 0;



			try
			{
				//Если выбраны не все файлы баз
				if (!checkBox2.Checked)
				{
					//Пробегаем по списку файлов
					for (byte b = 0; b < HaveBase; b++)

						//Если есть выбранные файл
						if (checkedListBox1.GetItemChecked(b))
						{
							//Записываем в список
							seatchList[i] = view.SetName(BaseList[b]);
							//Следущее значение
							i++;
						}
				}

				//Иначе записываем все
				else
				{
					//Пробегаем по списку файлов
					for (byte b = 0; b < HaveBase; b++)
						
						//Записываем в список
						seatchList[b] = view.SetName(BaseList[b]);
				}
			}
			catch
			{
			}

			//Делаем выбор
			ActiveForm.DialogResult = DialogResult.OK;
		}

		private void radioButton5_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButton5.Checked) comboBox1.Enabled = false;
			else comboBox1.Enabled = true;
		}
		#endregion
	}
}
