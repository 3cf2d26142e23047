/*
 * Tests for writing, loading, searching, sorting and birthday reminders on small bases made by
 * Helpers.Base. Writing tests change a base through ActionData and read it back through ShowBase,
 * so the columns show where each slot of a note landed. Search and sort tests pass the SQL built
 * by Seatch or ViewText straight to ShowBase, judging the query by the rows it returns.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Action;
using SeatchMachine;
using Show;
using View;
using Xunit;

public class DataTests
{
	// Запись в порядке ToWrite: имя, пол, -, фото, value0 ... value12
	static string[] Note(string name, string poul)
	{
		var note = new string[17];
		note[0] = name;
		note[1] = poul;
		note[3] = "foto.jpg";
		// Slots 4 to 16 hold the name plus their index, so "Анна 4" in a column shows it came from
		// slot 4; slot 2 stays null.
		for (int i = 4; i < 17; i++) note[i] = name + " " + i;
		return note;
	}

	static DataTable Load(string folder, string sql, params string[] bases)
	{
		var show = new ShowBase(folder, sql);
		// Base lists end at a null, as every LoadData call here passes, so the helper appends one.
		show.LoadData(bases.Concat(new string[] { null }).ToArray());
		return show.ViewBase;
	}

	static string[] Names(DataTable table)
	{
		return table.Rows.Cast<DataRow>().Select(r => (string)r["Личность"]).ToArray();
	}

	[Fact]
	public void InsertNoteAddsNotesWithAndWithoutBirthday()
	{
		string folder = Helpers.Folder();
		Helpers.Base(folder, "Friends");
		var data = new ActionData(folder + "\\Friends.mdb");

		Assert.True(data.InsertNote(Note("Анна", "W"), true, new DateTime(1990, 5, 17), new DateTime(2020, 1, 2)));
		// With the birthday flag false the date argument is ignored and the column comes back as
		// an empty string.
		Assert.True(data.InsertNote(Note("Борис", "M"), false, DateTime.Now, new DateTime(2020, 1, 3)));

		DataTable table = Load(folder, "SELECT * FROM nb", "Friends.mdb");
		Assert.Equal(new[] { "Анна", "Борис" }, Names(table));
		DataRow anna = table.Rows[0];
		Assert.Equal(new DateTime(1990, 5, 17).ToString(), anna["Дата рождения"]);
		Assert.Equal(new DateTime(2020, 1, 2).ToString(), anna["Запись сделана"]);
		Assert.Equal("W", anna["Poul"]);
		Assert.Equal("foto.jpg", anna["Файл с фото"]);
		Assert.Equal("Анна 4", anna["текст"]);
		Assert.Equal("Анна 5", anna["имя1"]);
		Assert.Equal("Анна 16", anna["значение6"]);
		Assert.Equal("", table.Rows[1]["Дата рождения"]);
	}

	[Fact]
	public void UpdataEditsTheNoteFoundByItsOldName()
	{
		string folder = Helpers.Folder();
		Helpers.Base(folder, "Friends", "Анна", "W", "1990-05-17", "Борис", "M", "1985-03-01");
		var data = new ActionData(folder + "\\Friends.mdb");

		// The note is found by its old name; the false flag clears its birth date while the other
		// row keeps its own.
		Assert.True(data.Updata(Note("Борис Петров", "M"), "Борис", false, DateTime.Now, new DateTime(2021, 2, 3)));
		DataTable table = Load(folder, "SELECT * FROM nb", "Friends.mdb");
		Assert.Equal(new[] { "Анна", "Борис Петров" }, Names(table));
		Assert.Equal("", table.Rows[1]["Дата рождения"]);
		Assert.Equal(new DateTime(2021, 2, 3).ToString(), table.Rows[1]["Запись сделана"]);
		Assert.Equal("Борис Петров 4", table.Rows[1]["текст"]);
		Assert.Equal(new DateTime(1990, 5, 17).ToString(), table.Rows[0]["Дата рождения"]);

		Assert.True(data.Updata(Note("Борис Петров", "M"), "Борис Петров", true, new DateTime(1986, 4, 5), new DateTime(2021, 2, 3)));
		Assert.Equal(new DateTime(1986, 4, 5).ToString(), Load(folder, "SELECT * FROM nb", "Friends.mdb").Rows[1]["Дата рождения"]);

		// A name that matches no note makes Updata return false.
		Assert.False(data.Updata(Note("Никто", "M"), "Нет такого", false, DateTime.Now, DateTime.Now));
	}

	[Fact]
	public void DeleteNoteRemovesThePersonOnce()
	{
		string folder = Helpers.Folder();
		Helpers.Base(folder, "Friends", "Анна", "W", "", "Борис", "M", "");
		var data = new ActionData(Path.Combine(folder, "Friends.mdb"));

		Assert.True(data.DeleteNote("Борис"));
		Assert.Equal(new[] { "Анна" }, Names(Load(folder, "SELECT * FROM nb", "Friends.mdb")));
		// Deleting the same name again finds nothing and returns false.
		Assert.False(data.DeleteNote("Борис"));
	}

	[Fact]
	public void LoadDataJoinsBasesAndCountsThem()
	{
		string folder = Helpers.Folder();
		Helpers.Base(folder, "A", "Анна", "W", "", "Борис", "M", "");
		Helpers.Base(folder, "B", "Вера", "W", "1970-01-01");

		var show = new ShowBase(folder);
		// The absent Нет.mdb is passed over without failing, and the rows of A and B are joined in
		// list order.
		show.LoadData(new[] { "A.mdb", "Нет.mdb", "B.mdb", null });
		Assert.True(show.FindAnyBase);
		Assert.Equal(new[] { "Анна", "Борис", "Вера" }, Names(show.ViewBase));
		Assert.Equal(new[] { "Анна", "Борис", "Вера" }, Names(show.ViewBaseToWrite));
		Assert.Equal(3, show.SizeBase);
		Assert.Equal(new[,] { { 3, 2 }, { 2, 0 }, { 3, 2 } }, new[,] {
			{ show.Position[0, 0], show.Position[0, 1] },
			{ show.Position[1, 0], show.Position[1, 1] },
			{ show.Position[2, 0], show.Position[2, 1] } });
		Assert.Equal("текст Вера", show.ViewBase.Rows[2]["текст"]);

		// 300 notes in one base exceed what a byte can count, so SizeBase and Position[1,0] must
		// both reach 300.
		Helpers.Base(folder, "C", Enumerable.Range(0, 300).SelectMany(n => new[] { "Имя " + n, "W", "" }).ToArray());
		var big = new ShowBase(folder);
		big.LoadData(new[] { "C.mdb", null });
		Assert.Equal(new[] { 300, 300 }, new[] { big.SizeBase, big.Position[1, 0] });

		var none = new ShowBase(folder);
		none.LoadData(new[] { "Нет.mdb", null });
		Assert.False(none.FindAnyBase);
		Assert.Equal(0, none.ViewBase.Rows.Count);
	}

	[Fact]
	public void SeatchWordFindsNotesThroughShowBase()
	{
		string folder = Helpers.Folder();
		Helpers.Base(folder, "F", "Анна Иванова", "W", "", "Борис", "M", "", "О'Нил", "M", "");
		// In these cases a true second argument makes "Бор" match nothing while "Борис" still
		// matches, and with the third false the fourth keeps women (true) or men (false); an
		// apostrophe in the word still finds "О'Нил".
		Func<bool, bool, bool, string, string[]> find = (onlyWord, all, women, word) =>
			Names(Load(folder, new Seatch(folder, onlyWord, all, women).SeatchWord(word), "F.mdb"));

		Assert.Equal(new[] { "Анна Иванова" }, find(false, true, false, "Иван"));
		Assert.Equal(new[] { "Борис" }, find(false, true, false, "текст Бор"));
		Assert.Empty(find(true, true, false, "Бор"));
		Assert.Equal(new[] { "Борис" }, find(true, true, false, "Борис"));
		Assert.Equal(new[] { "Анна Иванова" }, find(false, false, true, "текст"));
		Assert.Equal(new[] { "Борис", "О'Нил" }, find(false, false, false, "текст"));
		Assert.Empty(find(true, false, true, "Борис"));
		Assert.Equal(new[] { "Борис" }, find(true, false, false, "Борис"));
		Assert.Equal(new[] { "О'Нил" }, find(false, true, false, "О'Н"));
		// Empty search text gives an empty string, which MainForm treats as showing all notes.
		Assert.Equal("", new Seatch(folder, false, true, false).SeatchWord(""));
	}

	[Fact]
	public void AddCommandSortsThroughShowBase()
	{
		string folder = Helpers.Folder();
		Helpers.Base(folder, "F", "Вера", "W", "1985-01-01", "Анна", "W", "1990-01-01", "Борис", "M", "1970-01-01");
		var view = new ViewText();
		Func<bool, bool, byte, string[]> sorted = (noSort, up, by) =>
			Names(Load(folder, view.AddCommand("SELECT * FROM nb", noSort, up, by), "F.mdb"));

		// Sort 0 orders by name and sort 2 by birth date, the second flag choosing ascending or
		// descending; the order for sort 1 is fixed by the expected arrays.
		Assert.Equal(new[] { "Анна", "Борис", "Вера" }, sorted(false, true, 0));
		Assert.Equal(new[] { "Вера", "Борис", "Анна" }, sorted(false, false, 0));
		Assert.Equal(new[] { "Вера", "Анна", "Борис" }, sorted(false, true, 1));
		Assert.Equal(new[] { "Борис", "Анна", "Вера" }, sorted(false, false, 1));
		Assert.Equal(new[] { "Борис", "Вера", "Анна" }, sorted(false, true, 2));
		Assert.Equal(new[] { "Анна", "Вера", "Борис" }, sorted(false, false, 2));
		// With the first flag set the query comes back unchanged.
		Assert.Equal("SELECT * FROM nb", view.AddCommand("SELECT * FROM nb", true, true, 0));
	}

	[Fact]
	public void ThisTimeRemindsBirthdaysWithinDays()
	{
		string folder = Helpers.Folder();
		Helpers.Base(folder, "F", "Через год", "M", "2000-01-02", "Скоро", "W", "1990-12-30",
			"Сегодня", "W", "1995-12-25", "Летом", "M", "1980-06-01", "Без даты", "M", "", "Високосный", "W", "2000-02-29");
		var show = new ShowBase(folder);

		// With a 10-day window, a birthday on the check day shows 0 days left, one five days later
		// 5, and one just after New Year 8, its age counted for the next year (24, not 23); the
		// summer, undated and 29 February notes fall outside. Rows come ordered by days left.
		DataView view = show.ThisTime(new[] { "F.mdb", null }, new DateTime(2023, 12, 25), 10);
		Assert.Equal(new[] { "Сегодня", "Скоро", "Через год" }, view.Cast<DataRowView>().Select(r => (string)r["Личность"]).ToArray());
		Assert.Equal(new[] { 0, 5, 8 }, view.Cast<DataRowView>().Select(r => Convert.ToInt32(r["Дней осталось"])).ToArray());
		Assert.Equal(new[] { 28, 33, 24 }, view.Cast<DataRowView>().Select(r => Convert.ToInt32(r["Исполниться"])).ToArray());
		Assert.Equal(new DateTime(1990, 12, 30), view[1]["Дата рождения"]);

		// In a year without 29 February that birthday is expected 8 days after the 20th, that is
		// on the 28th.
		DataView leap = show.ThisTime(new[] { "F.mdb", null }, new DateTime(2023, 2, 20), 10);
		Assert.Equal("Високосный", leap[0]["Личность"]);
		Assert.Equal(8, Convert.ToInt32(leap[0]["Дней осталось"]));
	}
}
