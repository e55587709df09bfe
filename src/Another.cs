/*
 * Runs the frame-by-frame logic and drawing of the game's non-stage screens, chosen by s.gametype:
 * logo, title demo, title, world map, a scripted battle, staff roll, option menus, and the clear
 * and game-over screens. set wires in the shared collaborators. init then resets counters, builds
 * the world-map point table and, in battle mode, prepares the fight through battle_reset. After
 * that, run and draw are called once per frame. run increments the frame counter tm at its very
 * end, and most screens fire events at exact tm values. The free and free2 arrays are scratch
 * state that each screen uses in its own way.
 */
using System.Windows.Forms;
using DxLibDLL;

public class Another{
	/// <summary>
	/// Index 0 to 2 are the party members and index 3 is the boss, in every array here;
	/// battle_damage floors each hp at 0.
	/// </summary>
	public int[] bchara_hp=new int[4];
	public int[] bchara_hp_max=new int[4];
	public int[] bchara_act=new int[4];
	/// <summary>
	/// Slot numbers in s.efg.ef of the four battle figures, filled by battle_reset; damage numbers,
	/// explosions and poses are placed by reading these slots.
	/// </summary>
	public int[] bchara_num_memo=new int[4];
	public string[] bchara_name=new string[4];

	/// <summary>
	/// Completed rounds; the battle panel shows 5 minus this between two strings.
	/// </summary>
	public int bturn=0;
	/// <summary>
	/// Frame counter of the current screen, raised by one at the end of each run call; setting it
	/// to N inside run means the next frame sees N+1.
	/// </summary>
	public int tm=0;
	/// <summary>
	/// Frame counter inside the current actor's script; a script ends by setting it to -1, so the
	/// increment at the end of the round block restarts it at 0 for the next actor.
	/// </summary>
	public int btm=0;
	/// <summary>
	/// Whose script is playing: 0 to 2 a party member, 3 the boss, 4 the end of the round.
	/// </summary>
	public int bchara_turn_num=0;
	public int chara_select=0;
	/// <summary>
	/// Battle phase: 0 while only the menu runs between rounds, 1 while a round plays out, 2 the
	/// defeat sequence, 3 the victory sequence.
	/// </summary>
	public int battlestart=0;

	/// <summary>
	/// On the world map, free2[0..1] is the walker position, free[2] the steps left (-1 when idle),
	/// free[5] the total steps, free2[3] the heading, free2[4] the leg length, free[6] the last
	/// move direction and free[7] the walk frame count; on the title, free[4] is progress through a
	/// button sequence.
	/// </summary>
	public int[] free=new int[9];
	public float[] free2=new float[9];

	/// <summary>
	/// Alpha for the option, key config, delete and title screens; run moves it by 6 per frame
	/// while clear_up is 1 or -1, clamped to 0..255.
	/// </summary>
	public int clear_per=0;
	public int clear_up=0;
	/// <summary>
	/// Index into worldmovepoint of the point the walker stands on or is walking to.
	/// </summary>
	public int movepoint=0;
	/// <summary>
	/// Sixteen x,y pairs filled in init; an x of 0 marks an absent point, and both the move check
	/// and the map drawing treat it that way.
	/// </summary>
	public int[][] worldmovepoint=new int[16][] ;
	
	/// <summary>
	/// Which map encounter has spawned, 0 for none; once set, no further encounter can spawn until
	/// init clears it.
	/// </summary>
	public int worldenemy=0;
	/// <summary>
	/// Frames left before a stage can be entered after an encounter appears; -1 and 0 both mean no
	/// wait.
	/// </summary>
	public int worldenemywait=0;
	/// <summary>
	/// Counted down in run; draw shows the walker only when this is 0 or less.
	/// </summary>
	public int worldplayerdrawwait=0;
	
	/// <summary>
	/// Pending world-map move of +1 or -1 points, consumed and zeroed when the walk starts.
	/// </summary>
	public int go_flag=0;
	
	/// <summary>
	/// Battle caption and its remaining frames; run counts the time down to -1, and draw shows the
	/// box while it is 0 or more.
	/// </summary>
	string battle_mes_str="";
	int battle_mes_tm=0;
	
	/// <summary>
	/// Reveal timer for a newly opened stage; 0 means idle, and map input is ignored while it is
	/// positive.
	/// </summary>
	public int appear_tm=0;

	Misc m;
	MainCanvas g;
	ImageSave im;
	Summary s;
	Input input;

	/// <summary>
	/// Must be called before init, run or draw, since all of them read s, and run and draw also use
	/// g, im, input and m.
	/// </summary>
	public void set(Misc m,MainCanvas g,ImageSave im,Input input,Summary s){
		this.m=m;
		this.g=g;
		this.im=im;
		this.s=s;
		this.input=input;
	}

	/// <summary>
	/// The order inside init matters: reset and battle_reset build menus and clear the battle names
	/// and actions, and the battle values written after battle_reset overwrite those blanks.
	/// </summary>
	public void init(){
		tm=0;
		btm=0;
		bchara_turn_num=0;
		for(int i=0;i<=9-1;i++){
			free[i]=0;
			free2[i]=0;
		}
		// Starts fully opaque with no fade running.
		clear_per=255;
		clear_up=0;

		reset();
		if(s.gametype==s.BATTLE){
			battle_reset();
			bchara_name[0]=s.stringlist.str(0);
			bchara_name[1]=s.stringlist.str(1);
			bchara_name[2]=s.stringlist.str(2);
			bchara_name[3]=s.stringlist.str(3);
			// Opening commands for the first battle round: member 0 action 2, member 1 action 3,
			// member 2 action 6 and boss action 0, with the meanings given by the scripts in run.
			bchara_act[0]=2;
			bchara_act[1]=3;
			bchara_act[2]=6;
			bchara_act[3]=0;
		}
		// Every point starts at (0,0), and only points 1 to 11 get coordinates below, so the x!=0
		// test in run refuses any move onto point 0 or past point 11.
		for(int i=0;i<=16-1;i++){
			worldmovepoint[i]=new int[2] ;
			worldmovepoint[i][0]=0;
			worldmovepoint[i][1]=0;
		}
		mapset(1,190,340);
		mapset(2,400,260);
		mapset(3,580,360);
		mapset(4,800,240);
		mapset(5,1040,340);
		mapset(6,1200,190);
		mapset(7,1400,320);
		mapset(8,1600,320);
		mapset(9,1660,160);
		mapset(10,1840,320);
		mapset(11,1940,20);

		go_flag=0;

		appear_tm=0;
		worldenemy=0;
		// -1 means no wait; the countdowns in run only act on positive values.
		worldenemywait=-1;
		worldplayerdrawwait=-1;
	}

	/// <summary>
	/// Builds the menu for the current screen; screens not listed here get no menu from this
	/// method.
	/// </summary>
	public void reset(){
		if(s.gametype==s.OPTION){
			s.meg.init();
			s.meg.mec(90,110,s.meg.OPTIONMENU,0);
		}
		if(s.gametype==s.KEYCONFIG){
			s.meg.init();
			s.meg.mec(60,110,s.meg.KEYCONFIGMENU,0);
		}

		if(s.gametype==s.TITLE){
			s.meg.init();
			s.meg.mec(160,280,s.meg.TITLEMENU,0);
		}

		if(s.gametype==s.DELETE){
			s.meg.init();
			// On the delete screen, the newly created menu item starts with cursor_select set to
			// 1.
			int num=s.meg.mec(90,160,s.meg.DELETEMENU,0);
			s.meg.me[num].cursor_select=1;
		}
	}
	/// <summary>
	/// Starts a fresh fight: removes old battle figures, spawns new ones, restores hit points,
	/// opens the battle menu and queues the opening caption.
	/// </summary>
	public void battle_reset(){
		battle_mes_str="";
		battle_mes_tm=0;

		battlestart=0;
		bturn=0;
		chara_select=0;

		// Turns off battle figures left from an earlier fight, so the new ones are not stacked on
		// top of them.
		for(int i=0;i<=s.efg.effect_max-1;i++){
			if(s.efg.ef[i].on!=0){
				if(s.efg.ef[i].type==s.efg.BattleChara1 ||
				   s.efg.ef[i].type==s.efg.BattleChara2 ||
				   s.efg.ef[i].type==s.efg.BattleChara3 ||
				   s.efg.ef[i].type==s.efg.BattleChara4){
					s.efg.ef[i].on=0;
				}
			}
		}
		// Party figures stand at x 510 with y 160, 240 and 320; the boss is mirrored to x 130 on
		// the middle row, y 240.
		int x=510;
		int y=160;
		int yw=80;

		int num=0;

		num=0;
		bchara_num_memo[0]=s.efg.efc(x,y+yw*num,s.efg.BattleChara1,0);
		num=1;
		bchara_num_memo[1]=s.efg.efc(x,y+yw*num,s.efg.BattleChara2,0);
		num=2;
		bchara_num_memo[2]=s.efg.efc(x,y+yw*num,s.efg.BattleChara3,0);
		num=1;
		bchara_num_memo[3]=s.efg.efc(640-x,y+yw*num,s.efg.BattleChara4,0);

		// Starting hit points are 1, 1024, 2048 and 6650; the loop copies them into the maxima, so
		// every figure starts full.
		bchara_hp[0]=1;
		bchara_hp[1]=8*128;
		bchara_hp[2]=16*128;
		bchara_hp[3]=6650;

		for(int num0=0;num0<=3;num0++){
			bchara_hp_max[num0]=bchara_hp[num0];
			bchara_act[num0]=0;
			bchara_name[num0]="";
		}
		s.meg.init();
		s.meg.mec(260,360,s.meg.BATTLEMENU,0);
		// Fades in over 72 frames, shows caption 4 for 240 frames and holds input for 60 frames.
		s.efg.efc(0,0,s.efg.FADE_IN,72);
		battle_mes(s.stringlist.str(4),240);
		input.wait(60);
	}


	/// <summary>
	/// Stores point num's map coordinates; num must be within 0 to 15 for the 16-entry table.
	/// </summary>
	void mapset(int num,int x,int y){
		worldmovepoint[num][0]=x;
		worldmovepoint[num][1]=y;
	}
	
	/// <summary>
	/// Per-frame update: runs the effect and menu groups for the current screen, then that screen's
	/// timeline, then the title fade, and finally increments tm.
	/// </summary>
	public void run(){
		// Effects update on every screen except the start menu, which uses run3, and the staff
		// roll, which gets neither call here.
		if(s.gametype!=s.STARTMENU){
			if(s.gametype!=s.STAFFROLE){
				s.efg.run();
			}
		}
		if(s.gametype==s.STARTMENU){
			s.efg.run3();
		}

		if(s.gametype==s.BATTLE){
			// The battle menu keeps running while commands are chosen and while the round plays,
			// but not during the defeat or victory sequence.
			if(battlestart<=1){
				s.meg.run();
			}
			// Member 0 falling means defeat; the boss check comes second, so if both reach 0 in
			// one frame, phase 3 is set last and wins.
			if(battlestart==0 || battlestart==1){
				if(bchara_hp[0]<=0){
					battlestart=2;
					tm=0;
				}
				if(bchara_hp[3]<=0){
					battlestart=3;
					tm=0;
				}
				// While choosing commands, input.rinput(1,7) with no input wait running opens the
				// STARTMENU2 menu, after a 2-frame wait and with the push timers of keys 1 and 3
				// cleared.
				if(battlestart==0 && input.rinput(1,7)!=0 && input.input_wait<=0){
					input.wait(2);
					input.key_push_tm[1][0]=0;
					input.key_push_tm[3][0]=0;
					s.meg.mec(120,160,s.meg.STARTMENU2,0);
				}
			}
			// Defeat timeline: the music stops at tm 30; the caption, the loss of one life and a
			// sound come at 40; the fade out and a waitactSet call with 3 and 66 come at 120.
			if(battlestart==2){
				switch(tm){
					case 30:{
						s.so.bgm_stop();
						break;
					}
					case 40:{
						battle_mes(bchara_name[0]+s.stringlist.str(5),60*6);
						s.life=s.life-1;
						s.so.se_play(4);
						break;
					}
					case 120:{
						s.efg.efc(0,0,s.efg.FADE_OUT,48);
						s.waitactSet(3,66);
						break;
					}
				}
			}
			// Victory timeline: the boss explodes at tm 80, bgm_chvol is called at 210, the boss
			// figure is destroyed at 225, the win caption plays at 300, member 0 gets type2 99 and
			// a mode-dependent caption at 470, and the fade out comes at 510.
			if(battlestart==3){
				switch(tm){
					case 80:{
						float x=s.efg.ef[bchara_num_memo[3]].x;
						float y=s.efg.ef[bchara_num_memo[3]].y;
						s.efg.efc((int)x,(int)y,s.efg.BOSSEXPLODE,0);
						break;
					}
					case 80+145:{
						s.efg.ef[bchara_num_memo[3]].destroy();
						break;
					}
					case 300-90:{
						s.so.bgm_chvol(-1,0,60);
						break;
					}
					case 300:{
						s.so.bgm_stop();
						s.so.se_play(5);
						battle_mes(s.stringlist.str(6),60*6);
						break;
					}
					case 300+170:{
						s.efg.ef[bchara_num_memo[0]].type2=99;
						string str=s.stringlist.str(7);
						if(s.hardmode==1){
							str=s.stringlist.str(8);
						}
						battle_mes(str,60*3);
						break;
					}
					case 300+180+30:{
						s.efg.efc(0,0,s.efg.FADE_OUT,60);
						s.waitactSet(13,60);
						s.so.bgm_stop();
						break;
					}
				}
			}
			if(battlestart==1){
				// Caption lifetime in frames for most actions.
				int mes_time=100;
				// At the start of a turn, fallen members are passed over. The two passes can skip
				// two members in one frame: for example, with members 1 and 2 at 0 hp, turn 1
				// becomes 3 and the boss acts next.
				if(btm==0){
					int num=bchara_turn_num;
					for(int i=1;i<=2;i++){
						if(num>=0 && num<=2){
							if(num==bchara_turn_num && bchara_hp[num]<=0){
								bchara_turn_num++;
								num=bchara_turn_num;
							}
						}
					}
				}
				// Each member's turn is a script keyed on btm for its chosen action. When a script
				// finishes it raises bchara_turn_num, and the later ifs in this chain then read
				// the next actor's action; with btm at -1, none of their cases match in that
				// frame.
				if(bchara_turn_num<=2){
					// Action 0 is a plain hit on the boss at btm 40: 1 damage from member 0, 300
					// from member 1, 600 from member 2.
					if(bchara_act[bchara_turn_num]==0){
						switch(btm){
							case  0:{
								s.efg.ef[bchara_num_memo[bchara_turn_num]].type2=1;
								s.efg.ef[bchara_num_memo[bchara_turn_num]].free[0]=0;
								battle_mes(bchara_name[bchara_turn_num]+s.stringlist.str(9)
									,mes_time);
								break;
							}
							case 10*4:{
								s.so.se_play(6);
								int dam=1;
								if(bchara_turn_num==1){
									dam=300;
								}
								if(bchara_turn_num==2){
									dam=600;
								}
								// Member 0's 1 damage becomes 9999 when free[4] of the first menu
								// item is 9 or more.
								if(s.meg.me[0].free[4]>=9 && dam==1){
									dam=9999;
								}
								battle_damage(3,dam);
								break;
							}
							case 10*8:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}

					// Action 1 always uses member 0's name and figure, whichever member's turn it
					// is: the bomb leaves at btm 40, explodes on the boss at 96 and deals 800 at
					// 120.
					if(bchara_act[bchara_turn_num]==1){
						switch(btm){
							case  0:{
								battle_mes(bchara_name[0]+s.stringlist.str(10)
									,mes_time);
								break;
							}
							case  5:{
								s.so.se_play(7);
								s.efg.efc((int)(s.efg.ef[bchara_num_memo[0]].x)
									,(int)(s.efg.ef[bchara_num_memo[0]].y-4)
									,s.efg.SHOCKWAVE,1);
								break;
							}
							case 10*4:{
								s.so.se_play(1);
								s.efg.efc((int)(s.efg.ef[bchara_num_memo[0]].x)
									,(int)(s.efg.ef[bchara_num_memo[0]].y-44)
									,s.efg.BattleTHROWBOMB,0);
								break;
							}
							case 10*9+6:{
								s.so.se_play(43);
								s.efg.efc((int)(s.efg.ef[bchara_num_memo[3]].x)
									,(int)(s.efg.ef[bchara_num_memo[3]].y-8)
									,s.efg.EXPLODE,0);
								break;
							}
							case 10*12:{
								s.so.se_play(6);
								battle_damage(3,800);
								break;
							}
							case 10*15:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}
					// Action 2 is a caption and a pose change ending at btm 70. While member 0
					// holds it, the boss's single attack picks another target and its area attacks
					// skip member 0.
					if(bchara_act[bchara_turn_num]==2){
						switch(btm){
							case  0:{
								battle_mes(bchara_name[0]+s.stringlist.str(11),
									mes_time);
								break;
							}
							case 10*1:{
								s.efg.ef[bchara_num_memo[bchara_turn_num]].type2=2;
								break;
							}
							case 10*7:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}
					// Action 3 explodes the actor together with the boss. At btm 40 the actor
					// takes its own hp plus 100, so it surely hits the 0 floor, and the boss takes
					// 1 from member 0, 1200 from member 1 or 1600 from member 2.
					if(bchara_act[bchara_turn_num]==3){
						switch(btm){
							case  0:{
								battle_mes(bchara_name[bchara_turn_num]+s.stringlist.str(12)
									,mes_time);
								break;
							}
							case 10*0+5:{
								s.so.se_play(43);
								s.efg.efc((int)(s.efg.ef[bchara_num_memo[bchara_turn_num]].x)
									,(int)(s.efg.ef[bchara_num_memo[bchara_turn_num]].y-8)
									,s.efg.EXPLODE,0);
								s.efg.efc((int)(s.efg.ef[bchara_num_memo[3]].x)
									,(int)(s.efg.ef[bchara_num_memo[3]].y-8)
									,s.efg.EXPLODE,0);
								break;
							}
							case 10*4:{
								s.so.se_play(6);
								int dam=1;
								if(bchara_turn_num==1){
									dam=30*5*8;
								}
								if(bchara_turn_num==2){
									dam=40*5*8;
								}
								battle_damage(bchara_turn_num
									,bchara_hp[bchara_turn_num]+100);
								battle_damage(3,dam);
								break;
							}
							case 10*8:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}

					// Action 4 is only a caption in its own turn; in the boss turn, member 1
					// holding it shields the others and takes double damage.
					if(bchara_act[bchara_turn_num]==4){
						switch(btm){
							case  0:{
								battle_mes(bchara_name[bchara_turn_num]
									+s.stringlist.str(13),mes_time);
								break;
							}
							case 10*8+10:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}
					// Action 5 is only a caption here; battle_damage halves the damage taken by a
					// member holding it.
					if(bchara_act[bchara_turn_num]==5){
						switch(btm){
							case  0:{
								battle_mes(bchara_name[bchara_turn_num]
									+s.stringlist.str(14),mes_time);
								break;
							}
							case 10*8+10:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}
					// Action 6 is a charge that turns into action 9 at btm 90, so the strike
					// itself plays in the next round's turn.
					if(bchara_act[bchara_turn_num]==6){
						switch(btm){
							case  0:{
								battle_mes(bchara_name[bchara_turn_num]+s.stringlist.str(15)
									,mes_time);
								break;
							}
							case 10*1:{
								s.efg.ef[bchara_num_memo[bchara_turn_num]].type2=6;
								s.efg.ef[bchara_num_memo[bchara_turn_num]].free[0]=0;
								break;
							}
							case 10*9:{
								bchara_act[bchara_turn_num]=9;
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}
					// Action 9 is the delayed strike: 800 damage at btm 40, after which the action
					// becomes -1. The round-end reset keeps member 2's action when it is 9, so the
					// strike survives into the next round, and until then the boss cannot target
					// member 2.
					if(bchara_act[bchara_turn_num]==9){
						switch(btm){
							case  10*1:{
								s.efg.ef[bchara_num_memo[bchara_turn_num]].type2=9;
								s.efg.ef[bchara_num_memo[bchara_turn_num]].free[0]=0;
								break;
							}
							case 10*4:{
								int dam=20*5*8;
								battle_damage(3,dam);
								break;
							}
							case 10*12:{
								bchara_act[bchara_turn_num]=-1;
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}

					// Action 7 heals each of the three members by its own maximum at btm 20,
					// clamped to the maximum, so even a member at 0 comes back full; for example,
					// 200 of 1024 becomes 1224 and is clamped to 1024.
					if(bchara_act[bchara_turn_num]==7){
						switch(btm){
							case  0:{
								battle_mes(bchara_name[bchara_turn_num]+s.stringlist.str(16)
									,mes_time);
								break;
							}
							case 10*2:{
								s.so.se_play(84);
								for(int num=0;num<=3-1;num++){
									int plus=bchara_hp_max[num];
									int ln=m.strlength(""+plus);
									s.efg.back();
									// Centres the number on the figure at 8 pixels per digit, so
									// 1024 shifts 16 pixels left.
									int neff=s.efg.efc((int)(s.efg.ef[
										bchara_num_memo[num]].x-ln*8/2),(int)(
										s.efg.ef[bchara_num_memo[num]].y-8)
										,s.efg.GETDAMAGE,1);
									s.efg.ef[neff].free[0]=plus;
									bchara_hp[num]=bchara_hp[num]+plus;
									if(bchara_hp[num]>=bchara_hp_max[num]){
										bchara_hp[num]=bchara_hp_max[num];
									}
								}
								break;
							}
							case 10*9:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}
				}

				// Boss turn: bchara_act[3] selects the script, keyed on btm the same way as the
				// party's turns.
				if(bchara_turn_num==3){
					if(bchara_act[3]==0){
						switch(btm){
							case 0:{
								s.efg.ef[bchara_num_memo[bchara_turn_num]].type2=10;
								s.efg.ef[bchara_num_memo[bchara_turn_num]].free[0]=0;
								battle_mes(bchara_name[bchara_turn_num]
									+s.stringlist.str(17),mes_time);
								break;
							}
							// Single attack for 1200 damage. The target is member 0, or member 1
							// when member 0 holds action 2 or member 1 holds action 4; then member
							// 2 if member 1 is down; then 3, meaning no target, if member 2 is
							// also down or holds action 9. For example, action 2 on member 0,
							// member 1 at 0 hp and action 9 on member 2 give 3, so only a caption
							// plays.
							case 10*4:{
								int num=0;
								if(bchara_act[0]==2 || bchara_act[1]==4){
									num=1;
								}
								if(bchara_hp[1]<=0 && num==1){
									num=2;
								}if(bchara_act[2]==9 || bchara_hp[2]<=0){
									
									if(num==2){
										num=3;
									}
								}
								if(num!=3){
									battle_damage(num,30*5*8);
									s.so.se_play(6);
								}else{
									battle_mes(bchara_name[3]+s.stringlist.str(18),mes_time);
								}

								break;
							}
							case 10*8:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}

					// Action 11 is a caption and a sound only.
					if(bchara_act[3]==11){
						switch(btm){
							case  0:{
								battle_mes(bchara_name[bchara_turn_num]+s.stringlist.str(19)
									,mes_time);
								s.so.se_play(51);
								break;
							}
							case 10*9:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}

					// Action 12: a shockwave, a screen swing at btm 30, explosions at btm 40 on
					// members whose figure y is 100 or more, and at btm 80 4096 damage to each
					// exposed living member.
					if(bchara_act[3]==12){
						switch(btm){
							case  0:{
								battle_mes(bchara_name[bchara_turn_num]
									+s.stringlist.str(20),120);
								break;
							}
							case 5:{
								s.so.se_play(7);
								s.efg.efc((int)(s.efg.ef[bchara_num_memo[3]].x)
									,(int)(s.efg.ef[bchara_num_memo[3]].y-4)
									,s.efg.SHOCKWAVE,1);
								break;
							}
							case 3*10*1:{
								g.swing_set(1,6*2,30*2);
								break;
							}
							case 4*10:{
								s.so.se_play(50);
								for(int num=0;num<=2;num++){
									if(s.efg.ef[bchara_num_memo[num]].y>=50*2){
										s.efg.efc((int)(s.efg.ef[bchara_num_memo[num]
											].x)
											,(int)(s.efg.ef[bchara_num_memo[num]]
											.y-8)
											,s.efg.EXPLODE,0);
									}
								}
								break;
							}
							case 8*10:{
								s.so.se_play(6);
								if(bchara_act[1]==4 && bchara_hp[1]>=1){
									battle_mes(bchara_name[1]+s.stringlist.str(21)
										,mes_time);
								}
								// A member is spared when num0 ends at 0. Member 0 is spared while
								// it holds action 2 or while member 1 guards with action 4 and is
								// alive; member 2 while it holds action 9, or while member 1 holds
								// 4 and member 0 holds 2; and any member already at 0 hp. A living
								// guarding member 1 takes double, 8192.
								for(int num=0;num<=3-1;num++){
									int num0=1;
									if(num==0){
										if(bchara_act[num]==2 || (bchara_act[1]==4 
											&& bchara_hp[1]>=1) ){
											num0=0;
										}
									}
									if(num==2){
										if(bchara_act[num]==9 || (bchara_act[1]==4 
											&& bchara_act[0]==2) ){
											num0=0;
										}
									}
									if(bchara_hp[num]<=0){
										num0=0;
									}
									if(num0==1){
										int dam=1;
										if(num==1 && bchara_act[1]==4 && bchara_hp[1]>=1){
											dam=2;
										}
										battle_damage(num,4096*dam);
									}
								}
								break;
							}
							case 12*10:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}
					// Action 13 uses the same sparing rules as action 12, with a spark effect on
					// layer 1; it deals 1000, or 2000 to a guarding member 1.
					if(bchara_act[3]==13){
						switch(btm){
							case  0:{
								battle_mes(bchara_name[bchara_turn_num]
									+s.stringlist.str(22),100);
								break;
							}
							case 10*0+5:{
								s.so.se_play(7);
								s.efg.efc((int)(s.efg.ef[bchara_num_memo[3]].x)
									,(int)(s.efg.ef[bchara_num_memo[3]].y-4)
									,s.efg.SHOCKWAVE,1);
								break;
							}
							case 10*4:{
								s.so.se_play(52);
								int eff=s.efg.efc(0,0,s.efg.BattleSPARK,0);
								s.efg.ef[eff].layer=1;
								break;
							}
							case 8*10:{
								s.so.se_play(6);
								if(bchara_act[1]==4 && bchara_hp[1]>=1){
									battle_mes(bchara_name[1]+s.stringlist.str(23)
										,mes_time);
								}
								for(int num=0;num<=3-1;num++){
									int num0=1;
									if(num==0){
										if(bchara_act[num]==2 || (bchara_act[1]==4 
											&& bchara_hp[1]>=1) ){
											num0=0;
										}
									}
									if(num==2){
										if(bchara_act[num]==9 || (bchara_act[1]==4 
											&& bchara_act[0]==2) ){
											num0=0;
										}
									}
									if(bchara_hp[num]<=0){
										num0=0;
									}
									if(num0==1){
										int dam=1;
										if(num==1 && bchara_act[1]==4 && bchara_hp[1]>=1){
											dam=2;
										}
										battle_damage(num,1000*dam);
									}
								}
								break;
							}
							case 12*10:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
						}
					}
					// Action 14: a shake and a shockwave, then from btm 60 to 160 one laser every
					// 4 frames, 26 in all. Each laser's free2[1] comes from m.sin_r(30, btm*6), so
					// the shots differ, and the inner loop runs only once, with rot 0. At btm 190,
					// every living member takes 9999 with no sparing. The turn ends at btm 1120.
					if(bchara_act[3]==14){
						switch(btm){
							case  0:{
								battle_mes(bchara_name[bchara_turn_num]
									+s.stringlist.str(24),mes_time);
								break;
							}
							case 5:{
								g.swing_set(1,4*2,30*2);
								break;
							}
							case 15:{
								s.so.se_play(7);
								s.efg.efc((int)(s.efg.ef[bchara_num_memo[3]].x)
									,(int)(s.efg.ef[bchara_num_memo[3]].y-4)
									,s.efg.SHOCKWAVE,1);
								break;
							}
							case 112*10:{
								btm=-1;
								bchara_turn_num++;
								break;
							}
							default:
							{
								if(btm>=60 && btm<=160 && btm%4==0){
									s.so.se_play(82);
									s.so.se_wait(82,0);
									for(int rot=0;rot<=0;rot+=180){
										int dis=(int)(m.sin_r(30,btm*6+rot));
										int eff=s.efg.efc((int)(s.efg.ef[
											bchara_num_memo[3]].x+50)
											,(int)(s.efg.ef[bchara_num_memo[3]].y-4)
											,s.efg.BattleLASER,0);
										s.efg.ef[eff].free2[1]=dis;
										s.efg.ef[eff].layer=1;
									}
								}
								if(btm==190){
									s.so.se_play(6);
									for(int num=0;num<=3-1;num++){
										int num0=1;
										if(bchara_hp[num]<=0){
											num0=0;
										}
										if(num0==1){
											battle_damage(num,9999);
										}
									}
								}
								

								break;
							}
						}
					}
				}
				// The round ends once the boss turn is over and btm reaches 20. Play goes back to
				// command choice; members 0 and 1 lose their actions, member 2 keeps an action of
				// 9, and all four figures get type2 -1.
				if(bchara_turn_num==4 && btm>=10*2){
					bchara_turn_num=0;
					btm=-1;
					chara_select=0;
					bturn++;
					battlestart=0;
					bchara_act[0]=0;
					bchara_act[1]=0;
					if(bchara_act[2]!=9){
						bchara_act[2]=0;
					}
					for(int num=0;num<=3;num++){
						s.efg.ef[bchara_num_memo[num]].type2=-1;
					}
				}
				btm++;
			}

			// Runs down to -1, which draw treats as no caption.
			if(battle_mes_tm>=0){
				battle_mes_tm--;
			}
		}

		// Outside battle, the menu group runs every frame.
		if(s.gametype!=s.BATTLE){
			s.meg.run();
		}
		// The option and key config screens have no timeline here; only their menus run, above.
		if(s.gametype!=s.OPTION && s.gametype!=s.KEYCONFIG){
		// Logo: at tm 0, flags on s are reset and a fade in starts; a sound plays at 45, the fade
		// out starts at 180 and the second logo follows at 240. Any of inputs 0 to 12 from tm 45
		// to 178 sets tm to 179, so the fade out begins on the next frame.
		if(s.gametype==s.LOGO){
			if(tm==0){
				s.decision_draw=0;
				s.muteki_flag=0;
				s.bgm_play=1;
				s.se_play=1;
				s.eryihouse=0;

				s.efg.efc(0,0,s.efg.FADE_IN,60);
			}
			if(tm==3*10*6){
				s.efg.efc(0,0,s.efg.FADE_OUT,60);
			}
			if(tm==45){
				s.so.se_play(84);
			}
			if(tm>=45 && tm<=3*10*6-2){
				for(int num=0;num<=12;num++){
					if(input.rinput(1,num)!=0){
						tm=3*10*6-1;
					}
				}
			}

			if(tm>=3*10*8){
				s.gametype=s.LOGO2;
				s.meg.init();
				s.an.reset();
				s.an.tm=-1;
			}
		}else if(s.gametype==s.LOGO2){
			// Second logo: any input from tm 1 to 178 sets tm to 240, and the check below then
			// switches to the title demo in that same frame.
			if(tm==0){
				s.efg.efc(0,0,s.efg.FADE_IN,60*4/5);
			}
			if(tm==3*10*6){
				s.efg.efc(0,0,s.efg.FADE_OUT,60);
			}
			if(tm>=1 && tm<=3*10*6-2){
				for(int num=0;num<=12;num++){
					if(input.rinput(1,num)!=0){
						tm=3*10*8;
						s.efg.efc(0,0,s.efg.FADE_IN,60*4/5);
					}
				}
			}

			if(tm>=3*10*8){
				s.gametype=s.TITLEPUSH;
				s.meg.init();
				s.an.reset();
				s.an.tm=-1;
				s.save_x=0;
				s.save_y=0;
				s.save_flag=0;
				s.wrap_x=0;
				s.an.clear_up=1;
				s.an.clear_per=0;
				
				s.eg.init();
				s.eng.init();
			}
		}else if(s.gametype==s.TITLEPUSH){
			// Title demo: stage 99 starts with autoplay. In hard mode, s.save.fileload is called
			// and hardmode is set back to 0 first.
			if(tm==0){
				s.save_x=0;
				s.save_y=0;
				s.save_flag=0;
				s.wrap_x=0;
				s.cam.x=640/2;
				s.stagestartwait=0;
				s.stage=99;
				s.floor=0;
				s.st.stagestart();

				int num=s.efg.efc(0,0,s.efg.FADE_IN,40);
				s.efg.ef[num].free[2]=10;

				s.pl.autoplay=1;
				
				if(s.hardmode == 1){
					s.save.fileload();
					s.hardmode=0;
				}
				input.wait(10);
				s.so.bgm_load2(8,0);
				s.so.bgm_wait_play2(0,60);
			}
			if(tm<=2){
				s.cam.x2=0;
				s.cam.y2=0;
			}
			// Any of inputs 0 to 12 from tm 2 to 1800 opens the title menu; the break stops at the
			// first input found.
			if(tm>=2 && tm<=3*10*60){
				for(int num=0;num<=12;num++){
					if(input.rinput(1,num)!=0){
						s.gametype=s.TITLE;
						s.meg.init();
						s.an.reset();
						input.wait(2);
						s.so.se_play(80);
						s.so.se_wait(80,0);
						input.key_push_tm[1][0]=0;
						input.key_push_tm[3][0]=0;
						break;
					}
				}
			}
		}else if(s.gametype==s.TITLE){
			// free[4] carries progress through the input sequence 1,1,3,3,2,2,0,0,6,4 across
			// frames; it is cleared on the title's first frames.
			if(tm<=1){
				free[4]=0;
			}
			int key=free[4];
			
			int push=0;
			for(int i=0;i<=6;i++){
				if(input.rinput(1,i)!=0){
					push=1;
					break;
				}
			}
			// On a frame with any of inputs 0 to 6, the test whose step equals key decides. The
			// expected input raises key by one, and pushh blocks the remaining tests; any other
			// input falls to the first else whose bound is at least key and resets key to 0. For
			// example, key 2 with input 3 becomes 3, while key 2 with input 1 becomes 0.
			if(push==1){
				int pushh=0;
				
				if(input.rinput(1,1)!=0 && key==0 && pushh==0){
					key++;
					pushh=1;
				}else if(pushh==0 && key<=0){
					key=0;
				}
				if(input.rinput(1,1)!=0 && key==1 && pushh==0){
					key++;
					pushh=1;
				}else if(pushh==0 && key<=1){
					key=0;
				}
				if(input.rinput(1,3)!=0 && key==2 && pushh==0){
					key++;
					pushh=1;
				}else if(pushh==0 && key<=2){
					key=0;
				}
				if(input.rinput(1,3)!=0 && key==3 && pushh==0){
					key++;
					pushh=1;
				}else if(pushh==0 && key<=3){
					key=0;
				}
				if(input.rinput(1,2)!=0 && key==4 && pushh==0){
					key++;
					pushh=1;
				}else if(pushh==0 && key<=4){
					key=0;
				}
				if(input.rinput(1,2)!=0 && key==5 && pushh==0){
					key++;
					pushh=1;
				}else if(pushh==0 && key<=5){
					key=0;
				}
				if(input.rinput(1,0)!=0 && key==6 && pushh==0){
					key++;
					pushh=1;
				}else if(pushh==0 && key<=6){
					key=0;
				}
				if(input.rinput(1,0)!=0 && key==7 && pushh==0){
					key++;
					pushh=1;
				}else if(pushh==0 && key<=7){
					key=0;
				}
				if(input.rinput(1,6)!=0 && key==8 && pushh==0){
					key++;
					pushh=1;
				}else if(pushh==0 && key<=8){
					key=0;
				}
				// The last step holds key at 9 rather than raising it, so a completed sequence
				// leaves 9 in free[4].
				if(input.rinput(1,4)!=0 && key==9 && pushh==0){
					pushh=1;
				}else if(pushh==0 && key<=9){
					key=0;
				}
			}
			free[4]=key;
		}else if(s.gametype==s.WORLDMAP){
			// World map order: the countdowns, setup at tm 0 and 1, input, walking, the reveal
			// timer and then the camera.
			if(worldenemywait>0){
				worldenemywait--;
			}
			if(worldplayerdrawwait>0){
				worldplayerdrawwait--;
			}
			
			if(tm==0){
				if(s.hardmode==0){
					im.shortload(2,0);
				}else{
					im.shortload(2,1);
				}
				s.cam.x=0;
				s.ufoappear=0;

				s.cam.x2=0;
				s.cam.y2=0;

				// Destroys every effect except fades and GAME_START, so a transition still playing
				// carries over onto the map.
				for(int num=0;num<=s.efg.effect_max-1;num++){
					if(s.efg.ef[num].on!=0){
						if(s.efg.ef[num].type!=s.efg.FADE_IN
							&& s.efg.ef[num].type!=s.efg.FADE_OUT
							&& s.efg.ef[num].type!=s.efg.GAME_START){

							s.efg.ef[num].destroy();
						}
					}
				}
				// Puts the walker on its current point, idle, with no last move direction.
				free2[0]=worldmovepoint[movepoint][0];
				free2[1]=worldmovepoint[movepoint][1];
				free[2]=-1;
				free[5]=-1;
				free2[3]=0;
				free2[4]=0;
				free[6]=0;
				s.talksave[0]=0;
			}
			if(tm==1 ){
				s.so.bgm_stop();
				int num=0;
				int file=7;
				// Music file 7 is loaded into slot 0 only when that slot holds a different file.
				if(s.so.load_num[num]!=file){
					s.so.bgm_load2(file,num);
				}
				s.so.bgm_wait_play2(num,60);
			}

			// Map input is read only while the walker is idle and no stage is being revealed.
			if(free[2]<0 && appear_tm<=0){
				if(input.rinput(0,0)!=0){
					go_flag=1;
				}
				if(input.rinput(0,2)!=0){
					go_flag=-1;
				}
				input.rinput(0,1);
				input.rinput(0,3);
				// Input 4 either spawns the encounter tied to this stage and point or enters the
				// stage. The encounter sets a 90-frame wait, so the same press does not enter; a
				// press after the wait does, and since worldenemy stays set, no second encounter
				// spawns.
				if(input.rinput(1,4)!=0){
					if(worldenemy<=0 && worldenemywait<=0){
						int map_enemy=0;
						if(s.clear_stage==1 && movepoint==2){
							map_enemy=1;
						}
						if(s.clear_stage==7 && movepoint==8){
							map_enemy=2;
						}
						if(map_enemy>=1){
							if(map_enemy==1){
								worldenemy=1;
								worldenemywait=30*3;
								s.efg.efc(worldmovepoint[movepoint][0],worldmovepoint[movepoint][1],s.efg.WORLDENEMY,0);
							}
							if(map_enemy==2){
								worldenemy=2;
								worldenemywait=30*3;
								s.efg.efc(worldmovepoint[movepoint][0],worldmovepoint[movepoint][1],s.efg.WORLDENEMY2,0);
							}
						}
					}

					if(worldenemywait<=0){
						s.waitactSet(11,60);
						s.efg.efc(0,0,s.efg.FADE_OUT,60);
						input.wait(60+20);
						s.so.bgm_chvol(-1,0,60-1);
					}
				}
				// A move is allowed only to a defined point within cleared stage+1, and only from
				// points 0..14 and never below point 0, so index movepoint+go_flag stays within 0..15.
				if(go_flag!=0
					&& movepoint>=0 && movepoint+go_flag>=0 && movepoint<15
					&& s.clear_stage+1>=movepoint+go_flag
					&& worldmovepoint[movepoint+go_flag][0]!=0){
					
					// A leg is split into ln/8 whole steps, and free2[4] keeps the full length, so
					// each step covers length/steps. A length of 224 gives 28 steps of 8 pixels; a
					// length under 8 gives 0 steps, and the walker jumps straight to the point.
					float speed=8f;

					float ln=m.length(free2[0],free2[1]
						,worldmovepoint[movepoint+go_flag][0]
						,worldmovepoint[movepoint+go_flag][1]);

					free2[3]=m.search(free2[0],free2[1]
						,worldmovepoint[movepoint+go_flag][0]
						,worldmovepoint[movepoint+go_flag][1]);


					free[2]=(int)(ln/speed);
					free[5]=free[2];
					free2[4]=ln-0;

					movepoint=movepoint+go_flag;

					free[6]=go_flag;

					go_flag=0;
				}
			}
			// Each walking frame adds one step along the heading; at 0 the walker snaps to the
			// exact point, dropping any rounding error, and then free[2] drops to -1. The division
			// by free[5] runs only while free[2] is at least 1, which also makes free[5] at least
			// 1.
			if(free[2]>=0){
				if(free[2]>=1){
					free2[0]=free2[0]+m.cos_r(free2[4],free2[3])/free[5];
					free2[1]=free2[1]+m.sin_r(free2[4],free2[3])/free[5];
				}
				if(free[2]==0){
					free2[0]=worldmovepoint[movepoint][0];
					free2[1]=worldmovepoint[movepoint][1];
				}

				free[2]--;

				// Walking frame count for the animation in draw, zeroed while idle.
				free[7]++;
			}else{
				free[7]=0;
			}
			
			
			
			// appear_tm climbs by 4 per frame and is clamped at 735. Its sound plays in the
			// narrow window just past 540. At 735 it clears and auto-steps to the newly opened
			// stage.
			if(appear_tm>=1){
				appear_tm=appear_tm+4;

				int LAST_TIME=60*8;
				if(appear_tm>255+LAST_TIME){
					appear_tm=255+LAST_TIME;
				}

				if(appear_tm>LAST_TIME+60
					&& appear_tm<LAST_TIME+60+4-1){

					s.so.se_play(49);
				}
				if(appear_tm>=LAST_TIME+255){
					appear_tm=0;
					go_flag=1;
				}
			}
			{
			// The camera follows the walker. When the walker's screen x passes 280, the camera is
			// pushed right to hold it at 280; when the walker is left of 280 and the camera is
			// right of 320, the camera is pulled back. inversion records the push direction, and
			// camera x is then clamped to 320..1880.
			int xx=(int)(this.free2[0]);

			int xx0=280;
			float vx0;
			if(xx-s.cam.x+s.dw/2 > xx0){
				vx0=xx-s.cam.x+s.dw/2-xx0;
				s.cam.x+=vx0;
				s.cam.inversion=1;
			}
			float vx;
			if(xx-s.cam.x+s.dw/2 < xx0 && s.cam.x>640/2){
				 vx=xx-s.cam.x+s.dw/2-(xx0);
				 s.cam.x+=vx;
				 s.cam.inversion=-1;
			}
			int xx1=1880;
			if(s.cam.x>xx1){
				s.cam.x=xx1;
			}
			if(s.cam.x<640/2){
				s.cam.x=640/2;
			}
			}
		}else if(s.gametype==s.STAFFROLE){
			// At tm 0 this creates the credits effect on layer 1 and starts music by mode; at tm 1
			// it sets player autoplay 98.
			if(tm==0){
				int eff=s.efg.efc(0,640-80,s.efg.STAFFROLE,0);
				s.efg.ef[eff].layer=1;

				s.cam.x2=0;
				s.cam.y2=0;
				
				if(s.hardmode==0){
					s.so.bgm_load2(1,0);
				}
				if(s.hardmode==1){
					s.so.bgm_load2(8,0);
				}
				s.so.bgm_wait_play2(0,60);
			}
			if(tm==1){
				s.pl.autoplay=98;
				s.pl.tm=0;
			}
			
			// One enemy crosses every 240 frames from tm 20; for example, the cannon bullet comes
			// at 260. The last boss at 3140 appears only in hard mode or with ending type 1, and
			// the secret boss at 3380 only when ufoappear is 2.
			int enemy_type=-1;
			int st=20;
			int interval=10*4*6;
			if(tm==st){
				enemy_type=s.eng.ZIEN;
			}
			if(tm==st+interval){
				enemy_type=s.eng.CANNONBULLET;
			}if(tm==st+interval*2){
				enemy_type=s.eng.KILLERFLOWER;
			}if(tm==st+interval*3){
				enemy_type=s.eng.YOUKAN;
			}if(tm==st+interval*4){
				enemy_type=s.eng.BACKATK;
			}if(tm==st+interval*5){
				enemy_type=s.eng.FROG;
			}if(tm==st+interval*6){
				enemy_type=s.eng.CANNONBULLET2;
			}if(tm==st+interval*7){
				enemy_type=s.eng.THROWE;
			}if(tm==st+interval*8){
				enemy_type=s.eng.FLY;
			}if(tm==st+interval*9){
				enemy_type=s.eng.RAMMING;
			}if(tm==st+interval*10){
				enemy_type=s.eng.BOSS1;
			}if(tm==st+interval*11){
				enemy_type=s.eng.BOSS2;
			}if(tm==st+interval*12){
				enemy_type=s.eng.BOSS3;
			}if(tm==st+interval*13){
				if(s.hardmode==1 || s.ending_type==1){
					enemy_type=s.eng.LASTBOSS;
				}
			}if(tm==st+interval*14){
				if(s.ufoappear==2){
					enemy_type=s.eng.SECRETBOSS;
				}
			}

			if(enemy_type>=0){

				// Each enemy spawns off screen to the right at x 720; some types are moved to
				// their own height.
				int en=s.eng.enc(640+80,360,enemy_type,98);
				if(enemy_type==s.eng.CANNONBULLET){
					s.eng.en[en].y=120;
					s.eng.en[en].type2=0;
				}
				if(enemy_type==s.eng.CANNONBULLET2){
					s.eng.en[en].y=240;
					s.eng.en[en].type2=0;
				}
				if(enemy_type==s.eng.BOSS2){
					s.eng.en[en].y=320;
				}
				if(enemy_type==s.eng.FLY){
					s.eng.en[en].y=160;
				}
				if(enemy_type==s.eng.LASTBOSS){
					s.eng.en[en].y=240;
				}
				if(enemy_type == s.eng.SECRETBOSS){
					s.eng.en[en].y=120;
				}
			}
			
			// The first skip press jumps to 3900 on the next frame, which fades the music. A second
			// press at 3900 goes to 3999, which reaches the 4000 exit on the next frame.
			if(tm<3900){
 				if(input.rinput(0,5)!=0 || input.rinput(0,7)!=0){
 					tm=3899;
 				}
			}
			if(tm == 3900){
				s.so.bgm_chvol(-1,0,100);
 				if(input.rinput(1,5)!=0 || input.rinput(1,7)!=0){
 					tm=3999;
 				}
			}
			// Fades out over 100 frames and calls waitactSet with 14 and 100.
			if(tm==4000){
				s.efg.efc(0,0,s.efg.FADE_OUT,60*5/3);
				s.waitactSet(14,60*5/3);
			}
		}else if(s.gametype==s.CLEARLOGO || s.gametype == s.TRIALCLEARLOGO || s.gametype == s.GAMEOVER){
			// Image 0 for ending type 1, 1 otherwise, and 2 in hard mode, which overrides the
			// ending type.
			if(tm==0 && s.gametype == s.CLEARLOGO){
				int file=0;
				if(s.ending_type==1){
					file=0;
				}
				if(s.ending_type!=1){
					file=1;
				}
				if(s.hardmode==1){
					file=2;
				}
				im.shortload(1,file);
			}
			// In hard mode, 30 or more lives opens achievement 32 sixty frames into the screen.
			if(s.gametype == s.CLEARLOGO && tm==60 && s.hardmode==1 && s.life>=30){
				s.ac.AchievementOpen(32);
			}
			// From tm 100, any of inputs 4 to 7 fades out over 100 frames and calls waitactSet
			// with 15, or 44 on the trial screen. It also holds input for 101 frames, so no
			// further press is read during the fade.
			if(tm>=10*10){
				for(int num=4;num<=7;num++){
					if(input.rinput(0,num)!=0){
						s.efg.efc(0,0,s.efg.FADE_OUT,10*10);
						if(s.gametype != s.TRIALCLEARLOGO){
							s.waitactSet(15,10*10);
						}else{
							s.waitactSet(44,10*10);
						}
						input.wait(10*10+1);
						break;
					}
				}
			}
		}else if(s.gametype==s.STARTMENU){
			if(tm==0){
				s.meg.init();
				s.meg.mec(120,160,s.meg.STARTMENU,0);
			}
		}
		}
		// At 6 per frame, a full change from 0 to 255 takes 43 frames, the last one clamped.
		if(clear_up==1){
			clear_per+=6;
		}
		if(clear_up==-1){
			clear_per-=6;
		}
		
		if(clear_per>255){
			clear_per=255;
		}
		if(clear_per<0){
			clear_per=0;
		}
		
		tm++;
	}
	/// <summary>
	/// Replaces any caption at once; draw shows it for tm+1 frames, counting the frame at 0.
	/// </summary>
	public void battle_mes(string str,int tm){
		this.battle_mes_str=str;
		this.battle_mes_tm=tm;
	}
	/// <summary>
	/// Damages figure chara (0 to 3): sets its free[1] to 18, halves the damage under action 5,
	/// adds m.rand2(4) to values from 100 to 9998, spawns the damage number, and lowers hp with a
	/// floor of 0. Halving comes first, so 150 under action 5 becomes 75 and gets no spread, and
	/// 9999 never gets one.
	/// </summary>
	public void battle_damage(int chara,int damage){
		s.efg.ef[this.bchara_num_memo[chara]].free[1]=18;
		if(this.bchara_act[chara]==5){
			damage/=2;
		}

		if(damage>=100 && damage<= 10*1000-2){
			damage+=m.rand2(3+1);
		}

		// Centres the number on the figure at 8 pixels per digit.
		int ln=m.strlength(""+damage);
		s.efg.back();
		int neff=s.efg.efc((int)(s.efg.ef[bchara_num_memo[chara]].x-ln*8/2)
			,(int)(s.efg.ef[bchara_num_memo[chara]].y-8)
			,s.efg.GETDAMAGE,0);
		s.efg.ef[neff].free[0]=damage;


		bchara_hp[chara]=bchara_hp[chara]-damage;
		if(bchara_hp[chara]<0){
			bchara_hp[chara]=0;
		}
	}

	/// <summary>
	/// Draws the current screen. Most screens start from a black fill, layers follow in a fixed
	/// order, and efg.draw2 comes last so its effects sit above everything else.
	/// </summary>
	public void draw(){
		if(s.gametype != s.BATTLE && s.gametype != s.TITLE
		 && s.gametype != s.TITLEPUSH 
		 && s.gametype != s.CLEARLOGO && s.gametype != s.TRIALCLEARLOGO && s.gametype != s.STARTMENU && s.gametype != s.GAMEOVER
		){
			g.sc(0);
			g.drawRect(0,0,640,480);
		}
		// Battle backdrop: a black band at y 120, then the arena image.
		if(s.gametype==s.BATTLE){
			g.sc(0);
			g.drawRect(0,120,640,24);
			g.drawImage(im.img[0][18][0],320,204);
			g.sc(255);
		}

		if(s.gametype==s.WORLDMAP){
			// cx turns world x into screen x; the background is 23 tiles placed 100 pixels apart,
			// from x 0 to 2200.
			int cx=(int)(-s.cam.x+s.dw/2);
			
			{
				int xx=0;
				int num=0;
				while(xx<=2200){
					g.drawImage2(im.shortimg[0][0][num],xx+cx,-16);
					xx+=100;
					num=num+1;
				}
			}
			// Map markers are drawn 30 pixels below their stored y.
			int cy=480/16;
			// Points 1 up to the first uncleared stage are drawn. The newly opened point uses the
			// reveal alpha, and so does the path leading to it from the last cleared point.
			for(int num=0;num<=16-1;num++){
				if(num>=1 && s.clear_stage+1>=num){
					if(s.clear_stage+1==num){
						// The newly opened stage marker fades in with appear_tm minus 480. An
						// idle value of 0 gives -480, which is mapped to fully opaque.
						int ac=appear_tm-60*8;
						if(ac==-60*8){
							ac=255;
						}
						if(ac<0){
							ac=0;
						}
						g.setClear(ac);
					}
					// Cleared points use image 12 in hard mode. In normal mode, points 1, 2, 4, 5,
					// 7, 8 and 10 get a jewel mark when jewel 0 to 6, in that order, is set.
					if(s.clear_stage+1>=num && worldmovepoint[num][0]!=0){
						int n3=10;
						if(s.hardmode==1 && num<=s.clear_stage){
							n3=12;
						}

						g.drawImage(im.img[0][n3][0],worldmovepoint[num][0]+cx
							,worldmovepoint[num][1]+cy);

						if(s.hardmode==0){
							if((num==0+1 && s.jewel[0]==1)
								|| (num==1+1 && s.jewel[1]==1)
								|| (num==3+1 && s.jewel[2]==1)
								|| (num==4+1 && s.jewel[3]==1)
								|| (num==6+1 && s.jewel[4]==1)
								|| (num==7+1 && s.jewel[5]==1)
								|| num==9 + 1 && s.jewel[6]==1
								){
								g.drawImage(im.img[3][29][0]
									,worldmovepoint[num][0]+cx-20
									,worldmovepoint[num][1]+cy-20
									,0.3f,0);
							}
						}
					}
					if(s.clear_stage+1==num){
						g.setClearre();
					}
					if(s.clear_stage==num){
						int ac=appear_tm-60*8;
						if(ac==-60*8){
							ac=255;
						}
						if(ac<0){
							ac=0;
						}
						g.setClear(ac);
					}

					// Four dots at fifths of the way to the next point; from (190,340) to
					// (400,260), the first dot lands at (232,324) before offsets. num stays at 14
					// or below, so num+1 stays inside the 16-entry table.
					if(s.clear_stage>=num && num<=15-1 && worldmovepoint[num+1][0]!=0){
						for(int i=1;i<=4;i++){
							int x0=worldmovepoint[num][0];
							int y0=worldmovepoint[num][1];
							int x=worldmovepoint[num][0]
								+(worldmovepoint[num+1][0]-x0)*i/(4+1)+cx;
							int y=worldmovepoint[num][1]
								+(worldmovepoint[num+1][1]-y0)*i/(4+1)+cy;
							g.drawImage(im.img[0][11][0],x,y);
						}
					}
					if(s.clear_stage==num){
						g.setClearre();
					}
				}
			}
		}

		// The effect group is drawn here for battle, the world map and the end screens; menu
		// screens draw it in their own layer pass below.
		if(
			s.gametype!=s.OPTION && s.gametype!=s.KEYCONFIG
		 && s.gametype!=s.TITLE
		 && s.gametype!=s.STAFFROLE
		 && s.gametype!=s.STARTMENU && s.gametype!=s.DELETE
		 && s.gametype!=s.TITLEPUSH
		 && s.gametype!=s.LOGO && s.gametype!=s.LOGO2
		){
			s.efg.draw();
		}

		if(s.gametype==s.BATTLE){

			// Lower panel: names at x 420 in rows 27 pixels apart, the selected name redrawn in
			// yellow, hp and maxima padded to four characters, and the boss and turn count on the
			// left.
			g.sc(0);
			g.drawRect(0,120+240,640,120);
			g.sc(255);
			g.drawRect(0,360,640,120,0,0);

			int y=376;
			int yw=27;
			int num=0;

			int x=420;
			num=0;
			g.str2(this.bchara_name[0],x,y+num*yw);
			num=1;
			g.str2(this.bchara_name[1],x,y+num*yw);
			num=2;
			g.str2(this.bchara_name[2],x,y+num*yw);

			g.sc(255,255,120);
			if(s.an.chara_select==0){
				num=0;
				g.str2(this.bchara_name[num],x,y+num*yw);
			}
			if(s.an.chara_select==1){
				num=1;
				g.str2(this.bchara_name[num],x,y+num*yw);
			}
			if(s.an.chara_select==2){
				num=2;
				g.str2(this.bchara_name[num],x,y+num*yw);
			}
			g.sc(255);
			// The pointer moves 80 pixels per member, matching the figure rows from battle_reset,
			// and appears only from tm 60.
			if(s.an.chara_select>=0 && s.an.chara_select<=2 && tm>=60){
				g.drawImage(im.img[7][13][0],508,106+s.an.chara_select*80,1,0);
			}

			int xw=86;
			num=0;
			g.str2("HP "+m.add_space_str(""+this.bchara_hp[num],4),x+xw,y+num*yw);
			num=1;
			g.str2("HP "+m.add_space_str(""+this.bchara_hp[num],4),x+xw,y+num*yw);
			num=2;
			g.str2("HP "+m.add_space_str(""+this.bchara_hp[num],4),x+xw,y+num*yw);

			int xw2=156;
			num=0;
			g.str2(" / "+m.add_space_str(""+this.bchara_hp_max[num],4),x+xw2,y+num*yw);
			num=1;
			g.str2(" / "+m.add_space_str(""+this.bchara_hp_max[num],4),x+xw2,y+num*yw);
			num=2;
			g.str2(" / "+m.add_space_str(""+this.bchara_hp_max[num],4),x+xw2,y+num*yw);


			num=0;
			g.str2(this.bchara_name[3],20,y+num*yw);
			
			num=0+1;
			g.str2("  HP "
				+m.add_space_str(""+this.bchara_hp[3],4)
				+" / "+m.add_space_str(""+this.bchara_hp_max[3],4)
				,20,y+num*yw);

			num=2+1;
			g.str2(s.stringlist.str(25) + (5-bturn) + s.stringlist.str(26),20,y+num*yw);

			s.meg.draw();

			// The caption box is 480 wide, widened in English mode to 560 at 30 characters and 630
			// at 40. Text is centred at 24 pixels per character normally and 13 in English; for
			// example, 20 English characters start at 320-130=190.
			if(this.battle_mes_tm>=0){
				int wid=960/2;
				if(s.english_mode !=0){
					if(m.strlength(battle_mes_str)>=30){
						wid=560;
					}
					if(m.strlength(battle_mes_str)>=40){
						wid=630;
					}
				}

				g.sc(30);
				g.drawRect(640/2,30,wid,40,1,1);
				g.sc(255);
				g.drawRect(640/2,30,wid,40,1,0);
				g.setfont(4);
				if(s.english_mode == 0){
					g.str3(battle_mes_str,640/2-m.strlength(battle_mes_str)*12,18);
				}else{
					g.str3(battle_mes_str,640/2-m.strlength(battle_mes_str)*13/2,18);
				}
				g.setfont(0);
			}
		}
		if(s.gametype==s.OPTION || s.gametype==s.KEYCONFIG
		 || s.gametype==s.TITLE
		 || s.gametype==s.STAFFROLE
		 || s.gametype==s.STARTMENU || s.gametype==s.DELETE
		){
			if(s.gametype!=s.STAFFROLE){
				s.bgg.draw();
			}
			s.efg.draw();

			// Menu screens draw layers 4 down to 1, so layer 1 ends on top. Each layer draws
			// terrain (priority -1 before 0), effects, blocks, enemies not held by the player and,
			// on layer 2, the player on the start menu and staff roll. Terrain is skipped on the
			// staff roll, in stage 96 and on stage 3 floor 2.
			for(int layer=4;layer>=1;layer--){
				if(s.gametype!=s.STAFFROLE && s.stage!=96){
					if(s.stage!=3 || s.floor!=2){
						for(int num=0;num<=s.eg.earth_max-1;num++){
							if(s.eg.ea[num].on!=0 && s.eg.ea[num].layer==layer){
								if(s.eg.ea[num].priority_draw==-1){
									s.eg.ea[num].draw();
								}
							}
						}
						for(int num=0;num<=s.eg.earth_max-1;num++){
							if(s.eg.ea[num].on!=0 && s.eg.ea[num].layer==layer){
								if(s.eg.ea[num].priority_draw==0){
									s.eg.ea[num].draw();
								}
							}
						}
					}
				}

				for(int num=0;num<=s.efg.effect_max-1;num++){
					if(s.efg.ef[num].on!=0 && s.efg.ef[num].layer==layer){
						s.efg.ef[num].draw();
					}
				}

				for(int num=0;num<=s.eg.block_max-1;num++){
					if(s.eg.bl[num].on!=0 && s.eg.bl[num].layer==layer){
						s.eg.bl[num].draw();
					}
				}
				for(int num=0;num<=s.eng.enemy_max-1;num++){
					if(s.eng.en[num].on!=0 && s.eng.en[num].layer==layer && s.eng.en[num].player_have==0){
						s.eng.en[num].draw();
					}
				}



				if(s.gametype==s.STARTMENU || s.gametype==s.STAFFROLE){
					if(layer==2){
						s.pl.draw();
					}
				}
			}
		}
		// These menu screens draw at the clear_per alpha and reset it afterwards.
		if(s.gametype==s.OPTION){
			g.setClear(clear_per);
			g.sc(255);
			g.setfont(3);
			g.str3(s.stringlist.str(27),640/2-80,60);
			g.setfont(1);
			s.meg.draw();
			g.setfont(0);
			g.setClearre();
		}
		if(s.gametype==s.KEYCONFIG){
			g.setClear(clear_per);
			g.sc(255);
			g.setfont(3);
			g.str3(s.stringlist.str(28),640/2-224/2,60);
			s.meg.draw();
			g.setfont(0);
			g.setClearre();
		}
		if(s.gametype==s.DELETE){
			g.setClear(clear_per);
			g.sc(255);
			g.setfont(3);
			g.str3(s.stringlist.str(29),640/2-224/2,60);
			s.meg.draw();
			g.setfont(0);
			g.setClearre();
		}
		if(s.gametype==s.LOGO){
			g.drawImage(im.img[0][24][0],320,230);
		}
		if(s.gametype==s.LOGO2){
			g.drawImage(im.img[7][31][0],320,230);
		}
		if(s.gametype==s.TITLEPUSH){
			g.drawImage(im.img[0][25][0],304,125);
			g.setfont(3);
			g.sc(255);
			// The prompt bobs with m.sin_r(10, tm%360) and moves 60 pixels right in English mode.
			g.str3(s.stringlist.eng(4),128+60*s.english_mode
				,340+m.sin_r(10,tm%360));
			g.setfont(0);
		}
		if(s.gametype==s.TITLE){
			g.setClear(clear_per);
			g.drawImage(im.img[0][25][0],304,125);
			if(s.debug_on==1){
				g.sc(255);
			}
			s.meg.draw();
			g.setClearre();
		}
		if(s.gametype==s.WORLDMAP){
			int cx=(int)(-s.cam.x+s.dw/2);

			if(worldplayerdrawwait<=0){
				int x=(int)(free2[0]);
				int y=(int)(free2[1]);
				// A last move of -1 mirrors the walker. While walking, it shows frame
				// free[7]/4%11, a new frame every 4 frames cycling through 11, and it stands on
				// image 0 when idle.
				if(free[6]==-1){
					g.turn();
				}
				if(free[2]>=1){
					int num=free[7]/4%11;
					g.drawImage(im.img[0][1][num],x+cx,y-4,1,0);
				}else{
					g.drawImage(im.img[0][0][0],x+cx,y-4,1,0);
				}
				g.turnre();
			}
			
			s.meg.draw();
		}
		if(s.gametype==s.CLEARLOGO){
			int orix=0;
			int oriy=0;
			g.drawImage2(im.shortimg[0][0][0],orix,oriy);
		}
		if((s.gametype==s.CLEARLOGO) ){
			g.setfont(3);
			g.sc(255);
			// The headline is string 31 followed by |life-2|, so 0 lives shows 2. Hard mode uses
			// eng(0), and eng(1) replaces either one at 2 or more lives in normal mode or 30 or
			// more in hard mode.
			string str=(s.stringlist.str(31)+m.abs(s.life-2));
			if(s.hardmode==1){
				str = s.stringlist.eng(0);
			}
			if((s.hardmode==0 && s.life>=2)
				|| (s.hardmode==1 && s.life>= 30)){
				str=s.stringlist.eng(1);
			}
			g.str3(str,16,8);
			g.str3(s.stringlist.eng(2),500,480-40);
			g.setfont(0);
		}
		if(s.gametype==s.TRIALCLEARLOGO){
			int orix=0;
			int oriy=0;
			g.drawImage2(im.img[0][27][0],orix,oriy);
		}
		if(s.gametype==s.TRIALCLEARLOGO){
			g.setfont(3);
			g.sc(255);
			g.str3((s.stringlist.str(32)),360-s.english_mode*120,480-40);
			g.setfont(0);
		}
		if(s.gametype==s.GAMEOVER){
			int orix=0;
			int oriy=0;
			g.drawImage2(im.img[0][26][0],orix,oriy);
			// With ufoappear at 1 or more, two extra images appear, one bobbing by m.sin_r(10,
			// tm).
			if(s.ufoappear>=1){
				g.drawImage(im.img[2][18][0],640/2,20+(int)(m.sin_r(10,tm)));
				g.drawImage(im.img[2][7][0],40*15,40*8);
			}
		}
		if(s.gametype==s.GAMEOVER){
			g.setfont(3);
			g.sc(255);
			g.str3(s.stringlist.eng(3),176+55*s.english_mode
				,120);
			g.setfont(0);

			g.setfont(4);
			g.sc(255);
			// The line scrolls left one pixel per frame and starts over every 390 frames.
			g.str3("Cannot continue                   Cannot continue                   Cannot continue                   "
				,-(tm%390),100*4);
			g.setfont(0);
		}


		if(s.gametype==s.STARTMENU){
			s.meg.draw();
		}
		s.efg.draw2();
	}
}
