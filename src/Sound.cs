/// <summary>
/// Loads and plays the game's music and sound effects through DxLib, storing DxLib sound handles in
/// arrays where -1 means no sound. set must run before init, because init reads the play switches
/// on s and calls m.strlength. init then fills the file tables and loads each named effect. Callers
/// request effects with se_play and schedule or fade music with bgm_wait_play2 and bgm_chvol, but
/// only run acts on those requests, once per call: it plays flagged effects, counts down the
/// delayed start and steps the fade. Music lives in four slots, bgm_box, and load_num records the
/// track number asked for in each slot.
/// </summary>
public class Sound
{
	public int bgm_max = sbgm_max;
	/// <summary>
	/// Two file names per track number, passed together to LoadSoundMem2; a number whose names are
	/// empty strings has no track.
	/// </summary>
	private string[][] bgm_name = new string[sbgm_max][];
	
	public int se_max = sse_max;
	private string[] se_name = new string[sse_max];
	/// <summary>
	/// DxLib handle per effect number, set to -1 in init before loading; run skips any -1 entry, so
	/// numbers without a file never play.
	/// </summary>
	public int[] se_box = new int[sse_max];
	/// <summary>
	/// Set by se_play and cleared by run after playing, so a request is heard on the next run call,
	/// not at once.
	/// </summary>
	private int[] se_box_flag = new int[sse_max];
	/// <summary>
	/// Frames of cooldown left; se_play flags a sound only while this is below zero.
	/// </summary>
	private int[] se_box_wait = new int[sse_max];
	/// <summary>
	/// Base volume percent per effect, scaled by the player's se_vol each time run plays it.
	/// </summary>
	private int[] vol = new int[sse_max];
	
	/// <summary>
	/// Handles for the four music slots, indexed 0 to 3.
	/// </summary>
	public int[] bgm_box = new int[4];
	/// <summary>
	/// Track number last passed to bgm_load2 for each slot, or -1.
	/// </summary>
	public int[] load_num = new int[4];
	
	/// <summary>
	/// Delayed music start: the slot to play and the run calls left; a count of -1 means nothing is
	/// pending.
	/// </summary>
	public int bgm_wait_play_slot;
	public int bgm_wait_play_tm;	
	
	/// <summary>
	/// Fade state set by bgm_chvol: per moves by one each run between 0 and per_max, ch_vol is the
	/// direction (1 up, -1 down, 0 idle), and ch_vol_slot is the slot being faded.
	/// </summary>
	public int bgm_ch_vol_per_max;
	public int bgm_ch_vol_per;
	public int bgm_ch_vol;
	public int bgm_ch_vol_slot;
	
	private Misc m;
	private MainCanvas g;
	private ImageSave im;
	private Summary s;
	private Input input;
	
	/// <summary>
	/// Stores the shared objects; init and later calls read s and m, so this must be called first.
	/// </summary>
	public void set(Misc m,MainCanvas g, ImageSave im,Input input,Summary s)
	{
		this.m = m;
		this.g = g;
		this.im = im;
		this.s = s;
		this.input = input;
	}
	
	/// <summary>
	/// Table sizes; bgm_max, se_max and the array lengths above are taken from these.
	/// </summary>
	static int sbgm_max=24;
	static int sse_max=100;
	public void init()
	{
		int i;
		
		// Every track number first gets two empty names, so bgm_load2 can test Length on any
		// number below bgm_max without meeting a null.
		for(i=0;i<bgm_max;i++)
		{
			bgm_name[i] = new string[2];
			bgm_name[i][0] = "";
			bgm_name[i][1] = "";
		}
		
		// Only with music enabled are the slots marked empty and the files named; numbers 0, 5 and
		// 12 to 23 keep empty names.
		if(s.bgm_play==1)
		{
			for(i=0;i<4;i++)
			{
				bgm_box[i] = -1;
			}
			string dir = "gamedata/sound/bgm/";
			bgm_name[1][0] = dir+"stage1_1.ogg";
			bgm_name[1][1] = dir+"stage1_2.ogg";
			bgm_name[2][0] = dir+"stage2_1.ogg";
			bgm_name[2][1] = dir+"stage2_2.ogg";
			bgm_name[3][0] = dir+"stage3_1.ogg";
			bgm_name[3][1] = dir+"stage3_2.ogg";
			bgm_name[4][0] = dir+"stage4_1.ogg";
			bgm_name[4][1] = dir+"stage4_2.ogg";
			bgm_name[6][0] = dir+"stage6_1.ogg";
			bgm_name[6][1] = dir+"stage6_2.ogg";
			bgm_name[7][0] = dir+"stage7_1.ogg";
			bgm_name[7][1] = dir+"stage7_2.ogg";
			bgm_name[8][0] = dir+"stage8_1.ogg";
			bgm_name[8][1] = dir+"stage8_2.ogg";
			bgm_name[9][0] = dir+"stage9_1.ogg";
			bgm_name[9][1] = dir+"stage9_2.ogg";
			bgm_name[10][0] = dir+"stage10_1.ogg";
			bgm_name[10][1] = dir+"stage10_2.ogg";
			bgm_name[11][0] = dir+"stage11_1.ogg";
			bgm_name[11][1] = dir+"stage11_2.ogg";
		}		
		if(s.se_play==1)
		{
			string dir = "gamedata/sound/se/";
			//効果音
			for(int j=0;j<se_max;j++)
			{
				se_name[j] = "";
				se_box[j] = -1;
				se_box_wait[j] = -1;
			}
			for(int j=0;j<se_max;j++)
			{
				// Default of 100, replaced by the matching branch below where one exists.
				vol[j] = 100;
				// se0 ジャンプ
				if(j==0)
				{
					se_name[j] = "jump.wav";vol[j]=50;
				}
				// se1 スローイング
				if(j==1)
				{
					se_name[j] = "throw.wav";vol[j]=20;
				}
				// se4 リミット
				if(j==4)
				{
					se_name[j] = "out.ogg";vol[j]=20;
				}
				// se5 ゴール音
				if(j==5)
				{
					se_name[j] = "goal.ogg";vol[j]=30;
				}
				// se6 攻撃音
				if(j==6)
				{
					se_name[j] = "battle/attack.wav";vol[j]=40;
				}
				// se7 力ためる
				if(j==7)
				{
					se_name[j] = "battle/charge.wav";vol[j]=50;
				}
				// se9 ウイング
				if(j==9)
				{
					se_name[j] = "wing.wav";vol[j]=40;
				}
				// se10 敵に触れた
				if(j==10)
				{
					se_name[j] = "hitenemy.wav";vol[j]=20;
				}
				// se11 スプリント攻撃
				if(j==11)
				{
					se_name[j] = "hitsplinter.wav";vol[j]=20;
				}
				//se12 花びら攻撃
				if(j==12)
				{
					se_name[j] = "hitflower.wav";vol[j]=30;
				}
				//se13 地響き
				if(j==13)
				{
					se_name[j] = "enemy/earthflower.wav";vol[j]=100;
				}
				//se14 WindMill 風車に当たる
				if(j==14)
				{
					se_name[j] = "enemy/hitwindmill.wav";vol[j]=50;
				}
				//se15 攻撃
				if(j==15)
				{
					se_name[j] = "enemy/cannonshot.wav";vol[j]=20;
				}
				//se16 回復
				if(j==16)
				{
					se_name[j] = "enemy/lifeup.wav";vol[j]=20;
				}
				//se17 地響き
				if(j==17)
				{
					se_name[j] = "enemy/earthquake.wav";vol[j]=20;
				}
				//se18 敵登場
				if(j==18)
				{
					se_name[j] = "enemy/appear2.wav";vol[j]=50;
				}
				//se19 水が出てくる
				if(j==19)
				{
					se_name[j] = "enemy/waterout.wav";vol[j]=50;
				}
				//se20 ランダ走行
				if(j==20)
				{
					se_name[j] = "enemy/rumming.wav";vol[j]=50;
				}
				//se21 ブロック突き
				if(j==21)
				{
					se_name[j] = "stick.wav";vol[j]=20;
				}
				//se22 敵を踏みつける
				if(j==22)
				{
					se_name[j] = "trampleenemy.wav";vol[j]=20;
				}
				//se23　雪敵登場
				if(j==23)
				{
					se_name[j] = "enemy/snowappear.wav";vol[j]=50;
				}
				//se24 射撃音
				if(j==24)
				{
					se_name[j] = "enemy/syakin.wav";vol[j]=50;
				}
				//se25 炎
				if(j==25)
				{
					se_name[j] = "enemy/fire.wav";vol[j]=50;
				}
				//se30 ひらめきブロック
				if(j==30)
				{
					se_name[j] = "block/hint.wav";vol[j]=50;
				}
				//se31 固いブロック
				if(j==31)
				{
					se_name[j] = "block/hard.wav";vol[j]=50;
				}
				//se41 壊れる音
				if(j==41)
				{
					se_name[j] = "block/break.wav";vol[j]=50;
				}
				//se42 セーブ音
				if(j==42)
				{
					se_name[j] = "saveflag.wav";vol[j]=50;
				}
				//se43 ポップ音
				if(j==43)
				{
					se_name[j] = "bomb.wav";vol[j]=50;
				}
				//se45 カチコチ
				if(j==45)
				{
					se_name[j] = "ice2.wav";vol[j]=20;
				}
				//se46 出現音
				if(j==46)
				{
					se_name[j] = "grass.wav";vol[j]=100;
				}
				//se47 mini がさ音
				if(j==47)
				{
					se_name[j] = "step.wav";vol[j]=50;
				}
				//se48 アイテム移動音
				if(j==48)
				{
					se_name[j] = "move.wav";vol[j]=50;
				}
				//se49 ステージ登場音
				if(j==49)
				{
					se_name[j] = "stageappear.wav";vol[j]=16;
				}
				//se50 うっしゃーん音
				if(j==50)
				{
					se_name[j] = "battle/flare.wav";vol[j]=50;
				}
				//se51 ためためてーんｗ
				if(j==51)
				{
					se_name[j] = "battle/charge2.wav";vol[j]=50;
				}
				//se52 すぱーく
				if(j==52)
				{
					se_name[j] = "battle/spark.wav";vol[j]=50;
				}
				//se53 アーティーしらべる
				if(j==53)
				{
					se_name[j] = "lastbattle/search.wav";vol[j]=50;
				}
				//se54 プレイヤーヒット
				if(j==54)
				{
					se_name[j] = "lastbattle/playerhit.wav";vol[j]=20;
				}
				//se55 射撃音
				if(j==55)
				{
					se_name[j] = "lastbattle/shot.wav";vol[j]=10;
				}
				//se56 ねえ近いよ
				if(j==56)
				{
					se_name[j] = "lastbattle/near.wav";vol[j]=50;
				}
				//se57 二連掃射
				if(j==57)
				{
					se_name[j] = "lastbattle/doubleshot.wav";vol[j]=50;
				}
				//se58 全包囲攻撃
				if(j==58)
				{
					se_name[j] = "lastbattle/allshoot.wav";vol[j]=50;
				}
				//se59 アーティー攻撃音①
				if(j==59)
				{
					se_name[j] = "lastbattle/hit.wav";vol[j]=10;
				}
				//se60 スプリングキノコ
				if(j==60)
				{
					se_name[j] = "obje/mush.wav";vol[j]=50;
				}
				//se61 鉄球射出音
				if(j==61)
				{
					se_name[j] = "obje/ironball.wav";vol[j]=80;
				}
				//se62 鉄球着弾音
				if(j==62)
				{
					se_name[j] = "obje/ironballearth.wav";vol[j]=50;
				}
				//se63 getや～
				if(j==63)
				{
					se_name[j] = "obje/itemget.wav";vol[j]=50;
				}
				//se64 スイッチON
				if(j==64)
				{
					se_name[j] = "obje/switch.wav";vol[j]=50;
				}
				//se65 スイッチOFF
				if(j==65)
				{
					se_name[j] = "obje/switch2.wav";vol[j]=100;
				}
				//se66 icebox出現音
				if(j==66)
				{
					se_name[j] = "obje/icebox.wav";vol[j]=50;
				}
				//se67 空砲
				if(j==67)
				{
					se_name[j] = "obje/null.wav";vol[j]=100;
				}
				//se68 ワープ
				if(j==68)
				{
					se_name[j] = "obje/warpbox.wav";vol[j]=40;
				}
				//se69 雪玉
				if(j==69)
				{
					se_name[j] = "obje/snowball.wav";vol[j]=40;
				}
				//se70 雪玉着弾
				if(j==70)
				{
					se_name[j] = "obje/snowballhit.wav";vol[j]=100;
				}
				//se 宇宙UFO光線
				if(j==78)
				{
					se_name[j] = "lastbattle/ufoflash.wav";vol[j]=50;
				}				
				//se ワープ
				if(j==79)
				{
					se_name[j] = "lastbattle/ufowarp.wav";vol[j]=100;
				}
				//se 80 決定
				if(j==80)
				{
					se_name[j] = "menu/deside.wav";vol[j]=50;
				}
				//se 81 キャンセル
				if(j==81)
				{
					se_name[j] = "menu/cancel.wav";vol[j]=50;
				}
				//se 82 選択音
				if(j==82)
				{
					se_name[j] = "menu/select.wav";vol[j]=50;
				}
				//se 84 ロゴしゅーん
				if(j==84)
				{
					se_name[j] = "logo.wav";vol[j]=50;
				}
				//se 90 ボス爆発
				if(j==90)
				{
					se_name[j] = "effect/bossexplode.wav";vol[j]=30;
				}
				//se 91 エフェクト爆発
				if(j==91)
				{
					se_name[j] = "effect/explode3.wav";vol[j]=10;
				}
				//se 92 足場折れ
				if(j==92)
				{
					se_name[j] = "effect/liftbreak.wav";vol[j]=40;
				}
				//se 93 ドボーン
				if(j==93)
				{
					se_name[j] = "effect/waterin.wav";vol[j]=40;
				}
				// Only numbers given a file name are loaded, from the se folder plus that name,
				// and their base volume is applied right away.
				if(m.strlength(se_name[j]) >= 1)
				{
					se_box[j] = load_sound(dir+se_name[j]);
					change_vol_so(se_box[j],vol[j]);
				}
			}
		}
	
		// Music timers and fade state are reset whether or not sound is enabled.
		bgm_wait_play_slot = 0;
		bgm_wait_play_tm = -1;
		bgm_ch_vol_per = 100;
		bgm_ch_vol_per_max = 100;
		bgm_ch_vol = 0;
		bgm_ch_vol_slot = 0;
		for(int j=0;j<4;j++)
		{
			load_num[j] = -1;
		}
	}
	/// <summary>
	/// Starts a fade of one slot over tm run calls. Type 1 fades in from 0 up to tm, and type -1
	/// fades out from tm down to 0 and then stops all music. Type 0 leaves per at tm, and run does
	/// nothing with it. For example, type -1 with tm 60 lowers per by one each frame, and the music
	/// stops on the 61st run call.
	/// </summary>
	public void bgm_chvol(int type,int slot,int tm)
	{
		bgm_ch_vol = type;
		bgm_ch_vol_per_max = tm;
		bgm_ch_vol_per = bgm_ch_vol_per_max;
		bgm_ch_vol_slot = slot;
		if(type==1)
		{
			bgm_ch_vol_per = 0;
		}
	}
	public void bgm_load2(int num,int slot)
	{
		// The number is recorded even when it has no files and the slot ends up empty.
		load_num[slot] = num;
		//すでにロード済みであれば
		if(checkSoundMem(bgm_box[slot])==1)
		{
			DxLibDLL.DX.StopSoundMem(bgm_box[slot]);
		}
		if(bgm_box[slot] >= 0)
		{
			DxLibDLL.DX.DeleteSoundMem(bgm_box[slot]);
			bgm_box[slot] = -1;
		}
		
		// Both file names must be set; otherwise the slot stays at -1.
		if(bgm_name[num][0].Length >= 1 && bgm_name[num][1].Length >= 1)
		{
			bgm_box[slot] = load_sound2(bgm_name[num][0],bgm_name[num][1]);
			// The player's music volume, clamped to 0..100 percent, so bgm_vol 130 becomes 100;
			// loading also cancels any fade in progress.
			int per = 100*s.bgm_vol/100;
			if(per < 0)
			{
				per = 0;
			} 
			if(per > 100)
			{
				per = 100;
			}
			change_vol_so(bgm_box[slot],per);
			bgm_ch_vol = 0;
			bgm_ch_vol_per = 100;
		}
	}
	/// <summary>
	/// Plays the slot looping from its start; loop ignores an empty slot.
	/// </summary>
	public void bgm_play2(int slot)
	{
		bgm_ch_vol_per = 100;
		bgm_ch_vol_per_max = 100;
		loop(bgm_box[slot]);
	}
	/// <summary>
	/// Schedules bgm_play2 for the slot, and a second call replaces the first. run plays it when
	/// the count reaches 0, so wait 3 plays on the fourth run call and wait 0 plays on the next
	/// one.
	/// </summary>
	public void bgm_wait_play2(int slot,int wait)
	{
		bgm_wait_play_slot = slot;
		bgm_wait_play_tm = wait;
	}
	public void bgm_stop()
	{
		bgm_ch_vol_per = 100;
		bgm_ch_vol_per_max = 100;
		// Stops all four slots and drops any pending delayed start; the handles stay loaded, so
		// bgm_play2 can restart them.
		for(int i=0;i<=3;i++)
		{
			stop(bgm_box[i]);
		}
		if(bgm_wait_play_tm>=0)
		{
			bgm_wait_play_tm = -1;
		}
		
	}
	/// <summary>
	/// Frees the slot's handle and marks it empty; an already empty slot is left alone.
	/// </summary>
	public void bgm_delete(int slot)
	{
		if(bgm_box[slot] >= 0)
		{
			DxLibDLL.DX.DeleteSoundMem(bgm_box[slot]);
			bgm_box[slot] = -1;
			s.so.load_num[slot]=-1;
		}
	}
	
	/// <summary>
	/// Numbers outside 0..99 are ignored. A sound is flagged only when its cooldown has run out,
	/// but every call restarts the 10-frame cooldown. So a sound requested every frame plays once,
	/// and plays again only after requests stop for 11 run calls.
	/// </summary>
	public void se_play(int num)
	{
		if(num >= 0 && num <= 99)
		{
			if(se_box_wait[num] < 0)
			{
				se_box_flag[num] = 1;
			}
			se_wait(num,10);
		}
	}
	/// <summary>
	/// Sets the cooldown directly; a negative value lets the next se_play through at once.
	/// </summary>
	public void se_wait(int num,int tm)
	{
		se_box_wait[num] = tm;
	}
	
	public void run()
	{
		// Each effect's cooldown drops by one per call and stops at -1.
		for(int i=0;i<se_max;i++)
		{
			if(se_box_wait[i] >= 0)
			{
				se_box_wait[i]--;
			}
			if(se_box[i] != -1)
			{
				if(se_box_flag[i] != 0)
				{
					se_box_flag[i] = 0;
					// For example, base 50 with se_vol 80 gives 40 percent, which change_vol_so
					// turns into 102 of 255.
					int per = vol[i]*s.se_vol/100;
					if(per < 0)
					{
						per = 0;
					} 
					if(per > 100)
					{
						per = 100;
					}
					change_vol_so(se_box[i],per);
					play(se_box[i]);
				}
			}
		}
		
		// The delayed start fires when the count is exactly 0; the count then goes to -1 and stays
		// there.
		if(bgm_wait_play_tm>=0)
		{
			if(bgm_wait_play_tm==0)
			{
				bgm_play2(bgm_wait_play_slot);
			}
			bgm_wait_play_tm--;
		}
		if(bgm_ch_vol != 0)
		{
			if(bgm_ch_vol==1)
			{
				bgm_ch_vol_per++;
			}
			if(bgm_ch_vol==-1)
			{
				bgm_ch_vol_per--;
			}
			// A fade-in ends at full and the music plays on.
			if(bgm_ch_vol_per > bgm_ch_vol_per_max)
			{
				bgm_ch_vol_per = bgm_ch_vol_per_max;
				bgm_ch_vol = 0;
			}
			if(bgm_ch_vol_per < 0)
			{
				bgm_ch_vol_per = 0;
				bgm_ch_vol = 0;
				bgm_stop();
			}
			// For example, per 30 of max 60 with bgm_vol 80 gives 100*30*80/100/60 = 40 percent.
			// When a fade-out ends, bgm_stop() has already reset per and max to 100, and a fade-in
			// ends with per at max, so either way this restores the slot to the plain setting.
			change_vol_so(bgm_box[bgm_ch_vol_slot],100*bgm_ch_vol_per*s.bgm_vol/100/bgm_ch_vol_per_max);
		}
	}
	
	public void draw()
	{
	}
	
	//DXLibラッピング
	public int load_sound(string name)
	{
		return DxLibDLL.DX.LoadSoundMem(name);
	}
	public int load_sound2(string x,string y)
	{
		return DxLibDLL.DX.LoadSoundMem2(x,y);
	}
	/// <summary>
	/// DX_PLAYTYPE_BACK returns at once, so the sound plays while the game goes on.
	/// </summary>
	public void play(int sound)
	{
		if(sound!=-1)
		{
			DxLibDLL.DX.PlaySoundMem(sound,DxLibDLL.DX.DX_PLAYTYPE_BACK);
		}
	}
	public int checkSoundMem(int bgm)
	{
		return DxLibDLL.DX.CheckSoundMem(bgm);
	}
	/// <summary>
	/// Passes 1 to start from the top of the sound; loop2 passes 0 to the same call and so resumes
	/// where the sound was stopped.
	/// </summary>
	public void loop(int bgm)
	{
		if(bgm!=-1)
		{
			DxLibDLL.DX.PlaySoundMem(bgm,DxLibDLL.DX.DX_PLAYTYPE_LOOP,1);
		}
	}
	public void loop2(int bgm)
	{
		if(bgm!=-1)
		{
			DxLibDLL.DX.PlaySoundMem(bgm,DxLibDLL.DX.DX_PLAYTYPE_LOOP,0);
		}
	}
	public void stop(int bgm)
	{
		if(bgm!=-1)
		{
			DxLibDLL.DX.StopSoundMem(bgm);
		}
	}
	/// <summary>
	/// Maps 0..100 percent onto DxLib's 0..255 volume with truncation, so 50 gives 127.
	/// </summary>
	public void change_vol_so(int sound,int per)
	{
		DxLibDLL.DX.ChangeVolumeSoundMem((int)(255f*per/100f),sound);
	}
}
