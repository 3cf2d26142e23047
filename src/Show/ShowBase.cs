/*
 * Loads records from database files through the Jet OLE DB provider into in-memory tables, and
 * builds a birthday reminder view. LoadData opens each named file in turn and runs the query in
 * strSQL. It appends every row to baseTable and its person name to basePerson, and records row
 * totals and a women count in position; callers then read the results through the properties.
 * ThisTime uses only PathToData from that state: it queries each given file for birth dates, works
 * out days left and the age reached, and returns a view sorted by days left and filtered by a
 * limit.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Show
{
	/// <summary>
	/// LoadData adds to size, countWomen and both tables. position row 0 holds the totals, and rows
	/// 1 onward hold one entry per file that loaded.
	/// </summary>
	public class ShowBase
	{
		//Путь к данным
		private string PathToData;

		//Строка по умолчанию
		private string strSQL = "SELECT * FROM nb";

		//Размер базы
		private int size = 0;

		//выдача данных таблицы
		DataTable baseTable = new DataTable("nb"); 
		
		//Выдача данных о людях для сохранения
		DataTable basePerson = new DataTable("nb"); 

		//Счётчик количества Женщин
		private int countWomen = 0;

		//Позиции начала списка файлов в базе таблицы ([столбец][строка]) (0 - записей, 1 - женщин)
		private int[,] position = new int[51,2];

		//Указывает на то что хотябы одна база загрузилась
		private bool findAnyBase = false;
		

		//Коструктор
		public ShowBase(string PathToData) { this.PathToData = PathToData; }
		
		//Конструктор перегруженный
		public ShowBase(string PathToData, string SQLCommand)
		{
			//Установка
			this.PathToData = PathToData;
			// The replacement query must still return every column LoadData reads by name (Person,
			// DateOfBirth, making, value0 to value12, Foto, Poul). Otherwise reading a row throws,
			// and that file is skipped.
			strSQL = SQLCommand;
		}

		//Любая база открылась
		public bool FindAnyBase { get { return findAnyBase; } }

		//размер базы
		public int SizeBase{ get{ return size; } }

		//Позиции файлов в таблице
		public int[,] Position{ get{ return position; } }

		//Вывод базы
		public DataTable ViewBase{ get{ return baseTable; } }
 
		//Вывод имён в базе
		public DataTable ViewBaseToWrite{ get{ return basePerson; } }



		//Загрузка данных в массив (перегружен)
		public void LoadData(string[] SoursData)
		{
			//Создаём столбцы таблицы
			//------------------------------------------------------------------------------------

			string FoldFoto = "Файл с фото";

			//Обнуление
			findAnyBase = false;

/////////Только имена
			//Колонка №1
			DataColumn tableColumnID    = new DataColumn();
			// basePerson gets only this column. The tables are fields, so a second LoadData call
			// on the same object adds a column of the same name again, and the column collection
			// rejects it with an exception.
			tableColumnID.DataType      = Type.GetType("System.String");
			tableColumnID.ColumnName    = "Личность";
			tableColumnID.ReadOnly      = false;
			tableColumnID.AllowDBNull   = false;
			tableColumnID.Unique        = false;

			//Добавляем только одну персону(для экономии ресурсов)
			basePerson.Columns.Add(tableColumnID);
/////////Конец

			//Колонка №1 (Имя персоны)
			tableColumnID            	= new DataColumn();
			// A fresh DataColumn is needed here, because one that already belongs to basePerson
			// cannot also be added to baseTable.
			tableColumnID.DataType      = Type.GetType("System.String");
			tableColumnID.ColumnName    = "Личность";
			tableColumnID.ReadOnly      = false;
			tableColumnID.AllowDBNull   = false;
			tableColumnID.Unique        = false;

			//Колонка №2 (Дата рождения)
			DataColumn tableColumnDateOfBirth         = new DataColumn();
			tableColumnDateOfBirth.DataType           = Type.GetType("System.String");
			tableColumnDateOfBirth.ColumnName         = "Дата рождения";
			tableColumnDateOfBirth.Unique             = false;

			//Колонка №3 (Запись сделана)
			DataColumn tableColumnAccount               = new DataColumn();
			tableColumnAccount.DataType                 = Type.GetType("System.String");
			tableColumnAccount.ColumnName               = "Запись сделана";
			tableColumnAccount.DefaultValue             = null;
			tableColumnAccount.Unique                   = false;

			//Запись №4
			DataColumn tableColumnName_1          = new DataColumn();
			// Columns with no DataType set use the DataColumn default, string, like the typed
			// ones.
			tableColumnName_1.ColumnName          = "имя1";
			tableColumnName_1.DefaultValue        = "";
			tableColumnName_1.AllowDBNull         = true;

			//Запись №5
			DataColumn tableColumnValue_1   = new DataColumn();
			tableColumnValue_1.ColumnName         = "значение1";
			tableColumnValue_1.DefaultValue       = "";
			tableColumnValue_1.AllowDBNull        = true;

			//Запись №6
			DataColumn tableColumnName_2          = new DataColumn();
			tableColumnName_2.ColumnName          = "имя2";
			tableColumnName_2.DefaultValue        = "";
			tableColumnName_2.AllowDBNull         = true;

			//Запись №7
			DataColumn tableColumnValue_2   = new DataColumn();
			tableColumnValue_2.ColumnName         = "значение2";
			tableColumnValue_2.DefaultValue       = "";
			tableColumnValue_2.AllowDBNull        = true;

			//Запись №8
			DataColumn tableColumnName_3          = new DataColumn();
			tableColumnName_3.ColumnName          = "имя3";
			tableColumnName_3.DefaultValue        = "";
			tableColumnName_3.AllowDBNull         = true;

			//Запись №9
			DataColumn tableColumnValue_3   = new DataColumn();
			tableColumnValue_3.ColumnName         = "значение3";
			tableColumnValue_3.DefaultValue       = "";
			tableColumnValue_3.AllowDBNull        = true;

			//Запись №10
			DataColumn tableColumnName_4          = new DataColumn();
			tableColumnName_4.ColumnName          = "имя4";
			tableColumnName_4.DefaultValue        = "";
			tableColumnName_4.AllowDBNull         = true;

			//Запись №11
			DataColumn tableColumnValue_4   = new DataColumn();
			tableColumnValue_4.ColumnName         = "значение4";
			tableColumnValue_4.DefaultValue       = "";
			tableColumnValue_4.AllowDBNull        = true;

			//Запись №12
			DataColumn tableColumnName_5          = new DataColumn();
			tableColumnName_5.ColumnName          = "имя5";
			tableColumnName_5.DefaultValue        = "";
			tableColumnName_5.AllowDBNull         = true;

			//Запись №13
			DataColumn tableColumnValue_5   = new DataColumn();
			tableColumnValue_5.ColumnName         = "значение5";
			tableColumnValue_5.DefaultValue       = "";
			tableColumnValue_5.AllowDBNull        = true;

			//Запись №14
			DataColumn tableColumnName_6          = new DataColumn();
			tableColumnName_6.ColumnName          = "имя6";
			tableColumnName_6.DefaultValue        = "";
			tableColumnName_6.AllowDBNull         = true;

			//Запись №15
			DataColumn tableColumnValue_6   = new DataColumn();
			tableColumnValue_6.ColumnName         = "значение6";
			tableColumnValue_6.DefaultValue       = "";
			tableColumnValue_6.AllowDBNull        = true;

			//Зетка
			DataColumn tableColumnText            = new DataColumn();
			tableColumnText.ColumnName            = "текст";
			tableColumnText.DefaultValue          = "";
			tableColumnText.AllowDBNull           = true;

			//Фото
			DataColumn tableColumnPhoto             = new DataColumn();
			tableColumnPhoto.DataType               = Type.GetType("System.String");
			tableColumnPhoto.ColumnName             = FoldFoto;
			tableColumnPhoto.ReadOnly               = false;
			// AllowDBNull is false here, but the loader stores only ToString() results, and a
			// database null becomes an empty string, so rows added by LoadData keep the rule.
			tableColumnPhoto.AllowDBNull            = false;
			tableColumnPhoto.Unique                 = false;
		
			//Пол
			DataColumn tableColumnPoul            = new DataColumn();
			tableColumnPoul.DataType              = Type.GetType("System.String");
			tableColumnPoul.ColumnName            = "Poul";
			tableColumnPoul.ReadOnly              = false;
			tableColumnPoul.AllowDBNull           = false;
			tableColumnPoul.Unique                = false;



			//Добавляем заполненые столбцы в массив данных
			baseTable.Columns.Add(tableColumnID);

			// The order of these Add calls sets the column order callers see through ViewBase.
			baseTable.Columns.Add(tableColumnDateOfBirth);

			baseTable.Columns.Add(tableColumnAccount);
			baseTable.Columns.Add(tableColumnName_1);
			baseTable.Columns.Add(tableColumnValue_1);
			baseTable.Columns.Add(tableColumnName_2);
			baseTable.Columns.Add(tableColumnValue_2);
			baseTable.Columns.Add(tableColumnName_3);
			baseTable.Columns.Add(tableColumnValue_3);
			baseTable.Columns.Add(tableColumnName_4);
			baseTable.Columns.Add(tableColumnValue_4);
			baseTable.Columns.Add(tableColumnName_5);
			baseTable.Columns.Add(tableColumnValue_5);
			baseTable.Columns.Add(tableColumnName_6);
			baseTable.Columns.Add(tableColumnValue_6);
			baseTable.Columns.Add(tableColumnText);
			baseTable.Columns.Add(tableColumnPhoto);
			baseTable.Columns.Add(tableColumnPoul);




			//Заполнение столбцов данными
			//------------------------------------------------------------------------------------
			
			byte Count = 1;
	
			//Закачка нескольких файлов
			for(byte i = 0; SoursData[i] != null;i++)
			{
				//Заполнение данными
				System.Data.OleDb.OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;data source = " + PathToData + @"\" + SoursData[i]);

				//Обработка исключений	
				try
				{
					// SoursData must hold a null after its last name: the loop stops only there,
					// and running past the array end throws outside this try. Each file gets its
					// own connection, with its name joined to PathToData by a backslash. If
					// opening or reading fails, the catch closes the connection and moves on to
					// the next name.
					myConnection.Open();
	
					System.Data.OleDb.OleDbCommand myCommand = new OleDbCommand(strSQL, myConnection);
					System.Data.OleDb.OleDbDataReader myReader = myCommand.ExecuteReader();


					//Переносим данные в массив для обработки во время чтения
					while (myReader.Read())
					{
						string str = "";

						//Данные из таблицы
						DataRow tableRow1 = baseTable.NewRow();

						// Source columns map in pairs: value1 and value2 fill имя1 and значение1,
						// and so on up to value11 and value12 for the sixth pair. value0 goes to
						// текст.
						tableRow1["Личность"]       = myReader["Person"].ToString();
						tableRow1["Дата рождения"]  = myReader["DateOfBirth"].ToString();
						tableRow1["Запись сделана"] = myReader["making"].ToString();
						tableRow1["имя1"]           = myReader["value1"].ToString();
						tableRow1["значение1"]      = myReader["value2"].ToString();
						tableRow1["имя2"]           = myReader["value3"].ToString();
						tableRow1["значение2"]      = myReader["value4"].ToString();
						tableRow1["имя3"]           = myReader["value5"].ToString();
						tableRow1["значение3"]      = myReader["value6"].ToString();
						tableRow1["имя4"]           = myReader["value7"].ToString();
						tableRow1["значение4"]      = myReader["value8"].ToString();
						tableRow1["имя5"]           = myReader["value9"].ToString();
						tableRow1["значение5"]      = myReader["value10"].ToString();
						tableRow1["имя6"]           = myReader["value11"].ToString();
						tableRow1["значение6"]      = myReader["value12"].ToString();
						tableRow1["текст"]          = myReader["value0"].ToString();
						tableRow1[FoldFoto]         = myReader["Foto"].ToString();
						// The raw Poul text is kept so that rows whose value is exactly W are
						// counted into countWomen.
						str                         = myReader["Poul"].ToString();
						tableRow1["Poul"]           = str;

						//Считаем женщин
						if (str == "W") countWomen++;

						baseTable.Rows.Add(tableRow1);
						
						//Записываем личность для записи в файл
						DataRow tableRow2 = basePerson.NewRow();
						tableRow2["Личность"]       = myReader["Person"].ToString();
						basePerson.Rows.Add(tableRow2);

						// size counts rows over all files read so far, not per file.
						size++;
					}

					myReader.Close();
					myConnection.Close();

					//Записываем позиции файлов в таблице
					position[Count,0] = size;
					// Count starts at 1 and advances only for a file read to the end. Column 0
					// holds the running row total after that file, and column 1 holds its index in
					// SoursData. E.g. files of 3 and 2 rows with a failing one between give
					// position[1] = {3, 0} and position[2] = {5, 2}.
					position[Count,1] = i;


					Count++;

					//Хотябы одна база создалась
					findAnyBase = true;
				}
				catch
				{
					// Rows read before a failure stay in both tables and in size, but that file
					// gets no position entry and does not set findAnyBase.
					myConnection.Close();
				}
			}

			//Обновляем информацию
			position[0,0] = size;
			// Row 0 holds the totals: all rows read and all rows marked W.
			position[0,1] = countWomen;
		}



		//Дни от сегодняшнего дня
		public System.Data.DataView ThisTime(string[] Base, System.DateTime TimeNow, byte rememdeDay)
		{
			// A new table is built on every call, so repeated calls do not add to each other.
			DataTable TimeTable = new DataTable("nb");

			DataColumn ColumnFIO            = new DataColumn();
			ColumnFIO.DataType              = Type.GetType("System.String");
			ColumnFIO.ColumnName            = "Личность";
			ColumnFIO.AllowDBNull           = false;
			ColumnFIO.Unique                = false;
		
			DataColumn ColumnDayOfBirth       = new DataColumn();
			ColumnDayOfBirth.DataType         = Type.GetType("System.DateTime");
			ColumnDayOfBirth.ColumnName       = "Дата рождения";
			ColumnDayOfBirth.AllowDBNull      = true;
			ColumnDayOfBirth.Unique           = false;

			DataColumn ColumnRemainderDay     = new DataColumn();
			ColumnRemainderDay.DataType       = Type.GetType("System.Int16");
			ColumnRemainderDay.ColumnName     = "Дней осталось";
			ColumnRemainderDay.AllowDBNull    = true;
			ColumnRemainderDay.Unique         = false;

			DataColumn ColumnAge              = new DataColumn();
			ColumnAge.DataType                = Type.GetType("System.Int16");
			ColumnAge.ColumnName              = "Исполниться";
			ColumnAge.AllowDBNull             = true;
			ColumnAge.Unique                  = false;


			TimeTable.Columns.Add(ColumnFIO);
			TimeTable.Columns.Add(ColumnDayOfBirth);
			TimeTable.Columns.Add(ColumnRemainderDay);
			TimeTable.Columns.Add(ColumnAge);


			View.ViewText view = new View.ViewText();

			byte Count = 0;

			// A null at index 0 is skipped once, so names may start at index 1; after that the
			// loop runs to the next null, which must exist. Open and the reader are outside any
			// try, so a file that fails to open ends the whole call with its exception.
			if (Base[0] == null) Count ++;

			//Закачка нескольких файлов
			for(;Base[Count] != null;Count++)
			{
				System.Data.OleDb.OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;data source = " + PathToData + @"\" + Base[Count]);
				myConnection.Open();

				// Only rows with a birth date are fetched, so the DateTime cast below never meets
				// a database null.
				System.Data.OleDb.OleDbCommand myCommand = new OleDbCommand("SELECT Person,DateOfBirth FROM nb WHERE DateOfBirth IS NOT NULL", myConnection);
				System.Data.OleDb.OleDbDataReader myReader = myCommand.ExecuteReader();


				//Переносим данные в массив для обработки во время чтения
				while (myReader.Read())
				{
					DateTime BirthdayThisYear;
					DateTime TimeBase;

					DataRow tableRow1 = TimeTable.NewRow();

					//Записываем имя
					tableRow1["Личность"]           = myReader["Person"].ToString();
					
					//Записываем день рождения
					TimeBase                        = (DateTime)myReader["DateOfBirth"];
					// The age starts as the difference of years and is raised by one below when
					// this year's birthday has already passed.
					tableRow1["Дата рождения"]      = TimeBase;

					//Исполнится лет
					tableRow1["Исполниться"]        = TimeNow.Year - TimeBase.Year;

					//29 февраля в невисокосный год считаем 28-м
					bool leapDay = TimeBase.Month == 2 && TimeBase.Day == 29;
					// A 29 February birthday moves to the 28th in a year without that day, so the
					// DateTime constructors below do not throw. E.g. in a non-leap current year it
					// counts as 28 February.
					int thisYearDay = (leapDay && !DateTime.IsLeapYear(TimeNow.Year)) ? 28 : TimeBase.Day;
					int nextYearDay = (leapDay && !DateTime.IsLeapYear(TimeNow.Year + 1)) ? 28 : TimeBase.Day;

					//Подсчитываем дни
					BirthdayThisYear = new DateTime(TimeNow.Year, TimeBase.Month, thisYearDay);

					int RemainderDay;
					
					// Days left is the gap between day-of-year numbers, so the time of day in
					// TimeNow has no effect, and 0 means the birthday is today.
					RemainderDay = BirthdayThisYear.DayOfYear - TimeNow.DayOfYear;
					
					
					//Если не выходит за границы года
					if (RemainderDay >= 0) tableRow1["Дней осталось"] = RemainderDay;
					else
					{
						DateTime EndOfYear = new DateTime(TimeNow.Year, 12, 31);
						DateTime BirthdayNextYear = new DateTime(TimeNow.Year + 1, TimeBase.Month, nextYearDay);
						// A negative gap means the birthday has passed, so the result is the days
						// in this year plus next year's birthday day number, minus today's number.
						// E.g. on day 60 of a 365-day year with the birthday on day 59: 365 + 59 -
						// 60 = 364.
						tableRow1["Дней осталось"] = EndOfYear.DayOfYear + BirthdayNextYear.DayOfYear - TimeNow.DayOfYear;
						//День рождения уже в следующем году
						tableRow1["Исполниться"] = TimeNow.Year + 1 - TimeBase.Year;
					}

					TimeTable.Rows.Add(tableRow1);
					
				}

				myReader.Close();
				myCommand.Dispose();
				myConnection.Close();
			}

			DataView tableDV = new DataView(TimeTable);
			tableDV.Sort = "Дней осталось";
			// The ascending sort puts the nearest birthdays first, and the filter keeps those
			// within rememdeDay days. As a byte it allows 0 to 255, and 0 keeps only today's
			// birthdays.
			tableDV.RowFilter = "[Дней осталось] <= " + rememdeDay;

			return tableDV;
		}
	}
}
