using System;
using System.Windows.Forms;
using Xunit;

public class StageTests
{
	// 1-0's save flag and jewel are taken on the way; its vase (Down on a WARPBOX) leads to 1-1, whose
	// goal flag raises the record and saves it with the jewel.
	[Fact]
	public void VaseThenGoalRaisesRecord()
	{
		using (Play p = new Play(Play.Save()))
		{
			Summary s = p.s;
			p.ToMap();
			p.Enter(1);
			p.Walk(1700);
			Assert.Equal(1, s.save_flag);
			Assert.Equal(1, s.jewel[0]);
			p.JumpOnto(1800);
			Assert.True(s.pl.y < 340);
			p.Tap(Keys.Down);
			p.Until(() => s.floor == 1 && p.input.input_wait <= 0, 600);
			Assert.Equal(1, s.stage);
			Assert.True(p.Find(s.eng.GOALFLAG) >= 0);
			p.Walk(1800);
			Assert.True(s.pl.goaltm >= 0);
			p.Until(() => s.gametype == s.WORLDMAP, 1000);
			Assert.Equal(1, s.clear_stage);
			Assert.Equal(1, p.SaveFile()[40]);
			Assert.Equal(1, p.SaveFile()[46]);
		}
	}

	// After the save flag, a death costs a life, saves it, and restarts the floor at the flag.
	[Fact]
	public void DeathRestartsAtSaveFlag()
	{
		using (Play p = new Play(Play.Save()))
		{
			Summary s = p.s;
			p.ToMap();
			p.Enter(1);
			p.Down(Keys.Right);
			p.Until(() => s.pl.on == 0, 1000);
			p.Up(Keys.Right);
			Assert.Equal(1, s.save_flag);
			Assert.Equal(1, s.life);
			p.Until(() => s.pl.on == 1 && s.stagestartwait > 0, 400);
			Assert.Equal(0, s.floor);
			Assert.Equal(s.save_x, (int)s.pl.x);
			Assert.Equal(1, p.SaveFile()[44]);
		}
	}

	// The stage 9 boss falls to three thrown iron balls and the stage clears. The heroine is made
	// invincible through the game's own flag, so the test follows the balls rather than the dodging.
	[Fact]
	public void Stage9BossFallsToIronBalls()
	{
		using (Play p = new Play(Play.Save(clear_stage: 2)))
		{
			Summary s = p.s;
			p.ToMap();
			p.Enter(3);
			Assert.Equal(9, s.stage);
			s.muteki_flag = 1;
			int hits = 0;
			p.Through(() =>
			{
				int b = p.Find(s.eng.BOSS1);
				if (b < 0 || s.pl.autoplay != 0) return s.pl.autoplay == 10;
				Enemy boss = s.eng.en[b];
				int hp = boss.hp;
				float dx;
				if (s.pl.player_have == 0)
				{
					int ball = -1;
					for (int i = 0; i < s.eng.enemy_max; i++)
					{
						Enemy e = s.eng.en[i];
						if (e.on != 0 && e.type == s.eng.IRONBALL && e.free[0] == 0 && e.earthflag == 1) ball = i;
					}
					if (ball < 0) return false;
					dx = s.eng.en[ball].x - s.pl.x;
					if (Math.Abs(dx) > 20) p.Tap(dx > 0 ? Keys.Right : Keys.Left);
					else p.Tap(Keys.C);
					return false;
				}
				dx = boss.x - s.pl.x;
				if (Math.Abs(dx) > 110) p.Tap(dx > 0 ? Keys.Right : Keys.Left);
				else if (Math.Abs(dx) < 70) p.Tap(dx > 0 ? Keys.Left : Keys.Right);
				else
				{
					p.Tap(dx > 0 ? Keys.Right : Keys.Left);
					p.Tap(Keys.C);
					p.Until(() => boss.hp < hp || s.pl.autoplay != 0 || p.Find(s.eng.IRONBALL) < 0 || s.eng.en[p.Find(s.eng.IRONBALL)].earthflag == 1, 200);
					if (boss.hp < hp) hits++;
				}
				return false;
			}, 20000);
			Assert.Equal(3, hits);
			p.Until(() => s.gametype == s.WORLDMAP, 1000);
			Assert.Equal(3, s.clear_stage);
		}
	}

	// Each restart of the swimming floor 3-0 starts its bubbles afresh, so deaths do not fill the effect pool.
	[Fact]
	public void RestartsKeepWeatherWithinEffects()
	{
		using (Play p = new Play(Play.Save(clear_stage: 3)))
		{
			Summary s = p.s;
			p.ToMap();
			p.Enter(4);
			Assert.Equal(s.pl.SWIMMING, s.pl.type);
			for (int death = 0; death < 6; death++)
			{
				p.Down(Keys.Right);
				p.Until(() => s.pl.on == 0, 1500);
				p.Up(Keys.Right);
				p.Until(() => s.pl.on == 1 && s.stagestartwait > 0, 400);
			}
			int bubbles = 0;
			for (int i = 0; i < s.efg.effect_max; i++) if (s.efg.ef[i].on != 0 && s.efg.ef[i].type == s.efg.BABBLE) bubbles++;
			Assert.InRange(bubbles, 30, 60);
		}
	}
}
