using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DxLibDLL;
using Xunit;

public class JobTests
{
	// "Now Loading..." holds at least a second, a missing save is created with defaults, then the
	// logos lead to PUSH ANY KEY over the title demo, where the heroine walks by herself.
	[Fact]
	public void LoadingLogosAndTitleDemo()
	{
		Stopwatch clock = Stopwatch.StartNew();
		using (Play p = new Play())
		{
			Assert.True(clock.ElapsedMilliseconds >= 1000);
			Summary s = p.s;
			byte[] save = p.SaveFile();
			Assert.Equal(255, save.Length);
			Assert.Equal(100, save[1]);
			Assert.Equal(16, save[13]);
			Assert.Equal(s.LOGO, s.gametype);
			p.Until(() => s.gametype == s.LOGO2);
			p.Until(() => s.gametype == s.TITLEPUSH);
			p.Step(100);
			Assert.Equal(99, s.stage);
			Assert.Equal(1, s.pl.autoplay);
			float x = s.pl.x;
			p.Step(100);
			Assert.True(s.pl.x > x);
		}
	}

	// A save file cut short, as by an interrupted write, is read as a missing one: start-up finds
	// no window setting, and the game writes a fresh save with defaults.
	[Fact]
	public void EmptySaveIsReplaced()
	{
		using (Play p = new Play(new byte[0]))
		{
			byte[] save = p.SaveFile();
			Assert.Equal(255, save.Length);
			Assert.Equal(100, save[1]);
			Assert.Equal(16, save[13]);
			File.WriteAllBytes("system/savedata.dat", new byte[0]);
			Savedata start = new Savedata();
			start.quickload();
			Assert.Equal(0, start.savedata_box[5]);
		}
	}

	// The title menu's four rows; Up and Down wrap, Cancel goes to Quit.
	[Fact]
	public void TitleMenuWraps()
	{
		using (Play p = new Play(Play.Save()))
		{
			p.ToTitle();
			Menu menu = p.Menu(p.s.meg.TITLEMENU);
			Assert.Equal(0, menu.cursor_select);
			p.Tap(Keys.Up);
			Assert.Equal(3, menu.cursor_select);
			p.Tap(Keys.Down);
			Assert.Equal(0, menu.cursor_select);
			p.Tap(Keys.Down);
			Assert.Equal(1, menu.cursor_select);
			p.Tap(Keys.X);
			Assert.Equal(3, menu.cursor_select);
		}
	}

	// Options change with Left/Right and "Return to Title Screen" writes them to the save file.
	[Fact]
	public void OptionsAreSaved()
	{
		using (Play p = new Play(Play.Save(window: 0)))
		{
			Summary s = p.s;
			p.ToTitle();
			p.Choose(s.meg.TITLEMENU, 2);
			p.Until(() => p.Menu(s.meg.OPTIONMENU) != null && p.input.input_wait <= 0);
			p.Tap(Keys.Left);
			Assert.Equal(90, s.bgm_vol);
			p.Tap(Keys.Down);
			p.Tap(Keys.Right);
			Assert.Equal(0, s.se_vol);
			p.Tap(Keys.Down);
			p.Tap(Keys.Right);
			Assert.Equal(2, s.draw_count_max);
			p.Tap(Keys.Down);
			p.Tap(Keys.Right);
			p.Tap(Keys.Down);
			p.Tap(Keys.Left);
			Assert.Equal(2, s.windows_mode);
			p.Choose(s.meg.OPTIONMENU, 7);
			p.Until(() => p.Menu(s.meg.TITLEMENU) != null);
			byte[] save = p.SaveFile();
			Assert.Equal(new byte[] { 90, 0, 2, 1, 2 }, new[] { save[1], save[2], save[3], save[4], save[5] });
		}
	}

	// Cancel Erase keeps the progress; Erase Data resets progress, settings and bindings and saves.
	[Fact]
	public void EraseDataResetsAndSaves()
	{
		byte[] old = Play.Save(clear_stage: 5, jewels: 3);
		old[1] = 40;
		old[13] = 0; old[12] = 1;
		using (Play p = new Play(old))
		{
			Summary s = p.s;
			p.ToTitle();
			p.Choose(s.meg.TITLEMENU, 2);
			p.Choose(s.meg.OPTIONMENU, 5);
			p.Until(() => p.Menu(s.meg.DELETEMENU) != null);
			Assert.Equal(1, p.Menu(s.meg.DELETEMENU).cursor_select);
			p.Choose(s.meg.DELETEMENU, 1);
			p.Until(() => p.Menu(s.meg.OPTIONMENU) != null);
			Assert.Equal(old, p.SaveFile());
			p.Choose(s.meg.OPTIONMENU, 5);
			p.Choose(s.meg.DELETEMENU, 0);
			p.Until(() => p.Menu(s.meg.OPTIONMENU) != null);
			byte[] save = p.SaveFile();
			Assert.Equal(0, save[40]);
			Assert.Equal(0, save[46]);
			Assert.Equal(100, save[1]);
			Assert.Equal(16, save[13]);
			Assert.Equal(0, s.clear_stage);
		}
	}

	// Left/Right walk between the opened points only; Accept starts the point's stage.
	[Fact]
	public void WorldMapWalksOpenedPoints()
	{
		using (Play p = new Play(Play.Save(clear_stage: 1)))
		{
			Summary s = p.s;
			p.ToMap();
			p.Until(p.Standing);
			Assert.Equal(2, s.an.movepoint);
			p.Tap(Keys.Right);
			p.Step(60);
			Assert.Equal(2, s.an.movepoint);
			p.Enter(1);
			Assert.Equal(1, s.stage);
			Assert.Equal(0, s.floor);
		}
	}

	// Start pauses play; Start resumes; Give up costs a life and restarts; Return goes to the title.
	[Fact]
	public void PauseMenu()
	{
		using (Play p = new Play(Play.Save()))
		{
			Summary s = p.s;
			p.ToMap();
			p.Enter(1);
			p.Tap(Keys.Return);
			Assert.Equal(s.STARTMENU, s.gametype);
			float x = s.pl.x;
			p.Down(Keys.Right);
			p.Step(20);
			p.Up(Keys.Right);
			Assert.Equal(x, s.pl.x);
			p.Until(() => p.input.input_wait <= 0);
			p.Tap(Keys.Return);
			Assert.Equal(s.ACTION, s.gametype);
			p.Step(10);
			p.Tap(Keys.Return);
			p.Choose(s.meg.STARTMENU, 1);
			p.Until(() => s.stagestartwait > 0, 300);
			Assert.Equal(1, s.life);
			Assert.Equal(1, p.SaveFile()[44]);
			p.Until(() => s.stagestartwait <= 0 && p.input.input_wait <= 0);
			p.Tap(Keys.Return);
			p.Choose(s.meg.STARTMENU, 2);
			p.Until(() => s.gametype == s.TITLEPUSH, 300);
		}
	}

	// A hint block hit from below opens the panel; play is frozen until a key closes it.
	[Fact]
	public void HintBlockFreezesPlay()
	{
		using (Play p = new Play(Play.Save()))
		{
			Summary s = p.s;
			p.ToMap();
			p.Enter(1);
			p.Down(Keys.Right);
			p.Until(() => s.pl.x >= 410);
			p.Up(Keys.Right);
			p.Until(() => s.pl.ax == 0);
			p.Jump();
			p.Until(() => s.hint_wait >= 0, 60);
			p.Step(60);
			Assert.Equal(0, s.hint_type);
			float y = s.pl.y;
			p.Step(30);
			Assert.Equal(y, s.pl.y);
			p.Tap(Keys.Z);
			p.Until(() => s.hint_wait < 0, 100);
			p.Step(5);
			Assert.NotEqual(y, s.pl.y);
		}
	}

	// The stage 8 boss talk leads to the flying race on 8-1, cleared at its goal flag.
	[Fact]
	public void Stage8TalkThenFlyingRace()
	{
		using (Play p = new Play(Play.Save(clear_stage: 5)))
		{
			Summary s = p.s;
			p.ToMap();
			p.Enter(6);
			Assert.Equal(8, s.stage);
			p.Through(() => s.floor == 1, 3000);
			p.Until(() => s.stagestartwait <= 0);
			Assert.Equal(s.pl.FLYING, s.pl.type);
			p.Down(Keys.Right);
			p.Until(() =>
			{
				if (s.pl.y > 250) p.Down(Keys.X); else p.Up(Keys.X);
				return s.pl.goaltm >= 0;
			}, 2000);
			p.Up(Keys.Right);
			p.Up(Keys.X);
			p.Until(() => s.gametype == s.WORLDMAP, 1500);
			Assert.Equal(6, s.clear_stage);
		}
	}

	// The stage 10 boss leads to the shooting fight on 10-1, the melon and the UFO, then the
	// staff roll (Cancel skips), the clear logo and the logos; the game is recorded as cleared.
	// The heroine is made invincible through the game's own flag, so the test follows the shots.
	[Fact]
	public void FinalFightEndingAndStaffRoll()
	{
		using (Play p = new Play(Play.Save(clear_stage: 10)))
		{
			Summary s = p.s;
			p.ToMap();
			p.Enter(11);
			Assert.Equal(10, s.stage);
			p.Through(() => s.floor == 1, 3000);
			Assert.Equal(s.pl.SHOOTING, s.pl.type);
			s.muteki_flag = 1;
			p.Down(Keys.Z);
			p.Through(() =>
			{
				int b = Math.Max(p.Find(s.eng.LASTBOSS), p.Find(s.eng.SECRETBOSS));
				float y = b >= 0 ? s.eng.en[b].y : 240;
				if (s.pl.y < y - 8) p.Down(Keys.Down); else p.Up(Keys.Down);
				if (s.pl.y > y + 8) p.Down(Keys.Up); else p.Up(Keys.Up);
				return s.gametype == s.STAFFROLE;
			}, 15000);
			p.Up(Keys.Z);
			p.Up(Keys.Down);
			p.Up(Keys.Up);
			Assert.Equal(2, s.ufoappear);
			Assert.Equal(92, s.stage);
			p.Step(300);
			p.Tap(Keys.X);
			Assert.True(s.an.tm >= 3900);
			p.Until(() => s.gametype == s.CLEARLOGO, 400);
			p.Step(110);
			p.Tap(Keys.Z);
			p.Until(() => s.gametype == s.LOGO, 300);
			Assert.Equal(11, s.clear_stage);
			Assert.Equal(11, p.SaveFile()[40]);
			p.Until(() => s.gametype == s.TITLEPUSH, 1000);
		}
	}

	/// <summary>
	/// EX Start from the title with every jewel and every stage cleared.
	/// </summary>
	static void ExStart(Play p)
	{
		p.ToTitle();
		p.Choose(p.s.meg.TITLEMENU, 1);
		p.Until(() => p.s.gametype == p.s.ACTION && p.s.stagestartwait <= 0 && p.input.input_wait <= 0);
	}

	// EX Start gives hard mode with 30 lives and no saves; returning to the title leaves it.
	[Fact]
	public void ExStartHardModeWithoutSaves()
	{
		byte[] old = Play.Save(clear_stage: 11, jewels: 7);
		using (Play p = new Play(old))
		{
			Summary s = p.s;
			ExStart(p);
			Assert.Equal(1, s.hardmode);
			Assert.Equal(30, s.life);
			Assert.Equal(96, s.stage);
			p.Tap(Keys.Return);
			p.Choose(s.meg.STARTMENU, 1);
			p.Until(() => s.stagestartwait > 0, 300);
			Assert.Equal(29, s.life);
			Assert.Equal(old, p.SaveFile());
			p.Until(() => s.stagestartwait <= 0 && p.input.input_wait <= 0);
			p.Tap(Keys.Return);
			p.Choose(s.meg.STARTMENU, 2);
			p.Until(() => s.gametype == s.TITLEPUSH, 300);
			p.Step(5);
			Assert.Equal(0, s.hardmode);
			Assert.Equal(2, s.life);
			Assert.Equal(old, p.SaveFile());
		}
	}

	// In hard mode, lives below 0 give GAME OVER, then the logos and the title; nothing is saved.
	[Fact]
	public void HardModeGameOver()
	{
		byte[] old = Play.Save(clear_stage: 11, jewels: 7);
		using (Play p = new Play(old))
		{
			Summary s = p.s;
			ExStart(p);
			s.life = 0;
			p.Tap(Keys.Return);
			p.Choose(s.meg.STARTMENU, 1);
			p.Until(() => s.gametype == s.GAMEOVER, 300);
			p.Step(120);
			p.Tap(Keys.Z);
			p.Until(() => s.gametype == s.LOGO, 300);
			p.Until(() => s.gametype == s.TITLEPUSH, 1000);
			p.Step(5);
			Assert.Equal(0, s.hardmode);
			Assert.Equal(old, p.SaveFile());
		}
	}

	// The title code Up Up Down Down Left Left Right Right Pick Up, then Start, plays Stage 0,
	// whose goal returns to the title.
	[Fact]
	public void SecretStageZero()
	{
		using (Play p = new Play(Play.Save()))
		{
			Summary s = p.s;
			p.ToTitle();
			foreach (Keys k in new[] { Keys.Up, Keys.Up, Keys.Down, Keys.Down, Keys.Left, Keys.Left, Keys.Right, Keys.Right, Keys.C }) p.Tap(k);
			Assert.Equal(9, s.an.free[4]);
			p.Tap(Keys.Z);
			p.Until(() => s.gametype == s.ACTION && s.stagestartwait <= 0, 600);
			Assert.Equal(99, s.stage);
			Assert.Equal(0, s.pl.autoplay);
			p.Walk(3600, 2000);
			Assert.True(s.pl.goaltm >= 0);
			p.Until(() => s.gametype == s.TITLEPUSH, 1000);
		}
	}

	// What the save holds (settings, bindings, record, negative lives, jewels) is what the game
	// loads, and is written back unchanged.
	[Fact]
	public void SaveLoadRoundTrip()
	{
		byte[] old = Play.Save(window: 1, clear_stage: 4, jewels: 2);
		old[1] = 70; old[2] = 30; old[3] = 2; old[4] = 1; old[36] = 3; old[37] = 0;
		old[13] = 0; old[12] = 2;
		int life = -3 + 30000000;
		old[41] = (byte)(life >> 24); old[42] = (byte)(life >> 16); old[43] = (byte)(life >> 8); old[44] = (byte)life;
		using (Play p = new Play(old))
		{
			Summary s = p.s;
			Assert.Equal(70, s.bgm_vol);
			Assert.Equal(3, s.pad_num);
			Assert.Equal(0, s.autodush);
			Assert.Equal(512, p.input.input_save_box[0][0]);
			Assert.Equal(4, s.clear_stage);
			Assert.Equal(-3, s.life);
			Assert.Equal(1, s.jewel[1]);
			p.ToTitle();
			p.Choose(s.meg.TITLEMENU, 2);
			p.Choose(s.meg.OPTIONMENU, 7);
			p.Until(() => p.Menu(s.meg.TITLEMENU) != null);
			Assert.Equal(old, p.SaveFile());
			Assert.Equal(-3, s.life);
		}
	}

	// Music is loaded, looped and set to the BGM volume, effects are played, through the library;
	// a missing file gives handle -1.
	[Fact]
	public void MusicAndEffects()
	{
		using (Play p = new Play(Play.Save()))
		{
			Summary s = p.s;
			Directory.CreateDirectory("gamedata/sound/bgm");
			Directory.CreateDirectory("gamedata/sound/se");
			File.WriteAllBytes("gamedata/sound/bgm/stage8_1.ogg", new byte[1]);
			File.WriteAllBytes("gamedata/sound/bgm/stage8_2.ogg", new byte[1]);
			File.WriteAllBytes("gamedata/sound/se/jump.wav", new byte[1]);
			s.so.init();
			Assert.Equal(-1, s.so.se_box[1]);
			p.Until(() => s.gametype == s.TITLEPUSH);
			p.Step(70);
			int bgm = s.so.bgm_box[0];
			Assert.Equal(1, DX.CheckSoundMem(bgm));
			Assert.True((bool)Sound(bgm, "loop"));
			Assert.Equal(255, (int)Sound(bgm, "volume"));
			s.so.bgm_chvol(1, 0, 10);
			p.Step(12);
			Assert.Equal(1, DX.CheckSoundMem(bgm));
			Assert.Equal(255, (int)Sound(bgm, "volume"));
			p.Tap(Keys.Z);
			p.Choose(s.meg.TITLEMENU, 2);
			p.Until(() => p.Menu(s.meg.OPTIONMENU) != null && p.input.input_wait <= 0);
			p.Tap(Keys.Left);
			Assert.Equal(229, (int)Sound(bgm, "volume"));
			Assert.Equal(0, DX.CheckSoundMem(s.so.se_box[0]));
			s.so.se_play(0);
			p.Step();
			Assert.Equal(1, DX.CheckSoundMem(s.so.se_box[0]));
			Assert.False((bool)Sound(s.so.se_box[0], "loop"));
		}
	}

	/// <summary>
	/// A field of the stand-in's state for a sound handle.
	/// </summary>
	static object Sound(int handle, string field)
	{
		FieldInfo list = typeof(DX).GetField("sounds", BindingFlags.NonPublic | BindingFlags.Static);
		object sound = ((IList)list.GetValue(null))[handle];
		return sound.GetType().GetField(field).GetValue(sound);
	}
}
