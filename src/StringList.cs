/// <summary>
/// Holds two fixed English text tables and returns entries by index: str reads box1 and eng reads
/// box2. An index outside a table throws IndexOutOfRangeException, and blank entries return an
/// empty string.
/// </summary>
public class StringList
{
	public string str(int num)
	{
		return box1[num];
	}
	public string eng(int num)
	{
		return box2[num];
	}
	
	/// <summary>
	/// Names, battle messages and commands, stage titles, menu and option labels and a save error;
	/// many messages begin with a space and are joined after a name.
	/// </summary>
	private string[] box1 = 
	{ 
		"Eryi", 
		"Helper 1", 
		"Helper 2",  
		"Artie",  
		"Defeat Artie in 5 turns or less!",  
		" was defeated",  
		" was victorious!",  
		"You got 1 EXP! (worthless)",  
		"Your Cute Level increased by 3 points!(so what?)",  
		" attacks!", 
		" makes a magical attack? She threw a bomb!",  
		" hid!",  
		" self-destructed!!!", 
		" protects his ally!", 
		" defends himself!", 
		" jumped!", 
		" fully healed his allies!", 
		" attacks!",  
		" has no-one to attack!",  
		" is charging a magic attack!", 
		" casts Femto Flare!", 
		" protected his ally!", 
		" casts 100,000 millivolts!", 
		" defended his ally!",  
		" casts Super Secret Special Attack!", 
		" remaining ",  
		" turns", 
		"Options",  
		"Key Config", 
		"Erase Data", 
		"", 
		"times defeated : ", 
		"See you in the full game!", 
		"", 
		"Cannot continue         ", 
		"", 
		"", 
		"", 
		"", 
		"", 
		"Save Point!" , 
		"UFO" , 
		"  Stage 1" , 
		"  Stage 2" , 
		"  Stage 3", 
		"  Stage 4", 
		"  Stage 5", 
		"  Stage 6", 
		"  Stage 7", 
		"  Stage 8", 
		"  Stage 9", 
		"   Final", 
		"  Stage 10", 
		"Eryi's House", 
		"  Stage 0",
		" World Map",
		"",
		"",
		"",
		"",
		"Attack", 
		"Magic", 
		"Hide", 
		"Explode", 
		"Attack", 
		"Protect", 
		"Defend", 
		"Explode", 
		"Attack", 
		"Jump", 
		"Heal All",  
		"Explode",  
		"Frame Rate", 
		"Window Setting", 
		"Colors", 
		"Erase Play Data", 
		"Key Config", 
		"Return to Title Screen", 
		"Ask", 
		"Window", 
		"Full Screen", 
		"Controller Number", 
		"Accept / Dash", 
		"Cancel / Jump", 
		"Pick Up", 
		"Start", 
		"Keyboard Autodash",  
		"Restore Defaults", 
		"Return", 
		"Button ", 
		"Erase Data", 
		"Cancel Erase", 
		"", 
		"Start", 
		"??????", 
		"Options", 
		"Quit", 
		"EX Start",  
		"Resume", 
		"Give up & start over", 
		"Return to Title Screen", 
		"Paused", 
		"", 
		"", 
		"", 
		"Error. File cannot be saved.", 
		"", 
	};
	
	/// <summary>
	/// End-screen and game-over text, followed by blank entries.
	/// </summary>
	private string[] box2 = 
	{
		"CONGRATULATIONS !" , 
		"YOU ARE A SUPER PLAYER !" , 
		"THE END" , 
		"GAME OVER" , 
		"PUSH ANY KEY" , 
		" X " , 
		"", 
		"", 
		"", 
		"", 
		"", 
		"", 
	};

}
