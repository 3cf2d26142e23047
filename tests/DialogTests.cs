/*
 * Tests for the search settings dialog and the delay dialog it opens. Each test drives the shown
 * forms through a sequence of callbacks, then checks what the dialog hands back: the delay step,
 * the checked bases with '.mdb' restored, and the sort settings.
 */
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using SeatchForm;
using TestTimerBox;
using Xunit;

[Collection("forms")]
public class DialogTests
{
	[Fact]
	public void TestTimerHandsTheDelayBackToSeatchBox()
	{
		var box = new SeatchBox(500, new[] { "A", null }, false, true, 0);
		// 500 ms is shown as step 10, since (500 - 200) / 30 = 10.
		Assert.Equal(10, box.TimerDelay);
		decimal shown = 0;
		int accepted = 0;
		// Steps: open the delay dialog, read 10 and accept 20, reopen it, set 30 and cancel, then
		// accept the search box; the cancelled 30 must not replace the accepted 20.
		DialogResult result = Helpers.Show(box,
			f => Helpers.Click(f, "Настроить"),
			f => { shown = Helpers.Find<NumericUpDown>(f, null).Value; Helpers.Find<NumericUpDown>(f, null).Value = 20; Helpers.Click(f, "Принять"); },
			f => { accepted = box.TimerDelay; Helpers.Click(f, "Настроить"); },
			f => { Helpers.Find<NumericUpDown>(f, null).Value = 30; Helpers.Click(f, "Отмена"); },
			f => Helpers.Click(f, "Принять"));
		Assert.Equal(DialogResult.OK, result);
		Assert.Equal(10, shown);
		Assert.Equal(20, accepted);
		Assert.Equal(20, box.TimerDelay);
	}

	[Fact]
	public void TestTimerShowsTheTypedTextAfterTheDelay()
	{
		bool atOnce = true;
		long delay = 0;
		Helpers.Show(new TestTimer(10), f =>
		{
			var watch = Stopwatch.StartNew();
			Helpers.Find<TextBox>(f, null).Text = "проба";
			atOnce = Helpers.Find<Label>(f, "проба") != null;
			// The Windows Forms timer fires through the message loop, so messages are pumped while
			// waiting, for at most five seconds.
			while (Helpers.Find<Label>(f, "проба") == null && watch.ElapsedMilliseconds < 5000)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			delay = watch.ElapsedMilliseconds;
			Helpers.Click(f, "Принять");
		});
		Assert.False(atOnce);
		// TestTimer(10) waits 200 + 30 * 10 = 500 ms; the lower bound allows for timer coarseness,
		// and reaching the 5000 ms cap means the text never appeared.
		Assert.InRange(delay, 450, 4999);
	}

	[Fact]
	public void ListOfBaseReturnsTheCheckedBases()
	{
		var box = new SeatchBox(500, new[] { "A", "B", "C", null }, true, false, 0);
		// The box holds names without '.mdb'; the list given with '.mdb' checks the matching
		// items.
		box.ListOfBase(new[] { "A.mdb", "C.mdb", null });
		bool[] checkedItems = null;
		Helpers.Show(box, f =>
		{
			var list = Helpers.Find<CheckedListBox>(f, null);
			checkedItems = new[] { list.GetItemChecked(0), list.GetItemChecked(1), list.GetItemChecked(2) };
			Helpers.Click(f, "Принять");
		});
		Assert.Equal(new[] { true, false, true }, checkedItems);
		Assert.Equal(new[] { "A.mdb", "C.mdb", null }, new[] { box.SeatchList[0], box.SeatchList[1], box.SeatchList[2] });

		var all = new SeatchBox(500, new[] { "A", "B", null }, true, false, 0);
		all.ListOfBase(new[] { "A.mdb", "B.mdb", null });
		bool everywhere = false;
		// When every base is listed, the "Везде" box starts checked.
		Helpers.Show(all, f => { everywhere = Helpers.Find<CheckBox>(f, "Везде").Checked; Helpers.Click(f, "Принять"); });
		Assert.True(everywhere);
		Assert.Equal(new[] { "A.mdb", "B.mdb", null }, new[] { all.SeatchList[0], all.SeatchList[1], all.SeatchList[2] });

		var some = new SeatchBox(500, new[] { "A", "B", null }, true, false, 0);
		some.ListOfBase(new[] { "B.mdb", null });
		// Ticking "Везде" by hand selects every base, not just the one passed in.
		Helpers.Show(some, f => { Helpers.Find<CheckBox>(f, "Везде").Checked = true; Helpers.Click(f, "Принять"); });
		Assert.Equal(new[] { "A.mdb", "B.mdb" }, new[] { some.SeatchList[0], some.SeatchList[1] });
	}

	[Fact]
	public void SortGivenToSeatchBoxComesBack()
	{
		foreach (var sort in new[] { new object[] { false, true, (byte)1 }, new object[] { false, false, (byte)2 }, new object[] { true, false, (byte)0 } })
		{
			var box = new SeatchBox(500, new[] { "A", null }, (bool)sort[0], (bool)sort[1], (byte)sort[2]);
			Assert.Equal(DialogResult.OK, Helpers.Show(box, f => Helpers.Click(f, "Принять")));
			Assert.Equal(sort, new object[] { box.NoSort, box.IncreaseSort, box.ObjectSort });
		}
	}
}
