/*
 * Checks ViewText's string helpers against fixed inputs. It covers base-name and .mdb file-name
 * conversion, filtering of characters, star-joined word lists padded to 51 slots, shifting rows in
 * a 15-by-2 table, and picking the Russian word form for a count.
 */
using System.Linq;
using System.Threading.Tasks;
using View;
using Xunit;

public class ViewTextTests
{
	/// <summary>
	/// xUnit creates a new instance per test, so the DeletedLine read in ListsOfNames reflects only
	/// calls made in that test.
	/// </summary>
	ViewText view = new ViewText();

	[Fact]
	public void BaseAndFileNames()
	{
		Assert.Equal("Friends", view.GetName("Friends.mdb"));
		Assert.Equal("", view.GetName(null));
		Assert.Equal("Friends.mdb", view.SetName("Friends"));
		string[] names = view.SetNameMass(new[] { "A", "B", null });
		// The result always has 51 slots whatever the input length, and unused slots stay null.
		Assert.Equal(51, names.Length);
		Assert.Equal(new[] { "A.mdb", "B.mdb", null }, new[] { names[0], names[1], names[2] });
		Assert.Equal(new[] { "A.mdb", "B.mdb", null }, view.SetNameMass(new[] { "A", "B" }).Take(3));
		Assert.Equal("photo.jpg", view.GetFileName(@"C:\Фото\photo.jpg"));
		Assert.Equal("abcdefghij", view.DeleteSpace("a b*c\\d/e:f?g\"h<i>j"));
		Assert.Equal("abcdefghij k", view.DeleteSymbol("a\\b/c:d*e?f\"g<h>i|j k"));
		// Run on a task with a 5 second limit, so a call that never returns fails the test instead
		// of stalling the run.
		Task<string> longLine = Task.Run(() => view.DeleteSymbol(new string('я', 300)));
		Assert.True(longLine.Wait(5000));
		Assert.Equal(300, longLine.Result.Length);
		Assert.Equal("photo1.jpg", view.newFileName("photo.jpg", 1));
		// The number goes before the extension and replaces a trailing number already there.
		Assert.Equal("photo2.jpg", view.newFileName("photo1.jpg", 2));
		Assert.Equal(@"D:\Base\Friends.mdb", view.SetFolder(@"D:\Base\Friends.mdb", "/start"));
	}

	[Fact]
	public void ListsOfNames()
	{
		string[] words = view.ByWord("A*B*C*", '*');
		Assert.Equal(51, words.Length);
		Assert.Equal(new[] { "A", "B", "C", null }, new[] { words[0], words[1], words[2], words[3] });
		Assert.Equal("D", view.ByWord("A D", ' ')[1]);
		Assert.Equal("A*B*C*", view.LinkupWords(words));
		Assert.True(view.IncludSubString(words, "B"));
		Assert.False(view.IncludSubString(words, "D"));
		// A full array with no null entry must still give false.
		Assert.False(view.IncludSubString(Enumerable.Repeat("A", 51).ToArray(), "D"));
		Assert.Equal("A*B*", view.LinkupWords(new[] { "A", "B" }));
		Assert.Equal(new[] { "A", "X", "C", null }, view.RemoverMass(new[] { "A", "B", "C", null }, "B", "X"));
		Assert.Equal(new[] { "A", "B", null }, view.RemoverMass(new[] { "A", "B", null }, "Z", "X"));
		Assert.Equal(new[] { "A", "C", null, null }, view.EditMass(new[] { "A", "B", "C", null }, "B"));
		// B sat at index 1 before removal.
		Assert.Equal(1, view.DeletedLine);

		var lines = new string[15, 2];
		lines[0, 0] = "Анна"; lines[0, 1] = "0";
		lines[1, 0] = "Борис"; lines[1, 1] = "3";
		// Row 0 is dropped and each later row moves up one, so Борис lands in row 0 and row 1 is
		// left empty.
		string[,] moved = view.MoveLineMessage(lines);
		Assert.Equal(new[] { "Борис", "3", null }, new[] { moved[0, 0], moved[0, 1], moved[1, 0] });
		var full = new string[15, 2];
		for (int i = 0; i < 15; i++) { full[i, 0] = "имя" + i; full[i, 1] = i.ToString(); }
		moved = view.MoveLineMessage(full);
		Assert.Equal(new[] { "имя1", "имя14", "14", null }, new[] { moved[0, 0], moved[13, 0], moved[13, 1], moved[14, 0] });
	}

	[Fact]
	public void FormatTextViewChoosesTheCountWord()
	{
		// Count 1 and 21 keep the word, 3 and 42 take the few-form, 0, 11 and 100 take the
		// many-form.
		Assert.Equal("запись", view.FormatTextView("запись", 1));
		Assert.Equal("представительницы", view.FormatTextView("представительница", 3));
		Assert.Equal("дней", view.FormatTextView("день", 11));
		Assert.Equal("записей", view.FormatTextView("запись", 0));
		Assert.Equal("день", view.FormatTextView("день", 21));
		Assert.Equal("дня", view.FormatTextView("день", 42));
		Assert.Equal("представительниц", view.FormatTextView("представительница", 100));
		Assert.Equal("слово", view.FormatTextView("слово", 5));
	}
}
