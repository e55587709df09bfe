using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DxLibDLL;
using Xunit;

/// <summary>
/// Starts the game as Start.Main does, in a folder of its own, and steps MainFrame one frame at a
/// time; keys are pressed through the stand-in's window.
/// </summary>
public class Play : IDisposable
{
	public MainFrame app;
	public Summary s;
	public Input input;
	Form window;
	string dir;
	string old_dir;

	public Play(byte[] save = null)
	{
		old_dir = Environment.CurrentDirectory;
		dir = Folder(save);
		DX.SetGraphMode(640, 480, 16);
		DX.ChangeWindowMode(1);
		Assert.Equal(0, DX.DxLib_Init());
		DX.SetDrawScreen(DX.DX_SCREEN_BACK);
		window = Application.OpenForms[Application.OpenForms.Count - 1];
		// Frames are still drawn, but a hidden window is not shown them, which saves the X server's time.
		window.Hide();
		app = new MainFrame();
		s = Field<Summary>(app, "s");
		input = Field<Input>(app, "input");
		// What strun does before its loop.
		s.an.init();
		s.save.fileload();
		s.an.movepoint = 1;
	}
	/// <summary>
	/// A new working folder with the game's system/ files, made the current one.
	/// </summary>
	public static string Folder(byte[] save)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid());
		Directory.CreateDirectory(Path.Combine(dir, "system"));
		File.WriteAllBytes(Path.Combine(dir, "system/load2.dat"), new byte[0]);
		if (save != null) File.WriteAllBytes(Path.Combine(dir, "system/savedata.dat"), save);
		Environment.CurrentDirectory = dir;
		return dir;
	}
	/// <summary>
	/// A save file: byte 5 is the window setting, 40 the cleared stages, 41-44 the lives and
	/// 46-52 the jewels; bindings are the defaults.
	/// </summary>
	public static byte[] Save(int window = 1, int clear_stage = 0, int life = 2, int jewels = 0)
	{
		byte[] b = new byte[255];
		b[0] = 1; b[1] = 100; b[2] = 100; b[3] = 1; b[5] = (byte)window; b[36] = 1; b[37] = 1;
		for (int i = 0; i < 4; i++) b[13 + i * 4] = (byte)(16 << i);
		b[40] = (byte)clear_stage;
		b[44] = (byte)life;
		for (int i = 0; i < jewels; i++) b[46 + i] = 1;
		return b;
	}
	public static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
	}
	public byte[] SaveFile()
	{
		return File.ReadAllBytes(Path.Combine(dir, "system/savedata.dat"));
	}
	public void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++)
		{
			Assert.Equal(0, DX.ProcessMessage());
			app.run();
			app.draw();
		}
	}
	/// <summary>
	/// Steps until the condition holds; fails after max frames.
	/// </summary>
	public void Until(Func<bool> done, int max = 3000)
	{
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < max, "condition not reached in " + max + " frames");
			Step();
		}
	}
	void Key(string method, Keys key)
	{
		window.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { new KeyEventArgs(key) });
	}
	public void Down(Keys key) { Key("OnKeyDown", key); }
	public void Up(Keys key) { Key("OnKeyUp", key); }
	/// <summary>
	/// Presses a key for two frames and releases it for two.
	/// </summary>
	public void Tap(Keys key)
	{
		Down(key);
		Step(2);
		Up(key);
		Step(2);
	}
	/// <summary>
	/// The open menu of the given type, or null.
	/// </summary>
	public Menu Menu(int type)
	{
		foreach (Menu me in s.meg.me)
		{
			if (me.on != 0 && me.type == type) return me;
		}
		return null;
	}
	/// <summary>
	/// Waits for input, moves the menu's cursor down to the row and presses Accept.
	/// </summary>
	public void Choose(int type, int row)
	{
		Until(() => Menu(type) != null && input.input_wait <= 0);
		while (Menu(type).cursor_select != row) Tap(Keys.Down);
		Tap(Keys.Z);
	}
	/// <summary>
	/// From start-up through the logos to the title menu.
	/// </summary>
	public void ToTitle()
	{
		Until(() => s.gametype == s.TITLEPUSH);
		Step(10);
		Tap(Keys.Z);
		Until(() => Menu(s.meg.TITLEMENU) != null && input.input_wait <= 0);
	}
	/// <summary>
	/// Title, Start, then out of the heroine's house to the right, onto the world map.
	/// </summary>
	public void ToMap()
	{
		ToTitle();
		Choose(s.meg.TITLEMENU, 0);
		Until(() => s.gametype == s.ACTION && s.stagestartwait <= 0);
		Down(Keys.Right);
		Until(() => s.gametype == s.WORLDMAP);
		Up(Keys.Right);
	}
	/// <summary>
	/// On the world map, standing on a point and taking input.
	/// </summary>
	public bool Standing()
	{
		return s.gametype == s.WORLDMAP && input.input_wait <= 0 && s.an.free[2] < 0 && s.an.appear_tm <= 0;
	}
	/// <summary>
	/// On the world map, walks to the point and starts its stage, up to the end of the stage card's freeze.
	/// </summary>
	public void Enter(int point)
	{
		Until(Standing, 1000);
		while (s.an.movepoint != point)
		{
			Tap(s.an.movepoint < point ? Keys.Right : Keys.Left);
			Until(Standing);
		}
		Tap(Keys.Z);
		Until(() => s.gametype == s.ACTION && s.stagestartwait <= 0 && input.input_wait <= 0, 600);
	}
	/// <summary>
	/// Steps until the condition holds, pressing Accept to close each hint panel on the way.
	/// </summary>
	public void Through(Func<bool> done, int max = 3000)
	{
		Until(() =>
		{
			if (s.hint_wait >= 0 && 10000 - s.hint_wait == 24) Tap(Keys.Z);
			return done();
		}, max);
	}
	/// <summary>
	/// From start-up to the command battle of stage 11 (map point 9), ready for the first choice.
	/// </summary>
	public void ToBattle()
	{
		ToMap();
		Enter(9);
		Through(() => s.gametype == s.BATTLE, 2000);
		Until(() => s.an.chara_select == 0 && input.input_wait <= 0);
	}
	/// <summary>
	/// Holds Right until the heroine reaches x, jumping over each ZIEN ahead of her.
	/// </summary>
	public void Walk(float to, int max = 1500)
	{
		Down(Keys.Right);
		Until(() =>
		{
			int z = Find(s.eng.ZIEN);
			if (z >= 0 && s.eng.en[z].x - s.pl.x > 0 && s.eng.en[z].x - s.pl.x < 180 && s.pl.earthflag == 1) Jump();
			return s.pl.x >= to;
		}, max);
		Up(Keys.Right);
	}
	/// <summary>
	/// A full jump: Cancel/Jump held for 8 frames.
	/// </summary>
	public void Jump()
	{
		Down(Keys.X);
		Step(8);
		Up(Keys.X);
	}
	/// <summary>
	/// From standing, a full jump steered to land at x.
	/// </summary>
	public void JumpOnto(float x)
	{
		Until(() => s.pl.ax == 0);
		Down(Keys.X);
		for (int f = 0; f == 0 || s.pl.earthflag == 0; f++)
		{
			Assert.True(f < 120);
			Step();
			if (f == 8) Up(Keys.X);
			bool right = f >= 10 && s.pl.x < x - 10, brake = s.pl.x >= x - 10 && s.pl.ax > 0;
			if (right) Down(Keys.Right); else Up(Keys.Right);
			if (brake) Down(Keys.Left); else Up(Keys.Left);
		}
		Up(Keys.Right);
		Up(Keys.Left);
	}
	/// <summary>
	/// The first object of the type that is on, or -1.
	/// </summary>
	public int Find(int type)
	{
		for (int i = 0; i < s.eng.enemy_max; i++)
		{
			if (s.eng.en[i].on != 0 && s.eng.en[i].type == type) return i;
		}
		return -1;
	}
	public void Dispose()
	{
		DX.DxLib_End();
		Application.DoEvents();
		Environment.CurrentDirectory = old_dir;
		Directory.Delete(dir, true);
	}
}
