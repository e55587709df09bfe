using System.Windows.Forms;
using Xunit;

public class InputTests
{
	// Key Config binds the next pad button pressed to Cancel/Jump, and play uses it.
	[Fact]
	public void BoundPadButtonJumpsInPlay()
	{
		using (Play p = new Play(Play.Save()))
		{
			p.ToTitle();
			p.Choose(p.s.meg.TITLEMENU, 2);
			p.Choose(p.s.meg.OPTIONMENU, 6);
			p.Until(() => p.Menu(p.s.meg.KEYCONFIGMENU) != null && p.input.input_wait <= 0);
			p.Tap(Keys.Down);
			p.Tap(Keys.Down);
			p.Tap(Keys.F5);
			Assert.Equal(256, p.input.input_save_box[1][0]);
			Assert.Equal(3, p.Menu(p.s.meg.KEYCONFIGMENU).cursor_select);
			p.Choose(p.s.meg.KEYCONFIGMENU, 7);
			p.Choose(p.s.meg.OPTIONMENU, 7);
			p.Choose(p.s.meg.TITLEMENU, 0);
			p.Until(() => p.s.gametype == p.s.ACTION && p.s.stagestartwait <= 0 && p.input.input_wait <= 0);
			p.Step(30);
			p.Tap(Keys.F2);
			Assert.True(p.s.pl.ay >= 0);
			p.Down(Keys.F5);
			p.Step(2);
			Assert.True(p.s.pl.ay < 0);
			p.Up(Keys.F5);
		}
	}
}

public class InputRuleTests
{
	// A press is reported on its first frame only, while held and hold counts go on; a wait blocks every type.
	[Fact]
	public void PressIsOneFrameAndWaitBlocksAll()
	{
		using (Play p = new Play(Play.Save()))
		{
			Input input = p.input;
			p.Down(Keys.Z);
			input.run();
			Assert.Equal(1, input.rinput(1, 4));
			input.run();
			Assert.Equal(0, input.rinput(1, 4));
			Assert.Equal(1, input.rinput(0, 4));
			Assert.Equal(2, input.rinput(2, 4));
			input.wait(2);
			input.run();
			for (int type = 0; type <= 3; type++) Assert.Equal(0, input.rinput(type, 4));
			input.run();
			Assert.Equal(1, input.rinput(0, 4));
			p.Up(Keys.Z);
			input.run();
			Assert.Equal(0, input.rinput(0, 4));
			Assert.Equal(0, input.rinput(2, 4));
		}
	}
}
