using System;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

public class Explore
{
	ITestOutputHelper o;
	public Explore(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Run()
	{
		using (Play p = new Play(Play.Save(clear_stage: 8)))
		{
			var s = p.s;
			p.ToMap();
			p.Enter(9);
			o.WriteLine("stage " + s.stage + "," + s.floor + " pl " + s.pl.x + "," + s.pl.y + " boss " + p.Find(s.eng.BOSS3));
			for (int f = 0; f < 2000 && s.gametype != s.BATTLE; f++)
			{
				if (s.hint_wait >= 0 && 10000 - s.hint_wait >= 24) { o.WriteLine(f + " hint " + s.hint_type); p.Tap(Keys.Z); }
				p.Step();
				int b = p.Find(s.eng.BOSS3);
				if (f % 50 == 0) o.WriteLine(f + " gt " + s.gametype + " pl " + s.pl.x + "," + s.pl.y + " on " + s.pl.on + " boss " + (b >= 0 ? s.eng.en[b].x + "," + s.eng.en[b].y : "-") + " auto " + s.pl.autoplay);
			}
			o.WriteLine("gt " + s.gametype);
			p.Until(() => s.an.chara_select == 0 && p.input.input_wait <= 0);
			foreach (Keys k in new[] { Keys.Up, Keys.Up, Keys.Down, Keys.Down, Keys.Left, Keys.Left, Keys.Right, Keys.Right, Keys.C }) p.Tap(k);
			o.WriteLine("free4 " + s.meg.me[0].free[4] + " cursor " + s.meg.me[0].cursor_select);
			p.Tap(Keys.Z);
			o.WriteLine("sel " + s.an.chara_select);
			p.Tap(Keys.Z); p.Tap(Keys.Z);
			for (int f = 0; f < 1500 && s.gametype == s.BATTLE; f++) { p.Step(); if (f % 50 == 0) o.WriteLine(f + " hp " + string.Join(",", s.an.bchara_hp) + " bs " + s.an.battlestart + " turn " + s.an.bchara_turn_num); }
			o.WriteLine("gt " + s.gametype + " clear " + s.clear_stage);
		}
	}
}
