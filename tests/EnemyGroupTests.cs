using System.Windows.Forms;
using Xunit;

public class EnemyGroupTests
{
	// The appear point on stage 1 spawns its ZIEN when the camera reaches it, and a stomp removes it.
	[Fact]
	public void AppearPointSpawnsAndStompRemoves()
	{
		using (Play p = new Play(Play.Save()))
		{
			Summary s = p.s;
			p.ToMap();
			p.Enter(1);
			Assert.Equal(-1, p.Find(s.eng.ZIEN));
			p.Down(Keys.Right);
			p.Until(() => p.Find(s.eng.ZIEN) >= 0);
			Enemy zien = s.eng.en[p.Find(s.eng.ZIEN)];
			Assert.InRange(zien.x - s.cam.x, 320, 400);
			p.Until(() => zien.x - s.pl.x < 200);
			p.Up(Keys.Right);
			p.Until(() => zien.x - s.pl.x < 44);
			p.Down(Keys.X);
			p.Step(8);
			p.Up(Keys.X);
			p.Until(() => zien.on == 0, 80);
			Assert.Equal(1, s.pl.on);
		}
	}

	// The house's exit, a trap made by tc, fires when the heroine walks into it and leads to the world map.
	[Fact]
	public void HouseExitTrapLeadsToMap()
	{
		using (Play p = new Play(Play.Save()))
		{
			Summary s = p.s;
			p.ToTitle();
			p.Choose(s.meg.TITLEMENU, 0);
			p.Until(() => s.gametype == s.ACTION && s.stagestartwait <= 0);
			Assert.Equal(96, s.stage);
			int trap = -1;
			for (int i = 0; i < s.eng.enemy_max; i++) if (s.eng.en[i].on != 0 && s.eng.en[i].traptype == 2900) trap = i;
			Assert.True(trap >= 0);
			p.Down(Keys.Right);
			p.Until(() => s.eng.en[trap].on == 0, 600);
			Assert.Equal(96, s.pl.autoplay);
			p.Until(() => s.gametype == s.WORLDMAP, 300);
			Assert.Equal(1, s.eryihouse);
		}
	}
}
