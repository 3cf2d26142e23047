using System;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

// Диалоги закрываются через Form.ActiveForm: два модальных окна сразу мешают друг другу
[CollectionDefinition("forms", DisableParallelization = true)]
public class FormsCollection { }

static class Helpers
{
	// Новая пустая папка для баз
	public static string Folder()
	{
		string path = Path.Combine(Path.GetTempPath(), "book-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	// База <name>.mdb по схеме src/nb.sql; rows - Person, Poul, DateOfBirth ("" - без даты)
	public static void Base(string folder, string name, params string[] rows)
	{
		using (var connection = new SqliteConnection("Data Source=" + Path.Combine(folder, name + ".mdb")))
		{
			connection.Open();
			new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nb.sql")), connection).ExecuteNonQuery();
			for (int i = 0; i < rows.Length; i += 3)
			{
				var insert = new SqliteCommand("INSERT INTO nb (Person, Poul, making, DateOfBirth, value0) VALUES (@n, @p, @m, @d, @t)", connection);
				insert.Parameters.AddWithValue("@n", rows[i]);
				insert.Parameters.AddWithValue("@p", rows[i + 1]);
				insert.Parameters.AddWithValue("@m", new DateTime(2000, 1, 1).AddDays(i));
				insert.Parameters.AddWithValue("@d", rows[i + 2] == "" ? (object)DBNull.Value : DateTime.Parse(rows[i + 2]));
				insert.Parameters.AddWithValue("@t", "текст " + rows[i]);
				insert.ExecuteNonQuery();
			}
		}
	}

	// Показывает диалог; каждый шаг выполняется над очередной формой, ставшей активной
	public static DialogResult Show(Form dialog, params Action<Form>[] steps)
	{
		int step = 0, ticks = 0;
		Form last = null;
		var timer = new Timer { Interval = 100 };
		timer.Tick += (s, e) =>
		{
			Form active = Form.ActiveForm;
			if (++ticks > 100 && active != null) active.Close();
			if (active == null || active == last || step >= steps.Length) return;
			last = active;
			active.BeginInvoke(steps[step++], active);
		};
		timer.Start();
		DialogResult result = dialog.ShowDialog();
		timer.Dispose();
		Assert.Equal(steps.Length, step);
		return result;
	}

	// Элемент формы с этим текстом (заходим только в GroupBox, не в NumericUpDown или ComboBox)
	public static T Find<T>(Control parent, string text) where T : Control
	{
		foreach (Control c in parent.Controls)
		{
			if (c is T && (text == null || c.Text == text)) return (T)c;
			if (!(c is GroupBox)) continue;
			T found = Find<T>(c, text);
			if (found != null) return found;
		}
		return null;
	}

	public static void Click(Form form, string text) { Find<Button>(form, text).PerformClick(); }
}
