/*
 * Holds the game's shared settings, progress and screen-state values and drives the transitions
 * between game screens. Other objects read and write these public fields, and several of them are
 * reachable here so that one call can re-point all of them at once. A transition is scheduled with
 * waitactSet(type, tm). run() counts it down once per call and fires waitact when the counter
 * reaches zero. Each waitact type changes gametype, stage and floor as needed, restarts the stage,
 * starts a fade-in effect and sometimes writes the save file. hint_on fills the hint text lines,
 * and init resets per-game values, including the staff roll text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Only set() assigns m, g and input here. The public object fields (pl, eg, st, eng, efg, meg, an,
/// so, save, ac) are never assigned in this class, so they must be filled in from outside before
/// waitact runs.
/// </summary>
public class Summary
{
  public int   floor;//階
  /// <summary>
  /// Starts at 10, which is the same value as LOGO below.
  /// </summary>
  public int   gametype = 10;//ゲーム状態
  public int   stage   = 1;//ステージ
  public int   wrap_x;//横ループフラグ
  public int   wrap_y = 200;//横ループフラグ
  /// <summary>
  /// Created with the Summary and never replaced, so other code holding this reference keeps seeing
  /// the values that init and waitact write.
  /// </summary>
  public Camera cam = new Camera();
  public int   debug_on;//デバッグフラグ
  public int   muteki_flag;//ムテキフラグ
  public int   bgm_play=1;//bgmをならすフラグ
  public int   se_play =1;//se鳴らすフラグ
  public int   decision_draw;//決定ボタンを押したとき１フレじゃなくて2フレ以上表示
  public int   trial;//体験版フラグ
  public int   hardmode;//ハードモード
  public int   bgm_vol=100;//bgmボリューム
  public int   se_vol =100;//seボリューム
  public int   life   = 2;//エリの初期の残機
  public int   pad_num=1;//接続されているパッドの数
  public int   autodush=1;//オートダッシュ	
  public int   english_mode = 1;//英語モード
  public int   clear_stage;//クリアしたステージ
  public int   windows_mode;//ウィンドウモード;
  public int   colormode;//色のモード
  public int   logocount;//コミケロゴ表示の回数
  public int   ufoappear=0;//ＵＦＯが登場するかどうか
  public int   eryihouse=0;//エリの家が見れるかどうか
  public string send1="";
  public int stageimgtype;
  public int stagesoundtype;
  public int stagestartwait;
  public int ending_type;
  public int frogcount=0;
  public int save_x = 60;
  public int stpicnum;

  public float gravity =0.35f;

  /// <summary>
  /// Screen width and height. init centres the camera at 320,240, which is half of each.
  /// </summary>
  public int dw = 640;
  public int dh = 480;

  public int draw_count_max=1;
  public int draw_count;//描画するフレーム数
  public int stage_length;
  public int save_flag;//セーブフラグ
  public int save_y;//10ステージの座標
  /// <summary>
  /// Both arrays have 8 slots, and init's 8-step loop clears every slot of each.
  /// </summary>
  public byte[] talksave = new byte[8];//会話したかどうか
  public int[] jewel = new int [8];//宝石を倒したかどうか
  /// <summary>
  /// Possible gametype values. They are plain instance fields, not constants, so they cannot be
  /// used as switch case labels. waitact assigns them to gametype.
  /// </summary>
  public int ACTION = 1;
  public int BATTLE = 4;
  public int LOGO   = 10;//スクウェアコミケロゴ
  public int TITLEPUSH = 11;//タイトル画面 プレスボタン画面
  public int TITLE  = 12;//タイトル画面
  public int OPTION = 13;//オプション画面
  public int KEYCONFIG = 14;//キーコンフィグ
  public int DELETE = 15;//データ削除
  public int LOGO2  = 19;//コミケロゴ２
  public int WORLDMAP = 20;//ワールドマップ
  public int STAFFROLE = 30;
  public int CLEARLOGO = 31;
  public int TRIALCLEARLOGO = 32;
  public int GAMEOVER = 33;
  public int STARTMENU = 40;
  /// <summary>
  /// hint_on sets this to 10000. The hint is hidden once it falls to 0 or below.
  /// </summary>
  public int hint_wait = -1;//ヒント表示(hint_wait<=0で表示されない)
  public string  hintstr = "";//ヒント文字列
  /// <summary>
  /// hint_on fills only indices 0 to 4, and 5 and 6 stay as the empty strings it writes first.
  /// </summary>
  public string[] hintstrbox = new string[7];
  public string[] enemyname = new string[8];
  public int hint_type;
  /// <summary>
  /// Capacity of the staff roll. staffrolestrset would throw if its list grew past 100 entries.
  /// </summary>
  public string[] staffrolestr = new string[100];

  int          waitaction_type;
  /// <summary>
  /// Countdown read by run(). At 0 the stored waitaction_type fires. Any value below -1 means
  /// nothing is pending.
  /// </summary>
  int          waitaction_tm = -1;//アクションが起こるまでの時間　-1で起こらない
  Misc         m;//便利アイテム詰め合せ
  MainCanvas   g;//全体
  Input        input;//キー入力
  public StringList stringlist;//文字列管理
  public Player     pl;//プレイヤー
  public EarthGroup eg;//地球関係
  public Stage      st;//ステージ
  public EnemyGroup eng;//敵キャラ
  public EffectGroup efg;//菜っ葉他、エフェクト系
  public BackGroundGroup bgg;//背景
  public MenuGroup meg;//メニュー
  public Another   an;//色々なアイテム
  public Sound     so;//サウンド関連
  public Savedata save;//セーブ
  public AchievementControl ac;//アチーブメント更新

  /// <summary>
  /// Resets per-game state: options back to defaults, camera, pending action, talk, jewel and name
  /// tables, progress and staff roll text. It does not touch trial, hardmode, stage or floor.
  /// </summary>
  public void init()//ゲーム初期化
  {
    draw_count = 0;
    // The invincibility flag survives init only while the debug flag is on.
    if ( debug_on == 0 )
    {
      muteki_flag = 0;
    }
    stageimgtype   = 0;
    stagesoundtype = 0;
    stagestartwait = 0;

    bgm_vol=100;//bgmボリューム
    se_vol =100;//seボリューム
    windows_mode = 0;
    colormode = 0;
    pad_num=1;//接続されているパッドの数
    autodush=1;//オートダッシュ	
    life = 2;//エリの初期の残機
    eryihouse=0;
    frogcount=0;//カエルカウントを０に
    cam.x = 320;
    cam.y = 240;
    cam.x2 = 0;
    cam.y2 = 0;
    waitaction_type = 0;
    waitaction_tm = -1;

    // The same index clears all three 8-slot tables. After this loop, enemyname 0 to 3 get names
    // and 4 to 7 stay empty.
    for ( int i = 0 ; i < 8 ; i++ )
    {
      talksave[i] = 0;//会話したかどうか
      enemyname[i] = "";//敵キャラの名前
      jewel[i] = 0;
    }

    // Blanks every slot first, so slots past the end of the staff roll list stay empty after
    // staffrolestrset copies its shorter list in.
    for ( int i = 0 ; i < 100 ; i++ )
    {
      staffrolestr[i] = "";//スタッフロール文字列
    }

    ending_type=0;
    enemyname[0] = "Croco";
    enemyname[1] = "Stil";
    enemyname[2] = "Artie";
    enemyname[3] = "Farta";
    clear_stage = 0;
    if ( trial == 1 && clear_stage >= 2 )
    {
      clear_stage = 1;
    }
    staffrolestrset();
  }


  /// <summary>
  /// Stores the helpers used elsewhere in this class. waitact calls input.wait in most branches, so
  /// this must run before any scheduled action fires.
  /// </summary>
  public void set( Misc m, MainCanvas g, Input input)
  {	
    this.m     = m;		
    this.g     = g;	
    this.input = input;
  }
  /// <summary>
  /// Called once per frame. With waitactSet(4, 3) the counter goes 3, 2, 1, 0 over four calls. On
  /// the fourth call waitact(4) runs and the counter drops to -1. One more call takes it to -2,
  /// after which nothing more happens.
  /// </summary>
  public void run()//ゲームのセレクト
  {
    // A value of -1 still passes this test once and becomes -2. Values below -1 skip the block, so
    // an idle counter stops changing.
    if ( waitaction_tm >= -1 )
    {
      // waitact runs before the decrement. If waitact itself calls waitactSet with tm N, the new
      // action fires after N calls instead of N+1.
      if ( waitaction_tm == 0 )
      {
        waitact(waitaction_type);
      }
      waitaction_tm--;
    }
  }

  public void draw()
  {

  }


  /// <summary>
  /// Performs the scheduled transition chosen by type. Each branch sets gametype, stage and floor
  /// as needed, resets menus or items, starts effects and pauses input. Types with no branch here,
  /// such as 0 or 19, do nothing. Most branches keep the index returned by efg.efc and set its
  /// free[2] to the fade length.
  /// </summary>
  public void waitact( int type )//プレイヤー死亡時など
  {
    // After the player loses a life: a game over in hard mode once life is below zero, otherwise
    // the stage restarts at a checkpoint floor.
    if ( type == 1 )//ゲームオーバー時
    {
      // Outside hard mode the game-over screen is never reached from here, however low life goes.
      if ( life < 0 && hardmode == 1 )
      {
        //ライフ切れ　ハードモードなら ゲームオーバー画面に
        gametype = GAMEOVER;
        meg.init();
        an.reset();
        an.tm = 0;
        int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
        efg.ef[a].free[2] = 60;//持続時間
        input.wait(100);
      }
      else//ライフがまだあれば
      {
        gametype = ACTION;

        // Moves back to the floor where each listed stage restarts. For example, stage 3 floor 2
        // goes back to floor 1, and stage 12 floor 10 goes back to floor 7. Other stage and floor
        // pairs restart where they are.
        if ( stage == 1 && floor == 1 )
        {
          floor = 0;//囲いの森1F
        }
        if ( stage == 2 && floor == 1 )
        {
          floor = 0;//野うさぎ族の森1F
        }
        if ( stage == 3 && floor == 2 )
        {
          floor = 1;//ハーピー
        }
        if ( stage == 4 && floor == 2 )
        {
          floor = 1;//4-2
        }
        if ( stage == 5 && floor == 1 )
        {
          floor = 0;//マイセン村1F
        }
        if ( stage == 6 && floor == 1 )
        {
          floor = 0;//メロンの木1F
        }
        if ( stage == 12 && floor == 10 )
        {
          floor = 7;//12-10
        }

        st.stagestart();//ステージ開始
        // stagestartwait and input.wait get the same 80 as the fade length, so play and input
        // resume together after the fade.
        int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
        efg.ef[a].free[2] = 80;

        stagestartwait = 80;
        input.wait(80);
        efg.back();
        efg.efc( 0, 0, efg.GAME_START, 0 );//ゲームスタートの描画
        // The save file is written only after the restart is fully set up, so it records the
        // possibly rewound floor.
        save.filesave();
      }
    }
    // Moves on to the next part of a stage: turns the player back on, clears the camera direction
    // and advances the floor.
    if ( type == 2 )//階層中断時
    {
      pl.on = 1;
      cam.x2 = 0;
      cam.y2 = 0;
      // Only stages 1, 4, 5 and 6 keep their save_x and wrap_x values across this transition.
      if ( stage != 4 && stage != 5 && stage != 1 && stage != 6 )
      {
        save_x = 0;
        wrap_x = 0;
      }
      // Stages 1, 2 and 6 always land on floor 1, whatever floor they were on.
      if ( stage == 1 )
      {
        stage = 1;floor = 1;
      }
      if ( stage == 2 )
      {
        stage = 2;floor = 1;
      }
      // The else-if matters: without it, floor 0 would become 1 and then immediately 2 in the same
      // call. Stage 4 advances only from floor 1, and stage 5 only from floor 0.
      if ( stage == 3 && floor == 0 )
      {
        stage = 3;floor = 1;
      }
      else if ( stage == 3 && floor == 1 )
      {
        stage = 3;floor = 2;
        ac.AchievementOpen( 21 );  // アチーブメント
      }
      if ( stage == 4 && floor == 1 )
      {
        stage = 4;floor = 2;
      }
      if ( stage == 5 && floor == 0 )
      {
        stage = 5;floor = 1;
      }
      if ( stage == 6 )
      {
        stage = 6;floor = 1;
      }
      if ( stage == 12 )
      {
        stage = 12;floor = 10;
      }
      st.stagestart();//ステージ開始	  
      // && binds tighter than ||, so this reads as stage 12, 4, 5 or 2, or stage 3 on floor 1 or
      // lower, or stage 6. After the mapping above, stage 3 on floor 2 therefore gets no BGM
      // restart.
      if ( stage == 12 || stage == 4 || stage == 5 || stage == 2 || ( stage == 3 && floor <= 1 || stage == 6 ) )
      {
        int tr_num = 0;
        // Track slot 0 is reloaded only when the loaded sound id differs from stagesoundtype, so
        // the same music is not loaded again.
        if ( so.load_num[tr_num] != stagesoundtype )
        {
          so.bgm_load2( stagesoundtype, tr_num );
        }
        so.bgm_wait_play2( tr_num, 50 );
      }
      // Removes any active BABBLE effects left from the previous floor before the fade-in starts.
      for ( int i = 0 ; i < efg.effect_max ; i++ )//エフェクト削除
      {
        if ( efg.ef[i].on != 0 )
        {
          if ( efg.ef[i].type == efg.BABBLE )
          {
            efg.ef[i].destroy();
          }
        }
      }
      efg.efc( 0, 0, efg.FADE_IN, 48 );
    }
    // Resumes play after staying at the inn. It uses the same hard-mode game-over rule as type 1,
    // but it does not call stagestart.
    if ( type == 3 )//宿屋から1F登場
    {    
      if ( life < 0 && hardmode == 1 )
      {
        //ライフ切れ　ハードモードなら ゲームオーバー画面に
        gametype = GAMEOVER;
        meg.init();
        an.reset();
        an.tm = 0;
        int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
        efg.ef[a].free[2] = 60;
        input.wait(100);
      }
      else
      {
        an.init();
        int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
        efg.ef[a].free[2] = 80;
        stagestartwait = 80;
        input.wait(80);
        efg.back();
        efg.efc( 0, 0, efg.GAME_START, 0 );//ゲームスタートの描画
      }
    }
    // Sends the player to the world map once the eryihouse flag is set. Otherwise it opens stage
    // 96 and sets that flag, so the next type 4 goes to the map.
    if ( type == 4 )//ゲームオーバー画面
    {
      if ( eryihouse != 0 )
      {
        gametype = WORLDMAP;
        meg.init();
        an.reset();
        an.tm        = 0;
        an.worldenemy = 0;
        int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
        efg.ef[a].free[2] = 60;
        stagestartwait = 0;
        input.wait(60);
        an.movepoint = 1;
        // The map cursor starts one past the last cleared stage. For example, clear_stage 3 gives
        // movepoint 4, and clear_stage 0 leaves it at 1.
        if ( clear_stage >= 1 && clear_stage <= 10 )
        {
          an.movepoint = clear_stage + 1;
        }
        // When clear_stage is 11 or more, the cursor returns to 1 and the map item state is reset.
        if ( clear_stage >= 11 )
        {
          an.movepoint = 1;
          an.free[2] = -1;
          an.go_flag = 0;//全部集めたらする
        }
      }
      else
      {
        // logocount counts only entries from outside stage 96. Past 255 it drops by 7, so 256
        // becomes 249 and the value stays within 0 to 255.
        if ( stage != 96 )
        {
          logocount++;
          if ( logocount > 255 )
          {
            logocount = logocount - 7;
          }
        }
        stage = 96;
        floor = 0;
        st.stagestart();//ステージ開始
        int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
        efg.ef[a].free[2] = 80;
        stagestartwait = 80;
        input.wait(80);
        gametype = ACTION;
        muteki_flag = 0;
        decision_draw = 0;
        efg.back();
        efg.efc( 0, 0, efg.GAME_START, 0 );//ゲームスタートの描画
        eryihouse = 1;
      }
    }
    // Types 5, 8 and 21 all make the same switch to the options screen.
    if ( type == 5 )//オプション画面
    {
      gametype = OPTION;
      meg.init();
      an.reset();
      an.clear_up   = 1;
      an.clear_per  = 0;
    }
    if ( type == 6 )//タイトル画面
    {
      gametype = TITLE;
      meg.init();
      an.reset();
      an.clear_up   = 1;
      an.clear_per  = 0;
    }
    if ( type == 7 )//キーコンフィグ
    {
      gametype = KEYCONFIG;
      meg.init();
      an.reset();
      an.clear_up   = 1;
      an.clear_per  = 0;
    }
    if ( type == 8 )
    {
      gametype = OPTION;
      meg.init();
      an.reset();
      an.clear_up   = 1;
      an.clear_per  = 0;
    }
    // Opens stage 8 floor 1 with an 81-frame wait, which is one frame longer than its 80-frame
    // fade. It then starts track 0 the same way as type 2.
    if ( type == 9 )
    {
      stage = 8;
      floor = 1;
      st.stagestart();//ステージ開始
      int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
      efg.ef[a].free[2] = 80;
      stagestartwait = 81;
      input.wait(81);

      int tr_num = 0;
      if ( so.load_num[tr_num] != stagesoundtype )
      {
        so.bgm_load2( stagesoundtype, tr_num );
      }
      so.bgm_wait_play2( tr_num, 50 );
    }
    // Switches to BATTLE right away. No stage restart and no input wait.
    if ( type == 10 )//マップモード移動時
    {
      efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
      gametype = BATTLE;
      an.init();
    }
    // Starts a stage from the world map. It clears the saved position, then turns the map cursor
    // (an.movepoint) into a stage and floor.
    if ( type == 11 )//エリまっぷからスタート
    {       
      save_x    = 0;
      save_y    = 0;
      save_flag = 0;
      wrap_x    = 0;
      // Only stage 98 avoids this reset. It becomes stage 99, and movep is set to 0 so that none
      // of the cursor cases below override it.
      if ( stage != 98 )
      {
        stage = 1;
        floor = 0;
      }
      int movep = an.movepoint;
      if ( stage == 98 )
      {
        stage = 99;
        floor = 0;
        movep = 0;
      }
      // Cursor to stage mapping, for example movepoint 5 gives stage 4 floor 1. A cursor value
      // outside 1 to 11 leaves stage 1 floor 0 from the reset above.
      if ( movep == 1 )
      {
        stage = 1;
        floor = 0;
      }//囲いの森１
      if ( movep == 2 )
      {
        stage = 2;
        floor = 0;
      }//野ウサギの森１
      if ( movep == 3 )
      {
        stage = 9;
        floor = 0;
      }//激流の吉野川
      if ( movep == 4 )
      {
        stage = 3;
        floor = 0;
      }//ハーピーの丘１
      if ( movep == 5 )
      {
        stage = 4;
        floor = 1;
      }//カエルの沼２
      if ( movep == 6 )
      {
        stage = 8;
        floor = 0;
      }//死の危険？
      if ( movep == 7 )
      {
        stage = 5;
        floor = 0;
      }//マイセン村
      if ( movep == 8 )
      {
        stage = 6;
        floor = 0;
      }//メロンの森
      if ( movep == 9 )
      {
        stage = 11;
        floor = 0;
      }//11
      if ( movep == 10 )
      {
        stage = 12;
        floor = 0;
      }//12
      if ( movep == 11 )
      {
        stage = 10;
        floor = 0;
      }//エリの家
      st.stagestart();//ステージ開始
      int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
      efg.ef[a].free[2] = 80;
      stagestartwait = 80;
      input.wait(80);
      gametype = ACTION;
      efg.back();
      efg.efc( 0, 0, efg.GAME_START, 0 );//ゲームスタートの描画
    }
    // Opens stage 10 floor 1. gametype is not changed here.
    if ( type == 12 )//エリの家再会
    {
      stage = 10;
      floor = 1;
      st.stagestart();//ステージ開始
      int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
      efg.ef[a].free[2] = 60;
      stagestartwait = 60;
      input.wait(60);
    }
    // Returns to the world map after a stage clear. From stage 99 it goes to the press-button
    // title screen instead and opens achievement 31.
    if ( type == 13 )//完クリ後マップ
    {
      gametype = WORLDMAP;
      if ( stage == 99 )
      {
        gametype = TITLEPUSH;
        //アチーブ
        ac.AchievementOpen( 31 );
      }

      meg.init();
      an.reset();
      an.tm = 0;
      efg.init();
      int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
      efg.ef[a].free[2] = 80;
      stagestartwait = 20;
      input.wait(80);
      an.free[6] = 1;
      // A trial build clearing stage 2 goes to the trial clear logo, and no record is saved. The
      // else-if below excludes stage 99, so that stage saves nothing here either.
      if ( trial == 1 && stage == 2 )
      {
        gametype = TRIALCLEARLOGO;
        meg.init();
        an.reset();
        an.tm = 0;
        a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
        efg.ef[a].free[2] = 60;
        input.wait(100);
      }
      else if ( stage <= 98 )//エリとの再開ステージのレコード保存
      {
        // Progress only ever goes up. For example, movepoint 4 with clear_stage 3 sets clear_stage
        // to 4 and triggers appear_tm plus a longer input wait. A replay of an earlier stage
        // changes nothing but still saves.
        if ( an.movepoint > clear_stage )
        {
          clear_stage = an.movepoint;
          an.appear_tm = 1;
          input.wait(180);
        }
        save.filesave();
      }
      an.worldenemy = 0;
    }
    // After the staff roll ends, removes its effects and shows the clear logo.
    if ( type == 14 )//エンドロール後クリアロゴ
    {
      gametype = CLEARLOGO;
      meg.init();
      an.reset();
      an.tm = 0;
      int e;
      for ( e = 0 ; e < efg.effect_max ; e++ )
      {
        if ( efg.ef[e].on != 0 )
        {
          if ( efg.ef[e].type == efg.STAFFROLE )
          {
            efg.ef[e].destroy();
          }
        }
      }
      int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
      efg.ef[a].free[2] = 60;
      input.wait(100);
    }
    // Types 15 and 44 both go to the LOGO screen and save. 15 stores clear_stage 11 and 44 stores
    // clear_stage 1.
    if ( type == 15 )//感謝のロゴ表示
    {
      gametype = LOGO;
      meg.init();
      an.reset();
      an.tm = 0;
      input.wait(60);
      clear_stage = 11;
      save.filesave();
    }
    // Goes back to the press-button title screen, clears the saved position and reinitialises the
    // earth and enemy groups.
    if ( type == 16 )//タイドル画面
    {
      gametype = TITLEPUSH;
      meg.init();
      an.reset();
      an.tm = 0;
      save_x = 0;
      save_y = 0;
      save_flag = 0;
      wrap_x = 0;	
      an.clear_up   = 1;
      an.clear_per  = 0;
      eg.init();
      eng.init();
    }
    // Loads stage 92 for the staff roll. It opens achievement 1 after a normal-mode clear and 3
    // after a hard-mode clear.
    if ( type == 17 )//スタッフロールへ移行
    {
      stage = 92;
      floor = 0;
      st.stagestart();//ステージ開始
      gametype = STAFFROLE;
      meg.init();
      an.reset();
      an.tm = 0;
      efg.init();
      int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
      efg.ef[a].free[2] = 20;
      stagestartwait = 0;
      input.wait(20);
      if ( hardmode == 0 )
      {
        //アチーブメント
        ac.AchievementOpen( 1 );
      }
      if ( hardmode == 1 )
      {
        //アチーブメント
        ac.AchievementOpen( 3 );
      }
    }
    // Advances one floor within the current stage, turns off autoplay and restarts the stage.
    // gametype, save_x and the music are left unchanged.
    if ( type == 18 )
    {
      pl.on = 1;
      floor = floor + 1;

      pl.autoplay = 0;

      input.wait(32);

      st.stagestart();//ステージ開始
      efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
    }
    // Opens the data-delete screen with the same menu and item reset as the options screen.
    if ( type == 20 )//データ削除
    {
      gametype = DELETE;
      meg.init();
      an.reset();
      an.clear_up   = 1;
      an.clear_per  = 0;
    }
    if ( type == 21 )//オプション画面
    {
      gametype = OPTION;
      meg.init();
      an.reset();
      an.clear_up   = 1;
      an.clear_per  = 0;
    }
    // World map entry that always writes the save file. Unlike type 13, it does not compare or
    // raise clear_stage.
    if ( type == 22 )//レコードの更新あり
    {
      gametype = WORLDMAP;
      meg.init();
      an.reset();
      an.tm = 0;
      int a = efg.efc( 0, 0, efg.FADE_IN, 48 );//フェードイン
      efg.ef[a].free[2] = 80;
      input.wait(80);
      efg.back();
      efg.efc( 0, 0, efg.GAME_START, 0 );//ゲームスタートの描画
      an.worldenemy = 0;
      save.filesave();
    }
    if ( type == 44 )//感謝のロゴ表示
    {
      gametype = LOGO;
      meg.init();
      an.reset();
      an.tm = 0;
      input.wait(60);
      clear_stage = 1;
      save.filesave();
    }
  }

  /// <summary>
  /// Schedules a waitact call. run() fires it after tm+1 calls, and a tm of -2 or below cancels
  /// whatever is pending.
  /// </summary>
  public void waitactSet( int type, int tm )
  {
    waitaction_type = type;
    waitaction_tm   = tm;
  }

  /// <summary>
  /// The parameter shadows the field, so the adjusted value is copied into this.hint_type
  /// afterwards.
  /// </summary>
  public void hint_on( int hint_type )//ヒントの表示
  {
    // In hard mode, hint ids 0 to 39 shift by 100, so 4 becomes 104 and shows different text. Ids
    // 40 and up are not shifted.
    if ( hint_type >= 0 && hint_type <= 39 && hardmode == 1 )
    {
      hint_type = hint_type + 100;
    }
    // The display countdown is set even when the id matches no case below. In that case the hint
    // shows empty lines.
    hint_wait = 10000;
    this.hint_type = hint_type;

    // Clearing all seven lines first means an id with no matching case leaves only empty strings,
    // not the previous hint's text.
    for ( int i = 0 ; i < 7 ; i++ )
    {
      hintstrbox[i] = "";
    }
    enemyname[0] = "Croco";
    enemyname[1] = "Stil";
    enemyname[2] = "Artie";
    enemyname[3] = "Farta";
    {
      if ( hint_type == 0 )
      {
        hintstrbox[0] = "Guide Eryi to the Stage Goal!";
        hintstrbox[1] = "";
        hintstrbox[2] = "The Flags are Save Points!";
        hintstrbox[3] = "";
        hintstrbox[4] = "Good Luck!!";
      }
      if ( hint_type == 1 )
      {
        hintstrbox[0] = "Use the Pick Up button to";
        hintstrbox[1] = "pick up bad guys and sprinklers.";
        hintstrbox[2] = "";
        hintstrbox[3] = "You just might find this useful!";
        hintstrbox[4] = "";
      }
      if ( hint_type == 2 )
      {
        hintstrbox[0] = "Eryi can enter vases by pressing";
        hintstrbox[1] = "pressing Down while on top of";
        hintstrbox[2] = "a vase.";
        hintstrbox[3] = "Entering vases teleports Eryi!";
        hintstrbox[4] = "To where? Go in to find out!";
      }
      if ( hint_type == 4 )
      {
        hintstrbox[0] = "Did you try using the";
        hintstrbox[1] = "Pick Up button?";
        hintstrbox[2] = "Maybe you could get up higher";
        hintstrbox[3] = "if you pick up and move that";
        hintstrbox[4] = "Jump Mushroom over there?";
      }
      if ( hint_type == 5 )//old7-5
      {
        hintstrbox[0] = "You can sometimes read the water";
        hintstrbox[1] = "currents by how the fish are";
        hintstrbox[2] = "moving.";
        hintstrbox[3] = "& if you can't move forward...";
        hintstrbox[4] = "try something else.";
      }
      if ( hint_type == 6 )
      {
        hintstrbox[0] = "";
        hintstrbox[1] = "Jump Mushrooms can be used";
        hintstrbox[2] = "to double jump!";
        hintstrbox[3] = "";
        hintstrbox[4] = "Give it a try!";
      }
      if ( hint_type == 7 )
      {
        hintstrbox[0] = "Oh, writing hints is a hassle...";
        hintstrbox[1] = "Okay, no more hints!";
        hintstrbox[2] = "Let's just say that this stage";
        hintstrbox[3] = "is easier than the final stage.";
        hintstrbox[4] = "Take your time!";
      }
      if ( hint_type == 8 )//8-0への侵入or8-0表示
      {
        hintstrbox[0] = "Well found!";
        hintstrbox[1] = "Select Start at the Title Screen";
        hintstrbox[2] = "then press Up, Up, Down, Down, ";
        hintstrbox[3] = "Left, Left, Right, Right, Pick Up";
        hintstrbox[4] = "& Accept! Don't tell anyone else!";
      }
      if ( hint_type == 9 )
      {
        hintstrbox[0] = "Sometimes...";
        hintstrbox[1] = "not being able to see the ground";
        hintstrbox[2] = "is a good thing!";
        hintstrbox[3] = "";
        hintstrbox[4] = "                  Signed, Hozuki";
      }
      if ( hint_type == 10 )
      {
        hintstrbox[0] = "Gwahaha! Hey, girl!";
        hintstrbox[1] = "Sorry, but I won't let you pass!";
        hintstrbox[2] = "";
        hintstrbox[3] = "If you want to get past me,";
        hintstrbox[4] = "you'll have to beat me first!";
      }
      if ( hint_type == 11 )
      {
        hintstrbox[0] = "So you made it this far...";
        hintstrbox[1] = "I thought for a while you might";
        hintstrbox[2] = "give up and not make it here!";
        hintstrbox[3] = "";
        hintstrbox[4] = "Now, let's FIGHT!";
      }
      if ( hint_type == 12 )
      {
        hintstrbox[0] = "... Was what I was GOING to say,";
        hintstrbox[1] = "but I can't beat up a fairy.";
        hintstrbox[2] = "";
        hintstrbox[3] = "So let's have a race instead!";
        hintstrbox[4] = "";
      }
      if ( hint_type == 14 )
      {
        hintstrbox[0] = "";
        hintstrbox[1] = "";
        hintstrbox[2] = "           HOLD IT THERE!";
        hintstrbox[3] = "";
        hintstrbox[4] = "";
      }
      if ( hint_type == 15 )
      {
        hintstrbox[0] = "...";
        hintstrbox[1] = "Hmph. You've done well to";
        hintstrbox[2] = "make it this far.";
        hintstrbox[3] = "All right, then!";
        hintstrbox[4] = "I'll fight you myself!";
      }
      if ( hint_type == 18 )
      {
        hintstrbox[0] = "Fufu. You did well to";
        hintstrbox[1] = "make it this far.";
        hintstrbox[2] = "But you don't have wings, Eryi.";
        hintstrbox[3] = "Too bad, soooo sad!";
        hintstrbox[4] = "This is goodbye!";
      }
      if ( hint_type == 19 )
      {
        hintstrbox[0] = "";
        hintstrbox[1] = "";
        hintstrbox[2] = "            Use this.";
        hintstrbox[3] = "";
        hintstrbox[4] = "";
      }
      if ( hint_type == 21 )
      {
        hintstrbox[0] = "Did you know that you can";
        hintstrbox[1] = "pick up blue colored ghosts?";
        hintstrbox[2] = "";
        hintstrbox[3] = "And there is a bonus stage in";
        hintstrbox[4] = "the vase ahead of here!";
      }
      if ( hint_type == 22 )
      {
        hintstrbox[0] = "";
        hintstrbox[1] = "Welcome to:";
        hintstrbox[2] = "";
        hintstrbox[3] = "           *FLOWER BONUS STAGE*";
        hintstrbox[4] = "";
      }
      if ( hint_type == 23 )
      {
        hintstrbox[0] = "I didn't think you'd make it";
        hintstrbox[1] = "this far, but I put up this";
        hintstrbox[2] = "wall, just in case. You won't";
        hintstrbox[3] = "get past without cheating.";
        hintstrbox[4] = "                          Love, Farta";
      }
      if ( hint_type == 29 )
      {
        hintstrbox[0] = "Eryi's lovely melon that she was";
        hintstrbox[1] = "SO looking forward to eating has";
        hintstrbox[2] = "been stolen by Farta the Troll!";
        hintstrbox[3] = "";
        hintstrbox[4] = "Let's go get it back!!";
      }
      if ( hint_type == 30 )
      {
        hintstrbox[0] = "Gwahaha! Hey, girl!";
        hintstrbox[1] = "You want to take me on again?";
        hintstrbox[2] = "";
        hintstrbox[3] = "Come on, then.";
        hintstrbox[4] = "I'll get you back for last time!";
      }
      if ( hint_type == 40 )
      {
        hintstrbox[0] = "Welcome to Extra Mode!";
        hintstrbox[1] = "Bear in mind the new rules!";
        hintstrbox[2] = "1, No saves allowed";
        hintstrbox[3] = "2, Game over if you die 30 times";
        hintstrbox[4] = "3, It's a bit more difficult";
      }
      if ( hint_type == 100 )
      {
        hintstrbox[0] = "You don't need any hints";
        hintstrbox[1] = "for this mode, do you.";
        hintstrbox[2] = "From now on, I'll just say what";
        hintstrbox[3] = "I like instead of giving hints.";
        hintstrbox[4] = "Take a look if you like!";
      }
      if ( hint_type == 104 )
      {
        hintstrbox[0] = "Come to think of it, I don't";
        hintstrbox[1] = "remember anyone calling me";
        hintstrbox[2] = "Tyranno since that time Eryi...";
        hintstrbox[3] = "I bet those guys are calling me";
        hintstrbox[4] = "THAT name behind my back...";
      }
      if ( hint_type == 101 )
      {
        hintstrbox[0] = "I promise I'll give your melon";
        hintstrbox[1] = "back if you beat me!";
        hintstrbox[2] = "Oo, I can't wait to see";
        hintstrbox[3] = "Eryi all *****!";
        hintstrbox[4] = "Fufufu... *slurp*";
      }
      if ( hint_type == 102 )
      {
        hintstrbox[0] = "(He doesn't actually speak)";
        hintstrbox[1] = "We came to take over the Earth!";
        hintstrbox[2] = "... well, that was the plan...";
        hintstrbox[3] = "But we like just hanging out in";
        hintstrbox[4] = "the spas & white stuff. *Ribbit*";
      }
      if ( hint_type == 105 )
      {
        hintstrbox[0] = "Just once, a long time ago,";
        hintstrbox[1] = "I used melon as bait and";
        hintstrbox[2] = "caught a green fairy.";
        hintstrbox[3] = "I wonder if I'll catch something";
        hintstrbox[4] = "today...";
      }
      if ( hint_type == 106 )
      {
        hintstrbox[0] = "*Sigh* I wish you'd quit";
        hintstrbox[1] = "slacking off fishing ";
        hintstrbox[2] = "& do your work...";
        hintstrbox[3] = "Why don't you just fall in and ";
        hintstrbox[4] = "turn into a popsicle?";
      }
      if ( hint_type == 107 )
      {
        hintstrbox[0] = "Hey, Eryi...";
        hintstrbox[1] = "If you wore this, you'd look";
        hintstrbox[2] = "cute and cool and fabulous.";
        hintstrbox[3] = "Won't you put it on for me?";
        hintstrbox[4] = "";
      }
      if ( hint_type == 121 )
      {
        hintstrbox[0] = "Me~lon! Me~lon!";
        hintstrbox[1] = "My lovely, luscious frie~nd!";
        hintstrbox[2] = "Ah?... It's gone. Gone. GOOOONE!";
        hintstrbox[3] = "But why? WHY?!";
        hintstrbox[4] = "!  .... THAT GIRL!";
      }
      if ( hint_type == 123 )
      {
        hintstrbox[0] = "As long as I'm a boss here,";
        hintstrbox[1] = "I'd like a huge WARNING!! alert!";
        hintstrbox[2] = "& homing lasers!!";
        hintstrbox[3] = "& beam missiles! & a shield!!";
        hintstrbox[4] = "";
      }
      if ( hint_type == 109 )
      {
        hintstrbox[0] = "I can make an aphrodisiac from";
        hintstrbox[1] = "forest plants, then Farta & I...";
        hintstrbox[2] = "*Squeee!* I can't wait!";
        hintstrbox[3] = "I have to go find plants!";
        hintstrbox[4] = "You in the green! Out of my way!";
      }
      if ( hint_type == 122 )
      {
        hintstrbox[0] = "Welcome to:";
        hintstrbox[1] = "";
        hintstrbox[2] = "             *FLOWER BONUS EX*";
        hintstrbox[3] = "";
        hintstrbox[4] = "(Exactly the same as before...)";
      }
      if ( hint_type == 108 )
      {
        hintstrbox[0] = "Features I would like to include";
        hintstrbox[1] = "                         by Hozuki";
        hintstrbox[2] = "1. Something new";
        hintstrbox[3] = "2. Something fun";
        hintstrbox[4] = "3. Something memorable";
      }
      if ( hint_type == 110 )
      {
        hintstrbox[0] = "Hey, Girl! If you want to pass";
        hintstrbox[1] = "you'll have to beat me first!";
        hintstrbox[2] = "(Jumping on me won't hurt!";
        hintstrbox[3] = "Unless a steel ball happens to";
        hintstrbox[4] = "fall on me, I'll easily win!!)";
      }
      if ( hint_type == 130 )
      {
        hintstrbox[0] = "Gwahaha! Hey, girl!";
        hintstrbox[1] = "I owe you for last time!";
        hintstrbox[2] = "(What? Farta left a steel ball";
        hintstrbox[3] = "laying around... ";
        hintstrbox[4] = "I'll get him back for that!)";
      }
      if ( hint_type == 111 )
      {
        hintstrbox[0] = "I was afraid you'd give up & not";
        hintstrbox[1] = "make it this far!";
        hintstrbox[2] = "So then, let's FIGHT!";
        hintstrbox[3] = "(Why do I have to fight Eryi?";
        hintstrbox[4] = "          I want to be a STG boss!)";
      }
      if ( hint_type == 112 )
      {
        hintstrbox[0] = "... is what I was GOING to say!";
        hintstrbox[1] = "But let's have a race instead!";
        hintstrbox[2] = "(I bet everyone hates me because";
        hintstrbox[3] = "I've got the harderst stage...)";
        hintstrbox[4] = "";
      }
      if ( hint_type == 114 )
      {
        hintstrbox[0] = "";
        hintstrbox[1] = "            HOLD IT THERE!";
        hintstrbox[2] = "";
        hintstrbox[3] = "(Wow, I can't believe she";
        hintstrbox[4] = "                    actually did...)";
      }
      if ( hint_type == 119 )
      {
        hintstrbox[0] = "              Use this.";
        hintstrbox[1] = "";
        hintstrbox[2] = "(Perhaps if I just casually";
        hintstrbox[3] = "hand it over she'll put it on...";
        hintstrbox[4] = "Fufufu...)";
      }
      if ( hint_type == 115 )
      {
        hintstrbox[0] = "Well done! You made it this far!";
        hintstrbox[1] = "Now you must fight me!";
        hintstrbox[2] = "";
        hintstrbox[3] = "(A melon, a bird & a cardboard";
        hintstrbox[4] = "box... This should easy...)";
      }
      if ( hint_type == 118 )
      {
        hintstrbox[0] = "Fufu. You made it this far...";
        hintstrbox[1] = "But this is the end of the line!";
        hintstrbox[2] = "(Whaa... I thought she'd be";
        hintstrbox[3] = "defeated before she got here...";
        hintstrbox[4] = "M-maybe I'll run away for now.)";
      }
    }
  }

  /// <summary>
  /// Copies the fixed credit lines, in order, into staffrolestr from index 0. init calls it after
  /// blanking the array.
  /// </summary>
  void staffrolestrset()//スタッフロールの文字を配列に格納
  {
    // Empty strings are blank spacer lines in the roll. The list has 41 entries, so slots 41 to 99
    // keep the empty strings set by init.
    string[] tmpstr = {
//    SUB TITLE
      "~ STAFF ROLL ~","",
//    DEBUG DEVELOPMENT
      "People who helped develop","",
//    PLANNING PROGRAMM BATTLE
      "Planning, Programming","Hozuki","",
//    CHARACTER GRAPHIC
      "Graphics, Character Design","Kurumi","",
//    BACK GROUND GRAPHIC
      "Graphics, Background Design","Natsume","",
//    SOUND
      "Sound","Shiden","",
//    PROGRAMM ASSIST
      "Support","Fuyuki","",
//    GAME TESTER
      "Test Player","mochiko","",
      "",
//    SAIZO STAGE
      "Sites that Provided Materials","",
//    AMAZING GAME LIBLARY
      "Game Library","DX Library","",
//    SE
      "Sound Effects","The Matchmakers","",
//    FONT
      "Fonts","GrilledCheese BTN Wide","",
//    九うーメディア
      "Localization, Overseas Sales","Qualarel Media","",
//    FINAL
      "2011-2012 Selmeno Sword","","",
//    THANK
      "Thank you for playing!",
    };
    // The loop is bounded by the list length, not the array size, so a list longer than 100
    // entries would throw an index error here.
    for ( int i = 0 ; i < tmpstr.Length ; i++ )
    {
      staffrolestr[i] = tmpstr[i];
    }
  }

}

/// <summary>
/// Camera position and facing shared through Summary.cam. init centres x and y on the 640 by 480
/// screen and zeroes x2 and y2.
/// </summary>
public class Camera
{
  public float x;//カメラ表示用x
  public float y;//カメラ表示用y
  public int  inversion;//反転
  /// <summary>
  /// waitact types 1 and 2 zero these when a floor restarts or advances.
  /// </summary>
  public float x2;//カメラ向きx    
  public float y2;//カメラ向きy
}
