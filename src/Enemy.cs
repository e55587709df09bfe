/*
 * Sets up and tears down a single enemy or trap object, with shared game state reached through the
 * static-like `s` members. `init` puts every field back to a default. `create` then works out the
 * hitbox size and behaviour flags from `type` and `traptype`. Because `init` zeroes `traptype`,
 * any trap code has to be assigned between `init` and `create` to affect sizing. `explode_break`
 * only records a timer. `destroy` switches the object off, spawns a defeat effect for some types
 * and clears the player's hold if this object was held.
 */
using DxLibDLL;
public partial class Enemy : Decision
{
		/// <summary>
		/// Trap code, where 0 means not a trap. `create` treats any value of 1 or more as a trap
		/// and clears `uprang`. It picks the hitbox size from exact codes and ranges in the 1 to
		/// 3009 span, and assigns 1999 itself for GRASS and the two HOTSPRINGS types.
		/// </summary>
		public int traptype;
		public int traptype2;
		/// <summary>
		/// Flag with the value 0 or 1, set by `create` per type; traps start with it set.
		/// </summary>
		public int fly;
		public int uprang;
		public int tm;
		public int norangwait;
		/// <summary>
		/// Takes a value from 0 to 3, chosen per type in `create`; 0 is the default from `init`.
		/// </summary>
		public int blockflag;
		/// <summary>
		/// Set to 1 while the player holds this object; `destroy` uses it to clear
		/// `s.pl.player_have`.
		/// </summary>
		public int player_have;
		/// <summary>
		/// Set to 1 in `create` for the types that allow holding; 0 otherwise.
		/// </summary>
		public int have_ok;
		public int invincible;
		/// <summary>
		/// Stays at -1 until `explode_break` stores a tick value in it.
		/// </summary>
		public int explode_break_tm;
		public float th;
		public float sp;
		public float asp;
		public int hp;
		public int hp_max;

		/// <summary>
		/// Resets instance state before `create` runs. `init2` is called first, so any of these
		/// fields it touches are overwritten by the defaults below.
		/// </summary>
		public void init ()
		{
				this.init2 ();
				this.traptype = 0;
				this.traptype2 = 0;
				this.fly = 0;
				this.uprang = 1;
				this.tm = 0;
				this.norangwait = -1;
				this.blockflag = 0;
				this.player_have = 0;
				this.have_ok = 0;
				this.invincible = 0;
				// Only the first nine slots of `free` and `free2` are cleared. Both arrays must
				// hold at least nine elements or this loop throws.
				for (int i = 0; i < 9; i++) {
						this.free [i] = 0;
						this.free2 [i] = 0;
				}
				this.explode_break_tm = -1;
				this.th = 0;
				this.sp = 0;
				this.asp = 0;
				this.hp = 1;
				this.hp_max = 1;
		}

		/// <summary>
		/// Records the tick passed in. For the goal flag it also calls `s.ac.AchievementOpen(15)`
		/// first, so breaking a goal flag twice calls it again.
		/// </summary>
		public void explode_break (int tm)
		{
				if (this.type == s.eng.GOALFLAG) {
						s.ac.AchievementOpen (15);
				}
				this.explode_break_tm = tm;
		}

		/// <summary>
		/// Derives size and flags from the type. Width and height start at 0, so a type matched by
		/// no block keeps a zero-sized box. The blocks are independent ifs, not else-ifs, so a
		/// later match overwrites an earlier one; the traptype blocks come last and therefore win
		/// over the type blocks for `w` and `h`.
		/// </summary>
		public void create ()
		{
				this.w = 0;
				this.h = 0;
				this.inversion = -1;
				// Tests `traptype` as it was before any type block runs, so this cannot see the
				// 1999 that GRASS and HOTSPRINGS assign below. Later blocks can also undo it; for
				// example, `traptype` 2 resets `fly` to 0.
				if (this.traptype >= 1) {
						this.fly = 1;
						this.uprang = 0;
				}
				if (this.type == s.eng.ITEM1 || this.type == s.eng.ITEM2) {
						this.w = 40;
						this.h = 32;
						this.fly = 1;
				}
				if (this.type == s.eng.TUB) {
						this.w = 120;
						this.h = 32;
						this.fly = 1;
						this.layer = 1;
						this.blockflag = 3;
				}
				if (this.type == s.eng.ZIEN) {
						this.w = 40;
						this.h = 32;
						this.have_ok = 1;
				}
				if (this.type == s.eng.YOUKAN) {
						this.have_ok = 1;
				}
				if (this.type == s.eng.ARAMAKI) {
						this.w = 64;
						this.h = 64;
						this.blockflag = 3;
				}
				if (this.type == s.eng.THROWE) {
						this.w = 40;
						this.h = 64;
						this.blockflag = 2;
				}
				if (this.type == s.eng.CANNONBULLET || this.type == s.eng.CANNONBULLET2) {
						this.w = 44;
						this.h = 44;
						this.fly = 1;
						if (this.type != s.eng.CANNONBULLET2) {
								this.have_ok = 1;
						}
						if (this.type == s.eng.CANNONBULLET2) {
								this.have_ok = 1;
						}
						// Sound 15 plays each time a cannon bullet of either kind is created, not
						// when it fires.
						s.so.se_play (15);
				}
				if (this.type == s.eng.RAMMING) {
						this.w = 44;
						this.h = 60;
						this.invincible = 1;
				}
				if (this.type == s.eng.FLY) {
						this.w = 44;
						this.h = 60;
						this.fly = 1;
						this.invincible = 1;
				}
				if (this.type == s.eng.BACKATK) {
						this.w = 44;
						this.h = 60;
						this.invincible = 1;
				}
				if (this.type == s.eng.FROG) {
						this.w = 44;
						this.h = 60;
						this.invincible = 1;
				}
				if (this.type == s.eng.FISHING) {
						this.w = 50;
						this.h = 60;
						this.invincible = 1;
				}
				if (this.type == s.eng.FISH) {
						this.w = 60;
						this.h = 40;
						this.fly = 1;
				}
				if (this.type == s.eng.BUBBLE) {
						this.w = 40;
						this.h = 40;
						this.fly = 1;
				}
				if (this.type == s.eng.URCHIN) {
						this.w = 40;
						this.h = 40;
						this.fly = 1;
				}
				if (this.type == s.eng.MELLON) {
						this.w = 40;
						this.h = 40;
						this.fly = 1;
						this.blockflag = 2;
				}
				if (this.type == s.eng.UFO) {
						this.w = 192;
						this.h = 128;
						this.blockflag = 3;
				}
				if (this.type == s.eng.SPRINKLER) {
						this.w = 40;
						this.h = 40;
						this.blockflag = 1;
						this.have_ok = 1;
				}
				if (this.type == s.eng.JUMPMUSHROOM || this.type == s.eng.SUPERJUMPMUSHROOM) {
						this.w = 48;
						this.h = 42;
						this.blockflag = 2;
						this.have_ok = 1;
				}
				if (this.type == s.eng.IRONGRASS) {
						this.w = 48;
						this.h = 27;
						this.blockflag = 3;
						this.have_ok = 1;
				}
				if (this.type == s.eng.STONE) {
						this.w = 36;
						this.h = 36;
						this.blockflag = 1;
						this.have_ok = 1;
				}
				if (this.type == s.eng.ENEMYICE) {
						this.w = 48;
						this.h = 48;
						this.have_ok = 0;
				}
				if (this.type == s.eng.SAVEFLAG) {
						this.w = 42;
						this.h = 56;
						this.blockflag = 2;
				}
				if (this.type == s.eng.GOALFLAG) {
						this.w = 21;
						this.h = 240;
						this.blockflag = 2;
				}
				if (this.type == s.eng.FAKEFLAG) {
						this.w = 42;
						this.h = 56;
				}
				if (this.type == s.eng.BOMB1) {
						this.w = 44;
						this.h = 44;
						this.blockflag = 3;
				}
				if (this.type == s.eng.BOMB2) {
						this.w = 44;
						this.h = 44;
						this.have_ok = 1;
						this.blockflag = 2;
				}
				if (this.type == s.eng.SNOWBALL) {
						this.w = 40;
						this.h = 40;
						this.fly = 1;
						this.blockflag = 2;
				}
				if (this.type == s.eng.SNOWMAN) {
						this.w = 40;
						this.h = 64;
						this.blockflag = 2;
				}
				if (this.type == s.eng.WINDMILL) {
						this.w = 180;
						this.h = 240;
						this.blockflag = 2;
						this.fly = 1;
						// A windmill spawns its companion part 80 units above its own position,
						// with the same `type2`. The returned slot index is used at once to raise
						// that part to layer 3.
						int num = s.eng.enc ((int)this.x, (int)(this.y - 80f), s.eng.WINDMILL2, this.type2);
						s.eng.en [num].layer = 3;
				}
				if (this.type == s.eng.WINDMILL2) {
						this.w = 120;
						this.h = 120;
						this.blockflag = 2;
						this.fly = 1;
				}
				if (this.type == s.eng.NEEDLEUP) {
						this.w = 160;
						this.h = 32;
						this.blockflag = 1;
						this.fly = 1;
				}
				if (this.type == s.eng.NEEDLEDOWN) {
						this.w = 160;
						this.h = 40;
						this.blockflag = 3;
						this.fly = 1;
				}
				if (this.type == s.eng.ROTATION) {
						this.w = 1;
						this.h = 1;
						this.blockflag = 2;
						this.fly = 1;
						// The cast binds to `x` before the modulo, so the result is an integer
						// remainder. For example, x = 725.6 becomes 725, and 725 % 360 stores 5. A
						// negative `x` gives a negative remainder.
						this.free2 [0] = (int)this.x % 360;
						this.free2 [1] = 0.1f;
				}
				if (this.type == s.eng.IGLOO) {
						this.w = 130;
						this.h = 44;
						this.blockflag = 1;
						this.fly = 1;
				}
				if (this.type == s.eng.COLDTANK) {
						this.w = 48;
						this.h = 44;
						this.blockflag = 2;
				}
				if (this.type == s.eng.WARPBOX) {
						this.w = 48;
						this.h = 48;
						this.blockflag = 1;
				}
				if (this.type == s.eng.SWITCH1) {
						this.w = 48;
						this.h = 48;
						this.blockflag = 2;
				}
				if (this.type == s.eng.SWITCH2 || this.type == s.eng.SWITCH3) {
						this.w = 48;
						this.h = 24;
						this.blockflag = 2;
				}
				if (this.type == s.eng.SWITCHON) {
						this.w = 48;
						this.h = 24;
						this.blockflag = 1;
						this.invincible = 1;
				}
				if (this.type == s.eng.LADDER) {
						this.w = 40;
						this.h = 160;
						this.fly = 1;
						this.blockflag = 2;
				}
				if (this.type == s.eng.GRASS) {
						this.w = 120;
						this.h = 40;
						// GRASS marks itself a trap here. The earlier trap check has already run,
						// so `fly` is not forced on; only the final `uprang` reset applies. 1999
						// is below 2001, so no traptype size block overrides 120 by 40.
						this.traptype = 1999;
				}
				if (this.type == s.eng.BREAKSPRINKLER) {
						this.w = 40;
						this.h = 40;
						this.have_ok = 1;
				}
				if (this.type == s.eng.HOTSPRINGS) {
						this.w = 130;
						this.h = 40;
						this.traptype = 1999;
						this.fly = 1;
				}
				if (this.type == s.eng.HOTSPRINGS2) {
						this.w = 40;
						this.h = 300;
						this.traptype = 1999;
						this.fly = 1;
				}
				if (this.type == s.eng.BLOCKFAKE) {
						this.w = 40;
						this.h = 110;
						this.blockflag = 1;
				}
				if (this.type == s.eng.BLOCKFAKE2) {
						this.w = 120;
						this.h = 40;
						this.fly = 1;
						this.blockflag = 1;
				}
				if (this.type == s.eng.BLOCKFAKE3) {
						this.w = 20;
						this.h = 20;
						this.fly = 1;
						this.blockflag = 3;
				}
				if (this.type == s.eng.KILLERFLOWER) {
						this.w = 44;
						this.h = 40;
						this.fly = 1;
				}
				// Three types share one small hitbox. BSPLINTERALL alone is switched back to `fly`
				// 0.
				if (this.type == s.eng.SPLINTERALL || this.type == s.eng.BSPLINTERALL || this.type == s.eng.ELECTRICAL) {
						this.w = 24;
						this.h = 24;
						this.fly = 1;
						this.blockflag = 3;
						if (this.type == s.eng.BSPLINTERALL) {
								this.fly = 0;
						}
				}
				if (this.type == s.eng.IRONBALL) {
						this.w = 40;
						this.h = 40;
						this.blockflag = 2;
						this.have_ok = 1;
				}
				if (this.type == s.eng.WATERFLOW) {
						this.w = 140;
						this.h = 560;
						this.fly = 1;
						this.blockflag = 2;
				}
				if (this.type == s.eng.SYAKIN) {
						this.w = 40;
						this.h = 40;
						this.fly = 1;
						this.blockflag = 3;
				}
				if (this.type == s.eng.ICEWATER) {
						this.w = 120;
						this.h = 120;
						this.fly = 1;
						this.blockflag = 2;
				}
				if (this.type == s.eng.PLAYERSHOT) {
						this.w = 36;
						this.h = 36;
						this.fly = 1;
						this.blockflag = 2;
				}
				if (this.type == s.eng.ENEMYSHOT || this.type == s.eng.URCHINSHOT) {
						this.w = 16;
						this.h = 16;
						this.fly = 1;
						this.blockflag = 3;
				}
				if (this.type == s.eng.BOSS1) {
						this.w = 56;
						this.h = 72;
						this.invincible = 1;
				}
				if (this.type == s.eng.BOSS2) {
						this.w = 56;
						this.h = 72;
						this.fly = 1;
						this.invincible = 1;
				}
				if (this.type == s.eng.BOSS3) {
						this.w = 56;
						this.h = 64;
						this.invincible = 1;
				}
				if (this.type == s.eng.LASTBOSS) {
						this.w = 56;
						this.h = 64;
						this.fly = 1;
						this.invincible = 1;
				}
				if (this.type == s.eng.SECRETBOSS) {
						this.w = 102;
						this.h = 92;
						this.fly = 1;
						this.invincible = 1;
				}
				// These size rules override any type-based size set above, because they run after
				// it.
				if (this.traptype == 1) {
						this.w = 160;
						this.h = 32;
				}
				if (this.traptype == 2) {
						this.w = 112;
						this.h = 40;
						this.fly = 0;
				}
				// Gives a default of 80 by 480 to every code of 2001 or more, which the exact
				// matches below then refine. Worked cases: 2008 keeps w 80 and gets h 160; 2306
				// and 2307 get 80 by 120; 2370 to 2379 become 20 by 480; 2800 to 2804 become 80 by
				// 560; 3000 to 3009 become 120 by 480.
				if (this.traptype >= 2001) {
						this.w = 80;
						this.h = 480;
				}
				if (this.traptype == 2001) {
						this.w = 140;
						this.h = 40;
				}
				if (this.traptype == 2002) {
						this.w = 80;
						this.h = 160;
				}
				if (this.traptype == 2003) {
						this.w = 120;
						this.h = 240;
				}
				if (this.traptype == 2004) {
						this.w = 80;
						this.h = 300;
				}
				if (this.traptype == 2005) {
						this.w = 40;
						this.h = 160;
				}
				if (this.traptype == 2006) {
						this.w = 400;
						this.h = 320;
				}
				if (this.traptype == 2007) {
						this.w = 120;
						this.h = 160;
				}
				if (this.traptype == 2008) {
						this.h = 160;
				}
				if (this.traptype == 2200) {
						this.w = 200;
						this.h = 160;
				}
				if (this.traptype == 2201) {
						this.w = 40;
						this.h = 40;
				}
				if (this.traptype == 2202) {
						this.w = 200;
						this.h = 480;
						// On hard mode, and only in stage 2, this trap is 40 narrower (160 instead
						// of 200).
						if (s.hardmode == 1 && s.stage == 2) {
								this.w = 160;
						}
				}
				if (this.traptype == 2203) {
						this.w = 150;
						this.h = 160;
				}
				if (this.traptype == 2204) {
						this.w = 180;
						this.h = 160;
						// On hard mode in any stage, this trap is 20 narrower (160 instead of
						// 180).
						if (s.hardmode == 1) {
								this.w = 160;
						}
				}
				if (this.traptype == 2205) {
						this.w = 150;
						this.h = 160;
				}
				if (this.traptype == 2206) {
						this.w = 200;
						this.h = 120;
				}
				if (this.traptype == 2300) {
						this.w = 1200;
						this.h = 480;
				}
				if (this.traptype >= 2370 && this.traptype <= 2379) {
						this.w = 20;
				}
				if (this.traptype == 2301) {
						this.w = 160;
						this.h = 120;
				}
				if (this.traptype == 2302) {
						this.w = 120;
						this.h = 160;
				}
				if (this.traptype == 2303) {
						this.w = 60;
						this.h = 80;
				}
				if (this.traptype == 2304) {
						this.w = 40;
						this.h = 120;
				}
				if (this.traptype == 2305) {
						this.w = 240;
						this.h = 80;
				}
				if (this.traptype == 2306) {
						this.h = 120;
				}
				if (this.traptype == 2307) {
						this.h = 120;
				}
				if (this.traptype == 2504) {
						this.w = 180;
						this.h = 480;
				}
				if (this.traptype == 2600) {
						this.w = 200;
						this.h = 480;
				}
				if (this.traptype == 2601) {
						this.w = 160;
						this.h = 480;
				}
				if (this.traptype == 2602) {
						this.w = 160;
						this.h = 480;
				}
				if (this.traptype == 2603) {
						this.w = 40;
						this.h = 480;
				}
				if (this.traptype == 2607) {
						this.w = 80;
						this.h = 120;
				}
				if (this.traptype == 2608) {
						this.w = 80;
						this.h = 120;
				}
				if (this.traptype >= 2800 && this.traptype <= 2804) {
						this.h = 560;
				}
				if (this.traptype == 2806) {
						this.w = 80;
						this.h = 60;
				}
				if (this.traptype == 2807) {
						this.w = 80;
						this.h = 60;
				}
				if (this.traptype == 2700) {
						this.w = 120;
						this.h = 80;
				}
				if (this.traptype >= 3000 && this.traptype <= 3009) {
						this.w = 120;
				}
				// Runs after every assignment, so it also covers trap codes set inside this
				// method, such as 1999, that the early check missed.
				if (this.traptype >= 1) {
						this.uprang = 0;
				}
		}

		/// <summary>
		/// Deactivates the object. For six types it spawns a matching defeat effect; CANNONBULLET2
		/// is not among them and leaves no effect.
		/// </summary>
		public void destroy ()
		{
				this.on = 0;
				if (this.type == s.eng.ZIEN || this.type == s.eng.YOUKAN || this.type == s.eng.THROWE || this.type == s.eng.KILLERFLOWER || this.type == s.eng.RAMMING || this.type == s.eng.CANNONBULLET) {
						// The outer condition guarantees that one of the branches below replaces
						// this 0, so the effect id is always type-specific.
						int num = 0;
						if (this.type == s.eng.ZIEN) {
								num = s.efg.YARARE_ENEMY1;
						}
						if (this.type == s.eng.YOUKAN) {
								num = s.efg.YARARE_ENEMY2;
						}
						if (this.type == s.eng.THROWE) {
								num = s.efg.YARARE_THROWE;
						}
						if (this.type == s.eng.KILLERFLOWER) {
								num = s.efg.YARARE_FLOWER;
						}
						if (this.type == s.eng.RAMMING) {
								num = s.efg.YARARE_RAMMING;
						}
						if (this.type == s.eng.CANNONBULLET) {
								num = s.efg.YARARE_CANNONBULLET;
						}
						// The effect appears 10 units below the enemy's `y`. The returned slot
						// index is then used to copy this object's state onto the effect.
						int num2 = s.efg.efc ((int)this.x, (int)(this.y + 10f), num, 0);
						s.efg.ef [num2].layer = 1;
						// The effect faces the opposite way to the enemy's stored `inversion`; for
						// example, -1 becomes 1.
						s.efg.ef [num2].inversion = this.inversion * -1;
						s.efg.ef [num2].ax = this.ax;
						s.efg.ef [num2].type2 = this.type2;
				}
				// Releasing the hold here stops the player from keeping a reference to an object
				// that is now off.
				if (this.player_have == 1) {
						s.pl.player_have = 0;
				}
		}
}
