/// <summary>
/// Records which achievements have been unlocked in a 33-slot array, once set() has stored the
/// shared references; AchievementOpen marks a slot only if it is still 0.
/// </summary>
public class AchievementControl
{
	Misc m;
	MainCanvas g;
	ImageSave im;
	Summary s;
	Input input;
	int[] memo = new int[33];
	// Achievement numbers by name, read as s.ac.AID.AID_AN_009.
	public AchievementNumbers AID = new AchievementNumbers();
	public class AchievementNumbers
	{
		public int AID_AN_009 = 9;
	}
	
	public void set(Misc m,MainCanvas g,ImageSave im,Input input,Summary s){
		this.m=m;
		this.g=g;
		this.im=im;
		this.s=s;
		this.input=input;
	}
	public void init()
	{
	}
	public void AchievementOpen(int num)
	{
		// num counts from 1, so slots hold numbers 1 to 33; AID_AN_009 (9) lands in memo[8].
		int x = num-1;
		if(memo[x] == 0)
		{
			memo[x] = 1;
		}
	}
}
