using Xunit;

public class MiscTests
{
	// rand is 0..n inclusive; rand2 is -|n|..|n|, also for a negative n (the screen shake passes one).
	[Fact]
	public void RandomBounds()
	{
		Misc m = new Misc();
		bool[] seen = new bool[2];
		for (int i = 0; i < 2000; i++)
		{
			int a = m.rand(1);
			Assert.InRange(a, 0, 1);
			seen[a] = true;
			Assert.InRange(m.rand2(-3), -3, 3);
			Assert.InRange(m.rand2(3), -3, 3);
			Assert.InRange(m.rand2(-1.5f), -1.5f, 1.5f);
			Assert.InRange(m.rand(0.4f), 0f, 0.4f);
		}
		Assert.True(seen[0] && seen[1]);
		Assert.Equal(0, m.rand2(0));
	}

	// Stepping by cos_r and sin_r of search reaches the target, with screen y pointing down.
	[Fact]
	public void SearchHeadsToTarget()
	{
		Misc m = new Misc();
		float[][] targets = { new float[] { 300, 20 }, new float[] { -50, 400 }, new float[] { 100, 100 } };
		foreach (float[] t in targets)
		{
			float x = 100, y = 200;
			float th = m.search(x, y, t[0], t[1]);
			float len = m.length(x, y, t[0], t[1]);
			for (int i = 0; i < 10; i++)
			{
				x += m.cos_r(len / 10, th);
				y += m.sin_r(len / 10, th);
			}
			Assert.InRange(x, t[0] - 0.1f, t[0] + 0.1f);
			Assert.InRange(y, t[1] - 0.1f, t[1] + 0.1f);
		}
		Assert.True(m.sin_r(1, 90) < 0);
	}
}
