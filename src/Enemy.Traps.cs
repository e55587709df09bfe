public partial class Enemy : Decision
{
	/// <summary>
	/// Dispatches on the trap code passed in. In nearly every branch the first step is clearing
	/// this.on, so the trap acts only once; the branch then changes matching entries in s.eng.en,
	/// s.eg.bl or s.eg.ea, or creates new ones. A code with no branch does nothing. The branches
	/// are separate ifs, but their codes never overlap, so at most one runs.
	/// </summary>
	public void traphit(int traptype)
	{
		// Horizontal screen position: world x minus camera x plus half of s.dw. Only code 2001
		// reads it. For example, x=1000, cam.x=900 and dw=640 give dx=420, which lies inside
		// -80..720, so the sound plays.
		int dx = (int)(x - s.cam.x + s.dw / 2);
		
		//壊れる散水機(索敵風)
		if(traptype == 1999)
		{
			// Code 1999 clears this.on only when this entity's own type is BREAKSPRINKLER or
			// WINDMILL2; for any other type the trap stays on.
			if(this.type == s.eng.BREAKSPRINKLER)
			{
				this.on = 0;
			}
			if(this.type == s.eng.WINDMILL2)
			{
				this.on = 0;
			}
		}
		//カエルの罠★すでにあ≡ゅ§も紙吹雪も出さないと存在がバレない。
		if(traptype == 2001)
		{
			this.on = 0;
			// The index tc returns is used straight into en, so layer 3 is set on that entry. The
			// y position is 36 below the trap.
			int efnum = s.eng.tc((int)x, (int)(y + 36), 1, 0);
			s.eng.en[efnum].layer = 3;
			
			// Sound is played only inside this screen window, so a trigger off screen stays
			// silent.
			if(dx >= 0-80 && dx <= 720)
			{
				s.so.se_play(1);
				s.so.se_wait(1, 60);
			}
		}
		
		//散水機が止まる
		if(traptype == 2002)
		{
			this.on = 0;
			// Codes 2002 and 2003 both pick WINDMILL2 entries whose type2 is 1. Whichever runs
			// first moves them to 2 or 3, so the other code no longer matches them.
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.WINDMILL2 && s.eng.en[i].type2 == 1)
				{
					s.eng.en[i].type2 = 2;
					s.eng.en[i].layer = 2;
					s.eng.en[i].blockflag = 3;
				}
			}
		}
		//散水機が動き出し
		if(traptype == 2003)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.WINDMILL2 && s.eng.en[i].type2 == 1)
				{
					s.eng.en[i].type2 = 3;
					// tm is reset so the entry's counter for type2 3 starts from zero.
					s.eng.en[i].tm = 0;
					s.eng.en[i].blockflag = 3;
				}
			}
		}
		//出現ブロック
		if(traptype == 2004)
		{
			this.on = 0;
			for(int i = 0; i < s.eg.block_max; i++)
			{
				// Only blocks with type NONE and type2 1 are converted. Clearing type2 to 0 means
				// a later scan cannot convert them again.
				if(s.eg.bl[i].on != 0 && s.eg.bl[i].type == s.eg.NONE && s.eg.bl[i].type2 == 1)
				{
					s.eg.bl[i].type2 = 0;
					s.eg.bl[i].type = s.eg.APPEAR;
					s.eg.bl[i].hidden = 2;
				}
			}
			s.eng.tc((int)x, (int)(y - 960 - 0), 2, 0);
		}
		//物をスパンコールグレードに変える★
		if(traptype == 2005)
		{
			this.on = 0;
			int spex = (int)x;
			int spey = 400;
			// This loop runs once, with i = 2. The entry goes to x+120 at y 400, then y becomes
			// 384 and ay is -6.6.
			for(int i = 2; i <= 2; i++)
			{
				int num = s.eng.enc(spex+40+40*i, spey, s.eng.ZIEN, 0);
				s.eng.en[num].y -= 16;
				s.eng.en[num].ay = -6.6f;
				s.so.se_play(46);
			}
		}
		//可愛い人☆アラマキちゃんを出す
		if(traptype == 2006)
		{
			this.on = 0;
			s.eng.enc((int)x, -60, s.eng.ARAMAKI, 0);
			s.so.se_play(48);
		}
		//彩色の器ができる★★
		if(traptype == 2007)
		{
			this.on = 0;
			int spex = (int)x;
			int spey = 400;
			// i = 1..3 places three entries at x, x+40 and x+80, each lifted 16 and given ay -6.6.
			for(int i = 1; i <= 3; i++)
			{
				int num = s.eng.enc(spex-40+40*i, spey, s.eng.ZIEN, 0);
				s.eng.en[num].y -= 16;
				s.eng.en[num].ay = -6.6f;
			}
		}
		//ロリカエル登場
		if(traptype == 2008)
		{
			this.on = 0;
			int num = s.eng.enc((int)(x + 70), (int)(y + 60), s.eng.FROG, 2);
			s.eng.en[num].ay = -8;
			s.so.se_play(19);
			int bx = (int)(x+20);
			int by = (int)(y+20);
			// n takes -1 and then 1. Each pass creates effects with n and n*2, so four WATERBREAK
			// effects are made, with arguments -1, -2, 1 and 2, all at (x+20, y+20) on layer 3.
			for(int n = -1; n <= 1; n += 2)
			{
				num = s.efg.efc(bx, by, s.efg.WATERBREAK, n);
				s.efg.ef[num].layer = 3;
				num = s.efg.efc(bx, by, s.efg.WATERBREAK, n*2);
				s.efg.ef[num].layer = 3;
			}
		}
		
		//黒いブロックが動き出し(追跡タイプ)
		if(traptype == 2200)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				// This test is type2 <= 1 rather than == 1, so BLOCKFAKE entries at 0 or below
				// also switch to 2.
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.BLOCKFAKE && s.eng.en[i].type2  <= 1)
				{
					s.eng.en[i].type2 = 2;
				}
			}
		}
		//キラーフラワー出現★1匹
		if(traptype == 2201)
		{
			this.on = 0;
			s.eng.enc((int)x, (int)(y + 40), s.eng.KILLERFLOWER, 0);
		}
		//棘が舞う(秒速1匹)
		if(traptype == 2202)
		{
			this.on = 0;
			s.so.se_play(48);
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				// NEEDLEUP entries get fly 1 and ay -16. Code 2203 sets only type2 and fly, on
				// NEEDLEDOWN entries.
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.NEEDLEUP && s.eng.en[i].type2 == 1)
				{
					s.eng.en[i].type2 = 2;
					s.eng.en[i].fly = 1;
					s.eng.en[i].ay = -16;
				}
			}
		}
		//棘が舞う2
		if(traptype == 2203)
		{
			s.so.se_play(48);
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.NEEDLEDOWN && s.eng.en[i].type2 == 1)
				{
					s.eng.en[i].type2 = 2;
					s.eng.en[i].fly = 1;
				}
			}
		}
		//棘が降る
		if(traptype == 2204)
		{
			s.so.se_play(48);
			this.on = 0;
			// The new needle is given, on creation, the same type2 2 and fly 1 that 2203 assigns
			// to existing NEEDLEDOWN entries.
			int num = s.eng.enc((int)x, -60, s.eng.NEEDLEDOWN, 0);
			s.eng.en[num].type2 = 2;
			s.eng.en[num].fly = 1;
		}
		//黒いブロックが動き出し(2ブロック横並び)
		if(traptype == 2205)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.BLOCKFAKE2 && s.eng.en[i].type2 == 1)
				{
					s.eng.en[i].type2 = 2;
				}
			}
		}
		//赤いキラーフラワー
		if(traptype == 2206)
		{
			this.on = 0;
			int spex = (int)x;
			int spey = (int)y;
			// Four KILLERFLOWER entries are placed 50 apart, at x-80, x-30, x+20 and x+70.
			for(int i = 0; i < 4; i++)
			{
				s.eng.enc(spex - 80 + i*50, spey, s.eng.KILLERFLOWER, 0);
			}
		}
		//ワープボックスゲット
		if(traptype == 2207)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				// Only WARPBOX entries whose type2 is 99 are changed, to type2 3 with tm 120.
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.WARPBOX && s.eng.en[i].type2 == 99)
				{
					s.eng.en[i].type2 = 3;
					s.eng.en[i].tm = 120;
				}
			}
		}
		//強風5776
		if(traptype >= 2370 && traptype <= 2380)
		{
			this.on = 0;
			// Codes 2370..2378 each pass traptype+1 to tc at (x+20, 200), so 2370 leads to 2371,
			// and so on up to 2379. 2376 also passes 2380 at x-160. 2379 and 2380 are in the range
			// but start nothing further.
			if(traptype <= 2378)
			{
				s.eng.tc((int)x+20, 200, traptype+1, 0);
				if(traptype == 2376)
				{
					s.eng.tc((int)x-160, 200, 2380, 0);
				}
			}
			if(traptype == 2379)
			{
				s.ac.AchievementOpen(20);
			}
			if(traptype == 2380)
			{
				// Code 2380 clears every active entry whose traptype is 2376..2379.
				for(int i = 0; i < s.eng.enemy_max; i++)
				{
					if(s.eng.en[i].on != 0 && s.eng.en[i].traptype >= 2376 && s.eng.en[i].traptype <= 2379)
					{
						s.eng.en[i].on = 0;
					}
				}
			}
		}
		//スタンプ罠
		if(traptype == 2300)
		{
			this.on = 0;
			for(int i = 0; i < s.eg.earth_max; i++)
			{
				// Requiring lift_sp 0 leaves any entry already set to 2 unchanged. switch_on is
				// cleared once, after the loop.
				if(s.eg.ea[i].on != 0 && s.eg.ea[i].type != 0 && s.eg.ea[i].type2 == 1 && s.eg.ea[i].lift_sp == 0)
				{
					s.eg.ea[i].lift_sp = 2;
					s.eg.ea[i].type2 = 30;
					
				}
			}
			s.st.switch_on = 0;
		}
		//空を飛ぶ魚の登場
		if(traptype == 2301)
		{
			this.on = 0;
			s.so.se_play(18);
			s.eng.enc((int)x, (int)(y + 0), s.eng.FISH, 0);
		}
		//棘が降る2
		if(traptype == 2302)
		{
			this.on = 0;
			int num = s.eng.enc((int)x - 0, -60, s.eng.NEEDLEDOWN, 0);
			// Unlike 2204, this needle gets width 280 and fly 0, and its type2 is left as enc set
			// it.
			s.eng.en[num].w = 280;
			s.eng.en[num].fly = 0;
		}
		//時計の針が下に降りる
		if(traptype == 2303)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				// Rotation entries at type2 41 move to 43; the +40 offset is kept in both values.
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.ROTATION && s.eng.en[i].type2 == 1 + 40)
				{
					s.eng.en[i].type2 = 3 + 40;
				}
			}
		}
		//棘に包まれる
		if(traptype == 2304)
		{
			this.on = 0;
			int spex = (int)x;
			int spey = (int)y;
			// i = 0..2 places three SPLINTERALL entries at x-40, with y at y-40, y and y+40, each
			// with argument 80 and on layer 3.
			for(int i = 0; i <= 2; i++)
			{
				int num = s.eng.enc(spex-40, spey-40 + i * 40, s.eng.SPLINTERALL, 80);
				s.eng.en[num].layer = 3;
			}
		}
		//棘が降る3
		if(traptype == 2305)
		{
			this.on = 0;
			int num = s.eng.enc((int)(x + 20), -240, s.eng.NEEDLEDOWN, 0);
			s.eng.en[num].w = 280;
			s.eng.en[num].fly = 0;
		}
		//地震
		if(traptype == 2306)
		{
			this.on = 0;
			// Code 2306 passes 2307 to tc at (x-90, 40). That code then moves SPLINTERALL entries
			// from type2 82 to 83.
			s.eng.tc((int)x - 90, 40, 2307, 0);
		}
		//地震
		if(traptype == 2307)
		{
			this.on = 0;
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.SPLINTERALL && s.eng.en[i].type2 == 1 + 81)
				{
					s.eng.en[i].type2 = 2 + 81;
					s.eng.en[i].tm = 0;
				}
			}
		}
		//カエル登場
		if(traptype == 2310)
		{
			this.on = 0;
			// The frog is placed at the fixed point (140, 312), whatever the trap's position, and
			// frogcount is set to 1.
			int num = s.eng.enc(140, 312, s.eng.FROG, 0);
			s.eng.en[num].inversion = 1;
			s.eng.en[num].ay = -8;
			s.frogcount = 1;
			s.so.se_play(19);
		}
		//ボス1戦前に落ちていく足場
		if(traptype == 2400)
		{
			this.on = 0;
			// Code 2400 passes 2401 to tc at (x-240, 240). 2401 then moves earth entries from
			// traptype 59 to 60.
			s.eng.tc((int)(x - 240), 240, 2401, 0);
		}
		//ボス1戦前に落ちていく足場2
		if(traptype == 2401)
		{
			this.on = 0;
			for(int i = 0; i < s.eg.earth_max; i++)
			{
				if(s.eg.ea[i].on != 0 && s.eg.ea[i].traptype == 59)
				{
					s.eg.ea[i].traptype = 60;
					s.eg.ea[i].tm = 0;
					// The sound plays inside the loop, once for each matching earth entry.
					s.so.se_play(48);
				}
			}
		}
		//飛ぶ針出現
		if(traptype == 2500)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
					if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.FLY && s.eng.en[i].type2 == 1)
					{
						s.eng.en[i].type2 = 2;
					}
			}
		}
		if(traptype == 2501)
		{
			this.on = 0;
			int spx = (int)x;
			// i runs 120, 160, …, 320, making six blocks at x-100. Each gets the APPEAR type and
			// hidden value 2 that code 2004 uses.
			for(int i = 120; i <= 320; i += 40)
			{
				int num = s.eg.blc(spx - 100, i, -1, 0);
				s.eg.bl[num].type = s.eg.APPEAR;
				s.eg.bl[num].hidden = 2;
			}
			s.eng.enc((int)(x + 440), 180, s.eng.SNOWBALL, 0);
		}
		//雪だるま復活
		if(traptype == 2502)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				// Codes 2502 and 2503 differ only in the type2 they match (0 or 1). Both set
				// free[0] to 1 and leave type2 as it was.
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.SNOWMAN && s.eng.en[i].type2 == 0)
				{
					s.eng.en[i].free[0] = 1;
				}
			}
		}
		//雪だるま復活2
		if(traptype == 2503)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.SNOWMAN && s.eng.en[i].type2 == 1)
				{
					s.eng.en[i].free[0] = 1;
				}
			}
		}
		//地割れを出す
		if(traptype == 2504)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				// SPLINTERALL entries move from type2 20 to 21; the sound plays once, after the
				// loop.
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.SPLINTERALL && s.eng.en[i].type2 == 0 + 20)
				{
					s.eng.en[i].type2 = 1 + 20;
				}
			}
			s.so.se_play(48);
		}
		//ボス1戦前に棒を取る
		if(traptype == 2600)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.NEEDLEDOWN && s.eng.en[i].type2 == 1)
				{
					s.eng.en[i].type2 = 2;
					s.eng.en[i].fly = 1;
				}
			}
			s.so.se_play(48);
		}
		//ボス1戦前に棒が降る
		if(traptype == 2601)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				// NEEDLEDOWN entries at type2 10 go to 4 with fly 1. Then 2610 is passed to tc at
				// (x-160, 240).
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.NEEDLEDOWN && s.eng.en[i].type2 == 10)
				{
					s.eng.en[i].type2 = 4;
					s.eng.en[i].fly = 1;
				}
			}
			s.eng.tc((int)(x - 160), 240, 2610, 0);
			s.so.se_play(48);
		}
		//ボス1戦前にキラーフラワーが降る
		if(traptype == 2602)
		{
			this.on = 0;
			s.eng.enc((int)(x + 100), -40, s.eng.KILLERFLOWER, 2);
		}
		//キラフラ出してさらに遠くに行かせない罠
		if(traptype == 2603)
		{
			this.on = 0;
			// Codes 2603 and 2604 both create a KILLERFLOWER with argument 2. They differ in
			// height (480 or 180), in ay (-12 or -8) and in the sound number.
			int num = s.eng.enc((int)(x  + 60), 480, s.eng.KILLERFLOWER, 2);
			s.eng.en[num].ay = -12;
			s.so.se_play(0);
		}
		//飛べないドロップキックラーを出す
		if(traptype == 2604)
		{
			this.on = 0;
			int num = s.eng.enc((int)(x  + 80), 180, s.eng.KILLERFLOWER, 2);
			s.eng.en[num].ay = -8;
			s.so.se_play(15);
		}
		//強制爆発(ボス前の足場)
		if(traptype == 2605)
		{
			this.on = 0;
			for(int i = 0; i < s.eg.block_max; i++)
			{
				// The block field itemenemy is compared with the enemy constant BOMB2. Matching
				// blocks get block_hit_tm 0 and hidden 0.
				if(s.eg.bl[i].on != 0 && s.eg.bl[i].itemenemy == s.eng.BOMB2)
				{
					s.eg.bl[i].block_hit_tm = 0;
					s.eg.bl[i].hidden = 0;
				}
			}
		}
		//ステージの長さバグ
		if(traptype == 2606)
		{
			this.on = 0;
			// Since this.on is cleared, stage_length grows by 1000 only once for each trap entry.
			s.stage_length += 1000;
		}
		//災荒の時計開始
		if(traptype == 2607)
		{
			this.on = 0;
			for(int i = 0; i < s.eg.block_max; i++)
			{
			if(s.eg.bl[i].on != 0 && s.eg.bl[i].type == -1){
				// Blocks of type -1 at type2 2 or 3 become 102 or 103, so the old value is still
				// held in the last digits. tm is reset.
				if(s.eg.bl[i].type2 == 2 || s.eg.bl[i].type2 == 3)
				{
					s.eg.bl[i].type2 += 100;
					s.eg.bl[i].tm = 0;
					
				}
			}
				}
			s.so.se_play(48);
		}
		//災荒の鉄槌
		if(traptype == 2608)
		{
			this.on = 0;
			// The same ARAMAKI spawn as 2006, but starting higher, at -180 instead of -60.
			s.eng.enc((int)x, -180, s.eng.ARAMAKI, 0);
			s.so.se_play(48);
		}
		if(traptype == 2609)
		{
			this.on = 0;
		}
		if(traptype == 2610)
		{
			this.on = 0;
			int spx = (int)x;
			// i = 0, 40, 80 places three ELECTRICAL entries at x-30, x+10 and x+50, at y 510 with
			// argument 60.
			for(int i = 0; i < 120; i += 40)
			{
				s.eng.enc(spx+30+i-60, 510, s.eng.ELECTRICAL, 60);
			}
			s.so.se_play(48);
			s.so.se_wait(48, 1);
		}
		if(traptype == 2700)
		{
			// Here this.on is cleared only when this test passes. If it fails, the trap stays on
			// and is tested again on a later hit.
			if((s.stage == 12 && s.floor == 3) || s.pl.type == s.pl.LADDER)
			{
			this.on = 0;
			// This sequence of autoplay 96, input.wait(61), a 60-tick waitactSet, back() and a
			// FADE_OUT effect at the trap is repeated in 2900. There it runs without a condition,
			// with 4 instead of 18, and also sets eryihouse.
			s.pl.autoplay = 96;
			input.wait(61);
			s.waitactSet(18, 60);
			s.efg.back();
			s.efg.efc((int)x, (int)y, s.efg.FADE_OUT, 60);
			}
		}
		if(traptype == 2701)
		{
			this.on = 0;
			for(int i = 0; i < s.eg.earth_max; i++)
			{
				// Earth entries with traptype 16 move to 19 and have tm reset.
				if(s.eg.ea[i].on != 0 && s.eg.ea[i].traptype == 16)
				{
					s.eg.ea[i].traptype = 19;
					s.eg.ea[i].tm = 0;
				}
			}
		}
		if(traptype == 2702)
		{
			this.on = 0;
			// The needle is placed at x+55 and y -160 with argument 13, then given width 160 and
			// fly 0.
			int num = s.eng.enc((int)(x + 50 + 5), -160, s.eng.NEEDLEDOWN, 13);
			s.eng.en[num].w = 160;
			s.eng.en[num].fly = 0;
			s.so.se_play(48);
		}
		if(traptype == 2900)
		{
			this.on = 0;
			s.eryihouse = 1;//ェリィハウス入場、味方扱い
			s.pl.autoplay = 96;
			input.wait(61);
			s.waitactSet(4, 60);
			s.efg.back();
			s.efg.efc((int)x, (int)y, s.efg.FADE_OUT, 60);
		}
		
		
		//バッタン地帯の発動
		if(traptype == 2800)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				// Codes 2800..2803 share one pattern: SPLINTERALL entries move from type2 base to
				// base+1 and tm is reset. The bases are 22, 24, 26 and 28, and 31; 2803 plays no
				// sound.
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.SPLINTERALL && s.eng.en[i].type2 ==  0 + 22)
				{
					s.eng.en[i].type2 = 1 + 22;
					s.eng.en[i].tm = 0;
				}
			}
			s.so.se_play(48);
		}
		//バッタン地帯の発動2
		if(traptype == 2801)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.SPLINTERALL && s.eng.en[i].type2 ==  0 + 24)
				{
					s.eng.en[i].type2 = 1 + 24;
					s.eng.en[i].tm = 0;
				}
			}
			s.so.se_play(48);
		}
		//バッタン地帯の発動3
		if(traptype == 2802)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				if(s.eng.en[i].on != 0)
				{
					// The two tests are separate, but 26 becomes 27, not 28, so no entry moves
					// twice in one pass.
					if(s.eng.en[i].type == s.eng.SPLINTERALL && s.eng.en[i].type2 == 0 + 26)
					{
						s.eng.en[i].type2 = 1 + 26;
						s.eng.en[i].tm = 0;
					}
					if(s.eng.en[i].type == s.eng.SPLINTERALL && s.eng.en[i].type2 == 0 + 28)
					{
						s.eng.en[i].type2 = 1 + 28;
						s.eng.en[i].tm = 0;
					}
				}
			}
			s.so.se_play(48);
		}
		//バッタン地帯の発動4
		if(traptype == 2803)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.SPLINTERALL && s.eng.en[i].type2 ==  0 + 31)
				{
					s.eng.en[i].type2 = 1 + 31;
					s.eng.en[i].tm = 0;
				}
			}
		}
		//バッタン地帯の発動5
		if(traptype == 2804)
		{
			this.on = 0;
			for(int i = 0; i < s.eng.enemy_max; i++)
			{
				// Code 2804 matches type2 25, the value 2801 produces, and only resets tm; type2
				// is left unchanged.
				if(s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.SPLINTERALL && s.eng.en[i].type2 ==  0 + 25)
				{
					s.eng.en[i].tm = 0;
				}
			}
			s.so.se_play(48);
		}
		//6時の方向, left
		if(traptype == 2805)
		{
			this.on = 0;
			int spx = (int)x;
			// i steps by 60 from 0 to 480, but only 120..360 pass the filter. That gives five
			// CANNONBULLET2 entries at x-360, at y 112, 172, 232, 292 and 352, each with inversion
			// 1.
			for(int i = 0; i <= 480; i += 60)
			{
				if(i >= 120 && i <= 360)
				{
					int num = s.eng.enc(spx-360, i - 8, s.eng.CANNONBULLET2, 2);
					s.eng.en[num].inversion = 1;
				}
			}
		}
		//12時の方向, right
		if(traptype == 2806)
		{
			this.on = 0;
			for(int i = 0; i <= 480; i += 60)
			{
				// Only i = 0 and 60 pass, giving two bullets at the fixed x 680, at y -8 and 52,
				// with argument 4 and inversion -1.
				if(i >= 0 && i <= 60)
				{
					int num = s.eng.enc(680, i - 8, s.eng.CANNONBULLET2, 4);
					s.eng.en[num].inversion = -1;
				}
			}
		}
		if(traptype == 2807)
		{
			this.on = 0;
			// ax here is this trap's own field, not the player's. The effect is placed at the
			// player's position, and the player's x is stored in free2[2].
			ax = 0;
			input.wait(80);
			s.so.se_play(68);
			s.pl.on = 0;
			int efnum = s.efg.efc((int)s.pl.x, (int)s.pl.y, s.efg.GOTOWARPBOX, 20);
			s.efg.ef[efnum].layer = 3;
			s.efg.ef[efnum].free2[2] = (int)s.pl.x;
			s.ac.AchievementOpen(28);
		}
		//落ちシャワー
		if(traptype == 3000)
		{
			this.on = 0;
			s.eng.enc((int)(x + 40), -40, s.eng.TUB, 0);
		}
		//★
		if(traptype == 3001)
		{
			this.on = 0;
			
			s.eng.enc((int)(x + 40), -40, s.eng.TUB, 0);
			
			int spy = -360;
			
			// The second TUB is placed at x-120, y -400.
			s.eng.enc((int)(x + 40-120-40), -40 + spy, s.eng.TUB, 0);
		}
		//★★
		if(traptype == 3002)
		{
			this.on = 0;
			
			s.eng.enc((int)(x + 20), -40, s.eng.TUB, 0);
			
			int spy = -120;
			
			for(int i = 0; i <= 3; i += 1)
			{
				// i = 0..3 gives x-60, x-180, x-300 and x-420, at y -280, -400, -520 and -640.
				s.eng.enc((int)(x + 20+40*1 - 120 * (i+1)), -40 -240 + spy * i, s.eng.TUB, 0);
			}
		}
		//★★☆
		if(traptype == 3003)
		{
			this.on = 0;
			
			s.eng.enc((int)(x + 40), -40, s.eng.TUB, 0);
			
			int spy = -720;
			
			// These three TUBs sit at x+40, x-80 and x-200, all at y -760.
			s.eng.enc((int)(x + 40 + 120 - 120), -40 + spy, s.eng.TUB, 0);
			s.eng.enc((int)(x + 40 + 120 - 240), -40 + spy, s.eng.TUB, 0);
			s.eng.enc((int)(x + 40 + 120 - 360), -40 + spy, s.eng.TUB, 0);
		}
		//★★★★
		if(traptype == 3004)
		{
			this.on = 0;
			
			int spy = -1120;
			int spx = (int)(x - 60);
			for(int i = 1; i <= 5; i += 1)
			{
				// With spx = x-60, i = 1..5 gives x+60 up to x+540 in steps of 120, all at y
				// -1160.
				s.eng.enc(spx + 120 * i, -40 + spy, s.eng.TUB, 0);
			}
		}
		//★★★体
		if(traptype == 3005)
		{
			this.on = 0;
			
			int spy = -480;
			int spy2 = -480;
			
			int spx = (int)x;
			
			for(int i = 0; i <= 2; i += 1)
			{
				// The first loop gives spx+580, spx+460 and spx+340, at y -480, -960 and -1440.
				// The second loop gives spx+220, spx+100 and spx-20, all at y -1920.
				s.eng.enc(spx + 640 + 60 - 120 * (i+1), spy + spy2 * i, s.eng.TUB, 0);
			}
			
			for(int i = 0; i <= 2; i += 1)
			{
				s.eng.enc(spx + 640 + 60 - 480 - 120 * i, spy + spy2 * 3, s.eng.TUB, 0);
			}
		}
		//シャワー
		if(traptype == 3006)
		{
			this.on = 0;
			
			int spy = -1800;
			int spy2 = -40;
			
			for(int i = 1; i <= 16; i += 1)
			{
				// x comes from 480*i mod 760 minus 60 and does not depend on the trap's position.
				// i=1 gives 420, i=2 gives 140 (960 mod 760 = 200), and i=3 gives 620. y is
				// -1840-40i, so the TUBs run from -1880 up to -2480.
				s.eng.enc(480*(i)%760 - 60, -40 + spy + spy2 * i, s.eng.TUB, 0);
			}
		}
	}
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Compares this entity with every other active entry in s.eng.en (its own index num is
	/// skipped). An entry with blockflag 0 is tested as a trap this entity can set off. An entry
	/// with blockflag 1 is treated as solid, and this entity's position is corrected against it.
	/// </summary>
	public void enemyDecision()
	{
		for(int n = 0; n < s.eng.enemy_max; n++)
		{
			if(this.num != n && s.eng.en[n].on != 0)
			{
				int mx = (int)this.x;
				int my = (int)this.y;
				int mw = this.w;
				int mh = this.h;
				
				int ex = (int)s.eng.en[n].x;
				int ey = (int)s.eng.en[n].y;
				int ew = s.eng.en[n].w;
				int eh = s.eng.en[n].h;
				
				int margin = 5;
				//罠に攻撃当たる時の専用当たり判定
				if(s.eng.en[n].blockflag == 0)
				{
					// The negative margins shrink the test. Boxes must overlap by at least 8
					// horizontally and 12 vertically. For example, with ex=100 and ew=40, mx+mw/2
					// must reach 88, not 80.
					margin = -8;
					
					int blmargin = -12;
					
					if(mx+mw/2 >= ex-ew/2-margin && mx-mw/2 <= ex+ew/2+margin && my+mh/2 >= ey-eh/2-blmargin && my-mh/2 <= ey+eh/2+blmargin && s.eng.en[n].norangwait <= 0)
					{
						if(s.eng.en[n].traptype >= 2000)
						{
							int traptype = s.eng.en[n].traptype;
							
							int hit = 0;
							
							// Only codes 2201..2206, 2504, 2603 and 2608 fire when another enemy
							// touches them. traphit is called on the trap entry n, so that entry's
							// x and y are used.
							if(traptype == 2206 || traptype == 2201 || 
							traptype == 2202 || traptype == 2203 || 
							traptype == 2204 || traptype == 2205)hit = 1;
							
							if(traptype == 2504 || traptype == 2603 || traptype == 2608 || hit == 1)
							{
								s.eng.en[n].traphit(s.eng.en[n].traptype);
							}
						}
					}
				}
				//通常の当たり判定
				if(s.eng.en[n].player_have != 1 && s.eng.en[n].blockflag == 1)//playerの子かflag1が付いてる敵は除外
				{
						// The block is treated as 4 lower. All coordinates here are truncated to
						// int.
						ey += 4;
						if(mx >= ex-mw/2 - ew/2 && mx <= ex+ew+mw/2 - ew/2)
						{
							//地面
							if(ay >= 0 && my >= ey-mh/2-8 - eh/2 && my <= ey-mh/2+4 - eh/2)
							{
								y = ey-mh/2+1-8 - eh/2;
								ay = 0;
								earthflag = 1;
								blockearthflag = 1;
							}
							//天面
							if(ay < 0 && my-mh/2 >= ey+eh-16 - eh/2 && my-mh/2 <= ey+eh - eh/2)
							{
								y = ey+eh+mh/2+1 - eh/2;
								ay *= -1;
							}
						}
						// blockearthflag is never cleared in this method. Once a landing has been
						// set, here or before the call, side pushes are skipped for every later
						// entry.
						if(blockearthflag == 0)
						{
						if(my+mh/2>=ey && my-mh/2<=ey+eh-16)
						{
							//左側
							if(mx >= ex+ew-16 - ew/2 && mx <= ex+ew+mw/2 - ew/2){
								x = ex+ew+mw/2+1 - ew/2;
								ax = 0;
								if(this.chara_type == 1){
									this.inversion *= -1;
								}
							}
							//右側
							if(mx+mw/2 >= ex - ew/2 && mx+mw/2 <= ex+16 - ew/2)
							{
								// Mirror case: the entity's right edge lies in the block's left 16
								// pixels, so it is placed one pixel left of the block.
								x = ex-mw/2-1 - ew/2;
								ax = 0;
								if(this.chara_type == 1){
									this.inversion *= -1;
								}
							}
						}
						}
				}
			}
		}
	}
}
