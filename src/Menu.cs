/// <summary>
/// メニュー
/// </summary>
public class Menu : SuperMove
{
    public int imnum1;
    public int imnum2;
    public float zmag;
    public int layer;

    public int w;
    public int h;

    //メニュー毎で固定
    public int re_num;
    public int page;
    public int page_max;
    public int master_num;
    /// <summary>
    /// Highest cursor row for the current type, set at the start of every run frame. The cursor
    /// wraps between 0 and this value; for example, 7 in the option menu gives rows 0 to 7.
    /// </summary>
    public int unity_input_max;

    /// <summary>
    /// In the battle menu, free[0] to free[2] hold the row each character last confirmed. free[4]
    /// counts progress through a fixed key sequence entered while character 0 is choosing.
    /// </summary>
    public int[ ]free=new int [5];

    /// <summary>
    /// Highlighted row. run changes it through confirm, back and the up/down code, and draw reads
    /// it for brightness and marker position.
    /// </summary>
    public int cursor_select;

    /// <summary>
    /// After init2(), resets only the fields below and zeroes every free slot. cursor_select, w and
    /// h are not touched here.
    /// </summary>
    public void init ()
    {
        init2();
        imnum1=0;
        imnum2=0;
        zmag=1;
        layer=2;
        for(int i=0;i<=4;++i){
            free[i]=0;
        }
    }

    /// <summary>
    /// Gives the battle, option and delete menus a 140 by 120 size keyed on type. Any other type
    /// keeps its current w and h, so type must be set before the call.
    /// </summary>
    public void create ()
    {
        //BATTLEMENU
        if ( type == s.meg.BATTLEMENU )
        {
            w=140;
            h=120;
        }
        //OPTIONMENU
        if ( type == s.meg.OPTIONMENU )
        {
            w=140;
            h=120;
        }
        //DELETEMENU
        if ( type == s.meg.DELETEMENU )
        {
            w=140;
            h=120;
        }
    }

    /// <summary>
    /// Handles one frame of input for an open menu. The type block decides what confirm (key 4) and
    /// back (key 5) do and sets unity_input_max. The shared part after it moves and wraps
    /// cursor_select. For the option and key-config menus it also turns left/right into a -1 or +1
    /// step on the setting under the cursor.
    /// </summary>
    public void run ()
    {
        //on
        if ( on != 0 )
        {
            // Every type handled below sets this to 1. A type not handled here leaves it at 0,
            // which skips all cursor and left/right handling.
            int input_ok = 0;
            //BATTLEMENU
            if ( type == s.meg.BATTLEMENU )
            {
                input_ok=1;
                unity_input_max=3;
                //戦闘開始メニューを開いているならフリーズ
                int active= 1;
                for ( int c=0; c < s.meg.me_max; ++c )
                {
                    if ( s.meg.me[c].on != 0 )
                    {
                        if ( s.meg.me[c].type == s.meg.STARTMENU2 )
                        {
                            active=0;
                            input_ok=0;
                        }
                    }
                }

                //入力
                if ( active == 1 )
                {
                    // A chara_select of -1 marks that every command has been chosen. The guard
                    // then skips confirm, back and the key-sequence counter while it stays
                    // negative.
                    if ( s.an.chara_select >= 0 )
                    {
                        //次のキャラ行動へ
                        if ( input.rinput(1,4) != 0 )
                        {
                            if ( s.an.chara_select == 0 )
                            {
                                // free[4] equals 9 here only if the key sequence below was
                                // completed while character 0 was choosing. In that case the call
                                // uses 84 instead of 80, and achievement AID_AN_009 is opened.
                                if ( free[4] < 9 )
                                {
                                    s.so.se_play(80);
                                    s.so.se_wait(80,0);
                                }
                                else
                                {
                                    s.so.se_play(84);
                                    s.so.se_wait(84,0);
                                    s.ac.AchievementOpen((int)s.ac.AID.AID_AN_009);
                                }
                                // Character 0 maps rows 0 to 3 straight to action values 0 to 3.
                                // Characters 1 and 2 below also use 0 for row 0 and 3 for row 3,
                                // but their middle rows give 4 and 5, or 6 and 7.
                                if ( cursor_select == 0 )
                                {
                                    s.an.bchara_act[0]=0;
                                }
                                if ( cursor_select == 1 )
                                {
                                    s.an.bchara_act[0]=1;
                                }
                                if ( cursor_select == 2 )
                                {
                                    s.an.bchara_act[0]=2;
                                }
                                if ( cursor_select == 3 )
                                {
                                    s.an.bchara_act[0]=3;
                                }
                            }
                            if ( s.an.chara_select == 1 )
                            {
                                s.so.se_play(80);
                                s.so.se_wait(80,0);
                                if ( cursor_select == 0 )
                                {
                                    s.an.bchara_act[1]=0;
                                }
                                if ( cursor_select == 1 )
                                {
                                    s.an.bchara_act[1]=4;
                                }
                                if ( cursor_select == 2 )
                                {
                                    s.an.bchara_act[1]=5;
                                }
                                if ( cursor_select == 3 )
                                {
                                    s.an.bchara_act[1]=3;
                                }
                            }
                            if ( s.an.chara_select == 2 )
                            {
                                s.so.se_play(80);
                                s.so.se_wait(80,0);
                                if ( cursor_select == 0 )
                                {
                                    s.an.bchara_act[2]=0;
                                }
                                if ( cursor_select == 1 )
                                {
                                    s.an.bchara_act[2]=6;
                                }
                                if ( cursor_select == 2 )
                                {
                                    s.an.bchara_act[2]=7;
                                }
                                if ( cursor_select == 3 )
                                {
                                    s.an.bchara_act[2]=3;
                                }
                            }

                            // Saves the confirmed row so the back key can put the cursor on it
                            // again. For example, confirming row 2 for character 1 sets free[1] to
                            // 2.
                            if ( s.an.chara_select >= 0 && s.an.chara_select <= 2 )
                            {
                                free[s.an.chara_select]=cursor_select;
                            }

                            // Each character starts on row 0. Character 1 is skipped when its hp
                            // is 0 or less. Character 2 is skipped when its hp is 0 or less or its
                            // action is already 9. For example, from 0 with character 1 at 0 hp,
                            // chara_select goes 1 then 2.
                            cursor_select=0;
                            s.an.chara_select++;
                            if ( s.an.chara_select == 1 && s.an.bchara_hp[1] <= 0 )
                            {
                                s.an.chara_select++;
                            }
                            if ( s.an.chara_select == 2 )
                            {
                                if ( s.an.bchara_hp[2] <= 0 || s.an.bchara_act[2] == 9 )
                                {
                                    s.an.chara_select++;
                                }
                            }
                            // Once past the last character, bchara_act[3] comes from bturn: 4
                            // gives 14, 3 gives 13, 2 gives 12, 1 gives 11, and any other value
                            // gives 0. Selection then ends with chara_select at -1 and battlestart
                            // at 1.
                            if ( s.an.chara_select == 3 )
                            {
                                s.an.bchara_act[3] = 0;
                                if ( s.an.bturn == 4)
                                {
                                    s.an.bchara_act[3] = 14;
                                }
                                if ( s.an.bturn == 3)
                                {
                                    s.an.bchara_act[3] = 13;
                                }
                                if ( s.an.bturn == 2)
                                {
                                    s.an.bchara_act[3] = 12;
                                }
                                if ( s.an.bturn == 1)
                                {
                                    s.an.bchara_act[3] = 11;
                                }
                                if ( s.an.bturn == 0)
                                {
                                    s.an.bchara_act[3] = 0;
                                }

                                s.an.chara_select=-1;
                                s.an.battlestart=1;
                            }
                        }
                        //行動前のキャラへ
                        if ( input.rinput(1,5) != 0 && s.an.chara_select  >= 1 && s.an.chara_select <= 2 )
                        {
                            s.so.se_play(81);
                            s.so.se_wait(81,0);
                            s.an.chara_select--;
                            if ( s.an.chara_select == 1 && s.an.bchara_hp[1] <= 0 )
                            {
                                s.an.chara_select--;
                            }
                            cursor_select=free[s.an.chara_select];
                        }
                        //必殺技頁替え
                        if ( s.an.chara_select == 0 )
                        {
                            //free[4]=キャラ1必殺技用頁
                            int v1,flag,d;

                            v1 = free[4];
                            flag=0;
                            // flag is set when any of keys 0 to 6 is pressed this frame, key 5
                            // included. Frames with none of these presses leave the counter as it
                            // is.
                            for ( int k=0; k <= 6; ++k )
                            {
                                if ( input.rinput(1,k) !=0 )
                                {
                                    flag=1;
                                    break;
                                }
                            }

                            if ( flag == 1 )
                            {
                                // Each line advances v1 by one when v1 equals that line's step and
                                // the expected key is pressed. d then blocks further advances this
                                // frame. Any other press reaches an else branch whose v1 bound is
                                // met and resets v1 to 0. The expected keys in order are
                                // 1,1,3,3,2,2,0,0,6,4. Example: at v1 3 with key 3 pressed, the
                                // first three else branches need v1 at most 0, 1 or 2 and do
                                // nothing, so v1 becomes 4. With key 0 pressed instead, v1 becomes
                                // 0.
                                d=0;
                                if ( input.rinput(1,1) != 0 && v1 == 0 && d == 0 ) { v1++; d=1; } else if ( d == 0 && v1 <=0 ) { v1=0; }
                                if ( input.rinput(1,1) != 0 && v1 == 1 && d == 0 ) { v1++; d=1; } else if ( d == 0 && v1 <=1 ) { v1=0; }
                                if ( input.rinput(1,3) != 0 && v1 == 2 && d == 0 ) { v1++; d=1; } else if ( d == 0 && v1 <=2 ) { v1=0; }
                                if ( input.rinput(1,3) != 0 && v1 == 3 && d == 0 ) { v1++; d=1; } else if ( d == 0 && v1 <=3 ) { v1=0; }
                                if ( input.rinput(1,2) != 0 && v1 == 4 && d == 0 ) { v1++; d=1; } else if ( d == 0 && v1 <=4 ) { v1=0; }
                                if ( input.rinput(1,2) != 0 && v1 == 5 && d == 0 ) { v1++; d=1; } else if ( d == 0 && v1 <=5 ) { v1=0; }
                                if ( input.rinput(1,0) != 0 && v1 == 6 && d == 0 ) { v1++; d=1; } else if ( d == 0 && v1 <=6 ) { v1=0; }
                                if ( input.rinput(1,0) != 0 && v1 == 7 && d == 0 ) { v1++; d=1; } else if ( d == 0 && v1 <=7 ) { v1=0; }
                                if ( input.rinput(1,6) != 0 && v1 == 8 && d == 0 ) { v1++; d=1; } else if ( d == 0 && v1 <=8 ) { v1=0; }
                                if ( input.rinput(1,4) != 0 && v1 == 9 && d == 0 ) { v1++; d=1; } else if ( d == 0 && v1 <=9 ) { v1=0; }
                            }

                            // The count is written back every frame that character 0 is choosing,
                            // including frames where flag stayed 0 and v1 is unchanged.
                            free[4]=v1;
                        }
                    }
                }
            }

            //オプションメニュー
            if ( type == s.meg.OPTIONMENU )
            {
                // Rows 0 to 4 are settings changed with left/right further down, and rows 5 to 7
                // act on confirm. Each of rows 5, 6 and 7 sets clear_up to -1 and calls waitactSet
                // with 20, 7 or 6. Only row 7 saves first.
                input_ok=1;
                unity_input_max=7;

                //入力
                if ( input.rinput(1,4) != 0 )
                {
                    //キーコンフィグメニュー
                    if ( cursor_select == 5 )
                    {
                        s.an.clear_up=-1;
                        s.waitactSet(20,32);
                        input.wait(48	);
                        s.so.se_play(80);
                    }
                    //詳細設定メニュー
                    if ( cursor_select == 6 )
                    {
                        s.an.clear_up=-1;
                        s.waitactSet(7,32);
                        input.wait(48	);
                        s.so.se_play(80);
                    }

                    //終了
                    if ( cursor_select == 7 )
                    {
                        s.save.filesave();
                        s.an.clear_up=-1;
                        s.waitactSet(6,32);
                        input.wait(48	);
                        s.so.se_play(80);
                    }
                }

                //入力
                if ( input.rinput(1,5) != 0 )
                {
                    //終了
                    s.so.se_play(81);
                    // Back only moves the cursor to row 7, so a second confirm is needed to leave.
                    cursor_select=7;
                }
            }

            //キーコンフィグメニュー
            if ( type == s.meg.KEYCONFIGMENU )
            {
                input_ok=1;
                unity_input_max=7;

                //キー変更
                if ( input.key_all_on_box == 1 && input.key_box1%100 >= 9 )
                {
                    int v1,w1,v2;
                    v1=cursor_select;
                    // Rows 1 to 4 write the raw key_box1 value into slot 0 of input_save_box rows
                    // 0 to 3. Rows 1 to 3 then step to the next row, while row 4 first jumps to 6
                    // so the increment lands on 7.
                    if ( v1 >= 1 && v1 <= 5 )
                    {
                        w1=input.key_box1;
                        v2=0;
                        if ( v1 == 1 ) { input.input_save_box[0][v2]=w1; }
                        if ( v1 == 2 ) { input.input_save_box[1][v2]=w1; }
                        if ( v1 == 3 ) { input.input_save_box[2][v2]=w1; }
                        if ( v1 == 4 ) { input.input_save_box[3][v2]=w1; }
                        if ( v1 == 4 ) { cursor_select=6; }
                        s.so.se_play(80);
                        cursor_select++;
                    }
                }

                //入力
                if ( input.rinput(1,4) != 0 )
                {
                    //キー初期化
                    if ( cursor_select == 6 )
                    {
                        // Row 6 puts the four key slots back to 16, 32, 64 and 128, each a power
                        // of two, and sets pad_num and autodush to 1. These are the same key
                        // values the delete menu writes.
                        s.so.se_play(80);

                        input.input_save_box[0][0] = 16;
                        input.input_save_box[1][0] = 32;
                        input.input_save_box[2][0] = 64;
                        input.input_save_box[3][0] = 128;

                        s.pad_num=1;
                        s.autodush=1;
                    }
                    //終了
                    if ( cursor_select == 7 )
                    {
                        // Row 7 is the only way out of this menu.
                        s.so.se_play(80);
                        s.an.clear_up=-1;
                        s.waitactSet(8,32);
                        input.wait(48	);
                    }
                }
                //入力
                if ( input.rinput(1,5) != 0 )
                {
                    // Back is ignored while the cursor is on key rows 1 to 4. On any other row it
                    // only moves the cursor to 7.
                    if ( cursor_select < 1 || cursor_select >= 5 )
                    {
                        s.so.se_play(81);
                        cursor_select=7;
                    }
                }
            }

            //DELETE
            if ( type == s.meg.DELETEMENU )
            {
                input_ok=1;
                unity_input_max=1;

                //入力
                if ( input.rinput(1,4) != 0 )
                {
                    //削除
                    if ( cursor_select == 0 )
                    {
                        // Row 0 overwrites the listed fields of s and clears slot 0 of
                        // input_save_box rows 0 to 14. filesave runs only after all of this, so
                        // the saved file holds the reset values.
                        s.clear_stage=0;
                        s.bgm_vol=100;
                        s.se_vol=100;
                        s.draw_count_max=1;
                        s.windows_mode=0;
                        s.colormode=1;
                        s.pad_num=1;
                        s.autodush=1;
                        s.life=2;
                        s.eryihouse=0;
                        s.logocount=0;
                        for ( int d=0 ; d < 8 ; ++d )
                        {
                            s.jewel[d]=0;
                        }

                        for ( int d=0; d < 15; ++d )
                        {
                            input.input_save_box[d][0]=0;
                        }
                        // Rows 0 to 3 get the same defaults as the key-config reset; rows 4 to 14
                        // stay 0.
                        input.input_save_box[0][0] = 16;
                        input.input_save_box[1][0] = 32;
                        input.input_save_box[2][0] = 64;
                        input.input_save_box[3][0] = 128;
                        s.save.filesave();
                        s.an.clear_up=-1;
                        s.waitactSet(21,32);
                        input.wait(48	);
                        s.so.se_play(43);
                    }
                    //終了
                    if ( cursor_select == 1 )
                    {
                        // Row 1, like the back key below, calls the same waitactSet(21,32) as row
                        // 0 but changes and saves nothing.
                        s.an.clear_up=-1;
                        s.waitactSet(21,32);
                        input.wait(48	);
                        s.so.se_play(80);
                    }
                }
                //入力
                if ( input.rinput(1,5) != 0 )
                {
                    s.an.clear_up=-1;
                    s.waitactSet(21,32);
                    input.wait(48	);
                    s.so.se_play(81);
                }
            }

            //タイトルメニュー
            if ( type == s.meg.TITLEMENU )
            {
                input_ok=1;
                unity_input_max=3;

                //必殺技頁替
                if ( s.an.free[4] <= 3 && cursor_select == 0 )
                {
                    s.an.free[4]=0;
                }

                //入力
                if ( input.rinput(1,4) != 0 )
                {
                    //ゲーム開始
                    if ( cursor_select == 0 )
                    {
                        // Exactly 9 takes the stage 98, floor 0 branch with waitactSet 11. Any
                        // other value uses waitactSet 4. Both branches then reset s.an.free[4],
                        // start the fade and wait 72.
                        if ( s.an.free[4] == 9 )
                        {
                            s.stage=98;
                            s.floor=0;
                            s.so.se_play(84);
                            s.waitactSet(11,66);
                        }
                        if ( s.an.free[4] != 9 )
                        {
                            s.so.se_play(80);
                            s.waitactSet(4,66);
                        }
                        s.an.free[4]=0;
                        s.efg.efc(0,0,s.efg.FADE_OUT,48);
                        input.wait(72	);
                        s.so.bgm_chvol(-1,0,64);
                    }

                    if ( cursor_select == 1 )
                    {
                        // Row 1 works only when jewel[0] to jewel[6] sum to at least 7 and
                        // clear_stage is at least 11; jewel[7] is not counted. For example, seven
                        // jewels of 1 with clear_stage 11 passes. Otherwise confirm on row 1 does
                        // nothing.
                        if ( s.jewel[0] + s.jewel[1] + s.jewel[2] + s.jewel[3] + s.jewel[4]
                        + s.jewel[5] + s.jewel[6] >= 7 && s.clear_stage >= 11)
                        {
                            // The flag and the zeroed clear_stage are set before the same
                            // waitactSet(4,66) start that row 0 uses.
                            s.hardmode=1;
                            s.eryihouse=0;
                            s.clear_stage=0;
                            s.life=30;
                            s.eryihouse=0;
                            s.so.se_play(80);
                            s.waitactSet(4,66);
                            s.an.free[4]=0;
                            s.efg.efc(0,0,s.efg.FADE_OUT,48);
                            input.wait(72	);
                            s.so.bgm_chvol(-1,0,64);
                        }
                    }
                    //オプションメニュー
                    if ( cursor_select == 2 )
                    {
                        s.an.clear_up=-1;
                        s.waitactSet(5,32);
                        input.wait(48	);
                        s.an.free[4]=0;
                        s.so.se_play(80);
                    }
                    //終了
                    if ( cursor_select == 3 )
                    {
                        // Row 3 calls m.end() with no sound, fade or wait.
                        m.end();
                    }
                }

                //入力
                if ( input.rinput(1,5) != 0 )
                {
                    //終了
                    s.so.se_play(81);

                    // Back only moves the cursor to row 3.
                    cursor_select=3;
                }
            }
            //ゲーム開始前
            if ( type == s.meg.STARTMENU || type == s.meg.STARTMENU2 )
            {
                // Both start-menu types share this block, and type picks where they differ.
                input_ok=1;
                unity_input_max=2;

                //入力
                if ( input.rinput(1,4) != 0 )
                {
                    s.so.se_play(80);
                    //新規ゲーム
                    if ( cursor_select == 0 )
                    {
                        // New game sets gametype to ACTION. STARTMENU2 sets BATTLE instead and
                        // clears on, which also ends the battle-menu freeze.
                        s.gametype=s.ACTION;
                        if ( type == s.meg.STARTMENU2 )
                        {
                            s.gametype=s.BATTLE;
                            on=0;
                        }
                    }
                    //続けてゲーム
                    if ( cursor_select == 1 )
                    {
                        // Continue picks waitactSet 1 or 3 by type.
                        if ( type == s.meg.STARTMENU )
                        {
                            s.efg.efc(0,0,s.efg.FADE_OUT,48);
                            s.waitactSet(1,66);
                        }
                        if ( type == s.meg.STARTMENU2 )
                        {
                            s.gametype=s.BATTLE;
                            s.efg.efc(0,0,s.efg.FADE_OUT,48);
                            s.waitactSet(3,66);
                        }
                        input.wait(90	);
                        s.so.bgm_chvol(-1,0,50);

                        // life is lowered before filesave, so the saved file already holds the
                        // reduced value.
                        s.life--;
                        s.save.filesave();
                    }
                    //最初からゲーム
                    if ( cursor_select == 2 )
                    {
                        // Start over uses waitactSet 16. STARTMENU2 also sets stagestartwait to 0
                        // before the save.
                        s.efg.efc(0,0,s.efg.FADE_OUT,48);
                        s.waitactSet(16,66);
                        input.wait(90	);
                        s.so.bgm_chvol(-1,0,50);
                        if ( type == s.meg.STARTMENU2 )
                        {
                            s.stagestartwait=0;
                        }
                        s.save.filesave();
                    }
                }
                //入力
                if ( input.rinput(1,5) != 0 )
                {
                    s.so.se_play(81);
                    // Back only puts the cursor on row 0.
                    cursor_select=0;
                }
                //おまけゲーム
                if ( input.rinput(1,7) != 0
                    && input.input_wait <= 0 )
                {
                    // Key 7 does the same as new game, but only once input_wait is 0 or less, and
                    // without the confirm call above. Under STARTMENU2 it also clears
                    // key_on_box[7][0].
                    s.gametype=s.ACTION;
                    if ( type == s.meg.STARTMENU2 )
                    {
                        s.gametype=s.BATTLE;
                        on=0;
                        input.key_on_box[7][0]=0;
                    }
                }
            }

            int medir;
            int input_sign;
            // medir becomes the left/right step: -1, 0 or +1. input_sign copies it for the
            // per-menu setting code below.
            medir=0;
            if ( input_ok >= 1 )
            {
                //上
                if ( input.rinput(1,1) != 0 )
                {
                    // Up (key 1) and down (key 3) move one row per press; the code below adds a
                    // held-key repeat.
                    cursor_select--;
                    s.so.se_play(82);
                    s.so.se_wait(82,0);
                }
                //下
                if ( input.rinput(1,3) != 0 )
                {
                    cursor_select++;
                    s.so.se_play(82);
                    s.so.se_wait(82,0);
                }

                //PAD
                int wt=10;
                int pu=5;
                // A rinput(2,k) value of 10 or more also moves the cursor, and key_push_tm for
                // that key is lowered by 5 after each such step.
                if ( input.rinput(2,1) >= wt )
                {
                    cursor_select--;
                    input.key_push_tm[1][0]-=pu;
                    s.so.se_play(82);
                    s.so.se_wait(82,0);
                }
                if ( input.rinput(2,3) >= wt )
                {
                    cursor_select++;
                    input.key_push_tm[3][0]-=pu;
                    s.so.se_play(82);
                    s.so.se_wait(82,0);
                }

                //カーソル上限を超えない
                int c=unity_input_max;
                // Wrap-around: with unity_input_max 3, row 3 plus down gives 4, which becomes 0,
                // and row 0 plus up gives -1, which becomes 3.
                if ( cursor_select > c ) { cursor_select = 0; }
                if ( cursor_select < 0 ) { cursor_select = c; }

                medir=0;
                if ( input_ok == 1 )
                {
                    int right;
                    // The loop runs twice. right=-1 checks key 2 and gives -1; right=1 checks key
                    // 0 and gives +1. A press, a rinput(3,keyx) of 5 or more, or a rinput(2,keyx)
                    // of 16 or more sets medir. When both keys count, key 0's pass runs last and
                    // medir ends at +1.
                    for ( right=-1; right <= 1; right+=2 )
                    {
                        wt=5;
                        pu=2;
                        int keyx= 0;
                        if ( right == -1 ) { keyx=2; }

                        //右左
                        if ( input.rinput(1,keyx) != 0 || input.rinput(3,keyx) >= wt )
                        {
                            // key_push_tm is lowered by 2 only if it is already 5 or more.
                            if ( input.key_push_tm[keyx][0] >= wt )
                            {
                                input.key_push_tm[keyx][0]-=pu;
                            }
                            if ( keyx == 0 ) { medir=1; }
                            if ( keyx == 2 ) { medir=-1; }
                        }
                        wt=16;
                        pu=4;
                        if ( input.rinput(2,keyx) >= wt )
                        {
                            // This hold path lowers key_push_tm by 4 whenever it fires.
                            input.key_push_tm[keyx][0]-=pu;
                            medir=right;
                        }
                    }
                }

                //キーコンフィグメニュー
                if ( type == s.meg.KEYCONFIGMENU )
                {
                    input_sign=medir;
                    if ( input_sign != 0 )
                    {
                        // Row 0 steps pad_num and row 5 steps autodush.
                        if ( cursor_select == 0 )
                        {
                            s.pad_num += input_sign;
                            s.so.se_play(82);
                            s.so.se_wait(82,0);
                        }
                        if ( cursor_select == 5 )
                        {
                            s.autodush += input_sign;
                            s.so.se_play(82);
                            s.so.se_wait(82,0);
                        }
                        // Only k 0 and 5 match here; other k leave v1, v2 and v3 at 0, so nothing
                        // changes.
                        for ( int k=0; k <= 8; ++k )
                        {
                            int v1=0;
                            int v2=0;
                            int v3=0;
                            if ( k == 0 ) { v1=s.pad_num; v2=1; v3=4; }
                            if ( k == 5 ) { v1=s.autodush; v2=0; v3=1; }
                            // Out-of-range values wrap to the other end. For pad_num, 4+1=5
                            // becomes 1 and 1-1=0 becomes 4. For autodush, 1+1=2 becomes 0.
                            if ( v1 < v2 ) { v1=v3; }
                            if ( v1 > v3 ) { v1=v2; }
                            if ( k == 0 ) { s.pad_num=v1; }
                            if ( k == 5 ) { s.autodush=v1; }
                        }
                    }
                }
                //オプションメニュー
                if ( type == s.meg.OPTIONMENU )
                {
                    input_sign=medir;
                    if ( input_sign != 0 )
                    {
                        int sei=0;
                        // Rows 0 and 1 step bgm_vol and se_vol by 10. Rows 2 to 4 step
                        // draw_count_max, colormode and windows_mode by 1.
                        if ( cursor_select == 0 )
                        {
                            s.bgm_vol += input_sign*10;
                            s.so.se_play(82);
                            s.so.se_wait(82,0);
                            sei=1;
                        }
                        if ( cursor_select == 1 )
                        {
                            s.se_vol += input_sign*10;
                            s.so.se_play(82);
                            s.so.se_wait(82,0);
                        }
                        if ( cursor_select == 2 )
                        {
                            s.draw_count_max += input_sign;
                            s.so.se_play(82);
                            s.so.se_wait(82,0);
                        }
                        if ( cursor_select == 3 )
                        {
                            s.colormode += input_sign;
                            s.so.se_play(82);
                            s.so.se_wait(82,0);
                        }
                        if ( cursor_select == 4 )
                        {
                            s.windows_mode += input_sign;
                            s.so.se_play(82);
                            s.so.se_wait(82,0);
                        }
                        for ( int k=0; k <= 8; ++k )
                        {
                            int v1=0;
                            int v2=0;
                            int v3=0;
                            if ( k == 0 ) { v1=s.bgm_vol; v2=0; v3=100; }
                            if ( k == 1 ) { v1=s.se_vol; v2=0; v3=100; }
                            if ( k == 2 ) { v1=s.draw_count_max; v2=1; v3=3; }
                            if ( k == 3 ) { v1=s.colormode; v2=0; v3=1; }
                            if ( k == 4 ) { v1=s.windows_mode; v2=0; v3=2; }
                            // Wraps each value into its range, so bgm_vol 100+10=110 becomes 0 and
                            // 0-10 becomes 100. Likewise draw_count_max 3+1 becomes 1.
                            if ( v1 < v2 ) { v1=v3; }
                            if ( v1 > v3 ) { v1=v2; }
                            if ( k == 0 ) { s.bgm_vol=v1; }
                            if ( k == 1 ) { s.se_vol=v1; }
                            if ( k == 2 ) { s.draw_count_max=v1; }
                            if ( k == 3 ) { s.colormode=v1; }
                            if ( k == 4 ) { s.windows_mode=v1; }
                        }
                        // Only a bgm_vol change (sei) calls change_vol_so with the new value, and
                        // only while s.so.bgm_box[0] is 0 or more.
                        if ( sei == 1 && s.so.bgm_box[0] >= 0 ) { s.so.change_vol_so(s.so.bgm_box[0],s.bgm_vol); }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Label text (st1) and value text (st2) per row, rebuilt by draw every frame. draw uses rows 0
    /// to 7 of the 10 slots.
    /// </summary>
    public string[ ] unity_draw_st1=new string [10];
    public string[ ] unity_draw_st2=new string [10];
    public int[ ] unity_draw_flag=new int [10];

    /// <summary>
    /// Called only by the battle menu, with the w and h that create set.
    /// </summary>
    public void windowdraw (int x, int y, int w, int h)
    {
        g.sc(30);
        g.drawRect(x,y,w,h,0,1);
        g.sc(240);
        g.drawRect(x,y,w,h,0,0);
    }

    /// <summary>
    /// Draws an open menu by type. Each branch fills the text arrays and places the marker with
    /// targetdraw at the cursor row. It then draws every row after g.sc(225), switching to
    /// g.sc(255) for the row equal to cursor_select.
    /// </summary>
    public void draw ()
    {
        float xx;
        float yy;

        //on
        if ( on != 0 )
        {
            // The position is truncated to whole numbers before any offsets are added.
            xx=(int)x;
            yy=(int)y;

            //BATTLEMENU
            if ( type == s.meg.BATTLEMENU )
            {
                int x_new=(int)xx+50;
                int y_new=(int)yy+16;

                //ウインドウ
                windowdraw( (int)xx ,(int)yy ,w ,h );

                //攻撃対象
                if ( s.an.chara_select >= 0 && s.an.chara_select <= 2 )
                {
                    // The marker is drawn only while a character is choosing (0 to 2). Rows are 27
                    // apart, so cursor row 2 puts it 54 below y_new.
                    targetdraw( x_new-30 ,y_new+ cursor_select*27 ,1 );
                }

                //行動選択
                if ( s.an.chara_select == 0 )
                {
                    unity_draw_st1[0]=s.stringlist.str(60);
                    unity_draw_st1[1]=s.stringlist.str(61);
                    unity_draw_st1[2]=s.stringlist.str(62);
                    unity_draw_st1[3]=s.stringlist.str(63);
                }
                else if ( s.an.chara_select == 1 )
                {
                    unity_draw_st1[0]=s.stringlist.str(64);
                    unity_draw_st1[1]=s.stringlist.str(65);
                    unity_draw_st1[2]=s.stringlist.str(66);
                    unity_draw_st1[3]=s.stringlist.str(67);
                }
                else if ( s.an.chara_select == 2 )
                {
                    unity_draw_st1[0]=s.stringlist.str(68);
                    unity_draw_st1[1]=s.stringlist.str(69);
                    unity_draw_st1[2]=s.stringlist.str(70);
                    unity_draw_st1[3]=s.stringlist.str(71);
                }
                else
                {
                    // After selection ends and chara_select is -1, the labels are blanked but the
                    // window is still drawn.
                    for ( int t=0; t <= 3; ++t )
                    {
                        unity_draw_st1[t]="";
                    }
                }
                g.sc(255);
                for ( int c=0; c <= 3; ++c )
                {
                    g.sc(255-30);
                    if ( c == cursor_select )
                    {
                        g.sc(255);
                    }
                    g.str2(unity_draw_st1[c],x_new,y_new+c*27);
                }
            }

            //OPTIONMENU
            if ( type == s.meg.OPTIONMENU )
            {
                int x_new=(int)xx+50;
                int y_new=(int)yy+16;
                // max 7 matches unity_input_max for this menu; rows are 40 apart.
                int max=7;
                g.setfont(3);

                targetdraw( x_new-60-20 ,y_new+ cursor_select*40 ,0 );

                for (int c=0; c <= max; ++c )
                {
                    unity_draw_st1[c] = "";
                    unity_draw_st2[c] = "";
                }

                unity_draw_st1[0]="BGM";
                unity_draw_st1[1]="SE";
                unity_draw_st1[2]=s.stringlist.str(72);
                unity_draw_st1[4]=s.stringlist.str(73);
                unity_draw_st1[3]=s.stringlist.str(74);
                unity_draw_st1[5]=s.stringlist.str(75);
                unity_draw_st1[6]=s.stringlist.str(76);
                unity_draw_st1[7]=s.stringlist.str(77);

                //BGM VOL
                unity_draw_st2[0]=s.bgm_vol+" %";
                //SE VOL
                unity_draw_st2[1]=s.se_vol+" %";
                //フレームスキップ
                unity_draw_st2[2]="1 / " + s.draw_count_max;
                //モード
                if ( s.windows_mode == 0 ) { unity_draw_st2[4]=s.stringlist.str(78); }
                // A value with no case here leaves that row's value text empty. run keeps
                // windows_mode within 0 to 2 and colormode within 0 to 1, so rows 4 and 3 show a
                // value.
                if ( s.windows_mode == 1 ) { unity_draw_st2[4]=s.stringlist.str(79); }
                if ( s.windows_mode == 2 ) { unity_draw_st2[4]=s.stringlist.str(80); }
                //カラーモード
                if ( s.colormode == 0 ) { unity_draw_st2[3]="16 bit"; }
                if ( s.colormode == 1 ) { unity_draw_st2[3]="24 bit"; }

                g.sc(255);
                for ( int c=0; c <= max; ++c )
                {
                    g.sc(255-30);
                    if ( c == cursor_select )
                    {
                        g.sc(255);
                    }
                    int cc=40;
                    g.str3( unity_draw_st1[c] ,x_new-10 ,y_new+c*cc );
                    g.str3( unity_draw_st2[c] ,x_new+240+10 ,y_new+c*cc );
                }
                g.setfont(0);
            }

            //KEYCONFIGMENU
            if ( type == s.meg.KEYCONFIGMENU )
            {
                int x_new=(int)xx+50;
                int y_new=(int)yy+16;
                int max=7;
                g.setfont(3);

                targetdraw( x_new-60 ,y_new+ cursor_select*40 ,0 );

                for ( int c=0; c <= max; ++c )
                {
                    unity_draw_st1[c] = "";
                    unity_draw_st2[c] = "";
                }

                unity_draw_st1[0]=s.stringlist.str(81);
                unity_draw_st1[1]=s.stringlist.str(82);
                unity_draw_st1[2]=s.stringlist.str(83);
                unity_draw_st1[3]=s.stringlist.str(84);
                unity_draw_st1[4]=s.stringlist.str(85);
                unity_draw_st1[5]=s.stringlist.str(86);
                unity_draw_st1[6]=s.stringlist.str(87);
                unity_draw_st1[7]=s.stringlist.str(88);


                //PAD
                unity_draw_st2[0]="PAD "+ s.pad_num;

                //デフォルトダッシュ
                if ( s.autodush == 1 )
                {
                    unity_draw_st2[5]="ON";
                }
                else
                {
                    unity_draw_st2[5]="OFF";
                }

                // Rows 1 to 4 show str(89) followed by the k from 0 to 24 where m.pow_n(2,k)
                // equals the stored key value. The last match wins, and with no match the number
                // shown is 0.
                for ( int c=0; c <= 3; ++c )
                {
                    int u=0;
                    int n=input.input_save_box[c][0];
                    for ( int k=0; k <= 24; ++k )
                    {
                        if ( n == m.pow_n(2,k) )
                        {
                            u=k;
                        }
                    }
                    unity_draw_st2[c+1]=s.stringlist.str(89)+u;
                }

                g.sc(255);
                for ( int c=0; c <= max; ++c )
                {
                    g.sc(255-30);
                    if ( c == cursor_select )
                    {
                        g.sc(255);
                    }
                    int cc=40;
                    g.str3( unity_draw_st1[c] ,x_new ,y_new+c*cc );
                    g.str3( unity_draw_st2[c] ,x_new+360 ,y_new+c*cc );
                }
                g.setfont(0);
            }

            //DELETE
            if ( type == s.meg.DELETEMENU )
            {
                // This menu uses a larger left offset (120) and 80 between rows; only rows 0 and 1
                // have text.
                int x_new=(int)xx+120;
                int y_new=(int)yy+16;
                int max=7;
                g.setfont(3);

                targetdraw( x_new-60 ,y_new+ cursor_select*80 ,0 );

                for ( int c=0; c <= max; ++c )
                {
                    unity_draw_st1[c] = "";
                    unity_draw_st2[c] = "";
                }

                unity_draw_st1[0]=s.stringlist.str(90);
                unity_draw_st1[1]=s.stringlist.str(91);

                g.sc(255);
                for ( int c=0; c <= max; ++c )
                {
                    g.sc(255-30);
                    if ( c == cursor_select ) { g.sc(255); }
                    int cc=80;
                    g.str3( unity_draw_st1[c] ,x_new ,y_new+c*cc );
                    g.str3( unity_draw_st2[c] ,x_new+360 ,y_new+c*cc );
                }
                g.setfont(0);
            }

            //TITLEMENU
            if ( type == s.meg.TITLEMENU )
            {
                int x_new=(int)xx+50;
                int y_new=(int)yy+16-20;
                int max=7;
                g.setfont(3);

                // english_mode shifts the marker by 44 and the text by 40 per unit. For example,
                // english_mode 1 moves the text from x_new to x_new+40.
                targetdraw( x_new-60+44*s.english_mode ,y_new+ cursor_select*40 ,0 );

                for ( int c=0; c <= max; ++c )
                {
                    unity_draw_st1[c] = "";
                }

                unity_draw_st1[0]=s.stringlist.str(93);
                unity_draw_st1[1]=s.stringlist.str(94);
                unity_draw_st1[2]=s.stringlist.str(95);
                unity_draw_st1[3]=s.stringlist.str(96);

                // && binds tighter than ||. So row 1 switches to str(97) when run's jewel and
                // clear_stage condition holds, or whenever hardmode is 1.
                if ( s.jewel[0] + s.jewel[1] + s.jewel[2] + s.jewel[3] + s.jewel[4]
                 + s.jewel[5] + s.jewel[6] >= 7 && s.clear_stage >= 11 || s.hardmode == 1)
                {
                    unity_draw_st1[1]=s.stringlist.str(97);
                }

                g.sc(255);
                for ( int c=0; c <= max; ++c )
                {
                    g.sc(255-30);
                    if ( c == cursor_select )
                    {
                        g.sc(255);
                    }
                    int cc=40;
                    g.str3( unity_draw_st1[c] ,x_new+40*s.english_mode ,y_new+c*cc );
                }
                g.setfont(0);
            }

            //STARTMENU
            if ( type == s.meg.STARTMENU || type == s.meg.STARTMENU2 )
            {
                int x_new=(int)xx+50;
                int y_new=(int)yy+16+16;
                int max=7;

                // g.setClear(128) and g.setClearre() bracket only this one rectangle, drawn at
                // fixed coordinates rather than from x and y.
                g.sc(96);
                g.setClear(128);
                g.drawRect(320,240,640,240,1,1);
                g.setClearre();

                g.sc(255);
                g.setfont(3);

                // Rows are 56 apart. str(101) below is drawn at a fixed y of 140, whatever this
                // menu's y is.
                targetdraw( x_new-60 ,y_new+ cursor_select*56 ,0 );

                for ( int c=0; c <= max; ++c )
                {
                    unity_draw_st1[c] = "";
                }

                unity_draw_st1[0]=s.stringlist.str(98);
                unity_draw_st1[1]=s.stringlist.str(99);
                unity_draw_st1[2]=s.stringlist.str(100);
                g.sc(255);
                for ( int c=0; c <= max; ++c )
                {
                    g.sc(255-30);
                    if ( c == cursor_select )
                    {
                        g.sc(255);
                    }
                    int cc=56;
                    g.str3( unity_draw_st1[c] ,x_new ,y_new+c*cc );
                }
                g.setfont(0);

                g.setfont(3);
                g.sc(255);
                g.str3(s.stringlist.str(101),x_new,140);
                g.setfont(0);
            }
        }
    }

    //target
    void targetdraw (float x ,float y ,int typex)
    {
        // typex 1 gives scale 0.6 with offsets 4 and 8, and the battle menu passes it; any other
        // value gives 1.2 with 16 and 16. The last argument is -(s.an.tm/2), so it changes as
        // s.an.tm changes.
        float scale=1.2f;
        int c=16;
        int t=16;
        if ( typex == 1 ) { scale =0.6f; c=4; t=8; }
        g.drawImage(im.img[7][12][0],(int)(x+c),(int)(y+t),scale,-(s.an.tm/2));
    }
}
