using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
	// A saved window setting of 1 skips the dialog, opens a 640x480 window, and Esc ends the program.
	[Fact]
	public void SavedWindowSettingOpensWindowAndEscEnds()
	{
		string old = Environment.CurrentDirectory;
		string dir = Play.Folder(Play.Save(window: 1));
		Form shown = null;
		int ticks = 0;
		Timer timer = new Timer { Interval = 50 };
		timer.Tick += (o, e) =>
		{
			if (Application.OpenForms.Count == 0) return;
			shown = Application.OpenForms[0];
			// Closing the window also ends the loop; only reached when Esc does not.
			if (++ticks > 100) shown.Close();
			shown.GetType().GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(shown, new object[] { new KeyEventArgs(Keys.Escape) });
		};
		timer.Start();
		try
		{
			Type start = typeof(MainFrame).Assembly.GetType("syobon2.Start");
			start.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
		}
		finally
		{
			timer.Dispose();
			Environment.CurrentDirectory = old;
		}
		Assert.NotNull(shown);
		Assert.True(ticks <= 100, "Esc did not end the program");
		Assert.Equal(640, shown.ClientSize.Width);
		Assert.Equal(480, shown.ClientSize.Height);
		Assert.NotEqual(FormBorderStyle.None, shown.FormBorderStyle);
		Assert.True(Application.OpenForms.Count == 0);
		Directory.Delete(dir, true);
	}
}
