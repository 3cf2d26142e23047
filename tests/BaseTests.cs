/*
 * Tests for the options file and the copy and rename dialogs, each working in a folder from
 * Helpers.Folder with bases made by Helpers.Base. Options are written with SetOptions and read
 * back by a new Options object, so both must agree on line order. The dialog tests type into the
 * open form, press its buttons, then check the dialog's result and the files left on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CopyTheBase;
using LoadOptions;
using RenameBase;
using Xunit;

/// <summary>
/// Test classes in the same xUnit collection never run at the same time, so these dialogs do not
/// overlap with those in DialogTests, which uses the same collection name.
/// </summary>
[Collection("forms")]
public class BaseTests
{
	[Fact]
	public void SetOptionsReadsBackThroughLoadOptions()
	{
		string folder = Helpers.Folder();
		// Thirteen lines in the order LoadOptions reads them; the first holds base names each
		// followed by '*', which come back as A.mdb, B.mdb and then null.
		new Options(folder).SetOptions(new[] { "A.mdb*B.mdb*", "TRUE", "/pix/start.png", "740", "TRUE", "FALSE",
			"TRUE", "7", "FALSE", "TRUE", "TRUE", "2", "TRUE" }, 12);
		var options = new Options(folder);
		options.LoadOptions();

		Assert.False(options.Error);
		Assert.Equal(new[] { "A.mdb", "B.mdb", null }, options.NamesLoadFirstBase.Take(3));
		// Numeric lines come back typed: "740" as an int delay, "7" and "2" as bytes.
		Assert.Equal(new object[] { true, "/pix/start.png", 740, true, false, true, (byte)7, false, true, true, (byte)2, true },
			new object[] { options.LoadFirstPix, options.LoadFirstPixPath, options.TimerDeley, options.SeatchWord, options.UseSeath,
				options.BirthRemember, options.CauntDayRemember, options.NoSort, options.IncreaseSort,
				options.ExplorerSelectBaseOnBirth, options.ObjectSort, options.ShowBaseFoto });
	}

	[Fact]
	public void LoadOptionsReadsTheDefaultsAndSkipsBadLines()
	{
		string folder = Helpers.Folder();
		// The options.txt placed beside the test assembly supplies the defaults asserted below.
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "options.txt"), Path.Combine(folder, "options.txt"));
		var defaults = new Options(folder);
		defaults.LoadOptions();
		Assert.False(defaults.Error);
		Assert.Null(defaults.NamesLoadFirstBase[0]);
		Assert.Equal(new object[] { false, 500, false, true, true, (byte)10, false, true, false, (byte)0, false },
			new object[] { defaults.LoadFirstPix, defaults.TimerDeley, defaults.SeatchWord, defaults.UseSeath,
				defaults.BirthRemember, defaults.CauntDayRemember, defaults.NoSort, defaults.IncreaseSort,
				defaults.ExplorerSelectBaseOnBirth, defaults.ObjectSort, defaults.ShowBaseFoto });

		// Line by line: empty base list, FALSE, empty picture path, text for the delay, three
		// TRUE, text for the day count, then FALSE, TRUE, FALSE, 1, TRUE. Both text lines read as
		// 0 and every later line still lands in its own setting.
		File.WriteAllText(Path.Combine(folder, "options.txt"), "\nFALSE\n\nмного\nTRUE\nTRUE\nTRUE\nмного\nFALSE\nTRUE\nFALSE\n1\nTRUE\n");
		var bad = new Options(folder);
		bad.LoadOptions();
		Assert.Equal(new object[] { 0, true, (byte)0, true, (byte)1, true },
			new object[] { bad.TimerDeley, bad.SeatchWord, bad.CauntDayRemember, bad.IncreaseSort, bad.ObjectSort, bad.ShowBaseFoto });
	}

	[Fact]
	public void MissingOptionsStillListsTheBases()
	{
		string folder = Helpers.Folder();
		Helpers.Base(folder, "A");
		Helpers.Base(folder, "B");
		// A file without the .mdb extension must not be counted, so two bases are expected.
		File.WriteAllText(Path.Combine(folder, "notes.txt"), "");
		var options = new Options(folder);
		options.LoadOptions();

		Assert.True(options.Error);
		Assert.Equal(2, options.HaveBase);
		// Sorted before comparing, so the folder's listing order does not matter.
		Assert.Equal(new[] { "A.mdb", "B.mdb" }, options.NameBase.Take(2).OrderBy(n => n));
		Assert.Null(options.NameBase[2]);
	}

	[Fact]
	public void CopyBaseCopiesTheFileAndPhotos()
	{
		string folder = Helpers.Folder();
		Helpers.Base(folder, "A", "Анна", "W", "");
		Helpers.Base(folder, "B");
		Directory.CreateDirectory(Path.Combine(folder, "A"));
		File.WriteAllText(Path.Combine(folder, "A", "1.jpg"), "1");
		File.WriteAllText(Path.Combine(folder, "A", "2.jpg"), "2");
		var copy = new CopyBase(folder, new[] { "A", "B", null }, 0);
		bool refused = false, emptyDisabled = false;

		DialogResult result = Helpers.Show(copy, f =>
		{
			Helpers.Find<TextBox>(f, null).Text = "B";
			Helpers.Click(f, "Копировать");
			// An existing name is refused with a message and an empty one disables the button,
			// before the free name C is accepted.
			refused = Helpers.Find<Label>(f, "Такое имя уже существует!") != null;
			Helpers.Find<TextBox>(f, null).Text = "";
			emptyDisabled = !Helpers.Find<Button>(f, "Копировать").Enabled;
			Helpers.Find<TextBox>(f, null).Text = "C";
			Helpers.Click(f, "Копировать");
		});
		Assert.True(refused);
		Assert.True(emptyDisabled);
		Assert.Equal(DialogResult.OK, result);
		Assert.Equal("C", copy.AddName);
		Assert.Equal(new[] { "A.mdb", "B.mdb", "C.mdb" }, Directory.GetFiles(folder, "*.mdb").Select(Path.GetFileName).OrderBy(n => n));
		// The copy must match A.mdb byte for byte, and the photo folder A is copied as C.
		Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "A.mdb")), File.ReadAllBytes(Path.Combine(folder, "C.mdb")));
		Assert.Equal(new[] { "1.jpg", "2.jpg" }, Directory.GetFiles(Path.Combine(folder, "C")).Select(Path.GetFileName).OrderBy(n => n));
	}

	[Fact]
	public void RenameMovesTheFileAndFolder()
	{
		string folder = Helpers.Folder();
		Helpers.Base(folder, "A");
		Helpers.Base(folder, "B");
		Directory.CreateDirectory(Path.Combine(folder, "B"));
		File.WriteAllText(Path.Combine(folder, "B", "1.jpg"), "1");
		// Index 1 picks B, the base that has a photo folder.
		var rename = new Rename(folder, new[] { "A", "B", null }, 1);
		bool refused = false;

		DialogResult result = Helpers.Show(rename, f =>
		{
			Helpers.Find<TextBox>(f, null).Text = "A";
			Helpers.Click(f, "Применить");
			refused = Helpers.Find<Label>(f, "Такое имя уже существует!") != null;
			Helpers.Find<TextBox>(f, null).Text = "C";
			Helpers.Click(f, "Применить");
		});
		Assert.True(refused);
		Assert.Equal(DialogResult.OK, result);
		Assert.Equal("B", rename.OldName);
		Assert.Equal("C", rename.NewName);
		Assert.Equal(new[] { "A.mdb", "C.mdb" }, Directory.GetFiles(folder, "*.mdb").Select(Path.GetFileName).OrderBy(n => n));
		Assert.True(File.Exists(Path.Combine(folder, "C", "1.jpg")));
		Assert.False(Directory.Exists(Path.Combine(folder, "B")));

		// У базы A нет папки: переносится только файл
		var noFolder = new Rename(folder, new[] { "A", "C", null }, 0);
		Assert.Equal(DialogResult.OK, Helpers.Show(noFolder, f => { Helpers.Find<TextBox>(f, null).Text = "E"; Helpers.Click(f, "Применить"); }));
		Assert.True(File.Exists(Path.Combine(folder, "E.mdb")));

		// Папку не перенести, имя занято папкой: файл остаётся под старым именем
		Directory.CreateDirectory(Path.Combine(folder, "D"));
		bool kept = false;
		// The check runs while the dialog is still open after the refused move, then the dialog is
		// cancelled; the photo stays in folder C.
		Helpers.Show(new Rename(folder, new[] { "E", "C", null }, 1), f =>
		{
			Helpers.Find<TextBox>(f, null).Text = "D";
			Helpers.Click(f, "Применить");
			kept = File.Exists(Path.Combine(folder, "C.mdb")) && !File.Exists(Path.Combine(folder, "D.mdb"));
			Helpers.Click(f, "Отмена");
		});
		Assert.True(kept);
		Assert.True(File.Exists(Path.Combine(folder, "C", "1.jpg")));
	}
}
