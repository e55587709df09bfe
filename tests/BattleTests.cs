using System.Windows.Forms;
using Xunit;

public class BattleTests
{
	// The secret input Up Up Down Down Left Left Right Right Pick Up, then Accept on Attack, makes the heroine's attack 9999; the win clears the stage.
	[Fact]
	public void SecretInputGives9999AndWinClears()
	{
		using (Play p = new Play(Play.Save(clear_stage: 8)))
		{
			Summary s = p.s;
			p.ToBattle();
			foreach (Keys k in new[] { Keys.Up, Keys.Up, Keys.Down, Keys.Down, Keys.Left, Keys.Left, Keys.Right, Keys.Right, Keys.C }) p.Tap(k);
			Assert.Equal(0, s.meg.me[0].cursor_select);
			p.Tap(Keys.Z);
			p.Tap(Keys.Z);
			p.Tap(Keys.Z);
			Assert.Equal(1, s.an.battlestart);
			p.Until(() => s.an.bchara_hp[3] < 6650, 200);
			Assert.Equal(0, s.an.bchara_hp[3]);
			p.Until(() => s.gametype == s.WORLDMAP, 1000);
			Assert.Equal(9, s.clear_stage);
			Assert.Equal(9, p.SaveFile()[40]);
		}
	}

	// Cancel steps back to the previous member; a loss costs a life and restarts the battle.
	[Fact]
	public void CancelStepsBackAndLossRestarts()
	{
		using (Play p = new Play(Play.Save(clear_stage: 8)))
		{
			Summary s = p.s;
			p.ToBattle();
			p.Tap(Keys.Down);
			p.Tap(Keys.Z);
			Assert.Equal(1, s.an.chara_select);
			p.Tap(Keys.X);
			Assert.Equal(0, s.an.chara_select);
			Assert.Equal(1, s.meg.me[0].cursor_select);
			p.Tap(Keys.Down);
			p.Tap(Keys.Down);
			p.Tap(Keys.Z);
			Assert.Equal(3, s.an.bchara_act[0]);
			p.Tap(Keys.Z);
			p.Tap(Keys.Z);
			p.Until(() => s.an.battlestart == 2, 600);
			p.Until(() => s.an.battlestart == 0 && s.an.chara_select == 0, 600);
			Assert.Equal(1, s.life);
			Assert.Equal(s.BATTLE, s.gametype);
			Assert.Equal(1, s.an.bchara_hp[0]);
		}
	}
}
