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
		o.WriteLine(typeof(MainFrame).Assembly.Location + " cwd " + Environment.CurrentDirectory);
		using (Play p = new Play())
		{
			var sw = System.Diagnostics.Stopwatch.StartNew();
			p.Until(() => p.s.gametype == p.s.TITLEPUSH, 2000);
			o.WriteLine("titlepush after ms " + sw.ElapsedMilliseconds);
			p.Step(10);
			p.Tap(Keys.Z);
			p.Until(() => p.s.gametype == p.s.TITLE, 200);
			p.Step(60);
			p.Tap(Keys.Z);
			p.Until(() => p.s.gametype == p.s.ACTION, 400);
			o.WriteLine("stage " + p.s.stage + " pl " + p.s.pl.x + "," + p.s.pl.y);
			p.Step(100);
			p.Down(Keys.Right);
			for (int i = 0; i < 60; i++) { p.Step(10); o.WriteLine(p.s.gametype + " st " + p.s.stage + " pl " + p.s.pl.x + "," + p.s.pl.y + " on " + p.s.pl.on); }
		}
	}
}
