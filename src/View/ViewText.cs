/*
 * Helpers for the program's string work: stripping and adding the ".mdb" extension, cutting a file
 * name from a path, removing characters not allowed in file names, picking Russian word forms for
 * a count, splitting and joining '*'-separated text, adding ORDER BY clauses, and editing
 * null-terminated string arrays of up to 51 entries. The only shared state is the deleted index,
 * which EditMass writes and DeletedLine reads, so read the property after calling EditMass.
 */
using System.IO;  // класс для работы с файлами
namespace View
{
	public class ViewText
	{
		/// <summary>
		/// Written only by EditMass when it finds a match; otherwise it keeps its earlier value.
		/// </summary>
		private byte delBaseLine; // номер удаляемой записи из центрального массива
		//конструктор класса
		public ViewText()
		{
		}
		//------------------------------------------------------------------
		//свойства класса
		public byte DeletedLine // cвойство доступа номера удаляемой записи из центрального массива
		{
			get
			{
				return delBaseLine;
			}
		}
		//методы класса
		public string GetName(string FileName) // убирает расширение '.mdb'
		{
			string s = "";
			if(FileName != "" && FileName != null)
			{
				// Stops at the first dot, so "base.mdb" gives "base" and "a.b.mdb" gives "a".
				for(byte i = 0;i < FileName.Length && FileName[i] != '.';i++)
					s = s + FileName[i];
			}
			return s;
		}
		public string SetName(string Name) // добавляет расширения '.mdb'
		{
			return Name + ".mdb";
		}
		public string[] SetNameMass(string[] Name) // добавляет расширения '.mdb' массиву строк
		{
			// The result always has 51 slots; unused slots stay null.
			string[] s = new string[51];
			for(byte i = 0;i < Name.Length && Name[i] != null;i++)
			{
				try
				{
					// An input longer than 51 entries throws here, and the catch ends the copy.
					s[i] = Name[i] + ".mdb";
				}
				catch
				{
				break;}
			}
			return s;
		}
		public string GetFileName(string FilePath) // вытаскивает с полного пути только название файла
		{
			string s = "";
			if(FilePath != "")
			{
				// Walks backwards to the last backslash, so "C:\\Data\\base.mdb" gives "base.mdb";
				// a path with no backslash comes back whole.
				for(int i = FilePath.Length - 1;i >= 0 && FilePath[i] != '\\';i--)
					s = FilePath[i] + s;
			}
			return s;
		}
		public string DeleteSpace(string InitialString) // убирает все пробелы и недопустимые символы из строки
		{
			string s = "";
			if(InitialString != "")
			{
				for(int i = 0;i < InitialString.Length;i++)
					if(InitialString[i] != ' ' && InitialString[i] != '*' && InitialString[i] != '\\' &&
						InitialString[i] != '/' && InitialString[i] != ':' && InitialString[i] != '?' &&
						InitialString[i] != '|' && InitialString[i] != '"' && InitialString[i] != '<' &&
						InitialString[i] != '>')
						s = s + InitialString[i];
			}
			return s;
		}
		public string newFileName(string FileName, byte number) // добавляет к строке число 
		{
			string s = "";
			string s1 = "";
			int j = FileName.Length - 1;
			// Expects at least one dot; s1 collects the extension after the last dot.
			for(;FileName[j] != '.';j--)
				s1 = FileName[j] + s1;
			s1 = "." + s1;
			j--;
			for(;j >= 0;j--)
				s = FileName[j] + s;
			if(number == 1)
				s = s + "1" + s1;
			else
				s = s.Substring(0,s.Length - (number - 1).ToString().Length) + number.ToString() + s1;
			return s;
		}
		public string FormatTextView(string Text, int num) // выбор слова для показа в зависимости от колличества
		{
			if(num <= 20)
			{
				if(num == 1)
					switch(Text)
					{
						case "запись":
							return "запись";
						case "представительница":
							return "представительница";
						case "день":
							return "день";
					}
				if(num >= 2 && num <= 4)
					switch(Text)
					{
						case "запись":
							return "записи";
						case "представительница":
							return "представительницы";
						case "день":
							return "дня";
					}
				if(num >= 5 && num <= 20 || num == 0)
					switch(Text)
					{
						case "запись":
							return "записей";
						case "представительница":
							return "представительниц";
						case "день":
							return "дней";
					}
			}
			else
			{
				// Keeps the last two digits if they are below 20, else the last digit: 112 becomes
				// 12 ("записей"), 21 becomes 1 ("запись"), 25 becomes 5.
				num = num % 100 < 20 ? num % 100 : num % 10;
				if(num == 1)
					switch(Text)
					{
						case "запись":
							return "запись";
						case "представительница":
							return "представительница";
						case "день":
							return "день";
					}
				if(num >= 2 && num <= 4)
					switch(Text)
					{
						case "запись":
							return "записи";
						case "представительница":
							return "представительницы";
						case "день":
							return "дня";
					}
				if(num >= 5 && num <= 19 || num == 0)
					switch(Text)
					{
						case "запись":
							return "записей";
						case "представительница":
							return "представительниц";
						case "день":
							return "дней";
					}
			}
			// Unknown words, and counts matching no branch, return the text unchanged.
			return Text;
		}
		public string[] ByWord(string line, char divChar) // разбивает строку по символу
		{
			// Holds at most 51 parts. Empty parts between two separators are kept, but a trailing
			// separator adds nothing: "a*b*" gives "a", "b".
			string[] words = new string[51];
			string s = "";
			byte i1 = 0;
			for(int i = 0;i <= line.Length - 1;i++)
			{
				if(line[i] == divChar)
				{
					words[i1] = s;
					i1++;
					s = "";
				}
				else
					s = s + line[i];
			}
			if(s != "")
				words[i1] = s;
			return words;
		}
		public string LinkupWords(string[] words) // связывает массив строк в единую строку
		{
			string s = "";
			for(int i = 0;i < words.Length && words[i] != null;i++)
				s = s + words[i] + "*";
			return s;
		}
		public bool IncludSubString(string[] Data, string subString) // проверка наличие подстроки в массиве
		{
			// Checks at most indices 0–50, stops at the first null, and needs an exact match.
			for(byte i = 0;i < Data.Length && i <= 50 && Data[i] != null;i++)
				if(Data[i] == subString)
					return true;
			return false;
		}
		public string AddCommand(string comnd,bool NoSort, bool IncreaseSort, byte ObjectSort) // формирует строку запроса
		{
			if(NoSort)
				return comnd;
			// 0 sorts by Person, 1 by making, 2 by DateOfBirth; any other value leaves the command
			// unsorted.
			switch(ObjectSort)
			{
				case 0:
					if(IncreaseSort)
						return comnd + " ORDER BY Person";
					else
						return comnd + " ORDER BY Person DESC";
				case 1:
					if(IncreaseSort)
						return comnd + " ORDER BY making";
					else
						return comnd + " ORDER BY making DESC";
				case 2:
					if(IncreaseSort)
						return comnd + " ORDER BY DateOfBirth";
					else
						return comnd + " ORDER BY DateOfBirth DESC";
			}
			return comnd;
		}
		public string[] RemoverMass(string[] StartMass, string oldName, string newName) // заменяет старую строку в массиве на новую
		{
			try
			{
				// Changes the array in place and replaces only the first match. If no null ends
				// the array, the index overflow is caught and the array is returned unchanged.
				for(byte i = 0;StartMass[i] != null;i++)
					if(StartMass[i] == oldName)
					{
						StartMass[i] = newName;
						return StartMass;
					}
			}
			catch{}
			return StartMass;
		}
		public string[] EditMass(string[] StartMass, string Name) // удаляет строку из массива
		{
			try
			{
				for(byte i=0;StartMass[i] != null;i++)
					if(StartMass[i] == Name)
					{
						// Example: removing "b" from {"a","b","c",null} sets the index to 1 and
						// shifts left to {"a","c",null,null}.
						delBaseLine = i;
						for(;i + 1 < StartMass.Length && StartMass[i+1] != null;i++)
							StartMass[i] = StartMass[i+1];
						// Clears the last filled slot after the shift, so the array stays
						// null-terminated.
						StartMass[i] = null;
						return StartMass;
					}
			}catch{}
			return StartMass;
		}
		public string DeleteSymbol(string line) // удаляет недопустимые в имени файла символы
		{
			string s="";
			// Like DeleteSpace, but spaces are kept.
			for(int i=0;i <= line.Length - 1;i++)
			{
				switch(line[i])
				{
					case '\\':
						break;
					case '/':
						break;
					case ':':
						break;
					case '*':
						break;
					case '?':
						break;
					case '"':
						break;
					case '<':
						break;
					case '>':
						break;
					case '|':
						break;
					default:
						s = s + line[i];
						break;
				}
			}
			return s;
		}
		public string SetFolder(string Path, string StartPath) // возвращает строку пути к файлу в папке программы
		{
			try
			{
				string s="";
				for(int i=0;i < Path.Length;i++)
					if(Path[i] != '\\')
						s = s + Path[i];
					else
					{
						// A segment is checked only when a backslash follows it. "D:\\X\\NoteBook
						// XP\\Data\\a.mdb" with StartPath "C:\\P" gives "C:\\P\\Data\\a.mdb".
						if(s == "NoteBook XP")
							return StartPath + Path.Substring(i,Path.Length - i);
						s = "";
					}
			}catch{}
			return Path;
		}
		public string[,] MoveLineMessage(string[,] Mass) // сдвигает строки из массива напоминаний вверх
		{
			string[,] s = new string[15,2];
			// Row i takes row i+1, so row 0 is dropped and the last row stays null. Copying stops
			// at the first row whose column 0 is null.
			for(byte i=0;i < 14 && Mass[i,0] != null;i++)
			{
				s[i,0] = Mass[i + 1,0];
				s[i,1] = Mass[i + 1,1];
			}
			return s;
		}
	}
}
