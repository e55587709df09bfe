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
				using (Play p = new Play(Play.Save(clear_stage: 0)))
		{
			var s = p.s;
			p.ToTitle();
			p.Choose(s.meg.TITLEMENU, 0);
			p.Until(() => s.gametype == s.WORLDMAP || (s.gametype == s.ACTION && s.stage==96));
			o.WriteLine("gt " + s.gametype + " stage " + s.stage);
			// skip house
			p.Until(() => s.stagestartwait <= 0);
			p.Down(Keys.Right);
			p.Until(() => s.gametype == s.WORLDMAP);
			p.Up(Keys.Right);
			p.Until(() => p.input.input_wait <= 0);
			p.Step(30);
			p.Tap(Keys.Z);
			p.Until(() => s.gametype == s.ACTION && s.stagestartwait <= 0, 600);
			o.WriteLine("stage " + s.stage + "," + s.floor + " pl " + s.pl.x + "," + s.pl.y + " cam " + s.cam.x + " life " + s.life);
			p.Down(Keys.Right);
			int z = -1;
			p.Until(() => { for (int i = 0; i < s.eng.enemy_max; i++) if (s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.ZIEN) { z = i; return true; } return false; });
			p.Until(() => s.eng.en[z].x - s.pl.x < 200);
			p.Up(Keys.Right);
			p.Until(() => s.eng.en[z].x - s.pl.x < 44);
			o.WriteLine("jump pl " + s.pl.x + " ax " + s.pl.ax + " z " + s.eng.en[z].x + " w " + s.eng.en[z].w);
			p.Down(Keys.X);
			for (int f = 0; f < 80; f++) { p.Step(); if (f==8) p.Up(Keys.X); o.WriteLine(f + " pl " + s.pl.x + "," + s.pl.y + " on " + s.pl.on + " z " + s.eng.en[z].x + "," + s.eng.en[z].y + " on " + s.eng.en[z].on); if (s.eng.en[z].on==0||s.pl.on==0) break; }
		}
	}
}
