    /// <summary>
    /// 敵スクリプト
    /// </summary>
    public partial class Enemy : Decision
    {
        /// <summary>
        /// 敵動作
        /// </summary>
        public void run()
        {
            // on == 0 skips the whole behaviour block, but the countdowns and tm at the end still
            // run for inactive slots.
            if (on != 0)
            {
                //表示位置
                int dx = (int)(x - s.cam.x + s.dw / 2);
                // dx and dy are screen coordinates: world position minus camera, plus half the
                // screen size, so (0,0) is the top-left of the view. They are taken before run2
                // and before any movement this frame.
                int dy = (int)(y - s.cam.y + s.dh / 2);

                // run2 runs before the per-type behaviour, so anything it changes is already
                // visible to the code below in the same frame.
                run2();

                // All movement and interaction is skipped once an explosion countdown has started
                // (explode_break_tm >= 0); only the countdown and the frame counter below keep
                // running.
                if (explode_break_tm <= -1)
                {
                    //トラップ以外
                    if (traptype == 0)
                    {
                        //ジエンキー
                        if (type == s.eng.ZIEN)
                        {
                            // On the first frame (tm <= 0) the hop cooldown is cleared so a ZIEN
                            // can hop as soon as the player comes near.
                            if (tm <= 0)
                            {
                                free[0] = 0;
                            }

                            // Walk speed multiplier by variant: 1 by default, 4 for type2 4, 0.7
                            // for type2 5. At the base step of 0.5 px that gives 0.5, 2.0 and 0.35
                            // px per frame.
                            float a = 1.0f;
                            if (type2 == 4)
                            {
                                a = 4.0f;
                            }
                            if (type2 == 5)
                            {
                                a = 0.7f;
                            }
                            // The walk step is only added while knock-back has decayed to |ax| <
                            // 0.1, so being pushed is not fought by walking.
                            if (ax >= -0.1f && ax < 0.1f)
                            {
                                x += 0.5f * inversion * a;
                            }

                            //ホップ
                            if (type2 == 3)
                            {
                                int freerange = 18;
                                // Hop variant: the trigger box is the player's width widened by 18
                                // px on each side against this object's width, and only while
                                // standing. After a hop the cooldown is 60 frames.
                                if (free[0] <= 0 && s.pl.on != 0)
                                {
                                    if (s.pl.x + s.pl.w / 2 + freerange >= x - w / 2 &&
                                       s.pl.x - s.pl.w / 2 - freerange <= x + w / 2 &&
                                       earthflag == 1)
                                    {
                                        ay = -12f;
                                        free[0] = 60;
                                        s.so.se_play(0);
                                    }
                                }
                                // The cooldown runs down to -1 and stops; <= 0 above then allows
                                // the next hop.
                                if (free[0] >= 0)
                                {
                                    free[0] -= 1;
                                }
                            }

                            //音符
                            if (s.stage == 2)
                            {
                                int ct = 0;
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (num != i && s.eng.en[i].on != 0 &&
                                        s.eng.en[i].player_have == 0 && s.eng.en[i].type == s.eng.ZIEN)
                                    {
                                        if (s.eng.en[i].x >= x - 12 && s.eng.en[i].x <= x + 12 &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 + 0 && s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 48)
                                        {
                                            ct += 1;
                                        }
                                    }
                                }
                                // Eight or more stacked ZIEN (not counting this one) scatter the
                                // whole stack, this one included since this second loop does not
                                // skip num. fly == 0 keeps an already scattered one from
                                // retriggering.
                                if (ct >= 8 && fly == 0)
                                {
                                    s.so.se_play(43);
                                    for (int i = 0; i < s.eng.enemy_max; i++)
                                    {
                                        if (s.eng.en[i].on != 0 &&
                                            s.eng.en[i].player_have == 0 && s.eng.en[i].type == s.eng.ZIEN)
                                        {
                                            if (s.eng.en[i].x >= x - 12 && s.eng.en[i].x <= x + 12 &&
                                                s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 + 0 && s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 48)
                                            {
                                                // Scattered ones fly with random horizontal speed in
                                                // rand2(4.8) and an upward speed of 8 plus up to
                                                // rand2(6) more; fly = 1 means they get gravity only
                                                // from the line below, never terrain collision.
                                                s.eng.en[i].fly = 1;
                                                s.eng.en[i].ax = m.rand2(4.8f);
                                                s.eng.en[i].ay = -8f - m.rand2(6f);
                                            }
                                        }
                                    }
                                    s.ac.AchievementOpen(16);//海の音色
                                }
                                // A scattered (flying) ZIEN gets gravity here, because the general
                                // gravity step at the end only applies when fly == 0.
                                if (fly == 1)
                                {
                                    ay += s.gravity;
                                }
                            }

                            // ZIEN that drop below y = 640 are removed.
                            if (y >= 640f)
                            {
                                destroy();
                            }
                        }

                        //よーかん
                        if (type == s.eng.YOUKAN)
                        {
                            //初期設定
                            if (tm == 0)
                            {
                                w = 40;
                                h = 40;
                                free[0] = 0;
                            }

                            // In the air it drifts 2 px per frame in its facing direction (when
                            // not being knocked back); on the ground it does not walk but jumps.
                            if (earthflag == 0)
                            {
                                if (ax >= -0.1f && ax < 0.1f)
                                {
                                    x += 2f * inversion;
                                }
                            }
                            else
                            {
                                // The jump timer only advances while within the view widened by
                                // 180 px on the left and right, so off-screen ones wait. Every 60
                                // frames it lifts 16 px, so terrain collision no longer holds it,
                                // and leaps with ay = -9.
                                if (dx >= -180 && dx <= 820)
                                {
                                    free[0] += 1;
                                    if (free[0] >= 60)
                                    {
                                        free[0] = 0;
                                        y -= 16f;
                                        ay = -9f;
                                        s.so.se_play(0);
                                    }
                                }
                            }
                        }

                        //スロー
                        if (type == s.eng.THROWE)
                        {
                            //初期設定
                            if (tm == 0)
                            {
                                free[0] = 0;
                                free[1] = 0;
                                free[2] = 0;
                                free[3] = 0;
                            }

                            // Fixed turnaround zones for thrower walkers on stages 2 and 5, each
                            // 100 px wide. Where the stage 5 zones overlap (6400 to 6450), the
                            // later ones win, so the result there is always -1.
                            if (s.stage == 2 && x >= 1360 && x <= 1460)
                            {
                                inversion = -1;
                            }
                            if (s.stage == 2 && x >= 6440 && x <= 6540)
                            {
                                inversion = 1;
                            }
                            if (s.stage == 5 && x >= 5850 && x <= 5950)
                            {
                                inversion = 1;
                            }
                            if (s.stage == 5 && x >= 6350 && x <= 6450 && y <= 200)
                            {
                                inversion = -1;
                            }
                            if (s.stage == 5 && x >= 6400 && x <= 6500)
                            {
                                inversion = -1;
                            }

                            // Only walks and looks for something to grab while not already
                            // throwing the player (free[0]) or another object (free[1]).
                            if (free[0] == 0 && free[1] == 0)
                            {
                                float sp = 0.4f;
                                if (s.stage == 5)
                                {
                                    sp = 0.54f;
                                }
                                // type2 98 moves faster and switches off once past x = -40.
                                if (type2 == 98)
                                {
                                    sp = 0.66f;
                                    if (x <= -40)
                                    {
                                        on = 0;
                                    }
                                }
                                x += sp * inversion;
                                // Grab box: 4 px wider and 8 px taller on each side than a plain
                                // overlap. Grabbing the player stops its jump and cancels
                                // horizontal speed.
                                int freerange = 4;
                                int freerange2 = 8;
                                if (s.pl.on == 1)
                                {
                                    if (s.pl.x + s.pl.w / 2 + freerange >= x - w / 2 &&
                                       s.pl.x - s.pl.w / 2 - freerange <= x + w / 2 &&
                                       s.pl.y + s.pl.h / 2 + freerange2 >= y - h / 2 &&
                                       s.pl.y - s.pl.h / 2 - freerange2 <= y + h / 2)
                                    {
                                        free[0] = 1;
                                        s.so.se_play(21);
                                        s.pl.jumpflag = 0;
                                        s.pl.ax = 0;
                                    }
                                }
                                // Objects are only grabbed while this one is on screen (80 px
                                // margin). If several overlap in one frame, the last index checked
                                // wins free[2].
                                if (dx >= -80 && dx <= 720)
                                {
                                    for (int i = 0; i < s.eng.enemy_max; i++)
                                    {
                                        // Grabbable objects are free non-trap objects other than
                                        // goal flags, upward needles and warp boxes.
                                        if (num != i && s.eng.en[i].on != 0 &&
                                            s.eng.en[i].player_have == 0 && s.eng.en[i].traptype == 0 &&
                                            s.eng.en[i].type != s.eng.GOALFLAG && s.eng.en[i].type != s.eng.NEEDLEUP &&
                                            s.eng.en[i].type != s.eng.WARPBOX)
                                        {
                                            if (s.eng.en[i].x + s.eng.en[i].w / 2 + freerange >= x - w / 2 &&
                                               s.eng.en[i].x - s.eng.en[i].w / 2 - freerange <= x + w / 2 &&
                                               s.eng.en[i].y + s.eng.en[i].h / 2 + freerange2 >= y - h / 2 &&
                                               s.eng.en[i].y - s.eng.en[i].h / 2 - freerange2 <= y + h / 2)
                                            {
                                                free[1] = 1;
                                                free[2] = i;
                                                s.so.se_play(21);
                                            }
                                        }
                                    }
                                }
                            }

                            // free[3] is 1 only during the frames something is held above this
                            // object, and it is cleared every frame before being set.
                            free[3] = 0;
                            // Throwing the player: for 32 frames the player is held 56 px above
                            // this object's centre. At frame 16 it turns to face right; at frame
                            // 32 the player is launched (ax 4.4, ay -8) with input locked for 32
                            // frames. The sequence ends at frame 64.
                            if (free[0] >= 1)
                            {
                                int tm2 = 32;
                                if (free[0] <= tm2)
                                {
                                    s.pl.x = x;
                                    s.pl.y = y - 56;
                                    free[3] = 1;
                                }
                                else
                                {
                                    // After the hold, tm is pinned at 1 so the first-frame set-up
                                    // (tm == 0) cannot run again mid-sequence.
                                    tm = 1;
                                }
                                if (free[0] == tm2 / 2)
                                {
                                    inversion = 1;
                                }
                                if (free[0] == tm2)
                                {
                                    s.so.se_play(1);
                                    s.pl.ax = 4.4f;
                                    s.pl.ay = -8;
                                    s.pl.noinputtm = 32;
                                }
                                // Setting -1 before the increment below ends the sequence at 0,
                                // which re-enables walking and grabbing.
                                if (free[0] == 64)
                                {
                                    free[0] = -1;
                                }

                                free[0] += 1;
                            }

                            // Throwing another object follows the same 32/64-frame timeline. The
                            // throw direction follows this object's facing. Cannon bullets are
                            // held and released but not given throw speed.
                            if (free[1] >= 1)
                            {
                                int tm2 = 32;
                                if (free[1] <= tm2)
                                {
                                    // free[2] holds the slot index of the held object, captured
                                    // when it was grabbed; the slot is written without checking
                                    // that it is still on.
                                    int num2 = free[2];
                                    s.eng.en[num2].x = x;
                                    s.eng.en[num2].y = y - 56;
                                    free[3] = 1;
                                }
                                else
                                {
                                    tm = 1;
                                }
                                if (free[1] == tm2)
                                {
                                    s.so.se_play(1);
                                    int num2 = free[2];
                                    if (s.eng.en[num2].type != s.eng.CANNONBULLET)
                                    {
                                        s.eng.en[num2].ax = 4.4f * inversion;
                                        s.eng.en[num2].ay = -8f;
                                    }
                                }
                                if (free[1] == 64)
                                {
                                    free[1] = -1;
                                }

                                free[1] += 1;
                            }
                        }

                        //キャノン弾
                        if (type == s.eng.CANNONBULLET || type == s.eng.CANNONBULLET2)
                        {
                            //直進
                            if (type2 == 0)
                            {
                                x += 2 * inversion;
                            }
                            if (type2 == 1)
                            {
                                x += 4 * inversion;
                            }
                            if (type2 == 2)
                            {
                                x += 6 * inversion;
                            }
                            if (type2 == 4)
                            {
                                x += 3 * inversion;
                            }

                            //ステージ左端
                            if (dx <= -1920)
                            {
                                destroy();
                            }
                        }

                        //ラミンク
                        if (type == s.eng.RAMMING)
                        {
                            // Detection zone for the rammer: the player's centre within ±360 px
                            // horizontally, and vertically overlapping this object's box with its
                            // top edge lowered by 20 px.
                            int freerange = 360;
                            int freerange2 = 0;
                            if (type2 == 0)
                            {
                                //進路確認
                                int freerange3 = 0;
                                if (s.pl.x >= x - freerange - freerange2 &&
                                    s.pl.x <= x + freerange - freerange2 &&
                                    s.pl.y + s.pl.h / 2 + freerange3 >= y - h / 2 + 20 &&
                                    s.pl.y - s.pl.h / 2 - freerange3 <= y + h / 2)
                                {
                                    // Charging restarts tm and faces the player.
                                    type2 = 1;
                                    tm = 0;
                                    inversion = -1;
                                    if (s.pl.x >= x)
                                    {
                                        inversion = 1;
                                    }
                                }
                            }

                            //突進
                            if (type2 == 1)
                            {
                                //ダッシュ速度
                                if (free[2] >= 20)
                                {
                                    if (x >= 4000)
                                    {
                                        x += 4 * inversion;
                                    }
                                    else
                                    {
                                        x += 3.3f * inversion;
                                        if (x < 3100 && s.stage == 4)
                                        {
                                            inversion = 1;
                                        }
                                    }
                                }
                                free[1]++;
                                free[2]++;
                                //足音
                                if (dx >= 0 && dx <= 640 && free[1] >= 16 && earthflag == 1)
                                {
                                    free[1] = 0;
                                    s.so.se_play(47);
                                    s.so.se_wait(47, 0);
                                }
                                //地形
                                for (int j = 0; j < s.eg.block_max; j++)
                                {
                                    if (s.eg.bl[j].on != 0)
                                    {
                                        //自機座標
                                        int x2 = (int)x;
                                        int y2 = (int)y;
                                        int w2 = w;
                                        int h2 = h;
                                        //地形座標
                                        int x3 = (int)s.eg.bl[j].x;
                                        int y3 = (int)s.eg.bl[j].y;
                                        int w3 = s.eg.bl[j].w;
                                        int h3 = s.eg.bl[j].h;
                                        //判定範囲
                                        int freerange3 = 4;
                                        int freerange4 = 4;
                                        //衝突検知
                                        if (x2 + w2 / 2 >= x3 - freerange3 &&
                                            x2 - w2 / 2 <= x3 + w3 + freerange4 &&
                                            y2 + h2 / 2 >= y3 - freerange3 &&
                                            y2 - h2 / 2 <= y3 + h3 + freerange4)
                                        {
                                            if (s.eg.bl[j].type == 0 || s.eg.bl[j].type == s.eg.FRAGILE)
                                            {
                                                //ブロック破壊エフェクト
                                                s.efg.efc((int)(s.eg.bl[j].x), (int)(s.eg.bl[j].y), s.efg.BLOCKBREAK, 0);
                                            }
                                            s.eg.bl[j].destroy();
                                        }
                                    }
                                }
                            }

                            //突進時の攻撃判定
                            if (type2 == 1 && dx >= -180 && dx <= 820)
                            {
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    //ゴールフラグにあたる
                                    int goalrange = 1;
                                    int goalrange2 = 1;
                                    if (num != i && s.eng.en[i].on != 0 &&
                                        s.eng.en[i].type == s.eng.GOALFLAG)
                                    {
                                        if (s.eng.en[i].x + s.eng.en[i].w / 2 + goalrange >= x - w / 2 &&
                                            s.eng.en[i].x - s.eng.en[i].w / 2 - goalrange <= x + w / 2 &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 + goalrange2 >= y - h / 2 &&
                                            s.eng.en[i].y - s.eng.en[i].h / 2 - goalrange2 <= y + h / 2)
                                        {
                                            s.so.se_play(20);
                                            // The effect is created from the flag's position after
                                            // destroy(), so it relies on the position still being
                                            // readable after removal.
                                            s.eng.en[i].destroy();
                                            s.efg.efc((int)(s.eng.en[i].x), (int)(s.eng.en[i].y), s.efg.GOALBREAK, 0);
                                        }
                                    }
                                }
                            }
                            // type2 98 just runs at 3.3 px per frame without detection.
                            if (type2 == 98)
                            {
                                x += 3.3f * inversion;
                                free[2]++;
                            }
                        }

                        //バックアタック
                        if (type == s.eng.BACKATK)
                        {
                            // BACKATK: on the first frame it faces right (left for type2 1). Once
                            // the player is 60 px or more to its right, it commits to chasing
                            // right for good (free[0] never resets).
                            if (type2 != 98)
                            {   //初期設定
                                if (tm == 0)
                                {
                                    inversion = 1;
                                    free[0] = 0;
                                    free[1] = 0;
                                    if (type2 == 1)
                                    {
                                        inversion = -1;
                                    }
                                }

                                //プレイヤーに気づく
                                if (s.pl.x - 60 >= x)
                                {
                                    free[0] = 1;
                                    inversion = 1;
                                }

                                if (free[0] >= 1)
                                {
                                    // Speeds up by 0.2 per frame to a cap of 3. This relies on
                                    // ground friction (0.1) being smaller, giving a net gain of
                                    // 0.1 per frame while grounded.
                                    ax += 0.2f;
                                    if (ax >= 3)
                                    {
                                        ax = 3;
                                    }
                                    //急に止まる
                                    if (s.pl.inversion == -1 && s.pl.x + 30 >= x)
                                    {
                                        ax = 0;
                                        free[1] = 0;
                                    }
                                    else
                                    {
                                        free[1]++;
                                        //足音
                                        if (dx >= -80 && dx <= 720 && free[1] >= 16 && earthflag == 1)
                                        {
                                            free[1] = 0;
                                            s.so.se_play(47);
                                            s.so.se_wait(47, 0);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // type2 98 creeps left at 0.4 px per frame, with ax held at -0.3
                                // so friction never zeroes it.
                                x -= 0.4f;
                                ax = -0.3f;
                            }
                        }

                        //フロッグ
                        if (type == s.eng.FROG)
                        {
                            // Frog speed multiplier by type2: default 5.1, 1 → 1, 2 → 2, 3 → 0, 98
                            // → 1. With the 0.5 px base that is 2.55, 0.5, 1, 0 and 0.5 px per
                            // frame.
                            float sp = 5.1f;
                            if (type2 == 1)
                            {
                                sp = 1f;
                            }
                            if (type2 == 2)
                            {
                                sp = 2f;
                                // type2 2 jumps once, at frame 260, if it is standing then.
                                if (tm == 120 + 120 + 20 && earthflag == 1)
                                {
                                    ay = -8;
                                }
                            }
                            if (type2 == 3)
                            {
                                sp = 0f;
                            }
                            if (type2 == 98)
                            {
                                sp = 1;
                            }
                            int freerun = 1;
                            // type2 50 is a launched frog. For its first 30 frames it neither
                            // walks nor collides; at frame 30 it becomes type2 1. Every other frog
                            // is forced back to fly = 0 each frame.
                            if (type2 == 50 && tm <= 30)
                            {
                                freerun = 0;
                                fly = 1;
                                if (tm == 30)
                                {
                                    type2 = 1;
                                }
                            }
                            else
                            {
                                fly = 0;
                            }


                            if (ax >= -0.1f && ax < 0.1f && freerun == 1)
                            {
                                x += 0.5f * inversion * sp;
                            }
                        }

                        //プクプク
                        if (type == s.eng.FISH)
                        {
                            // A fish remembers its spawn height and bobs ±10 px around it while
                            // swimming.
                            if (tm == 0)
                            {
                                free2[1] = y;
                            }
                            //移動中
                            if (free[0] == 0)
                            {
                                x += 0.3f * inversion;
                                // The bob is taken from tm, so restarting tm at the end of a dash
                                // restarts the bob phase from 0.
                                y = free2[1] + m.sin_r(10, tm % 360);
                            }

                            //範囲内にプレイヤーが入ると突進
                            if (free[0] == 0)
                            {
                                int x2 = (int)x;
                                int y2 = (int)y;
                                int range = 70;
                                int x3 = (int)s.pl.x;
                                int y3 = (int)s.pl.y;
                                int freerange = 1;
                                if (s.hardmode == 1)
                                {
                                    range = 120;
                                }
                                // Dash trigger: the player within a radius of 71 px (121 in hard
                                // mode), compared as squared distances. The dash heads straight at
                                // the player's position at that frame.
                                if (s.pl.on != 0 && m.pow2(x3 - x2) + m.pow2(y3 - y2) <= m.pow2(freerange + range))
                                {
                                    th = m.search(x, y, s.pl.x, s.pl.y);
                                    sp = 4f;
                                    free[0] = 1;
                                    // Facing is chosen from the dash angle: 0..90 or 270..360
                                    // degrees face right, the rest face left.
                                    int th2 = (int)(m.abs(th) % 360);
                                    if (th2 <= 90 || th2 >= 270)
                                    {
                                        inversion = 1;
                                    }
                                    else
                                    {
                                        inversion = -1;
                                    }
                                }
                            }
                            //突進中
                            if (free[0] >= 1)
                            {
                                x += m.cos_r(sp, th);
                                y += m.sin_r(sp, th);
                                sp -= 0.1f;
                                if (sp < 0)
                                {
                                    sp = 0;
                                }

                                free[0]++;
                                if (free[0] >= 60)
                                {
                                    free[0] = 0;
                                    // tm = 0 on the next frame also re-runs the spawn set-up, so
                                    // the bob centre becomes the height the dash ended at.
                                    tm = -1;
                                }
                            }
                        }
                        //ウニ
                        if (type == s.eng.URCHIN)
                        {
                            // free2[0] is the urchin's scale, reset to 1 every frame while idle.
                            // Detection is a 241 px radius around the player, squared.
                            if (free[0] == 0)
                            {
                                //プレイヤーの検知
                                int x2 = (int)x;
                                int y2 = (int)y;
                                int freerange = 240;
                                int x3 = (int)s.pl.x;
                                int y3 = (int)s.pl.y;
                                int freerange2 = 1;
                                free2[0] = 1;
                                if (m.pow2(x3 - x2) + m.pow2(y3 - y2) <= m.pow2(freerange2 + freerange))
                                {
                                    free[0] = 1;
                                }
                            }
                            if (free[0] >= 1)
                            {
                                //膨らむ
                                if (free[0] <= 60)
                                {
                                    free2[0] += 0.006f;
                                }
                                //放射
                                if (free[0] == 90)
                                {
                                    // At frame 90 it bursts into spikes 30 degrees apart (12
                                    // shots), or 6 degrees apart (60 shots) for type2 1, each at
                                    // 1.6 px per frame.
                                    int x2 = (int)x;
                                    int y2 = (int)y;
                                    int count = 30;
                                    //1:強化版
                                    if (type2 == 1)
                                    {
                                        count = 6;
                                    }
                                    for (int th = 0; th < 360; th += count)
                                    {
                                        // back() is called before every enc, once per shot;
                                        // spawning stays in that order for each of the shots.
                                        s.eng.back();
                                        int num2 = s.eng.enc(x2, y2, s.eng.URCHINSHOT, 0);
                                        s.eng.en[num2].th = th;
                                        s.eng.en[num2].sp = 1.6f;
                                    }
                                    s.so.se_play(58);
                                    // The urchin destroys itself after the burst, so the increment
                                    // below never sees frame 91.
                                    destroy();
                                }
                                free[0] += 1;
                            }
                        }

                        //フライ
                        if (type == s.eng.FLY)
                        {
                            // A fly bobs ±10 px around its spawn height, at twice the rate of a
                            // fish.
                            if (tm == 0)
                            {
                                free2[0] = y;
                            }

                            y = free2[0] + m.sin_r(10f, tm * 2 % 360);

                            // type2 2 is a one-frame trigger: it becomes 3 with a push of 3.42 px
                            // per frame that fades by 0.1 per frame to 0 (about 35 frames, roughly
                            // 60 px in total).
                            if (type2 == 2)
                            {
                                type2 = 3;
                                ax = 3.42f;
                                s.so.se_play(48);
                            }
                            if (type2 == 3)
                            {
                                x += ax;
                                ax -= 0.1f;
                                if (ax < 0)
                                {
                                    ax = 0;
                                }
                            }

                            if (type2 == 98)
                            {
                                x -= 0.6f;
                            }
                        }

                        //エレクトリカル
                        if (type == s.eng.ELECTRICAL)
                        {
                            //感電
                            int freerange = -4;
                            int freerange2 = 0;
                            if (dx >= -80 && dx <= 720)
                            {
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    // Electric blocks only destroy ZIEN, YOUKAN, RAMMING and
                                    // KILLERFLOWER that are not carried, and only while this one
                                    // is on screen.
                                    if (num != i && s.eng.en[i].on != 0 &&
                                        s.eng.en[i].player_have == 0 &&
                                        (s.eng.en[i].type == s.eng.ZIEN ||
                                         s.eng.en[i].type == s.eng.YOUKAN ||
                                         s.eng.en[i].type == s.eng.RAMMING ||
                                         s.eng.en[i].type == s.eng.KILLERFLOWER))
                                    {
                                        if (s.eng.en[i].x + s.eng.en[i].w / 2 + freerange >= x - w / 2 &&
                                            s.eng.en[i].x - s.eng.en[i].w / 2 - freerange <= x + w / 2 &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 + freerange2 >= y - h / 2 &&
                                            s.eng.en[i].y - s.eng.en[i].h / 2 - freerange2 <= y + h / 2 + 5)
                                        {
                                            s.so.se_play(52);
                                            s.eng.en[i].destroy();
                                        }
                                    }
                                }
                            }

                            // type2 51 rises at 0.3 px per frame, then at 1.0 above y = 370 (y =
                            // 400 in hard mode).
                            if (type2 == 51)
                            {
                                y -= 0.3f;
                                if (y <= 370 && s.hardmode == 0)
                                {
                                    y -= 0.7f;
                                }
                                if (y <= 400 && s.hardmode == 1)
                                {
                                    y -= 0.7f;
                                }
                            }
                            // type2 52 rises at 3 px per frame; reaching the top-left corner
                            // unlocks an achievement.
                            if (type2 == 52)
                            {
                                y -= 3;
                                if (x <= 1 && y <= 480)
                                {
                                    s.ac.AchievementOpen(28);
                                }
                            }

                            // type2 60 is thrown up with ay = -12 and moves itself (fly is not
                            // set, so the general step adds gravity as well unless fly is set
                            // elsewhere). Fall speed is capped at 10, and it is removed below y =
                            // 1000.
                            if (type2 == 60)
                            {
                                if (tm == 0)
                                {
                                    ay = -12;
                                }
                                y += ay;
                                ay += s.gravity;
                                if (ay > 10)
                                {
                                    ay = 10;
                                }
                                if (y > 1000)
                                {
                                    destroy();
                                }
                            }

                            // type2 70 patrols between x = 256 and x = 508, at 1 px per frame, or
                            // 12 px per frame while the player or any ZIEN is at y >= 340.
                            if (type2 == 70)
                            {
                                if (tm == 0)
                                {
                                    free[0] = 0;
                                }

                                float a = 1;

                                int freeflag = 0;
                                if (s.pl.y >= 340)
                                {
                                    freeflag = 1;
                                }
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (num != i && s.eng.en[i].on != 0 &&
                                        s.eng.en[i].type == s.eng.ZIEN && s.eng.en[i].y >= 340)
                                    {
                                        freeflag = 1;
                                    }
                                }
                                if (freeflag == 1)
                                {
                                    a = 12;
                                }

                                if (free[0] == 0)
                                {
                                    x += a;
                                }

                                if (free[0] == 1)
                                {
                                    x -= a;
                                }

                                // Bounds are clamped after moving, so a 12 px step can never leave
                                // it outside 256..508.
                                if (x >= 508)
                                {
                                    free[0] = 1;
                                    x = 508;
                                }
                                if (x <= 256)
                                {
                                    free[0] = 0;
                                    x = 256;
                                }
                            }
                            // type2 72..75 drift at 0.8 px per frame: right, left, up, down.
                            if (type2 >= 72 && type2 <= 75)
                            {
                                //直進
                                float a = 0.8f;
                                if (type2 == 72)
                                {
                                    x += a;
                                }
                                if (type2 == 73)
                                {
                                    x -= a;
                                }
                                if (type2 == 74)
                                {
                                    y -= a;
                                }
                                if (type2 == 75)
                                {
                                    y += a;
                                }
                            }
                        }

                        //キラーフラワー
                        if (type == s.eng.KILLERFLOWER)
                        {
                            //飛行
                            if (type2 == 0)
                            {
                                // Killer flower type2 0 bursts out of the ground on frame 0 with
                                // ay = -6.4 and soil effects to both sides, then flies without
                                // collision for 18 frames. It starts walking from frame 40.
                                if (tm == 0)
                                {
                                    s.so.se_play(13);
                                    ay = -6.4f;

                                    int x2 = (int)x;
                                    int y2 = (int)y;
                                    for (int dw = -1; dw <= 1; dw += 2)
                                    {
                                        int num2 = s.efg.efc(x2, y2, s.efg.SOILBREAK, dw);
                                        s.efg.ef[num2].layer = 3;
                                        num2 = s.efg.efc(x2, y2, s.efg.SOILBREAK, dw * 2);
                                        s.efg.ef[num2].layer = 3;

                                    }
                                }

                                // While flying, its own code applies gravity and moves it, because
                                // the general step skips both when fly == 1.
                                if (tm <= 18)
                                {
                                    fly = 1;

                                    ay += s.gravity;
                                    y += ay;
                                }
                                else
                                {
                                    fly = 0;
                                    if (tm >= 40)
                                    {
                                        //直進
                                        x += 0.7f * inversion;
                                    }
                                }
                            }
                            else if (type2 == 3)
                            {
                                x += 0.4f * inversion;
                                fly = 0;

                                //ジャンプ
                                int jumprange = 24;
                                // type2 3 jumps at the player when the player is close
                                // horizontally and no more than 180 px above its centre, with a
                                // 120-frame cooldown. The horizontal test takes the player's right
                                // edge on both sides (±24 px).
                                if (free[0] <= 0 && s.pl.on != 0)
                                {
                                    if (s.pl.x + s.pl.w / 2 + jumprange >= x - w / 2 &&
                                       s.pl.x + s.pl.w / 2 - jumprange <= x + w / 2 &&
                                       s.pl.y >= y - 180 &&
                                       earthflag == 1)
                                    {
                                        ay = -12f;
                                        free[0] = 120;
                                        s.so.se_play(0);
                                    }
                                }
                                if (free[0] >= 0)
                                {
                                    free[0] -= 1;
                                }
                            }
                            else if (type2 == 5)
                            {
                                x += 0.4f * inversion;
                                fly = 0;
                            }
                            else
                            {
                                //直進
                                x += 0.7f * inversion;
                                fly = 0;
                            }

                            //感電
                            int freerange = -4;
                            int freerange2 = 0;
                            if (dx >= -80 && dx <= 720)
                            {
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (num != i && s.eng.en[i].on != 0 &&
                                        s.eng.en[i].player_have == 0 &&
                                        (s.eng.en[i].type == s.eng.ZIEN ||
                                         s.eng.en[i].type == s.eng.YOUKAN))
                                    {
                                        if (s.eng.en[i].x + s.eng.en[i].w / 2 + freerange >= x - w / 2 &&
                                            s.eng.en[i].x - s.eng.en[i].w / 2 - freerange <= x + w / 2 &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 + freerange2 >= y - h / 2 &&
                                            s.eng.en[i].y - s.eng.en[i].h / 2 - freerange2 <= y + h / 2 + 5)
                                        {
                                            s.so.se_play(12);
                                            s.eng.en[i].destroy();
                                        }
                                    }
                                }
                            }
                        }


                        //アイスウォーター
                        if (type == s.eng.ICEWATER)
                        {
                            //初期設定
                            if (tm == 0)
                            {
                                // Ice water: free[0] is the frozen countdown (-1 = liquid),
                                // free[1] is a second countdown, free[3] counts frames after a
                                // sprinkler fell in, and free[5..6] hold where that sprinkler was.
                                free[0] = -1;
                                free[3] = 0;
                                free[5] = 0;
                                free[6] = 0;
                            }

                            // Liquid water (blockflag 2) turns solid (blockflag 1) while the
                            // freeze countdown runs, and thaws on its own when it runs out.
                            blockflag = 2;

                            if (free[0] >= 0)
                            {
                                if (free[0] >= 0)
                                {
                                    free[0] -= 1;
                                }
                                blockflag = 1;
                            }

                            if (free[1] >= 0)
                            {
                                free[1] -= 1;
                            }

                            // After a sprinkler falls in, the waterfall effect starts once 120
                            // frames have passed, but the count only advances while the water is
                            // liquid.
                            if (free[3] >= 1)
                            {
                                if (free[0] < 0)
                                {
                                    free[3] += 1;

                                    //上昇中は滝エフェクトを出す
                                    if (free[3] >= 120)
                                    {
                                        if (tm % 2 == 0)
                                        {
                                            int num2 = s.efg.efc(free[5], free[6] - 10, s.efg.WATER1, 2);
                                            s.efg.ef[num2].layer = 2;
                                        }
                                    }
                                }
                            }

                            // Only liquid water acts on the player and on other objects. The
                            // vertical test is shifted 10 px down and shrunk by 8 px per side.
                            if (free[0] <= 0)
                            {
                                //プレイヤーに当たる
                                int freerange = 4;
                                int freerange2 = -8;
                                int freerange3 = 10;

                                if (s.pl.x + s.pl.w / 2 + freerange >= x - w / 2 &&
                                    s.pl.x - s.pl.w / 2 - freerange <= x + w / 2 &&
                                    s.pl.y + s.pl.h / 2 + freerange2 >= y - h / 2 + freerange3 &&
                                    s.pl.y - s.pl.h / 2 - freerange2 <= y + h / 2 + freerange3)
                                {
                                    // outpattern is set before damage(), so the player's damage
                                    // handling sees which kind of death this is.
                                    s.pl.outpattern = 5;
                                    s.pl.damage();
                                    s.so.se_play(45);
                                    s.ac.AchievementOpen(10);
                                }

                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (num != i && s.eng.en[i].on != 0 &&
                                        s.eng.en[i].player_have == 0)
                                    {
                                        //ジエンキーが凍る
                                        if (s.eng.en[i].type == s.eng.ZIEN || s.eng.en[i].type == s.eng.JUMPMUSHROOM)
                                        {
                                            if (s.eng.en[i].x + s.eng.en[i].w / 2 + freerange >= x - w / 2 &&
                                                s.eng.en[i].x - s.eng.en[i].w / 2 - freerange <= x + w / 2 &&
                                                s.eng.en[i].y + s.eng.en[i].h / 2 + freerange2 >= y - h / 2)
                                            {
                                                s.eng.en[i].type2 = s.eng.en[i].type;
                                                s.eng.en[i].type = s.eng.ENEMYICE;
                                                s.eng.en[i].blockflag = 1;
                                                s.eng.en[i].tm = 0;
                                                s.eng.en[i].create();
                                                s.eng.en[i].ay /= 2;
                                                s.so.se_play(45);
                                            }
                                        }

                                        //水に接触して消える
                                        if (s.eng.en[i].type == s.eng.BOMB2 || s.eng.en[i].type == s.eng.FISHING ||
                                            s.eng.en[i].type == s.eng.STONE || s.eng.en[i].type == s.eng.FROG ||
                                            s.eng.en[i].type == s.eng.SPRINKLER || s.eng.en[i].type == s.eng.SNOWMAN ||
                                            s.eng.en[i].type == s.eng.SNOWMAN || s.eng.en[i].type == s.eng.WARPBOX ||
                                            s.eng.en[i].type == s.eng.COLDTANK)
                                        {
                                            if (s.eng.en[i].x + s.eng.en[i].w / 2 + freerange >= x - w / 2 &&
                                                s.eng.en[i].x - s.eng.en[i].w / 2 - freerange <= x + w / 2 &&
                                                s.eng.en[i].y + s.eng.en[i].h / 2 + freerange2 >= y - h / 2)
                                            {
                                                s.eng.en[i].on = 0;

                                                s.so.se_play(93);

                                                // A sprinkler falling in starts the waterfall
                                                // effect, anchored where it fell.
                                                if (s.eng.en[i].type == s.eng.SPRINKLER)
                                                {
                                                    free[3] = 1;
                                                    free[5] = (int)s.eng.en[i].x;
                                                    free[6] = (int)s.eng.en[i].y;
                                                }

                                                // A cold tank falling in freezes this water for 240
                                                // frames, with snow bursts in three rings of 30
                                                // flakes (12 degrees apart).
                                                if (s.eng.en[i].type != s.eng.COLDTANK)
                                                {
                                                    //エフェクト
                                                    int x2 = (int)s.eng.en[i].x;
                                                    int y2 = (int)s.eng.en[i].y;
                                                    for (int dw = -1; dw <= 1; dw += 2)
                                                    {
                                                        int num2 = s.efg.efc(x2, y2, s.efg.WATERBREAK, dw);
                                                        s.efg.ef[num2].layer = 3;
                                                        num2 = s.efg.efc(x2, y2, s.efg.WATERBREAK, dw * 2);
                                                        s.efg.ef[num2].layer = 3;
                                                    }
                                                }
                                                else
                                                {
                                                    //エフェクト
                                                    int x2 = (int)s.eng.en[i].x;
                                                    int y2 = (int)s.eng.en[i].y;
                                                    for (int j = 0; j <= 2; j++)
                                                    {
                                                        for (int th = 0; th < 360; th += 12)
                                                        {
                                                            // The effect parameter encodes both the angle and
                                                            // the ring: each ring adds 360 plus 6 degrees.
                                                            int num2 = s.efg.efc(x2, y2, s.efg.COLDTANKSNOW, th + j * 360 + j * 6);
                                                            s.efg.ef[num2].layer = 3;
                                                        }
                                                    }
                                                    free[0] = 240;
                                                    free[1] = 60;
                                                    s.so.se_play(43);
                                                    s.ac.AchievementOpen(24);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //エネミーアイス
                        if (type == s.eng.ENEMYICE)
                        {
                            // A frozen enemy floats without collision unless free[2] is 1, which
                            // holds it in place as a solid block.
                            fly = 1;
                            //氷中に強制停止
                            if (free[2] == 1)
                            {
                                fly = 0;
                                blockflag = 1;
                            }
                            else
                            {
                                // Below screen height 400 it floats upward: a falling one brakes
                                // by 0.3 per frame, a rising one speeds up by 0.05. At or above
                                // it, after 24 frames, vertical motion stops. The two ranges
                                // overlap at 400..410, where the first branch wins.
                                if (dy >= 400)
                                {
                                    if (ay > 0)
                                    {
                                        ay -= 0.3f;
                                    }
                                    else
                                    {
                                        ay -= 0.05f;
                                    }
                                }
                                else if (dy <= 410 && tm >= 24)
                                {
                                    ay = 0;
                                }
                                //ブレーキ
                                float freerange = 0.18f;
                                if (ax > freerange)
                                {
                                    ax -= freerange;
                                }
                                else if (ax < -freerange)
                                {
                                    ax += freerange;
                                }
                                else
                                {
                                    ax = 0;
                                }
                            }
                        }

                        //ニードルアップ
                        if (type == s.eng.NEEDLEUP)
                        {
                            // type2 2 falls (by adding gravity to ay), and is removed below y =
                            // 900. Every upward needle is removed below y = 1000.
                            if (type2 == 2)
                            {
                                ay += s.gravity;
                                if (y >= 900)
                                {
                                    destroy();
                                }
                            }

                            if (y >= 1000)
                            {
                                destroy();
                            }
                            //トゲの判定
                            int freerange = -8;
                            int freerange2 = w / 2 + 6;
                            if (s.pl.on != 0 &&
                                s.pl.x >= x - freerange2 &&
                                s.pl.x <= x + freerange2 &&
                                s.pl.y + s.pl.h / 2 >= y - h / 2 + freerange &&
                                s.pl.y + s.pl.h / 2 <= y - h / 2 + 24)
                            {
                                s.pl.damage();
                                s.so.se_play(11);
                            }

                            //プレイヤー以外の判定
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (num != i && s.eng.en[i].on != 0 &&
                                    s.eng.en[i].player_have == 0 && s.eng.en[i].type != s.eng.URCHINSHOT &&
                                    s.eng.en[i].fly == 0 &&
                                    s.eng.en[i].type != s.eng.IRONGRASS && s.eng.en[i].type != s.eng.STONE &&
                                    s.eng.en[i].type != s.eng.JUMPMUSHROOM && s.eng.en[i].type != s.eng.SUPERJUMPMUSHROOM &&
                                    s.eng.en[i].type != s.eng.WARPBOX)
                                {
                                    if (s.eng.en[i].x >= x - freerange2 &&
                                        s.eng.en[i].x <= x + freerange2 &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 + freerange &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 24)
                                    {
                                        s.eng.en[i].destroy();
                                        //画面外はSEは鳴らさない
                                        if (dx >= -120 && dx <= 760)
                                        {
                                            s.so.se_play(11);
                                        }
                                    }
                                }
                            }
                        }
                        //ニードルダウン
                        if (type == s.eng.NEEDLEDOWN)
                        {
                            //重力
                            if (type2 == 2)
                            {
                                // type2 2 falls at full gravity, but at one third of it on stage
                                // 3.
                                if (s.stage != 3)
                                {
                                    ay += s.gravity;
                                }
                                else
                                {
                                    ay += s.gravity / 3;
                                }
                            }
                            // type2 10 shakes ±1 px around its spawn x, 16 degrees of phase per
                            // frame.
                            if (type2 == 10)
                            {
                                if (tm == 0)
                                {
                                    free2[3] = x;
                                }
                                x = free2[3] + m.sin_r(1f, tm * 16);
                            }

                            if (y >= 9000)
                            {
                                destroy();
                            }
                            //トゲの判定
                            int freerange = -8;
                            int freerange2 = w / 2 + 6;
                            //プレイヤー以外の判定
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (num != i && s.eng.en[i].on != 0 &&
                                    s.eng.en[i].player_have == 0 && s.eng.en[i].type != s.eng.URCHINSHOT &&
                                    s.eng.en[i].fly == 0 &&
                                    s.eng.en[i].type != s.eng.IRONGRASS && s.eng.en[i].type != s.eng.STONE &&
                                    s.eng.en[i].type != s.eng.JUMPMUSHROOM && s.eng.en[i].type != s.eng.SUPERJUMPMUSHROOM &&
                                    s.eng.en[i].type != s.eng.SWITCH3 && s.eng.en[i].type != s.eng.SWITCHON)
                                {
                                    if (s.eng.en[i].x >= x - freerange2 &&
                                        s.eng.en[i].x <= x + freerange2 &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 + freerange + 40 &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 24 + 40)
                                    {
                                        s.eng.en[i].destroy();
                                        //画面外はSEは鳴らさない
                                        if (dx >= -120 && dx <= 760)
                                        {
                                            s.so.se_play(11);
                                        }
                                    }
                                }
                            }
                            // type2 4 is a falling needle (capped at 12). Passing y = 480 releases
                            // the type2 11 needles, and passing 1560 releases the type2 12 ones,
                            // each with a sound once; free[0] stages 1 → 2 → 3 keep each sound
                            // from repeating.
                            if (type2 == 4)
                            {
                                ay += s.gravity;//重力
                                if (ay >= 12)
                                {
                                    ay = 12;
                                }
                                if (y >= 9900)
                                {
                                    destroy();
                                }

                                if (y >= 480 && s.pl.on != 0)
                                {
                                    for (int i = 0; i < s.eng.enemy_max; i++)
                                    {
                                        if (s.eng.en[i].on != 0 &&
                                            s.eng.en[i].type == s.eng.NEEDLEDOWN && s.eng.en[i].type2 == 11)
                                        {
                                            s.eng.en[i].type2 = 2;
                                            s.eng.en[i].fly = 1;
                                        }
                                    }
                                    if (free[0] <= 1)
                                    {
                                        s.so.se_play(48);
                                        free[0] = 2;
                                    }
                                }
                                if (y >= 1560 && s.pl.on != 0)
                                {
                                    for (int i = 0; i < s.eng.enemy_max; i++)
                                    {
                                        if (s.eng.en[i].on != 0 &&
                                            s.eng.en[i].type == s.eng.NEEDLEDOWN && s.eng.en[i].type2 == 12)
                                        {
                                            s.eng.en[i].type2 = 2;
                                            s.eng.en[i].fly = 1;
                                        }
                                    }
                                    if (free[0] == 2)
                                    {
                                        s.so.se_play(48);
                                        free[0] = 3;
                                    }
                                }
                            }

                            // type2 13 makes two jumps, at frames 120 and 244, each with ay = -10.
                            // After the first it drifts right at 2.5 px per frame for 64 frames,
                            // after the second at 3 px per frame.
                            if (type2 == 13)
                            {
                                int jumptm = 120;
                                if (s.pl.on != 0)
                                {
                                    if (tm == jumptm)
                                    {
                                        ay = -10;
                                        fly = 1;
                                        s.so.se_play(0);
                                        free[0] = 1;
                                    }
                                    // fly is cleared 30 frames after the first jump, so it falls
                                    // from then on with collision. The second jump sets fly again
                                    // and nothing clears it.
                                    if (tm == jumptm + 30)
                                    {
                                        fly = 0;
                                    }
                                    if (tm == 124 + 120)
                                    {
                                        ay = -10;
                                        fly = 1;
                                        s.so.se_play(0);
                                        free[0] = 2;
                                    }
                                    if (fly == 1)
                                    {
                                        y += ay;
                                        ay += s.gravity;
                                        if (ay > 10)
                                        {
                                            ay = 10;
                                        }
                                    }
                                }
                                if (tm >= jumptm && tm <= jumptm + 64)
                                {
                                    if (free[0] == 1)
                                    {
                                        x += 2.5f;
                                    }
                                }
                                if (tm >= 124 + 120 && tm <= 124 + 120 + 64)
                                {
                                    if (free[0] == 2)
                                    {
                                        x += 3f;
                                    }
                                }
                            }

                            // type2 21 falls at a fall speed capped by free2[0] (0.5 at first) and
                            // never goes below y = 372. A switch 3 raises the cap to 14.
                            if (type2 == 21)
                            {
                                if (tm == 0)
                                {
                                    free2[0] = 0.5f;
                                }
                                ay += s.gravity;
                                if (ay > free2[0])
                                {
                                    ay = free2[0];
                                }
                                if (y > 372)
                                {
                                    y = 372;
                                }
                            }
                        }

                        //タブ
                        if (type == s.eng.TUB)
                        {
                            // The tub starts falling at 10 px per frame. Once it is above y = -20
                            // with the player off, it is parked at y = 20000, which sends it past
                            // the removal limit at 9000.
                            if (tm == 0)
                            {
                                free[0] = 0;
                                ay = 10;
                            }

                            //プレイヤー登場
                            if (free[0] == 0 && y >= -20)
                            {
                                free[0] = 1;
                                s.so.se_play(48);
                                s.so.se_wait(48, 0);
                            }

                            if (fly == 1)
                            {
                                ay += s.gravity;
                                if (ay > 10)
                                {
                                    ay = 10;
                                }
                                if (y <= -20 && s.pl.on == 0)
                                {
                                    y = 20000;
                                    free[0] = 1;
                                }
                            }

                            if (y >= 9000)
                            {
                                destroy();
                            }
                        }

                        //ロータリー
                        if (type == s.eng.ROTATION)
                        {
                            // On its first frame a rotor places a terrain block at its own centre
                            // (40 px block, so its corner is 20 px up-left, plus a 6 px drop).
                            // type2 47 places block type 10 instead of type 0.
                            if (tm == 0)
                            {
                                if (type2 != 47 && type2 != 56)
                                {
                                    s.eg.blc((int)(x + 0 - 20), (int)(y + 6 - 20), -1, 0);
                                }
                                if (type2 == 47)
                                {
                                    s.eg.blc((int)(x + 0 - 20), (int)(y + 6 - 20), -1, 10);
                                }
                                if (type2 == 56)
                                {
                                    s.eg.blc((int)(x + 0 - 20), (int)(y + 6 - 20), -1, 0);
                                }
                                // Arm length by type2: 120 px by default, 80 for 40/41 (120 in
                                // hard mode), 160 for 1/47/56 in hard mode, 280 for 38. One spike
                                // pair every 40 px, so 120 px gives 3 pairs (6 spikes).
                                int range = 120;
                                if (type2 == 40 || type2 == 41)
                                {
                                    range = 80;
                                    if (s.hardmode == 1)
                                    {
                                        range = 120;
                                    }
                                }
                                if (type2 == 1 || type2 == 47 || type2 == 56)
                                {
                                    if (s.hardmode == 1)
                                    {
                                        range = 160;
                                    }
                                }
                                if (type2 == 38)
                                {
                                    range = 280;
                                }
                                for (int i = 40; i <= range; i += 40)
                                {
                                    for (int j = 0; j < 360; j += 180)
                                    {
                                        s.eng.back();
                                        // Each spike records the rotor's slot (free[0]), its
                                        // radius (free[2]) and its phase, 0 or 180 degrees
                                        // (free[3]).
                                        int num2 = s.eng.enc((int)(x + 40), (int)(y - 0), s.eng.SPLINTERALL, 1);
                                        s.eng.en[num2].free[0] = num;
                                        s.eng.en[num2].free[2] = i;
                                        s.eng.en[num2].free[3] = j;
                                    }
                                }
                            }
                            // Angular speed free2[1] ramps up to a limit: type2 37 → 1.6, 42 and
                            // 48 → 5 degrees per frame, 43 → -3 (turning the other way).
                            if (type2 == 37)
                            {
                                free2[1] += 0.02f;
                                if (free2[1] > 1.6f)
                                {
                                    free2[1] = 1.6f;
                                }
                            }
                            if (type2 == 42)
                            {
                                free2[1] += 0.1f;
                                if (free2[1] > 5f)
                                {
                                    free2[1] = 5f;
                                }
                            }
                            if (type2 == 43)
                            {
                                free2[1] -= 0.1f;
                                if (free2[1] < -3f)
                                {
                                    free2[1] = -3f;
                                }
                            }
                            if (type2 == 48)
                            {
                                free2[1] += 0.1f;
                                if (free2[1] > 5f)
                                {
                                    free2[1] = 5f;
                                }
                            }
                            // free2[0] is the rotor angle in degrees, read each frame by its
                            // spikes; it is never wrapped.
                            free2[0] += free2[1];//角度
                        }

                        //スプリンターアル
                        if (type == s.eng.SPLINTERALL)
                        {
                            // On its first frame a spike stores its rotor's centre. The orbit is
                            // centred there, so it does not follow the rotor if the rotor moves.
                            if (tm == 0)
                            {
                                free2[0] = s.eng.en[free[0]].x;
                                free2[1] = s.eng.en[free[0]].y;
                            }

                            //回転
                            if (type2 >= 1 && type2 <= 9)
                            {
                                int r;
                                float th;
                                r = free[2];
                                th = s.eng.en[free[0]].free2[0] + free[3];

                                //本体の位置に従う
                                if (s.eng.en[free[0]].on != 0)
                                {
                                    x = free2[0] + m.cos_r(r, th);
                                    y = free2[1] + m.sin_r(r, th);
                                }
                            }
                            if (type2 == 21)
                            {
                                ay += s.gravity;
                                if (ay >= 10)
                                {
                                    ay = 10;
                                }
                            }
                            // type2 23/25 move up/down starting at 5.3 px per frame, slowing by
                            // 0.1 per frame to rest after 53 frames (about 140 px).
                            if (type2 == 23)
                            {
                                if (tm <= 1)
                                {
                                    ay = -5.3f;
                                }
                                if (tm <= 180)
                                {
                                    y += ay;
                                    ay += 0.1f;
                                    if (ay >= 0)
                                    {
                                        ay = 0;
                                    }
                                }
                            }
                            if (type2 == 25)
                            {
                                if (tm <= 1)
                                {
                                    ay = 5.3f;
                                }
                                if (tm <= 180)
                                {
                                    y += ay;
                                    ay -= 0.1f;
                                    if (ay <= 0)
                                    {
                                        ay = 0;
                                    }
                                }
                            }
                            //前進して止まる
                            float sp = 3;
                            if (s.hardmode == 0)
                            {
                                sp = 2.7f;
                            }
                            if (type2 == 27)
                            {
                                if (tm <= 1)
                                {
                                    ay = -sp;
                                }
                                if (tm <= 180)
                                {
                                    y += ay;
                                    ay += 0.08f;
                                    if (ay >= 0)
                                    {
                                        ay = 0;
                                    }
                                }
                            }
                            if (type2 == 29)
                            {
                                if (tm <= 1)
                                {
                                    ay = sp;
                                }
                                if (tm <= 180)
                                {
                                    y += ay;
                                    ay -= 0.08f;
                                    if (ay <= 0)
                                    {
                                        ay = 0;
                                    }
                                }
                            }
                            // type2 30/31 scroll down/up at 1.2 px per frame, wrapping between y =
                            // -40 and 520. type2 32 rises faster and faster, up to 3.6 px per
                            // frame, and wraps to the bottom. It only changes ay here; the motion
                            // comes from elsewhere.
                            float sp2 = 1.2f;
                            if (type2 == 30)
                            {
                                y += sp2;
                                if (y >= 480 + 40)
                                {
                                    y = -40;
                                }
                            }
                            if (type2 == 31)
                            {
                                y -= sp2;
                                if (y <= -40)
                                {
                                    y = 480 + 40;
                                }
                            }
                            if (type2 == 32)
                            {
                                if (tm <= 1)
                                {
                                    ay = -sp2;
                                }
                                ay -= 0.1f;
                                if (ay < -sp2 * 3)
                                {
                                    ay = -sp2 * 3;
                                }
                                if (y <= -40)
                                {
                                    y = 480 + 40;
                                }
                            }
                            //ボス1
                            if (type2 == 50)
                            {
                                if (x <= 640 + 40)
                                {
                                    if (s.hardmode == 0)
                                    {
                                        x += 0.8f;
                                    }
                                    if (s.hardmode == 1)
                                    {
                                        x += 0.9f;
                                    }
                                }
                                if (x - 80 > s.pl.x  && s.pl.y >= 520 - 210 &&
                                    s.pl.on == 1)//撃破時は無効
                                {
                                    type2 = 52;
                                    tm = 0;
                                    if (y <= 1)
                                    {
                                        s.ac.AchievementOpen(27);
                                    }
                                }
                            }
                            // The retreat accelerates left by 0.04 per frame to 3 px per frame.
                            if (type2 == 52)
                            {
                                if (tm == 0)
                                {
                                    ax = 0;
                                }
                                ax -= 0.04f;
                                if (ax < -3)
                                {
                                    ax = -3;
                                }
                                x += ax;
                            }

                            if (type2 == 80 && tm <= 10)
                            {
                                x += 4;
                            }
                            // type2 83 moves left from 5.2 px per frame, slowing to a stop within
                            // 52 frames.
                            if (type2 == 83)
                            {
                                if (tm <= 1)
                                {
                                    ax = -5.2f;
                                }
                                if (tm <= 120)
                                {
                                    x += ax;
                                    ax += 0.1f;
                                    if (ax >= 0)
                                    {
                                        ax = 0;
                                    }
                                }
                            }

                            //感電
                            int freerange = -4;
                            int freerange2 = 0;
                            if (dx >= -80 && dx <= 720)
                            {
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (num != i && s.eng.en[i].on != 0 &&
                                        s.eng.en[i].player_have == 0 &&
                                        (s.eng.en[i].type == s.eng.ZIEN ||
                                         s.eng.en[i].type == s.eng.YOUKAN ||
                                         s.eng.en[i].type == s.eng.RAMMING))
                                    {
                                        if (s.eng.en[i].x + s.eng.en[i].w / 2 + freerange >= x - w / 2 &&
                                            s.eng.en[i].x - s.eng.en[i].w / 2 - freerange <= x + w / 2 &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 + freerange2 >= y - h / 2 &&
                                            s.eng.en[i].y - s.eng.en[i].h / 2 - freerange2 <= y + h / 2 + 5)
                                        {
                                            s.so.se_play(11);
                                            s.eng.en[i].destroy();
                                        }
                                    }
                                }
                            }

                            // type2 87 is a bouncing spike: random speed 2.4 ± 1.6 and bounce
                            // -13.4 ± 3.2, fixed at spawn. Every landing lifts it 16 px so the
                            // bounce can take effect.
                            if (type2 == 87)
                            {
                                if (tm == 0)
                                {
                                    free[0] = 1;
                                    free2[0] = 2.4f + m.rand2(1.6f);
                                    free2[1] = -13.4f + m.rand2(3.2f);
                                }
                                x += free2[0] * inversion;
                                fly = 0;
                                //跳ね
                                if (earthflag == 1)
                                {
                                    y -= 16f;
                                    ay = free2[1];
                                }
                            }
                        }

                        //真・スプリンターアル
                        if (type == s.eng.BSPLINTERALL)
                        {
                            // The true spike falls apart after 1000 frames.
                            if (tm >= 1000)
                            {
                                destroy();
                            }

                            // type2 0/2 hop along at 2.4 px per frame, with bounce -9 (-11 for
                            // type2 2). type2 1 slides flat at 5.6 px per frame.
                            if (type2 == 0 || type2 == 2)
                            {
                                x += 2.4f * inversion;
                                if (earthflag == 1)
                                {
                                    y -= 16f;
                                    ay = -9;
                                    if (type2 == 2)
                                    {
                                        ay = -11;
                                    }
                                }
                            }
                            if (type2 == 1)
                            {
                                x += 5.6f * inversion;
                            }
                        }

                        //アイテム
                        if (type == s.eng.ITEM1)
                        {
                            //プレイヤーの取得判定
                            int freerange = 4;
                            int freerange2 = 8;
                            if (s.pl.x + s.pl.w / 2 + freerange >= x - w / 2 &&
                                s.pl.x - s.pl.w / 2 - freerange <= x + w / 2 &&
                                s.pl.y + s.pl.h / 2 + freerange2 >= y - h / 2 &&
                                s.pl.y - s.pl.h / 2 - freerange2 <= y + h / 2)
                            {
                                s.so.se_play(63);
                                s.so.se_wait(63, 1);
                                destroy();
                            }
                        }

                        if (type == s.eng.ITEM2)
                        {
                            // A jewel already collected, or any jewel in hard mode, is switched
                            // off on its first frame.
                            if (tm == 0)
                            {
                                if (s.jewel[type2] == 1 || s.hardmode == 1)
                                {
                                    on = 0;
                                }
                            }

                            //プレイヤーの取得判定
                            int freerange = 4;
                            int freerange2 = 8;
                            if (s.pl.x + s.pl.w / 2 + freerange >= x - w / 2 &&
                                s.pl.x - s.pl.w / 2 - freerange <= x + w / 2 &&
                                s.pl.y + s.pl.h / 2 + freerange2 >= y - h / 2 &&
                                s.pl.y - s.pl.h / 2 - freerange2 <= y + h / 2)
                            {
                                s.so.se_play(63);
                                destroy();

                                // The jewel slot is indexed by type2. The achievement needs 7 of
                                // the first 8 slots.
                                s.jewel[type2] = 1;

                                //実績開放
                                int cnt = 0;
                                for (int i = 0; i < 8; i++)
                                {
                                    if (s.jewel[i] == 1)
                                    {
                                        cnt++;
                                    }
                                }
                                if (cnt >= 7)
                                {
                                    s.ac.AchievementOpen(2);
                                }
                            }
                        }

                        //鉄球
                        if (type == s.eng.IRONBALL)
                        {
                            //初期設定
                            if (tm == 0)
                            {
                                free[0] = 0;
                                free[1] = 0;
                            }

                            // Being carried re-arms the bounce, so the ball gives one small hop
                            // (ay = -5) on its first landing after being dropped.
                            if (player_have == 1)
                            {
                                free[1] = 0;
                            }

                            if (free[1] == 0 && earthflag != 0 && player_have == 0)
                            {
                                free[1] = 1;
                                ay = -5;
                                s.so.se_play(62);
                            }

                            // Once it has hit the boss, the ball flies on its own arc at two
                            // thirds of gravity.
                            if (fly == 1)
                            {
                                y += ay;
                                ay += s.gravity * 2 / 3;
                            }

                            // Until it has hit the boss, the ball is kept 20 px inside the left
                            // and right edges of a 640 px screen.
                            if (free[0] == 0)
                            {
                                int freerange = 20;
                                if (x < freerange)
                                {
                                    x = freerange;
                                }
                                if (x > 640 - freerange)
                                {
                                    x = 640 - freerange;
                                }
                            }

                            // Only a falling, uncarried ball hurts the boss: one hit point each,
                            // after which it can no longer be picked up. The boss is put into its
                            // hit state (free[1] = 99, timer restarted through -1).
                            if (free[0] == 0 && earthflag == 0 && player_have == 0)
                            {
                                int freerange = -4;
                                int freerange2 = -4;
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (num != i && s.eng.en[i].on != 0 &&
                                        s.eng.en[i].type == s.eng.BOSS1 &&
                                        s.eng.en[i].x + s.eng.en[i].w / 2 + freerange >= x - w / 2 &&
                                        s.eng.en[i].x - s.eng.en[i].w / 2 - freerange <= x + w / 2 &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 + freerange2 >= y - h / 2 &&
                                        s.eng.en[i].y - s.eng.en[i].h / 2 - freerange2 <= y + h / 2)
                                    {
                                        free[0] = 1;
                                        s.so.se_play(61);
                                        fly = 1;
                                        ay = -4;
                                        have_ok = 0;
                                        s.eng.en[i].hp -= 1;
                                        s.eng.en[i].free[1] = 99;
                                        s.eng.en[i].free[0] = -1;
                                    }
                                }
                            }
                        }

                        //ウォーターフロー
                        if (type == s.eng.WATERFLOW)
                        {
                            // A strength of 0 means "not set", so it defaults to 0.16 per frame.
                            // free[0] chooses the push: 0 up, 1 down, 2 left, 3 right.
                            if (free2[0] == 0)
                            {
                                free2[0] = 0.16f;
                            }
                            //プレイヤーの検知
                            int freerange = 4;
                            int freerange2 = 8;
                            if (s.pl.x + s.pl.w / 2 + freerange >= x - w / 2 &&
                                s.pl.x - s.pl.w / 2 - freerange <= x + w / 2 &&
                                s.pl.y + s.pl.h / 2 + freerange2 >= y - h / 2 &&
                                s.pl.y - s.pl.h / 2 - freerange2 <= y + h / 2)
                            {
                                if (free[0] == 0)
                                {
                                    s.pl.ay -= free2[0];
                                }
                                if (free[0] == 1)
                                {
                                    s.pl.ay += free2[0];
                                }
                                if (free[0] == 2)
                                {
                                    s.pl.ax -= free2[0];
                                }
                                if (free[0] == 3)
                                {
                                    s.pl.ax += free2[0];
                                }
                            }
                            //フィッシュの検知
                            if (dx >= -80 && dx <= 720)
                            {
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (num != i && s.eng.en[i].on != 0 &&
                                        s.eng.en[i].traptype == 0 &&
                                        s.eng.en[i].type == s.eng.FISH)
                                    {
                                        if (s.eng.en[i].x + s.eng.en[i].w / 2 + freerange >= x - w / 2 &&
                                            s.eng.en[i].x - s.eng.en[i].w / 2 - freerange <= x + w / 2 &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 + freerange2 >= y - h / 2 &&
                                            s.eng.en[i].y - s.eng.en[i].h / 2 - freerange2 <= y + h / 2)
                                        {
                                            if (free[0] == 0)
                                            {
                                                s.eng.en[i].free2[1] -= free2[0];
                                            }
                                            if (free[0] == 1)
                                            {
                                                s.eng.en[i].free2[1] += free2[0];
                                            }
                                            if (free[0] == 2)
                                            {
                                                s.eng.en[i].x -= free2[0];
                                            }
                                            if (free[0] == 3)
                                            {
                                                s.eng.en[i].x += free2[0];
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //シャキンバー
                        if (type == s.eng.SYAKIN)
                        {
                            // The bar's free2[0] starts at 0.48 and, once a ZIEN has been cut,
                            // grows by 0.08 per frame to 1.
                            if (tm <= 1)
                            {
                                free2[0] = 0.48f;
                            }
                            //ジエンキー遮断
                            int freerange = 30;
                            int freerange2 = -8;
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (num != i && s.eng.en[i].on != 0 &&
                                    s.eng.en[i].player_have == 0 && s.eng.en[i].type == s.eng.ZIEN &&
                                    s.eng.en[i].x >= x - freerange &&
                                    s.eng.en[i].x <= x + freerange &&
                                    s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 + freerange2 &&
                                    s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 48)
                                {
                                    s.eng.en[i].destroy();
                                    s.so.se_play(24);
                                    free[0] = 1;
                                }
                            }
                            if (free[0] == 1)
                            {
                                free2[0] += 0.08f;
                                if (free2[0] > 1)
                                {
                                    free2[0] = 1;
                                }
                            }
                        }

                        //スプリンクラー
                        if (type == s.eng.SPRINKLER)
                        {
                            //水垂れエフェクト
                            if (tm % 3 == 0)
                            {
                                int num2 = s.efg.efc((int)x, (int)(y - 10), s.efg.WATER1, 0);
                                s.efg.ef[num2].layer = 2;
                            }

                            //上昇中のプレイヤーを浮かせる
                            int ceilingh = 280;
                            int ceilingw = 28;
                            if (s.hardmode == 1)
                            {
                                ceilingh = 240;
                            }
                            if (player_have != 1 &&
                                s.pl.x >= x - ceilingw &&
                                s.pl.x <= x + ceilingw &&
                                s.pl.y >= y - ceilingh &&
                                s.pl.y <= y)
                            {
                                s.pl.ay -= 0.5f;
                                s.pl.jumpflag = 1;
                            }

                            //プレイヤー以外の判定
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                // Other standing, non-trap objects up to 90 px tall are lifted the
                                // same way; save flags are not.
                                if (num != i && s.eng.en[i].on != 0 &&
                                    s.eng.en[i].fly == 0 && s.eng.en[i].traptype == 0 && s.eng.en[i].h <= 90 && s.eng.en[i].type != s.eng.SAVEFLAG &&
                                    s.eng.en[i].x >= x - ceilingw &&
                                    s.eng.en[i].x <= x + ceilingw &&
                                    s.eng.en[i].y >= y - ceilingh &&
                                    s.eng.en[i].y <= y)
                                {
                                    s.eng.en[i].ay -= 0.5f;
                                }
                            }
                        }
                        //ジャンプキノコ
                        if (type == s.eng.JUMPMUSHROOM || type == s.eng.SUPERJUMPMUSHROOM)
                        {
                            // free[0] is a 12-frame bounce animation counter, restarted on every
                            // bounce.
                            if (free[0] >= 1)
                            {
                                free[0]++;
                                if (free[0] >= 12)
                                {
                                    free[0] = 0;
                                }
                            }

                            //画面内のものを跳ねさせる
                            if (dx >= -180 && dx <= 820)
                            {
                                //プレイヤーの検知
                                int freerange = 36;
                                // A super mushroom only launches a player who is falling or still;
                                // a plain mushroom also launches a player who is rising.
                                if (s.pl.ay >= 0 || type == s.eng.JUMPMUSHROOM)
                                {
                                    if (s.pl.x >= x - freerange && s.pl.x <= x + freerange &&
                                        s.pl.y + s.pl.h / 2 >= y - h / 2 && s.pl.y + s.pl.h / 2 <= y - h / 2 + 24)
                                    {
                                        // Launch: -11.4, or -24 for the super mushroom, given to
                                        // anything whose feet are within 24 px below the cap and
                                        // within ±36 px.
                                        s.pl.ay = -11.4f;
                                        s.so.se_play(60);
                                        free[0] = 1;
                                        if (type == s.eng.SUPERJUMPMUSHROOM)
                                        {
                                            s.pl.ay = -24f;
                                        }
                                    }
                                }

                                //プレイヤー以外の判定
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (num != i && s.eng.en[i].on != 0)
                                    {
                                        int flag = 1;

                                        //感知されないもの
                                        if (s.eng.en[i].type == s.eng.LADDER || //梯子
                                            s.eng.en[i].traptype != 0)//トラップ全般
                                        {
                                            flag = 0;
                                        }
                                        if (s.eng.en[i].type == s.eng.HOTSPRINGS || s.eng.en[i].type == s.eng.HOTSPRINGS2)
                                        {
                                            flag = 0;
                                        }

                                        if (flag == 1 &&
                                            s.eng.en[i].x >= x - freerange &&
                                            s.eng.en[i].x <= x + freerange &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 24)
                                        {
                                            free[0] = 1;
                                            s.eng.en[i].ay = -11.4f;
                                            s.so.se_play(60);
                                            if (type == s.eng.SUPERJUMPMUSHROOM)
                                            {
                                                s.eng.en[i].ay = -24f;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //アイアングラス
                        if (type == s.eng.IRONGRASS)
                        {
                            // Iron grass destroys ZIEN, killer flowers and the first cannon bullet
                            // type when their feet are within ±30 px and between 8 px above and 48
                            // px below its top.
                            int freerange = 30;
                            int freerange2 = -8;
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (num != i && s.eng.en[i].on != 0 &&
                                    s.eng.en[i].player_have == 0 &&
                                    (s.eng.en[i].type == s.eng.ZIEN ||
                                     s.eng.en[i].type == s.eng.KILLERFLOWER ||
                                     s.eng.en[i].type == s.eng.CANNONBULLET))
                                {
                                    if (s.eng.en[i].x >= x - freerange &&
                                        s.eng.en[i].x <= x + freerange &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 + freerange2 &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 48)
                                    {
                                        s.eng.en[i].destroy();
                                        //画面外はSEは鳴らさない
                                        if (dx >= -120 && dx <= 760)
                                        {
                                            s.so.se_play(11);
                                        }
                                    }
                                }
                            }
                        }

                        //風車2
                        if (type == s.eng.WINDMILL2)
                        {
                            //初期設定
                            if (tm == 0)
                            {
                                ay = 0;
                            }
                            // type2 2 falls; type2 3 is thrown up-right (ay -8, 4 px per frame).
                            // Both are removed 1640 px below the top of the view.
                            if (type2 == 2)
                            {
                                fly = 1;
                                ay += s.gravity;
                                y += ay;
                                if (dy >= 1640)
                                {
                                    destroy();
                                }
                            }
                            if (type2 == 3)
                            {
                                if (tm <= 1)
                                {
                                    // tm is jumped to 2 so the launch runs only once.
                                    tm = 2;
                                    ay = -8;
                                    s.so.se_play(48);
                                }
                                fly = 1;

                                ay += s.gravity;
                                x += 4;
                                y += ay;
                                if (dy >= 1640)
                                {
                                    destroy();
                                }
                            }
                        }

                        //イグルー
                        if (type == s.eng.IGLOO)
                        {
                            //空中へ
                            if (free[0] == 1)
                            {
                                s.so.se_play(48);

                                ay = -9;
                                free[0] = 2;

                                int num2 = s.eng.enc((int)x, (int)y, s.eng.FROG, 50);
                                s.eng.en[num2].ay = 0;
                            }
                            if (free[0] == 2)
                            {
                                ay += s.gravity / 3;
                                y += ay;
                                if (y <= -280 - 0)
                                {
                                    destroy();
                                }
                            }
                        }

                        //ワープボックス
                        if (type == s.eng.WARPBOX && type2 == 3)
                        {
                            //制限数内なら延々と出す
                            int num2 = 0;
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (s.eng.en[i].on != 0)
                                {
                                    num2++;
                                }
                            }
                            int freerange = 64;
                            int freerange2 = 120;
                            if (num2 <= freerange && dx >= -80 && dx <= 720 && tm >= freerange2)
                            {
                                tm = 0;
                                int type3 = s.eng.ZIEN;
                                if (free[0] % 3 == 2)
                                {
                                    type3 = s.eng.KILLERFLOWER;
                                }
                                int num3 = s.eng.enc((int)(x - 10), (int)(y - 20), type3, 2);
                                s.eng.en[num3].ay = -8;
                                free[0]++;
                                s.so.se_play(15);
                            }
                        }

                        //コールドタンク
                        if (type == s.eng.COLDTANK)
                        {
                            // free[0] is the cooldown after a freeze (180 frames), free[1] marks
                            // that this type2 1 tank has already been used once. Other tanks clear
                            // it every frame, so they can be used again.
                            if (tm == 0)
                            {
                                free[0] = 0;
                            }

                            if (type2 != 1)
                            {
                                free[1] = 0;
                            }

                            int flag = 0;

                            //プレイヤー飛び乗り判定
                            int freerange = 36;
                            // The player bounces off the top only while falling (ay > 0), with ay
                            // = -8.4.
                            if (s.pl.ay > 0 &&
                                s.pl.x >= x - freerange &&
                                s.pl.x <= x + freerange &&
                                s.pl.y + s.pl.h / 2 >= y - h / 2 &&
                                s.pl.y + s.pl.h / 2 <= y - h / 2 + 24)
                            {
                                s.pl.ay = -8.4f;
                                flag = 1;
                            }
                            //飛び乗り判定
                            int freerange2 = 27;
                            // Any other object on the top is bounced with ay = -7, without
                            // filtering by type.
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (num != i && s.eng.en[i].on != 0)
                                {
                                    int flag2 = 1;

                                    if (flag2 == 1 &&
                                        s.eng.en[i].x >= x - freerange2 &&
                                        s.eng.en[i].x <= x + freerange2 &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 24)
                                    {
                                        flag = 1;
                                        s.eng.en[i].ay = -7;
                                    }
                                }
                            }
                            if (flag == 1)
                            {
                                // Stomping triggers a freeze of every ice water whose left edge is
                                // within ±120 px: 200 frames, or 240 for type2 1. It only fires
                                // again after the 180-frame cooldown.
                                if (type2 != 4)
                                {
                                    // A used type2 1 tank only plays the sound; its free[1] is not
                                    // cleared, so it never freezes again.
                                    if (free[1] == 1)
                                    {
                                        s.so.se_play(67);
                                    }
                                    if (free[0] == 0 && free[1] == 0)
                                    {
                                        free[0] = 1;
                                        s.so.se_play(66);

                                        for (int i = 0; i < s.eng.enemy_max; i++)
                                        {
                                            if (num != i && s.eng.en[i].on != 0 &&
                                                s.eng.en[i].type == s.eng.ICEWATER)
                                            {
                                                int freerange3 = 120;

                                                if (s.eng.en[i].x - s.eng.en[i].w / 2 >= x - freerange3 &&
                                                    s.eng.en[i].x - s.eng.en[i].w / 2 <= x + freerange3)
                                                {
                                                    s.eng.en[i].free[0] = 200;
                                                    if (type2 == 1)
                                                    {
                                                        s.eng.en[i].free[0] = 240;
                                                    }
                                                    s.eng.en[i].free[1] = 60;
                                                }
                                            }
                                        }

                                        free[1] = 1;
                                    }
                                }
                                else
                                {
                                    //爆破範囲
                                    int bombrange = 80;
                                    //破壊
                                    destroy();
                                    s.so.se_play(43);
                                    s.efg.efc((int)x, (int)y, s.efg.EXPLODE, 1);
                                    for (int i = 0; i < s.eng.enemy_max; i++)
                                    {
                                        if (s.eng.en[i].on != 0)
                                        {
                                            //ボムの座標
                                            int x2 = (int)x;
                                            int y2 = (int)y;
                                            int w2 = bombrange;
                                            //敵の座標
                                            int x3 = (int)s.eng.en[i].x;
                                            int y3 = (int)s.eng.en[i].y;
                                            int freerange3 = 1;
                                            int flag2 = 1;
                                            if (s.eng.en[i].type == s.eng.ICEWATER)
                                            {
                                                flag2 = 0;
                                            }

                                            if (flag2 == 1 &&
                                                m.pow2(x3 - x2) + m.pow2(y3 - y2) <= m.pow2(freerange3 + w2))
                                            {
                                                s.eng.en[i].explode_break(40);
                                            }
                                        }
                                    }

                                    //プレイヤーもダメージ
                                    if (s.pl.on != 0)
                                    {
                                        int x2 = (int)x;
                                        int y2 = (int)y;
                                        int w2 = bombrange;
                                        int x3 = (int)s.pl.x;
                                        int y3 = (int)s.pl.y;
                                        int freerange3 = 1;
                                        if (m.pow2(x3 - x2) + m.pow2(y3 - y2) <= m.pow2(freerange3 + w2))
                                        {
                                            if (x2 > x3)
                                            {
                                                s.pl.outpattern = 14;
                                            }
                                            else
                                            {
                                                s.pl.outpattern = 15;
                                            }
                                            s.ac.AchievementOpen(12);
                                            s.pl.damage();
                                        }
                                    }
                                }
                            }

                            if (free[0] >= 1)
                            {
                                free[0]++;
                                if (free[0] >= 180)
                                {
                                    free[0] = 0;
                                }
                            }

                            //エフェクト
                            if (free[0] >= 1 && free[0] <= 60)
                            {
                                if (free[0] % 4 == 0)
                                {
                                    int num2 = s.efg.efc((int)x, (int)y, s.efg.SNOW, 10);
                                    s.efg.ef[num2].layer = 4;
                                }
                            }
                        }

                        //スイッチ1
                        if (type == s.eng.SWITCH1)
                        {
                            //プレイヤー飛び乗り判定
                            int freerange = 36;
                            // Stomping the switch (player falling onto the top 24 px) sets the
                            // stage-wide switch flag once, shrinks the switch to 24 px and turns
                            // it into a pressed switch.
                            if (s.pl.ay > 0 &&
                                s.pl.x >= x - freerange &&
                                s.pl.x <= x + freerange &&
                                s.pl.y + s.pl.h / 2 >= y - h / 2 &&
                                s.pl.y + s.pl.h / 2 <= y - h / 2 + 24)
                            {
                                s.pl.ay = -8;
                                // The player is snapped 50 px above the switch centre, so it
                                // cannot sink into the switch, which has just become smaller.
                                s.pl.y = y - 50;
                                if (s.st.switch_on == 0)
                                {
                                    s.so.se_play(64);
                                    s.st.switch_on = 1;
                                    h = 24;
                                    type = s.eng.SWITCHON;
                                }
                            }
                            //画面内なら飛び乗り判定、ほかのスイッチを踏んだ時の誘発判定
                            if (dx >= -640 && dx <= 640)
                            {
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (num != i && s.eng.en[i].on != 0)
                                    {
                                        //地上にあるやつ
                                        if (s.eng.en[i].earthflag == 1)
                                        {
                                            int freerange2 = 50;
                                            int freerange3 = 40;
                                            if (s.eng.en[i].ay > 0 &&
                                                s.eng.en[i].x >= x - freerange2 &&
                                                s.eng.en[i].x <= x + freerange2 &&
                                                s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 - freerange3 &&
                                                s.eng.en[i].y + s.eng.en[i].h / 2 <= y + h / 2 + freerange3)
                                            {
                                                s.eng.en[i].ay = -7;
                                            }
                                        }

                                        //踏んだら誘発
                                        freerange = 44;
                                        if (s.eng.en[i].x >= x - freerange &&
                                            s.eng.en[i].x <= x + freerange &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 24)
                                        {
                                            s.eng.en[i].ay = -6;
                                            if (s.st.switch_on == 0)
                                            {
                                                s.so.se_play(64);
                                                s.st.switch_on = 1;
                                                type = s.eng.SWITCHON;
                                                h = 24;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        //スイッチ2
                        if (type == s.eng.SWITCH2)
                        {
                            if (tm == 0)
                            {
                                free[0] = 0;
                            }

                            //プレイヤー飛び乗り判定
                            int flag = 0;
                            int freerange = 36;
                            if (s.pl.ay > 0 &&
                                s.pl.x >= x - freerange &&
                                s.pl.x <= x + freerange &&
                                s.pl.y + s.pl.h / 2 >= y - h / 2 &&
                                s.pl.y + s.pl.h / 2 <= y - h / 2 + 24)
                            {
                                s.pl.y = y - 50;
                                s.pl.ay = -8;
                                //誘発
                                flag = 1;
                            }
                            //画面内なら飛び乗り判定
                            if (dx >= -640 && dx <= 640)
                            {
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (num != i && s.eng.en[i].on != 0)
                                    {
                                        //踏んだら誘発
                                        freerange = 44;
                                        if (s.eng.en[i].x >= x - freerange &&
                                            s.eng.en[i].x <= x + freerange &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 24)
                                        {
                                            s.eng.en[i].y = y - 50;
                                            s.eng.en[i].ay = -8;
                                            //誘発
                                            flag = 1;
                                        }
                                    }
                                }
                            }

                            if (flag == 1)
                            {
                                free[0]++;
                                //落ちる前の警告
                                if (free[0] == 1)
                                {
                                    s.so.se_play(65);
                                    for (int i = 0; i < s.eg.earth_max; i++)
                                    {
                                        if (s.eg.ea[i].on != 0 &&
                                            s.eg.ea[i].type2 == 2)
                                        {
                                            s.eg.ea[i].lift_sp = -2;
                                        }
                                    }
                                }
                                //落ちる
                                if (free[0] == 2)
                                {
                                    s.so.se_play(65);
                                    for (int i = 0; i < s.eg.earth_max; i++)
                                    {
                                        if (s.eg.ea[i].on != 0 &&
                                            s.eg.ea[i].type2 == 2)
                                        {
                                            s.eg.ea[i].lift_sp = 0;
                                        }
                                    }
                                }
                                //スイッチ消える
                                if (free[0] == 3)
                                {
                                    s.so.se_play(92);
                                    free[0] = 4;
                                    blockflag = 1;
                                }
                            }
                        }
                        //スイッチ3
                        if (type == s.eng.SWITCH3)
                        {
                            if (tm == 0)
                            {
                                free[0] = 0;
                            }

                            //プレイヤー飛び乗り判定
                            int flag = 0;
                            int freerange = 36;
                            if (s.pl.ay > 0 &&
                                s.pl.x >= x - freerange &&
                                s.pl.x <= x + freerange &&
                                s.pl.y + s.pl.h / 2 >= y - h / 2 &&
                                s.pl.y + s.pl.h / 2 <= y - h / 2 + 24)
                            {
                                s.pl.y = y - 50;
                                s.pl.ay = -2;
                                s.so.se_play(64);
                                //誘発
                                flag = 1;
                            }

                            if (flag == 1)
                            {
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.ROTATION &&
                                        s.eng.en[i].type2 == 40)
                                    {
                                        s.eng.en[i].type2 = 42;
                                    }
                                }
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.ROTATION &&
                                        s.eng.en[i].type2 == 38)
                                    {
                                        s.eng.en[i].type2 = 37;
                                    }
                                }
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.NEEDLEDOWN && s.eng.en[i].type2 == 21)
                                    {
                                        s.eng.en[i].free2[0] = 14;
                                    }
                                }

                                type = s.eng.SWITCHON;
                            }
                        }

                        //梯子
                        if (type == s.eng.LADDER)
                        {
                            // The ladder's box is shrunk by 20 px per side horizontally and
                            // widened by 4 px vertically; its height is forced to 160.
                            int freerange = -20;
                            int freerange2 = 4;
                            if (tm == 0)
                            {
                                h = 160;
                            }

                            if (s.pl.player_have == 0)
                            {
                                if (type2 <= 1 ||
                                    type2 == 3)
                                {
                                    if (s.pl.x + s.pl.w / 2 + freerange >= x - w / 2 &&
                                        s.pl.x - s.pl.w / 2 - freerange <= x + w / 2 &&
                                        s.pl.y + s.pl.h / 2 + freerange2 >= y - h / 2 &&
                                        s.pl.y - s.pl.h / 2 - freerange2 <= y + h / 2)
                                    {
                                        s.pl.type = s.pl.LADDER;//梯子
                                        s.pl.ax = 0;
                                        s.pl.ay = 0;
                                        s.pl.jumpframe = 100;
                                        s.so.se_play(46);

                                        // type2 1 (and 3) falls once touched. type2 1 also drops a
                                        // 320 px wide downward needle from y = -60.
                                        if (type2 == 1)
                                        {
                                            type2 = 2;
                                            ay = 0;

                                            int num2 = s.eng.enc((int)(x - 0), -60, s.eng.NEEDLEDOWN, 0);
                                            s.eng.en[num2].w = 320;
                                            s.eng.en[num2].fly = 0;
                                        }
                                        if (type2 == 3)
                                        {
                                            type2 = 2;
                                            ay = 0;
                                        }
                                    }
                                }
                            }

                            // A falling ladder moves with its own gravity, capped at 6.
                            if (type2 == 2)
                            {
                                y += ay;
                                ay += s.gravity;//重力
                                if (ay >= 6)
                                {
                                    ay = 6;
                                }
                            }
                        }

                        //セーブフラグ
                        if (type == s.eng.SAVEFLAG)
                        {
                            int freerange = 24;
                            // Save flags only ever move forward: touching one saves only if its
                            // number (type2) is higher than the last one saved.
                            if (s.save_flag < type2 &&
                                s.pl.x >= x - freerange &&
                                s.pl.x <= x + freerange &&
                                s.pl.y + s.pl.h / 2 >= y - h / 2 &&
                                s.pl.y - s.pl.h / 2 <= y + h / 2)
                            {
                                s.save_x = (int)(x);
                                s.save_y = (int)(y);
                                s.save_flag = type2;
                                s.wrap_x = 0;
                                s.so.se_play(42);
                                s.efg.efc((int)x, (int)(y - 10), s.efg.SAVEPOINT, 0);
                            }
                        }

                        //ゴールフラグ
                        if (type == s.eng.GOALFLAG)
                        {
                            if (tm == 0)
                            {
                                free[0] = 0;
                            }

                            int freerange = 24;
                            // Touching the flag (type2 0) starts the player's goal timer at 0.
                            // goaltm < 0 is taken to mean "not reached".
                            if (type2 == 0 &&
                                s.pl.x >= x - freerange && s.pl.x <= x + freerange &&
                                s.pl.y + s.pl.h / 2 >= y - h / 2 && s.pl.y - s.pl.h / 2 <= y + h / 2)
                            {
                                type2 = 1;
                                s.pl.goaltm = 0;
                            }
                            if (s.pl.goaltm >= 0)
                            {
                                free[0]++;
                                // The goal sound plays on the first counted frame only, and not
                                // during autoplay.
                                if (free[0] == 1 && s.pl.autoplay == 0)
                                {
                                    s.so.se_play(42);
                                }
                            }
                        }
                        //フェイクフラグ
                        if (type == s.eng.FAKEFLAG)
                        {
                            int freerange = 90;
                            int freerange2 = 60;
                            // The fake flag runs away left at 3 px per frame, starting 10 frames
                            // after the player gets within 90 px to its left to 30 px to its
                            // right.
                            if (type2 == 0 &&
                                s.pl.x >= x - freerange - freerange2 &&
                                s.pl.x <= x + freerange - freerange2)
                            {
                                type2 = 1;
                                tm = 0;
                                inversion = -1;
                            }

                            if (type2 == 1 && tm >= 10)
                            {
                                x += 3 * inversion;
                            }
                        }

                        //爆弾2
                        if (type == s.eng.BOMB2 || type == s.eng.BREAKSPRINKLER)
                        {
                            if (tm == 0)
                            {
                                free[0] = 0;
                                free[1] = 0;
                                free[2] = 0;
                            }
                            // free[0] marks that the bomb has been carried; once dropped, it
                            // explodes on touching something while flying (flydecision).
                            if (player_have == 1)
                            {
                                fly = 1;
                                free[0] = 1;
                            }

                            //踏まれた
                            int range = 24;
                            // Being stepped on (player's feet within the top 24 px, ±24 px, not
                            // rising) also sets it off.
                            if (s.pl.ay >= 0 &&
                                s.pl.x >= x - range &&
                                s.pl.x <= x + range &&
                                s.pl.y + s.pl.h / 2 >= y - h / 2 &&
                                s.pl.y + s.pl.h / 2 <= y - h / 2 + 24)
                            {
                                free[2] = 1;
                            }

                            //起爆判定
                            int range2 = 80;
                            // && binds tighter than ||: the test is (dropped and flying into
                            // something) or stepped on.
                            if (player_have == 0 && free[0] == 1 && flydecision() == 1 || free[2] == 1)
                            {
                                destroy();
                                s.so.se_play(43);
                                s.efg.efc((int)(x), (int)(y), s.efg.EXPLODE, 0);

                                //ブロック破壊
                                for (int i = 0; i < s.eg.block_max; i++)
                                {
                                    // Blocks and objects within 81 px of the centre are hit. Plain
                                    // and fragile blocks, and ice blocks (type -1), show their own
                                    // break effect; every block in range is destroyed.
                                    if (s.eg.bl[i].on != 0)
                                    {
                                        //ボムの座標
                                        int x2 = (int)x;
                                        int y2 = (int)y;
                                        int w2 = range2;
                                        //ブロックの座標
                                        int x3 = (int)s.eg.bl[i].x;
                                        int y3 = (int)s.eg.bl[i].y;
                                        int freerange = 1;

                                        if (m.pow2(x3 - x2) + m.pow2(y3 - y2) <= m.pow2(freerange + w2))
                                        {
                                            if (s.eg.bl[i].type == 0 || s.eg.bl[i].type == s.eg.FRAGILE)
                                            {
                                                //ブロック破壊エフェクト
                                                s.efg.efc((int)(s.eg.bl[i].x), (int)(s.eg.bl[i].y), s.efg.BLOCKBREAK, 0);
                                            }

                                            if (s.eg.bl[i].type == -1)
                                            {
                                                //氷ブロック破壊エフェクト
                                                s.efg.efc((int)(s.eg.bl[i].x), (int)(s.eg.bl[i].y), s.efg.BLOCKBREAK2, 0);
                                            }

                                            s.eg.bl[i].destroy();
                                        }
                                    }
                                }

                                //エネミーダメージ
                                for (int i = 0; i < s.eng.enemy_max; i++)
                                {
                                    if (s.eng.en[i].on != 0)
                                    {
                                        //ボムの座標
                                        int x2 = (int)x;
                                        int y2 = (int)y;
                                        int w2 = range2;
                                        //敵の座標
                                        int x3 = (int)s.eng.en[i].x;
                                        int y3 = (int)s.eng.en[i].y;
                                        int freerange = 1;

                                        // A goal flag is measured from its bottom edge rather than
                                        // its centre.
                                        if (s.eng.en[i].type == s.eng.GOALFLAG)
                                        {
                                            y3 += (int)s.eng.en[i].h / 2;
                                        }

                                        //例外
                                        int flag = 1;
                                        if (s.eng.en[i].type == s.eng.HOTSPRINGS)
                                        {
                                            flag = 0;
                                        }
                                        if (s.eng.en[i].type == s.eng.HOTSPRINGS2)
                                        {
                                            flag = 0;
                                        }
                                        if (s.eng.en[i].type == s.eng.ICEWATER)
                                        {
                                            flag = 0;
                                        }

                                        if (flag == 1 &&
                                            m.pow2(x3 - x2) + m.pow2(y3 - y2) <= m.pow2(freerange + w2))
                                        {
                                            s.eng.en[i].explode_break(40);
                                        }
                                    }
                                }

                                //プレイヤーもダメージ
                                if (s.pl.on != 0)
                                {
                                    int x2 = (int)x;
                                    int y2 = (int)y;
                                    int w2 = range2;
                                    int x3 = (int)s.pl.x;
                                    int y3 = (int)s.pl.y;
                                    int freerange = 1;
                                    if (m.pow2(x3 - x2) + m.pow2(y3 - y2) <= m.pow2(freerange + w2))
                                    {
                                        // The player's knock-back angle and death pattern depend
                                        // on which side, and on whether above or below, the player
                                        // is relative to the bomb.
                                        if (x2 > x3)
                                        {
                                            s.pl.th_memo = 180;
                                        }
                                        else
                                        {
                                            s.pl.th_memo = 0;
                                        }
                                        if (y2 > y3)
                                        {
                                            s.pl.outpattern = 1;
                                        }
                                        else
                                        {
                                            s.pl.outpattern = 2;
                                        }
                                        s.pl.damage();
                                    }
                                }
                            }
                            if (fly == 1)
                            {
                                ay += s.gravity;
                                if (ay >= 12)
                                {
                                    ay = 12;
                                }
                            }
                        }

                        //スノーボール
                        if (type == s.eng.SNOWBALL)
                        {
                            // Snowball: free2[0] radius (starts at 40, +0.15 per frame until frame
                            // 300, so 85), free2[1] speed (+0.02 per frame until frame 180),
                            // free2[3] roll angle, free2[2] rolling-sound accumulator, free2[4]
                            // angle of the frozen player, free[4] hit stage.
                            if (tm == 0)
                            {
                                free2[0] = 40;
                                free2[1] = 0.1f;
                                y -= 15;
                                free2[3] = 0;//玉の角度
                                free2[2] = 30;
                                free2[4] = 0;

                                free[4] = 0;
                            }

                            if (tm <= 300)
                            {
                                free2[0] += 0.15f;
                                free2[3] += 2;
                            }

                            if (tm <= 180)
                            {
                                y -= 0.15f;
                                free2[1] += 0.02f;
                            }

                            // Rolls down-left at 225 degrees until frame 174, then left until
                            // frame 228, and falls at half gravity from frame 210.
                            if (tm <= 174)
                            {
                                float th = 225;
                                x += m.cos_r(free2[1], th);
                                y += m.sin_r(free2[1], th);
                            }
                            else if (tm <= 300)
                            {
                                if (tm <= 228)
                                {
                                    x += m.cos_r(free2[1], 180);
                                }

                                if (tm >= 210)
                                {
                                    y += ay;
                                    ay += s.gravity / 2;
                                }
                            }

                            // The rolling sound plays each time the distance covered passes 30 px.
                            if (tm <= 210)
                            {
                                int speed = 30;
                                if (free2[2] > speed)
                                {
                                    free2[2] -= speed;
                                    s.so.se_play(69);
                                    s.so.se_wait(69, 1);
                                }
                            }

                            if (tm <= 240)
                            {
                                free2[2] += free2[1];

                                if (free[4] >= 1)
                                {
                                    free2[4] += free2[1];
                                }
                            }

                            if (free[4] >= 1 && free[4] <= 4)
                            {
                                free[4]++;
                            }

                            //プレイヤーの凍結判定
                            int x2 = (int)x;
                            int y2 = (int)y;
                            int w2 = (int)free2[0];
                            int x3 = (int)s.pl.x;
                            int y3 = (int)s.pl.y;
                            int freerange = 1;
                            // The player is frozen at most once (free[4] == 0). The 1 px margin is
                            // added to the radius before squaring.
                            if (m.pow2(x3 - x2) + m.pow2(y3 - y2) <= m.pow2(freerange + w2) && free[4] == 0)
                            {
                                s.pl.outpattern = 10;
                                s.pl.damage();
                                free2[4] = m.search(x2, y2, x3, y3);
                                free[4] = 1;

                                //エフェクト
                                int x4 = (int)x;
                                int y4 = (int)y;
                                for (int dw = -1; dw <= 1; dw += 2)
                                {
                                    int num2 = s.efg.efc(x4, y4, s.efg.SNOWBREAK, dw);
                                    s.efg.ef[num2].layer = 3;
                                    num2 = s.efg.efc(x4, y4, s.efg.SNOWBREAK, dw * 2);
                                    s.efg.ef[num2].layer = 3;
                                }

                                s.so.se_play(70);
                                s.ac.AchievementOpen(9);
                            }

                            //ジエンキーの消滅
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.ZIEN)
                                {
                                    //ボールの座標
                                    int ballx = (int)x;
                                    int bally = (int)y;
                                    int ballw = (int)free2[0];
                                    //ジエンキの座標
                                    int zienx = (int)s.eng.en[i].x;
                                    int zieny = (int)s.eng.en[i].y;
                                    int zienrange = 1;

                                    if (m.pow2(zienx - ballx) + m.pow2(zieny - bally) <= m.pow2(zienrange + ballw))
                                    {
                                        s.eng.en[i].destroy();
                                    }
                                }
                            }
                        }

                        //スノーマン
                        if (type == s.eng.SNOWMAN)
                        {
                            // free[0] = 1, set from elsewhere, breaks the snowman: type2 0
                            // releases a hopping ZIEN, type2 1 releases one already frozen solid
                            // (free[2] = 1).
                            if (free[0] == 1)
                            {
                                s.so.se_play(23);

                                int num2 = 0;
                                if (type2 == 0)
                                {
                                    num2 = s.eng.enc((int)x, (int)(y + 24), s.eng.ZIEN, 0);
                                    s.eng.en[num2].ay = -9;
                                }
                                if (type2 == 1)
                                {
                                    // For ENEMYICE the spawn type2 carries the type the ice will
                                    // contain.
                                    num2 = s.eng.enc((int)x, (int)(y + 24), s.eng.ENEMYICE, s.eng.ZIEN);
                                    s.eng.en[num2].ay = -6;
                                    s.eng.en[num2].free[2] = 1;
                                }

                                free[0] = 2;
                                destroy();

                                int x2 = (int)x;
                                int y2 = (int)y;
                                for (int dw = -1; dw <= 1; dw += 2)
                                {
                                    num2 = s.efg.efc(x2, y2, s.efg.SNOWBREAK, dw);
                                    s.efg.ef[num2].layer = 3;
                                    num2 = s.efg.efc(x2, y2, s.efg.SNOWBREAK, dw * 2);
                                    s.efg.ef[num2].layer = 3;
                                }
                            }

                        }

                        // On its first frame the melon drifts right at 0.6 and 0.2 down, or up if
                        // it started in the lower half. In hard mode, or for type2 1, it starts at
                        // x = -160.
                        if (type == s.eng.MELLON)
                        {
                            //初期設定
                            if (tm == 0)
                            {
                                ax = 0.6f;
                                ay = 0.2f;
                                free[0] = 0;
                                if (y >= 480 / 2)
                                {
                                    ay *= -1;
                                    free[0] = 1;
                                }

                                if (s.hardmode == 1 || type2 == 1)
                                {
                                    x = -80 * 2;
                                }
                            }

                            x += ax;
                            y += ay;

                            // Drift slows by 0.008 per frame, so after 75 frames it reverses and
                            // drifts off to the left.
                            ax -= 0.008f;

                            // It can only be caught in normal mode. Catching sets the ending type
                            // to 1; letting it leave past x = -80 sets it to 0.
                            if (s.hardmode == 0)
                            {
                                int freerange = 4;
                                int freerange2 = 8;
                                if (s.pl.x + s.pl.w / 2 + freerange >= x - w / 2 &&
                                    s.pl.x - s.pl.w / 2 - freerange <= x + w / 2 &&
                                    s.pl.y + s.pl.h / 2 + freerange2 >= y - h / 2 &&
                                    s.pl.y - s.pl.h / 2 - freerange2 <= y + h / 2)
                                {
                                    if (type2 == 0)
                                    {
                                        //UFO出現
                                        if (s.hardmode == 0 && s.life >= 0 ||
                                            s.hardmode == 1 ||
                                            s.ufoappear >= 1)
                                        {
                                            s.ufoappear = 1;
                                            s.efg.efc(0, 0, s.efg.UFOAPPEAR, 0);
                                        }
                                    }

                                    // Without the UFO, or for type2 1, the player is put into
                                    // autoplay 20 from its frame 0.
                                    if (s.ufoappear == 0 || type2 == 1)
                                    {
                                        s.pl.autoplay = 20;
                                        s.pl.tm = 0;
                                    }

                                    //スタッフエンド判定
                                    if (type2 == 0)
                                    {
                                        s.ending_type = 1;
                                    }

                                    s.so.se_play(63);
                                    destroy();
                                }
                            }

                            if (x <= -80 * 1)
                            {
                                if (type2 == 0)
                                {
                                    //UFO出現
                                    if (s.hardmode == 0 && s.life >= 0 ||
                                        s.hardmode == 1 ||
                                        s.ufoappear >= 1)
                                    {
                                        s.ufoappear = 1;
                                        s.efg.efc(0, 0, s.efg.UFOAPPEAR, 0);
                                    }
                                }

                                if (s.ufoappear == 0 || type2 == 1)
                                {
                                    s.pl.autoplay = 20;
                                    s.pl.tm = 0;
                                }

                                //スタッフエンド判定
                                if (type2 == 0)
                                {
                                    s.ending_type = 0;
                                }
                                destroy();
                            }
                        }

                        //ブロックフェイク
                        if (type == s.eng.BLOCKFAKE)
                        {
                            // type2 2 slides left, speeding up to 4 px per frame, and hits a
                            // player standing at x 330..390 below it while it passes there at more
                            // than 0.4 px per frame.
                            if (type2 == 2)
                            {
                                ax -= 0.2f;
                                if (ax <= -4)
                                {
                                    ax = -4;
                                }

                                if (x <= 390 && ax <= -0.4f &&
                                    s.pl.x >= 330 && s.pl.x <= 390 &&
                                    s.pl.y >= y)
                                {
                                    s.so.se_play(10);
                                    s.pl.damage();
                                }
                            }
                            x += ax;
                        }

                        //ブロックフェイク2
                        if (type == s.eng.BLOCKFAKE2)
                        {
                            // type2 2 rises, speeding up by 0.08 per frame, and is removed above y
                            // = -80.
                            if (type2 == 2)
                            {
                                ay -= 0.08f;
                                y += ay;
                                if (y <= -40 - 40)
                                {
                                    destroy();
                                }
                            }
                        }

                        //ブロックフェイク3
                        if (type == s.eng.BLOCKFAKE3)
                        {
                            if (tm == 0)
                            {
                                free[0] = 0;
                            }
                            // Touching it once makes the player stick and fires a cannon bullet
                            // from 480 px to the player's right.
                            if (free[0] == 0)
                            {
                                int freerange = 4;
                                int freerange2 = 8;
                                if (s.pl.x + s.pl.w / 2 + freerange >= x - w / 2 &&
                                    s.pl.x - s.pl.w / 2 - freerange <= x + w / 2 &&
                                    s.pl.y + s.pl.h / 2 + freerange2 >= y - h / 2 &&
                                    s.pl.y - s.pl.h / 2 - freerange2 <= y + h / 2 + 10)
                                {
                                    free[0] = 1;

                                    s.pl.type = s.pl.STICK;
                                    s.pl.tm = 0;

                                    s.eng.enc((int)(s.pl.x + 480), (int)(s.pl.y - 5), s.eng.CANNONBULLET, 1);

                                    s.so.se_play(21);
                                }
                            }
                        }

                        //プレイヤーショット
                        if (type == s.eng.PLAYERSHOT)
                        {
                            // Player shots fly right at 12 px per frame and are removed outside
                            // -40..680.
                            x += 12;

                            if (x >= 680 || x <= -40)
                            {
                                destroy();
                            }


                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (s.eng.en[i].on != 0 && num != i)
                                {
                                    //最終ボス戦
                                    if (s.eng.en[i].type == s.eng.LASTBOSS ||
                                        s.eng.en[i].type == s.eng.SECRETBOSS)
                                    {
                                        {
                                            int x2 = (int)x;
                                            int y2 = (int)y;
                                            int w2 = 30;
                                            int x3 = (int)s.eng.en[i].x;
                                            int y3 = (int)s.eng.en[i].y;
                                            int w3 = 30;
                                            // Hits only the final and secret bosses while they
                                            // have HP, with 30 + 30 px radii. Damage only counts
                                            // from the boss's 60th frame, but the shot is used up
                                            // either way.
                                            if (s.eng.en[i].hp > 0 && m.pow2(x3 - x2) + m.pow2(y3 - y2) <= m.pow2(w3 + w2))
                                            {
                                                if (s.eng.en[i].tm >= 60)
                                                {
                                                    s.eng.en[i].hp -= 1;
                                                }
                                                destroy();
                                                int num2 = s.efg.efc(x2, y2, s.efg.EXPLODEMINI3, 1);
                                                s.efg.ef[num2].layer = 1;
                                                s.so.se_play(59);
                                                s.so.se_wait(59, 1);
                                                // At 0 HP the boss stops being drawn as solid and
                                                // starts its defeat sequence (free[1] = 98, timer
                                                // through -1).
                                                if (s.eng.en[i].hp <= 0)
                                                {
                                                    s.eng.en[i].blockflag = 2;
                                                    s.eng.en[i].free[1] = 98;
                                                    s.eng.en[i].free[0] = -1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //ボス1
                        if (type == s.eng.BOSS1)
                        {
                            // Boss 1 state machine: free[1] is the phase and free[0] the frame
                            // within it. They are read into free1/free0 once, so phase changes
                            // take effect next frame. A phase is left by setting free[0] = -1,
                            // which the increment at the end makes 0.
                            if (type2 != 98)
                            {
                                //初期設定
                                if (tm == 0)
                                {
                                    hp = 3;
                                    hp_max = hp;
                                    free[0] = 0;
                                    free[1] = 0;
                                    free[2] = 0;
                                    free2[7] = 0;
                                    free2[8] = 0;
                                    // free[7] and free[8] count up to 100 after being reset to 0
                                    // when firing; they give the frames since the last throw and
                                    // the last shot.
                                    free[7] = 100;
                                    free[8] = 100;

                                    // The intro cutscene (phase -1) only plays the first time;
                                    // after that the life gauge appears at once.
                                    if (s.talksave[0] == 0)
                                    {
                                        free[1] = -1;
                                        s.talksave[0] = 1;
                                    }
                                    else
                                    {
                                        int efi = s.efg.efc(0, 0, s.efg.BOSSLIFE, 0);
                                        s.efg.ef[efi].free[0] = num;
                                    }
                                }
                                int free1 = free[1];
                                int free0 = free[0];

                                if (free[7] < 100)
                                {
                                    free[7]++;
                                }
                                if (free[8] < 100)
                                {
                                    free[8]++;
                                }

                                //撃破
                                if (free1 == -2 && tm == 0)
                                {
                                    s.efg.efc((int)x, (int)y, s.efg.BOSSEXPLODE, 0);
                                }

                                if (free1 == -1)
                                {
                                    if (free0 == 0)
                                    {
                                        // The intro drops the boss from y = -1100 and walks the
                                        // player in from the left.
                                        x = 560; y = -1100;
                                        s.pl.tm = 0;
                                        s.pl.x = -40;
                                        s.pl.y = 360;
                                        s.pl.autoplay = 2;
                                    }

                                    //地形衝撃
                                    if (earthflag == 1 && free[5] == 0)
                                    {
                                        free[5] = 1;
                                        g.swing_set(2, 6, 36);
                                        s.so.se_play(17);
                                        if (s.pl.earthflag == 1)
                                        {
                                            s.pl.ay = -6;
                                        }
                                    }

                                    // Which hint is shown depends on how many stages have been
                                    // cleared.
                                    if (free0 == 200)
                                    {
                                        if (s.clear_stage <= 2)
                                        {
                                            s.hint_on(10);
                                        }
                                        else
                                        {
                                            s.hint_on(30);
                                        }
                                    }
                                    if (free0 == 201)
                                    {
                                        //ボス専用の体力ゲージ
                                        int efi = s.efg.efc(0, 0, s.efg.BOSSLIFE, 0);
                                        s.efg.ef[efi].free[0] = num;

                                        s.so.bgm_stop();
                                        s.so.bgm_wait_play2(0, 10);
                                        s.so.bgm_delete(1);
                                    }

                                    if (free0 == 240)
                                    {
                                        s.pl.autoplay = 0;
                                        free[1] = 0;
                                        free[0] = -1;
                                    }
                                }

                                if (free1 == 0 && free0 >= 30)
                                {
                                    free[1] = 1;
                                    free[0] = -1;
                                }

                                // Phase 1: throws a spike at frames 40, 120 and 200 with a random
                                // upward speed of 1..8 more, drops an iron ball at x = 40 at frame
                                // 280 and moves to phase 2 at frame 320.
                                if (free1 == 1)
                                {
                                    if (free0 >= 40 && free0 <= 200 && free0 % 80 == 40)
                                    {
                                        s.so.se_play(1);
                                        s.eng.back();
                                        int num2 = s.eng.enc((int)x, (int)y, s.eng.BSPLINTERALL, 0);
                                        s.eng.en[num2].ay = -1 - m.rand(8);

                                        free[7] = 0;
                                    }
                                    if (free0 >= 280 + 40)
                                    {
                                        free[1] = 2;
                                        free[0] = -1;
                                    }

                                    //アイアンボール
                                    if (free0 == 280)
                                    {
                                        s.eng.back();
                                        s.eng.enc(40, -60, s.eng.IRONBALL, 0);
                                    }
                                }

                                // Phase 3: bouncing spikes every 70 frames from 40 to 320 (to 250
                                // in normal mode), flat spikes at 200, 270 and 340, an aimed shot
                                // every 120 frames only while the player hides at x <= 60, an iron
                                // ball at x = 600 at 460, and phase 4 at 480.
                                if (free1 == 3)
                                {
                                    int first_shot = 0;
                                    int last_shot = 4;
                                    if (s.hardmode == 0)
                                    {
                                        first_shot = 0;
                                        last_shot = 3;
                                    }

                                    if (free0 >= 40 + 70 * first_shot && free0 <= 40 + 70 * last_shot && free0 % 70 == 40)
                                    {
                                        s.so.se_play(1);
                                        s.so.se_wait(1, 0);
                                        s.eng.back();
                                        int num2 = s.eng.enc((int)x, (int)y, s.eng.BSPLINTERALL, 2);
                                        s.eng.en[num2].ay = -2;
                                        s.eng.en[num2].inversion = inversion;

                                        free[7] = 0;
                                    }

                                    int time = 200;
                                    if (free0 == time || free0 == time + 70 || free0 == time + 70 + 70)
                                    {
                                        s.so.se_play(1);
                                        s.so.se_wait(1, 0);
                                        s.eng.back();
                                        int freey = (int)(y);
                                        int num2 = s.eng.enc((int)x, freey + 20, s.eng.BSPLINTERALL, 1);
                                        s.eng.en[num2].inversion = inversion;
                                        s.eng.en[num2].fly = 1;

                                        free[7] = 0;
                                    }

                                    //プレイヤーを狙う
                                    if (free0 % 120 == 0)
                                    {
                                        if (s.pl.x <= 60)
                                        {
                                            s.eng.back();
                                            int num2 = s.eng.enc((int)(x + 16 * 2 * inversion), (int)(y - 16 * 2), s.eng.ENEMYSHOT, 0);
                                            s.eng.en[num2].th = m.search((int)(x + 16 * 2 * inversion), (int)(y - 16 * 2), s.pl.x, s.pl.y);
                                            s.eng.en[num2].sp = 6;
                                            s.so.se_play(1);
                                            s.so.se_wait(1, 0);

                                            free[8] = 0;
                                        }
                                    }

                                    if (free0 >= 480)
                                    {
                                        free[1] = 4;
                                        free[0] = -1;
                                    }

                                    //アイアンボール
                                    if (free0 == 460)
                                    {
                                        s.eng.back();
                                        s.eng.enc(600, -60, s.eng.IRONBALL, 0);
                                    }
                                }

                                //地上3連撃
                                if (free1 == 5)
                                {
                                    if (free0 >= 40 && free0 <= 460 && free0 % 60 == 20)
                                    {
                                        s.so.se_play(1);
                                        s.so.se_wait(1, 0);
                                        int type3 = 2;
                                        s.eng.back();
                                        int num2 = s.eng.enc((int)x, (int)y, s.eng.BSPLINTERALL, type3);
                                        // Worked value: at free0 = 80, 80*8 % 480 = 160, so ay =
                                        // -2 - 2*160/480 ≈ -2.67.
                                        s.eng.en[num2].ay = -2f - 2f * free0 * 8f % 480f / 480f;
                                        s.eng.en[num2].inversion = inversion;

                                        free[7] = 0;
                                    }

                                    if (free0 >= 120 && free0 <= 460 && free0 % 30 == 5)
                                    {
                                        s.so.se_play(1);
                                        s.so.se_wait(1, 0);
                                        s.eng.back();
                                        int freey = (int)(y + 20);
                                        if (free0 % 60 == 5)
                                        {
                                            freey = (int)(y - 80);
                                        }
                                        int num2 = s.eng.enc((int)x, freey, s.eng.BSPLINTERALL, 1);
                                        s.eng.en[num2].inversion = inversion;
                                        s.eng.en[num2].fly = 1;

                                        free[7] = 0;
                                    }

                                    // free2[7] counts frames the player spends at x <= 560 during
                                    // phase 5; free2[8] does the same in phase 6, capped at 160. A
                                    // total of 660 unlocks the achievement.
                                    if (s.pl.x <= 560 && s.pl.on != 0)
                                    {
                                        free2[7]++;
                                    }
                                    else
                                    {
                                        free2[7] = 0;
                                    }

                                    //プレイヤーを狙う
                                    if (free0 == 480)
                                    {
                                        if (x < s.pl.x)
                                        {
                                            inversion = 1;
                                        }
                                    }
                                    if (free0 == 480 + 40)
                                    {
                                        if (inversion == 1)
                                        {
                                            m.search(x, y, s.pl.x, s.pl.y);
                                            // The loop runs once (i = 0 only), so one shot is
                                            // fired.
                                            for (int i = 0; i <= 0; i += 16)
                                            {
                                                s.eng.back();
                                                int num2 = s.eng.enc((int)(x + 16 * 2 * inversion), (int)(y - 16 * 2), s.eng.ENEMYSHOT, 0);
                                                s.eng.en[num2].th = m.search((int)(x + 16 * 2 * inversion), (int)(y - 16 * 2), s.pl.x, s.pl.y);
                                                s.eng.en[num2].sp = 6;
                                            }
                                            s.so.se_play(55);
                                            s.so.se_wait(55, 0);

                                            free[8] = 0;
                                        }
                                    }

                                    if (free0 >= 480 + 80)
                                    {
                                        free[1] = 6;
                                        free[0] = -1;
                                    }

                                    //アイアンボール
                                    if (free0 == 460 + 80)
                                    {
                                        s.eng.back();
                                        s.eng.enc(40, -60, s.eng.IRONBALL, 0);
                                    }
                                }

                                //プレイヤーを待ち伏せしていた時間を記録
                                if (free1 == 6)
                                {
                                    if (s.pl.x <= 560 && s.pl.on != 0)
                                    {
                                        free2[8]++;
                                        if (free2[8] > 160)
                                        {
                                            free2[8] = 160;
                                        }
                                        if (free2[7] + free2[8] >= 220 * 3)
                                        {
                                            s.ac.AchievementOpen(19);
                                        }
                                    }
                                    else
                                    {
                                        free2[8] = 0;
                                    }
                                }

                                //移動
                                if (free1 == 2 || free1 == 4 || free1 == 6)
                                {
                                    //画面端
                                    if (x < 20)
                                    {
                                        x = 20;
                                        inversion = 1;
                                    }
                                    if (x > 640 - 20)
                                    {
                                        x = 640 - 20;
                                        inversion = -1;
                                    }
                                    if (free0 == 0)
                                    {
                                        free2[0] = 0;
                                    }
                                    if (free0 == 20)
                                    {
                                        if (free[2] == 0)
                                        {
                                            //ジャンプ
                                            ay = -12;
                                            free2[0] = 4;
                                            if (free1 == 6 && s.hardmode == 1)
                                            {
                                                free2[0] = 4.8f;
                                            }
                                            s.so.se_play(0);
                                        }
                                        if (free[2] == 1)
                                        {
                                            //注目
                                            if (x < s.pl.x)
                                            {
                                                inversion = 1;
                                            }
                                            else
                                            {
                                                inversion = -1;
                                            }
                                            ay = -9;
                                            free2[0] = 3.2f;
                                            if (free1 == 6)
                                            {
                                                free2[0] = 2.4f;
                                            }
                                            s.so.se_play(0);
                                        }

                                        if (free1 == 6)
                                        {
                                            //注目
                                            if (x < s.pl.x)
                                            {
                                                inversion = 1;
                                            }
                                            else
                                            {
                                                inversion = -1;
                                            }
                                        }

                                        if (free[2] == 0)
                                        {
                                            free[2] = 1;
                                        }
                                        else if (free[2] == 1)
                                        {
                                            free[2] = 0;
                                        }
                                    }

                                    if (s.hardmode == 1 && free1 == 2 && free0 % 90 == 60)
                                    {
                                        s.eng.back();
                                        int num2 = s.eng.enc((int)(x + 16 * 2 * inversion), (int)(y - 16 * 2), s.eng.ENEMYSHOT, 0);
                                        s.eng.en[num2].th = m.search((int)(x + 16 * 2 * inversion), (int)(y - 16 * 2), s.pl.x, s.pl.y);
                                        s.eng.en[num2].sp = 5;
                                        s.so.se_play(55);
                                        s.so.se_wait(55, 0);

                                        free[8] = 0;
                                    }
                                    if (free1 == 4 && free0 % 90 == 60)
                                    {
                                        if (y < 200 || s.hardmode == 1)
                                        {
                                            s.eng.back();
                                            int num2 = s.eng.enc((int)(x + 16 * 2 * inversion), (int)(y - 16 * 2), s.eng.ENEMYSHOT, 0);
                                            s.eng.en[num2].th = m.search((int)(x + 16 * 2 * inversion), (int)(y - 16 * 2), s.pl.x, s.pl.y);
                                            s.eng.en[num2].sp = 5;
                                            s.so.se_play(55);
                                            s.so.se_wait(55, 0);

                                            free[8] = 0;
                                        }
                                    }

                                    if (free1 == 6)
                                    {
                                        // Phase 6 in hard mode fires five shots 6 frames apart
                                        // each 90-frame cycle; in normal mode one shot, and only
                                        // while below y = 200.
                                        if ((free0 % 90 == 60 || free0 % 90 == 60 + 6 || free0 % 90 == 60 + 12 ||
                                            free0 % 90 == 60 + 18 || free0 % 90 == 60 + 24) && s.hardmode == 1 ||
                                            (free0 % 90 == 60 && s.hardmode == 0 && y > 200))
                                        {
                                            s.eng.back();
                                            int num2 = s.eng.enc((int)(x + 16 * 2 * inversion), (int)(y - 16 * 2), s.eng.ENEMYSHOT, 0);
                                            s.eng.en[num2].th = m.search((int)(x + 16 * 2 * inversion), (int)(y - 16 * 2), s.pl.x, s.pl.y);
                                            s.eng.en[num2].sp = 6;
                                            s.so.se_play(55);
                                            s.so.se_wait(55, 0);

                                            free[8] = 0;
                                        }
                                    }

                                    if (earthflag == 0)
                                    {
                                        x += free2[0] * inversion;
                                    }
                                    if (free0 >= 90)
                                    {
                                        free[0] = -1;
                                    }
                                }

                                // Hit phase (99): at frame 90 it leaps off screen if it still has
                                // HP, rising 6 px per frame plus its own speed. Once above y = -60
                                // it reappears for phase 3 (HP 2, left) or phase 5 (HP 1, right),
                                // with a 61-frame wait.
                                if (free1 == 99)
                                {
                                    if (free0 == 90 && hp >= 1)
                                    {
                                        ay = -8;
                                        free[3] = 1;
                                    }

                                    if (free0 >= 90 && free[3] == 1)
                                    {
                                        y -= 6;
                                        ay -= s.gravity / 2;
                                    }

                                    // At 0 HP: autoplay at 60, the explosion at 80, and at 225 it
                                    // is removed, but only if a boss life gauge effect still
                                    // exists.
                                    if (hp <= 0)
                                    {
                                        if (free0 == 60)
                                        {
                                            s.pl.autoplay = 10;
                                            s.pl.tm = 0;
                                        }
                                        if (free0 == 80)
                                        {
                                            s.efg.efc((int)x, (int)y, s.efg.BOSSEXPLODE, 0);
                                        }
                                        if (free0 == 80 + 145)
                                        {
                                            for (int i = 0; i < s.efg.effect_max; i++)
                                            {
                                                if (s.efg.ef[i].on != 0 && s.efg.ef[i].type == s.efg.BOSSLIFE)
                                                {
                                                    destroy();
                                                }
                                            }
                                        }
                                    }

                                    if (y <= -60 && free[3] == 1)
                                    {
                                        free[3] = 0;
                                        free[5] = 0;
                                        if (hp == 2)
                                        {
                                            x = 30;
                                            y = -120;
                                            inversion = 1;
                                            free[1] = 3;
                                            free[0] = 0 - 60 - 1;
                                        }
                                        if (hp == 1)
                                        {
                                            x = 80 * 8 - 100;
                                            y = -120;
                                            inversion = -1;
                                            free[1] = 5;
                                            free[0] = 0 - 60 - 1;
                                        }
                                    }
                                }

                                //着地衝撃
                                if (free1 == 3 || free1 == 5)
                                {
                                    if (earthflag == 1 && free[5] == 0)
                                    {
                                        free[5] = 1;
                                        g.swing_set(2, 6, 36);
                                        s.so.se_play(17);
                                        if (s.pl.earthflag == 1)
                                        {
                                            s.pl.ay = -6;
                                        }
                                    }
                                }

                                free[0] += 1;
                            }
                            else
                            {
                                // type2 98 behaves like the YOUKAN walker, drifting at 3 px per
                                // frame in the air and leaping every 60 on-screen frames.
                                if (tm == 0)
                                {
                                    w = 40;
                                    h = 40;
                                    free[0] = 0;
                                    free[7] = 100;
                                    free[8] = 100;
                                }

                                if (earthflag == 0)
                                {
                                    if (ax >= -0.1f && ax < 0.1f)
                                    {
                                        x += 2 * 1.5f * inversion;
                                    }
                                }
                                else
                                {
                                    if (dx >= -180 && dx <= 820)
                                    {
                                        free[0] += 1;
                                        if (free[0] >= 60)
                                        {
                                            free[0] = 0;
                                            y -= 16;
                                            ay = -9;
                                            s.so.se_play(0);
                                        }
                                    }
                                }
                            }
                        }

                        //ボス2
                        if (type == s.eng.BOSS2)
                        {
                            // Boss 2 type2 0 is the pre-fight scene: it is invincible (blockflag
                            // 2), bobs ±10 px on stage 8 floor 0, shows hints, and at frame 92 of
                            // phase 0 hands over after a 60-frame fade.
                            if (type2 != 98)
                            {
                                if (type2 == 0)
                                {
                                    //初期設定
                                    if (tm == 0)
                                    {
                                        hp = 100;
                                        hp_max = hp;
                                        free[0] = 0;
                                        free[1] = 0;
                                        free[2] = 0;
                                        free[3] = 0;
                                        blockflag = 2;//無敵モード

                                        free[1] = -1;
                                    }
                                    if (s.stage == 8 && s.floor == 0)
                                    {
                                        y = 340 + m.sin_r(10, tm % 360);
                                    }

                                    int free1 = free[1];
                                    int free0 = free[0];

                                    if (free1 == -1)
                                    {
                                        if (free0 == 0)
                                        {
                                            x = 560;
                                            s.pl.tm = 0;
                                            s.pl.x = -40;
                                            s.pl.y = 360;
                                            s.pl.autoplay = 2;
                                        }

                                        if (free0 == 160)
                                        {
                                            s.hint_on(11);
                                        }

                                        if (free0 == 161)
                                        {
                                            //ボス専用の体力ゲージ
                                            int efi = s.efg.efc(0, 0, s.efg.BOSSLIFE, 0);
                                            s.efg.ef[efi].free[0] = num;

                                            s.so.bgm_stop();
                                            s.so.bgm_wait_play2(0, 10);
                                            s.so.bgm_delete(1);
                                        }

                                        if (free0 == 240)
                                        {
                                            s.pl.autoplay = 0;
                                            free[1] = 0;
                                            free[0] = -1;
                                        }
                                    }

                                    if (free1 == 0)
                                    {
                                        if (free0 == 90)
                                        {
                                            s.hint_on(12);
                                        }
                                        if (free0 == 90 + 2)
                                        {
                                            s.waitactSet(9, 60);
                                            s.efg.back();
                                            s.efg.efc((int)x, (int)y, s.efg.FADE_OUT, 60);
                                        }
                                    }

                                    free[0] += 1;
                                }


                                if (type2 == 1)
                                {
                                    //初期設定
                                    if (tm == 0)
                                    {
                                        hp = 100;
                                        hp_max = hp;
                                        x = 80 * 2 + 40;
                                        y = 340;
                                    }

                                    // type2 1 is a scripted chase: from frame 60 it speeds up by
                                    // 0.12 per frame, and ay is nudged in fixed frame windows to
                                    // follow the course.
                                    int time = 60;
                                    int set = 2000;
                                    if (tm >= time)
                                    {
                                        float a = 0.12f;
                                        if (tm >= time && tm <= set + time)
                                        {
                                            ax += a;
                                        }
                                        if (tm >= 120 + time && tm <= 240 + time)
                                        {
                                            ay -= a;
                                        }
                                        if (tm >= 900 + time && tm <= 960 + time)
                                        {
                                            ay += a;
                                        }
                                        if (tm >= 1400 + time && tm <= 1480 + time)
                                        {
                                            ay += a;
                                        }
                                        if (tm >= 1560 + time && tm <= 1680 + time)
                                        {
                                            ay -= a;
                                        }
                                        if (tm >= 1680 + time && tm <= 1740 + time)
                                        {
                                            ay += a;
                                        }
                                        if (tm >= 1800 + time && tm <= 1860 + time)
                                        {
                                            ay -= a;
                                        }
                                        if (tm >= 1920 + time && tm <= 1980 + time)
                                        {
                                            ay += a;
                                        }
                                        //終わった
                                        if (s.pl.goaltm >= 0)
                                        {
                                            if (tm <= 1800)
                                            {
                                                s.ac.AchievementOpen(23);
                                            }

                                            explode_break(40);
                                            tm = 9999;
                                            ax = 0;
                                            ay = 0;
                                        }
                                        // If the player has not finished by frame 2300 (2120 in
                                        // hard mode), the goal flags are destroyed.
                                        if ((tm == 2300 && s.hardmode == 0) ||
                                            (tm == 2120 && s.hardmode == 1))
                                        {
                                            if (on != 0)
                                            {
                                                for (int i = 0; i < s.eng.enemy_max; i++)
                                                {
                                                    if (s.eng.en[i].on != 0 &&
                                                         s.eng.en[i].type == s.eng.GOALFLAG)
                                                    {
                                                        s.so.se_play(20);
                                                        s.eng.en[i].destroy();
                                                        s.efg.efc((int)(s.eng.en[i].x), (int)(s.eng.en[i].y), s.efg.GOALBREAK, 0);
                                                    }
                                                }
                                            }
                                        }

                                        free[3] = 0;
                                        // Normal mode speed limits: 2 until frame 1300, 4 until
                                        // 1630, a brake down to 2.4 until 2300, then 6. Hard mode
                                        // goes to 4 after 1460. free[3] is 1 during the fast
                                        // sections.
                                        if (s.hardmode == 0)
                                        {
                                            if (tm <= 1300)
                                            {
                                                if (ax > 2)
                                                {
                                                    ax = 2;
                                                }
                                                if (ax < -2)
                                                {
                                                    ax = -2;
                                                }
                                            }
                                            else if (tm <= 1630)
                                            {
                                                if (ax > 4)
                                                {
                                                    ax = 4;
                                                }
                                                free[3] = 1;
                                            }
                                            else if (tm <= 2300)
                                            {
                                                //ブレーキ
                                                if (ax > 2.4f)
                                                {
                                                    ax -= a * 2;
                                                    if (ax < 2.4f)
                                                    {
                                                        ax = 2.4f;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (ax > 6)
                                                {
                                                    ax = 6;
                                                }
                                            }
                                        }
                                        if (s.hardmode == 1)
                                        {
                                            if (tm <= 1460)
                                            {
                                                if (ax > 2)
                                                {
                                                    ax = 2;
                                                }
                                                if (ax < -2)
                                                {
                                                    ax = -2;
                                                }
                                            }
                                            else
                                            {
                                                if (ax > 4)
                                                {
                                                    ax = 4;
                                                }
                                                free[3] = 1;
                                            }
                                        }



                                        //ブレーキ
                                        {
                                            if (ay > 2)
                                            {
                                                ay = 2;
                                            }
                                            else if (ay < -2)
                                            {
                                                ay = -2;
                                            }
                                            else if (ay > 0.04f)
                                            {
                                                ay -= 0.04f;
                                            }
                                            else if (ay < -0.04f)
                                            {
                                                ay += 0.04f;
                                            }
                                            else
                                            {
                                                ay = 0;
                                            }
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // type2 98 drifts left at 1 px per frame.
                                x -= 1;
                            }
                        }

                        //ボス3
                        if (type == s.eng.BOSS3)
                        {
                            if (type2 != 98)
                            {
                                if (tm == 0)
                                {
                                    free[7] = 0;
                                }
                                // The footstep plays on every grounded frame, since free[7] is set
                                // to 0 and never changed here.
                                if (free[7] == 0 && earthflag == 1)
                                {
                                    s.so.se_play(47);
                                }

                                if (type2 == 0)
                                {
                                    //初期設定
                                    if (tm == 0)
                                    {
                                        hp = 100;
                                        hp_max = hp;
                                        free[0] = 0;
                                        free[1] = 0;
                                        blockflag = 2;//無敵モード

                                        free[1] = -1;
                                    }

                                    int free1 = free[1];
                                    int free0 = free[0];
                                    // Boss 3 intro: waits off screen until frame 390, shows two
                                    // hints, then rushes at 12 px per frame until it is 70 px left
                                    // of the player, which starts the battle fade once.
                                    if (free1 == -1)
                                    {
                                        if (free0 == 0)
                                        {
                                            x = 80;
                                            inversion = 1;
                                            s.pl.tm = 0;
                                            s.pl.x = -40;
                                            s.pl.y = 360;
                                            s.pl.autoplay = 3;
                                        }

                                        if (free0 <= 390)
                                        {
                                            y = -140;
                                        }

                                        if (free0 == 391)
                                        {
                                            s.hint_on(14);
                                        }
                                        if (free0 == 391 + 90)
                                        {
                                            s.hint_on(15);
                                        }
                                        if (free0 == 391 + 90 + 1)
                                        {
                                            s.so.se_play(48);
                                        }
                                        if (free0 >= 391 + 90 + 1)
                                        {
                                            if (free[2] == 0)
                                            {
                                                //突進
                                                if (x < s.pl.x - 70)
                                                {
                                                    x += 12;
                                                }
                                                else if (free[2] == 0)
                                                {
                                                    free[2] = 1;
                                                    s.efg.efc(0, 0, s.efg.BattleFADE, 0);
                                                    s.so.bgm_chvol(-1, 0, 48);
                                                }
                                            }
                                        }
                                        //演出
                                        if (free0 == 391 + 90 + 83)
                                        {
                                            s.waitactSet(10, 10);

                                            int chan = 0;
                                            s.stagesoundtype = 11;
                                            if (s.so.load_num[chan] != s.stagesoundtype)
                                            {
                                                s.so.bgm_load2(s.stagesoundtype, chan);
                                            }
                                            s.so.bgm_wait_play2(chan, 50);
                                        }
                                    }

                                    free[0] += 1;
                                }
                            }
                            else
                            {
                                x -= 16;
                            }
                        }

                        //最終ボス
                        if (type == s.eng.LASTBOSS)
                        {
                            if (type2 != 98)
                            {
                                //初期化
                                if (type2 == 0)
                                {
                                    if (tm == 0)
                                    {
                                        // Final boss: hp is 180 in both modes, so every stage
                                        // below runs from the same value.
                                        hp = 180;
                                        if (s.hardmode == 1)
                                        {
                                            hp = 180;
                                        }
                                        hp_max = hp;
                                        free[0] = 0;
                                        free[1] = 1;
                                        free[3] = 0;
                                        free[4] = 1;
                                        free[5] = 1;
                                        free2[5] = 0;
                                        free2[6] = 0;
                                        ax = 0;
                                        ay = 0;
                                    }
                                    //ボス専用の体力ゲージ
                                    if (tm == 0)
                                    {
                                        int efi = s.efg.efc(0, 0, s.efg.BOSSLIFE, 0);
                                        s.efg.ef[efi].free[0] = num;
                                        s.so.se_play(78);
                                    }

                                    // free2[5] and free2[6] only advance here, by 1.5 and -2.5 per
                                    // frame.
                                    free2[5] += 6 / 4f;
                                    free2[6] -= 10 / 4f;

                                    if (tm >= 40)
                                    {
                                        // time3 is the difficulty tier from remaining HP: (150 -
                                        // hp) / 15 + 1, capped at 8. At 180 HP it is -1; at 150,
                                        // 1; at 90, 5; at 45 or less, 8.
                                        int time2 = hp;
                                        int time3 = (150 - time2) / 15 + 1;
                                        if (time3 > 8)
                                        {
                                            time3 = 8;
                                        }

                                        // Free movement: swings around x = 570 and y = 240 ± 120,
                                        // with horizontal acceleration 0.04 up to 2 and vertical
                                        // acceleration and limit growing with the tier (tier 5:
                                        // 0.088 and 3.2).
                                        if (free[3] == 0)
                                        {
                                            int time = 0;

                                            int time4 = 570;
                                            if (x <= time4 - time)
                                            {
                                                free[4] = 1;
                                            }
                                            if (x >= time4 + time)
                                            {
                                                free[4] = -1;
                                            }

                                            float f2 = 4 / 100f;
                                            if (free[4] == 1)
                                            {
                                                ax += f2;
                                            }
                                            if (free[4] == -1)
                                            {
                                                ax -= f2;
                                            }
                                            float f3 = 40 / 20f;
                                            if (ax > f3)
                                            {
                                                ax = f3;
                                            }
                                            if (ax < -f3)
                                            {
                                                ax = -f3;

                                            }


                                            int time2p2 = 120;
                                            int time3p2 = 240;

                                            if (y <= time3p2 - time2p2)
                                            {
                                                free[5] = 1;
                                            }
                                            if (y >= time3p2 + time2p2)
                                            {
                                                free[5] = -1;
                                            }

                                            float f4 = 4 / 100f + 8 / 1000f * (time3 + 1);
                                            if (free[5] == 1)
                                            {
                                                ay += f4;
                                            }
                                            if (free[5] == -1)
                                            {
                                                ay -= f4;
                                            }

                                            float f5 = 2f + 0.2f * (time3 + 1);
                                            if (ay > f5)
                                            {
                                                ay = f5;
                                            }
                                            if (ay < -f5)
                                            {
                                                ay = -f5;
                                            }
                                        }

                                        //撃破ストップ
                                        if (free[3] == 1)
                                        {
                                            float f2 = 0.03f;
                                            if (ax > f2)
                                            {
                                                ax -= f2;
                                            }
                                            else if (ax < -f2)
                                            {
                                                ax += f2;
                                            }
                                            else
                                            {
                                                ax = 0;
                                            }

                                            float f3 = 0.03f;
                                            if (ay > f3)
                                            {
                                                ay -= f3;
                                            }
                                            else if (ay < -f3)
                                            {
                                                ay += f3;
                                            }
                                            else
                                            {
                                                ay = 0;
                                            }
                                        }

                                        int free1 = free[1];
                                        int free0 = free[0];

                                        // Defeat (98): the explosion at frame 60, and at frame 203
                                        // it turns into a melon and removes its life gauge. 97
                                        // particles are added only while 94 or fewer effects are
                                        // active.
                                        if (free1 == 98)
                                        {
                                            if (free0 <= 1)
                                            {
                                                ax = 0;
                                                ay = 0;
                                                free[3] = -1;
                                            }

                                            int time = 60;
                                            if (free0 == time)
                                            {
                                                s.efg.efc((int)x, (int)y, s.efg.BOSSEXPLODE, 0);
                                            }
                                            if (free0 == time + 145 - 2)
                                            {
                                                s.eng.enc((int)x, (int)y, s.eng.MELLON, 0);
                                                destroy();
                                                {
                                                    for (int i = 0; i < s.efg.effect_max; i++)
                                                    {
                                                        if (s.efg.ef[i].on != 0 && s.efg.ef[i].type == s.efg.BOSSLIFE)
                                                        {
                                                            s.efg.ef[i].destroy();
                                                        }
                                                    }
                                                }
                                                //パーティクル数が多いときは表示しないように
                                                int cnt = 0;
                                                for (int i = 0; i < s.efg.effect_max; i++)
                                                {
                                                    if (s.efg.ef[i].on != 0)
                                                    {
                                                        cnt++;
                                                    }
                                                }
                                                if (cnt <= 96 - 2)
                                                {
                                                    for (int j = 0; j <= 64 + 32; j++)
                                                    {
                                                        int num2 = s.efg.efc((int)(x + inversion * 20), (int)y, s.efg.PARTICLES, 1);
                                                        s.efg.ef[num2].layer = 4;
                                                    }
                                                }
                                            }
                                        }

                                        // Pattern 1: a fan of shots at 6 px per frame to the left
                                        // every 12 frames in the first part of each minute-cycle.
                                        // With the tier at 8, the middle shot homes (type2 10). It
                                        // moves to pattern 10 at frame 276.
                                        if (free1 == 1)
                                        {
                                            int time = 24;
                                            int interval = 24;
                                            if (time3 >= 3 && time3 <= 7)
                                            {
                                                time = 36;
                                            }
                                            int tt = 0;
                                            if (s.hardmode == 1)
                                            {
                                                tt = 1;
                                                if (time3 >= 3 && time3 <= 7)
                                                {
                                                    tt = 2;
                                                }
                                                if (time3 >= 8)
                                                {
                                                    tt = 1;
                                                    interval = 30;
                                                }
                                            }
                                            for (int i = 0; i <= time; i += 12)
                                            {
                                                if (free0 % 60 == i)
                                                {
                                                    // th runs from -interval*tt to +interval*tt, so tt 0
                                                    // gives one shot, 1 three, 2 five.
                                                    for (int th = -interval * tt; th <= interval * tt; th += interval)
                                                    {
                                                        s.eng.back();
                                                        int num2 = s.eng.enc((int)x, (int)y, s.eng.ENEMYSHOT, 0);
                                                        s.eng.en[num2].th = 180 + th;
                                                        s.eng.en[num2].sp = 6;
                                                        s.so.se_play(55);
                                                        s.so.se_wait(55, 1);
                                                        if (time3 >= 8 && th == 0)
                                                        {
                                                            s.eng.en[num2].type2 = 10;
                                                        }
                                                    }
                                                }
                                            }
                                            if (free0 >= 276)
                                            {
                                                free[0] = -1;
                                                free[1] = 10;
                                            }
                                        }

                                        // Pattern 2: aimed spreads of ±18 px (tier 2 or less) or
                                        // ±36 px, doubled in hard mode. Moving to pattern 11 at
                                        // frame 269.
                                        if (free1 == 2)
                                        {
                                            int time = 24;
                                            int period = 120;
                                            int last = 72;
                                            if (s.hardmode == 1)
                                            {
                                                time = 6;
                                                period = 90;
                                                last = 48;
                                            }
                                            for (int b = 0; b <= last; b += time)
                                            {
                                                if (free0 % period == b)
                                                {
                                                    int spread = 36;
                                                    int min = -spread;
                                                    int max = spread;
                                                    if (time3 <= 2)
                                                    {
                                                        min = -spread / 2;
                                                        max = spread / 2;
                                                    }
                                                    // These change spread after min and max are set, so
                                                    // only the step of the spread changes: 36 gives 3
                                                    // shots over ±36, 24 gives 4.
                                                    if (time3 >= 3 && time3 <= 6)
                                                    {
                                                        spread = 36;
                                                    }
                                                    if (time3 >= 7)
                                                    {
                                                        spread = 24;
                                                    }
                                                    if (s.hardmode == 1)
                                                    {
                                                        min *= 2;
                                                        max *= 2;
                                                    }
                                                    for (int th = min; th <= max; th += spread)
                                                    {
                                                        s.eng.back();
                                                        int num2 = s.eng.enc((int)x, (int)y, s.eng.ENEMYSHOT, 0);
                                                        s.eng.en[num2].th = 180 + th;
                                                        s.eng.en[num2].sp = 6;
                                                        s.eng.en[num2].free[4] = 1;
                                                        s.so.se_play(55);
                                                        s.so.se_wait(55, 1);
                                                    }
                                                }
                                            }
                                            if (free0 >= 269)
                                            {
                                                free[0] = -1;
                                                free[1] = 11;
                                            }
                                        }

                                        // Pattern 3: aimed bursts; at higher tiers the shots start
                                        // still and speed up. In hard mode extra side bursts 24 or
                                        // 30 degrees apart. Moving to pattern 12 at frame 319.
                                        if (free1 == 3)
                                        {
                                            int time = 30;
                                            int step = 10;
                                            if (time3 >= 3 && time3 <= 5)
                                            {
                                                time = 40;
                                                step = 8;
                                            }
                                            if (time3 >= 6)
                                            {
                                                time = 50;
                                                step = 6;
                                            }
                                            if (s.hardmode == 1)
                                            {
                                                time += 10;
                                            }

                                            int side_bursts = 0;
                                            int side_angle = 30 * 1;
                                            if (s.hardmode == 1)
                                            {
                                                side_bursts = 0;
                                                if (time3 >= 3 && time3 <= 5)
                                                {
                                                    side_bursts = 2;
                                                    side_angle = 24 * 1;
                                                }
                                                if (time3 >= 6)
                                                {
                                                    side_bursts = 1;
                                                }
                                            }
                                            for (int b = -side_angle * side_bursts; b <= side_angle * side_bursts; b += side_angle)
                                            {
                                                for (int j = 0; j <= time; j += step)
                                                {
                                                    if (free0 % 80 == j)
                                                    {
                                                        s.eng.back();
                                                        int num2 = s.eng.enc((int)x, (int)y, s.eng.ENEMYSHOT, 0);
                                                        s.eng.en[num2].th = m.search(x, y, s.pl.x, s.pl.y) + b;
                                                        s.eng.en[num2].sp = 5.5f;
                                                        s.eng.en[num2].free[4] = 2;
                                                        s.so.se_play(55);
                                                        s.so.se_wait(55, 1);

                                                        if (time3 >= 3 && time3 <= 5)
                                                        {
                                                            s.eng.en[num2].sp = 0;
                                                            s.eng.en[num2].asp = 0.05f;
                                                        }
                                                        if (time3 >= 6)
                                                        {
                                                            s.eng.en[num2].sp = 0;
                                                            s.eng.en[num2].asp = 0.1f;
                                                        }
                                                    }
                                                }
                                            }
                                            if (free0 >= 296 + 23)
                                            {
                                                free[0] = -1;
                                                free[1] = 12;
                                            }
                                        }

                                        // Pattern 10: eases to x = 560 ± 20 and the player's
                                        // height over 60 frames (a quarter sine wave), then
                                        // launches two arcing bombs (type2 1 and 2) and recoils
                                        // right.
                                        if (free1 == 10)
                                        {
                                            //初期設定
                                            if (free0 == 10)
                                            {
                                                free[3] = 1;
                                                free[7] = 0;
                                                if (time3 >= 3 && time3 <= 7)
                                                {
                                                    free[7] = 1;
                                                }
                                                if (time3 >= 8)
                                                {
                                                    if (s.hardmode == 1)
                                                    {
                                                        free[7] = 0;
                                                    }
                                                    else
                                                    {
                                                        free[7] = 2;
                                                    }
                                                }
                                            }
                                            int time = 40;
                                            int t2 = 60;
                                            if (free0 == time)
                                            {
                                                free2[0] = x;
                                                free2[1] = y;
                                                free2[2] = 560 + m.rand2(20) - x;
                                                free2[3] = s.pl.y - y;
                                            }
                                            if (free0 >= time && free0 <= time + t2)
                                            {
                                                // Worked value: halfway (30 of 60 frames) the phase
                                                // is 45 degrees, so it has covered sin 45 ≈ 0.71 of
                                                // the distance. The offsets are subtracted, so the
                                                // free2 values point the other way.
                                                x = free2[0] - m.sin_r(free2[2], (free0 - time) * 90 / t2);
                                                y = free2[1] - m.sin_r(free2[3], (free0 - time) * 90 / t2);
                                            }

                                            if (free0 == 70 + 40)
                                            {
                                                for (int i = 1; i <= 2; i++)
                                                {
                                                    s.eng.back();
                                                    int num2 = s.eng.enc((int)x, (int)y, s.eng.ENEMYSHOT, i);
                                                    s.eng.en[num2].th = 180;
                                                    s.eng.en[num2].sp = 3;
                                                    s.eng.en[num2].free[4] = 3;
                                                    s.so.se_play(57);
                                                }
                                                ax = 3;
                                            }
                                            if (free0 >= 70 + 40)
                                            {
                                                if (ax > 0)
                                                {
                                                    ax -= 0.07f;
                                                }
                                                else
                                                {
                                                    ax = 0;
                                                }
                                            }

                                            // Every arcing bomb between frames 20 and 188 of its
                                            // life sprays shots every 12 frames. Aim depends on
                                            // free[7]: offset by the bomb's type, straight at the
                                            // player, or at x = 480 at the boss's height.
                                            for (int i = 0; i < s.eng.enemy_max; i++)
                                            {
                                                if (s.eng.en[i].tm >= 20 && s.eng.en[i].tm <= 158 + 30 &&
                                                    s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.ENEMYSHOT)
                                                {
                                                    if (s.eng.en[i].type2 == 1 || s.eng.en[i].type2 == 2)
                                                    {
                                                        int rep = 0;
                                                        int rep2 = 60;
                                                        if (s.hardmode == 1)
                                                        {
                                                            rep = 2;
                                                            if (time3 >= 3 && time3 <= 7)
                                                            {
                                                                rep = 2;
                                                                rep2 = 72;
                                                            }
                                                            if (time3 >= 8)
                                                            {
                                                                rep = 3;
                                                                rep2 = 60;
                                                            }
                                                        }
                                                        for (int j = 0 - (rep2) * rep; j <= rep2 * rep; j += rep2)
                                                        {
                                                            if (s.eng.en[i].tm % 12 == 0)
                                                            {
                                                                s.eng.back();
                                                                int num2 = s.eng.enc((int)(s.eng.en[i].x), (int)(s.eng.en[i].y), s.eng.ENEMYSHOT, i);
                                                                s.eng.en[num2].th = m.search(s.eng.en[i].x, s.eng.en[i].y, s.pl.x, s.pl.y) - (-90 + s.eng.en[i].type2 * 60) + j;
                                                                s.eng.en[num2].sp = 3;
                                                                s.eng.en[num2].free[4] = 3;
                                                                if (free[7] == 1)
                                                                {
                                                                    s.eng.en[num2].th = m.search(s.eng.en[i].x, s.eng.en[i].y, s.pl.x, s.pl.y) + j;
                                                                }
                                                                if (free[7] == 2)
                                                                {
                                                                    s.eng.en[num2].th = m.search(s.eng.en[i].x, s.eng.en[i].y, 80 * 6, y) + j;
                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                            }

                                            if (free0 == 180)
                                            {
                                                free[3] = 0;
                                            }
                                            if (free0 >= 279 + 30 + 38)
                                            {
                                                free[0] = -1;
                                                free[1] = 2;
                                            }
                                        }

                                        // Pattern 11: a rush: pushed right, then sent left at 12
                                        // px per frame and pulled back, while homing vertically at
                                        // up to 4. Aimed volleys from frame 160 once the tier is 2
                                        // or more. Moving to pattern 3 at frame 389.
                                        if (free1 == 11)
                                        {
                                            int time = 0;
                                            if (free0 == time)
                                            {
                                                free[3] = 1;
                                            }

                                            if (free0 == time + 10)
                                            {
                                                free[3] = 2;
                                                ax = 4;
                                            }
                                            if (free0 >= time + 10 && free0 <= time + 60)
                                            {
                                                ax += -0.12f / 2;
                                                if (ax <= 0 + 0)
                                                {
                                                    ax = 0 + 0;
                                                }
                                            }

                                            if (free0 == time + 60)
                                            {
                                                ax = -24 / 2;
                                                s.so.se_play(56);
                                            }
                                            if (free0 >= time + 60 && free0 <= time + 200)
                                            {
                                                ax += 0.116f;
                                            }
                                            if (free0 == 240)
                                            {
                                                free[3] = 0;
                                            }

                                            if (free0 >= time + 10 && free0 <= time + 300)
                                            {
                                                float speed = 0.12f;
                                                if (s.pl.y < y)
                                                {
                                                    ay -= speed;
                                                }
                                                if (s.pl.y > y)
                                                {
                                                    ay += speed;
                                                }
                                                // Integer division: 16/2/2 = 4.
                                                float max = 16 / 2 / 2;
                                                if (ay > max)
                                                {
                                                    ay = max;
                                                }
                                                if (ay < -max)
                                                {
                                                    ay = -max;
                                                }
                                            }

                                            if (time3 >= 2 && free0 >= 160)
                                            {
                                                int span = 30;
                                                for (int i = 0; i <= span; i += 10)
                                                {
                                                    if (free0 % 80 == i)
                                                    {
                                                        int rep = 0;
                                                        if (time3 >= 6)
                                                        {
                                                            rep = 1;
                                                            if (s.hardmode == 1)
                                                            {
                                                                rep = 3;
                                                            }
                                                        }
                                                        int rep2 = 30 * 2;
                                                        if (s.hardmode == 1)
                                                        {
                                                            rep2 = 30 * 3 / 2;
                                                        }
                                                        for (int j = 0 - (rep2) * rep; j <= rep2 * rep; j += rep2)
                                                        {
                                                            s.eng.back();
                                                            int num2 = s.eng.enc((int)x, (int)y, s.eng.ENEMYSHOT, 0);
                                                            s.eng.en[num2].th = m.search(x, y, s.pl.x, s.pl.y) + j;
                                                            s.eng.en[num2].sp = 8 / 2;
                                                            s.so.se_play(55);
                                                            s.so.se_wait(55, 1);
                                                            if (time3 >= 6)
                                                            {
                                                                s.eng.en[num2].sp = 6;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            if (free0 >= 389)
                                            {
                                                free[0] = -1;
                                                free[1] = 3;
                                            }
                                        }

                                        // Pattern 12: it delays its start by one frame per frame
                                        // while outside y 180..300, then fires a ring every limitn
                                        // degrees (24, 15 or 6 by tier), repeated up to 9 times at
                                        // increasing speed in hard mode.
                                        if (free1 == 12)
                                        {
                                            //初動
                                            if (free0 == 1)
                                            {
                                                if (y <= 180 || y >= 300)
                                                {
                                                    free[0] -= 1;
                                                }
                                            }

                                            if (free0 == 10)
                                            {
                                                free[3] = 1;
                                            }
                                            if (free0 == 40)
                                            {
                                                int limitn = 15;
                                                if (time3 <= 2)
                                                {
                                                    limitn = 24;
                                                }
                                                if (time3 >= 6)
                                                {
                                                    limitn = 6;
                                                }
                                                int t2 = 0;
                                                if (s.hardmode == 1)
                                                {
                                                    t2 = 8;
                                                    if (time3 >= 6)
                                                    {
                                                        t2 = 1;
                                                    }
                                                }

                                                for (int j = 0; j <= t2; j++)
                                                {
                                                    for (int th = 0; th < 360; th += limitn)
                                                    {
                                                        s.eng.back();
                                                        int num2 = s.eng.enc((int)x, (int)y, s.eng.ENEMYSHOT, 0);
                                                        s.eng.en[num2].th = th;
                                                        s.eng.en[num2].sp = 2.4f + 0.3f * j;
                                                        s.eng.en[num2].free[4] = 1;
                                                        s.so.se_play(58);

                                                        if (time3 <= 2)
                                                        {
                                                            s.eng.en[num2].sp = 0.3f + 0.1f * j;
                                                            s.eng.en[num2].asp = 0.06f + 0.02f * j;
                                                        }

                                                        // At tier 6 and above the shots between 164 and 196
                                                        // degrees start slow and turn as type2 4.
                                                        if (time3 >= 6 && th >= 164 && th <= 196)
                                                        {
                                                            s.eng.en[num2].sp = 0.2f + 0.04f * j;
                                                            s.eng.en[num2].type2 = 4;
                                                            s.eng.en[num2].asp = 0.02f;
                                                        }
                                                    }
                                                }
                                            }
                                            int time = 220;
                                            if (time3 >= 6)
                                            {
                                                time = 250;
                                            }
                                            if (free0 == 130)
                                            {
                                                free[3] = 0;
                                            }
                                            if (free0 >= time - 1)
                                            {
                                                free[0] = -1;
                                                free[1] = 1;
                                            }
                                        }

                                        free[0] += 1;
                                    }
                                }

                                // type2 1 is the final boss scene: it plays only while talksave[3]
                                // is 2 or less, and sets it to 1.
                                if (type2 == 1)
                                {
                                    if (tm == 0)
                                    {
                                        free[0] = 0;
                                        free[1] = 0;
                                        free[2] = 0;
                                        if (s.talksave[3] <= 2)
                                        {
                                            free[1] = -1;
                                            s.talksave[3] = 1;
                                        }
                                    }

                                    int free1 = free[1];
                                    int free0 = free[0];
                                    if (free1 == -1)
                                    {
                                        if (free0 == 0)
                                        {
                                            s.pl.tm = 0;
                                            s.pl.x = -40;
                                            s.pl.y = 360;
                                            s.pl.autoplay = 4;
                                        }
                                        if (free0 == 200)
                                        {
                                            s.hint_on(18);
                                        }
                                        if (free0 >= 201)
                                        {
                                            ax += 0.08f;
                                            ay -= 0.04f;
                                            if (ax >= 10)
                                            {
                                                ax = 10;
                                            }
                                            if (ay <= -10)
                                            {
                                                ay = -10;
                                            }
                                        }
                                        if (free0 == 320)
                                        {
                                            int num2 = s.eng.enc(160, -320, s.eng.BOSS3, 2);
                                            s.eng.en[num2].inversion = 1;
                                        }
                                        if (free0 == 480)
                                        {
                                            s.hint_on(19);
                                        }
                                        if (free0 == 510)
                                        {
                                            int num2 = s.efg.efc(180, 340, s.efg.WING, 0);
                                            // The effect slot returned by efc is used to index the
                                            // enemy array here.
                                            s.eng.en[num2].inversion = 1;
                                            s.so.se_play(1);
                                        }
                                        if (free0 == 719)
                                        {
                                            s.so.bgm_chvol(-1, 0, 60);
                                        }
                                        if (free0 == 780)
                                        {
                                            s.waitactSet(12, 60);
                                            s.efg.back();
                                            s.efg.efc((int)x, (int)y, s.efg.FADE_OUT, 60);
                                        }
                                    }

                                    free[0] += 1;
                                }

                                // type2 2 starts the real fight with 1000 HP. After the scene (or
                                // at once if it was skipped) it becomes type2 0 with tm -1, so the
                                // type2 0 set-up runs next frame and sets hp to 180.
                                if (type2 == 2)
                                {
                                    if (tm == 0)
                                    {
                                        hp = 1000;
                                        hp_max = hp;
                                        free[0] = 0;
                                        free[1] = 0;
                                        free[2] = 0;
                                        if (s.talksave[3] == 1 || s.talksave[3] == 2)
                                        {
                                            free[1] = -1;
                                            s.talksave[3] = 2;
                                            s.pl.tm = 0;
                                            s.pl.autoplay = 5;
                                            s.pl.y = 450;
                                            s.so.bgm_stop();
                                            if (s.so.load_num[0] != s.stagesoundtype)
                                            {
                                                s.so.bgm_load2(6, 0);
                                            }
                                            s.so.bgm_wait_play2(0, 10);
                                            s.so.bgm_delete(1);
                                        }
                                        else
                                        {
                                            ax = 0;
                                            ay = 0;
                                            free[0] = -1;
                                            type2 = 0;
                                            tm = -1;
                                        }
                                    }

                                    int free1 = free[1];
                                    int free0 = free[0];
                                    if (free1 == -1)
                                    {
                                        if (free0 == 0)
                                        {
                                            x = 240;
                                            y = 520;
                                            ax = 6;
                                            ay = -4;
                                        }
                                        if (free0 >= 21)
                                        {
                                            ax -= 0.08f;
                                            ay += 0.04f;
                                            if (ax < 0)
                                            {
                                                ax = 0;
                                            }
                                            if (ay > 0)
                                            {
                                                ay = 0;
                                            }
                                        }
                                        if (free0 == 240)
                                        {
                                            free[0] = -1;
                                            type2 = 0;
                                            ax = 0;
                                            ay = 0;
                                            tm = -1;
                                        }
                                        if (free0 == 0)
                                        {
                                            s.efg.efc(0, 0, s.efg.CLOUDMASTER, 0);
                                        }
                                    }

                                    free[0] += 1;
                                }
                            }
                            else
                            {
                                // type2 98 and other variants bob ±9 px around their spawn height;
                                // 98 also drifts left.
                                if (tm == 0)
                                {
                                    free2[0] = y;
                                }

                                y = free2[0] + m.sin_r(9f, tm * 3 % 360);

                                if (type2 == 98)
                                {
                                    x -= 1.6f;
                                }
                            }
                        }

                        //秘密ボス
                        if (type == s.eng.SECRETBOSS)
                        {
                            // Secret boss: 184 HP with the tier fixed at 4, so movement uses the
                            // tier 4 values throughout.
                            if (type2 != 98)
                            {
                                //初期化
                                if (type2 == 0)
                                {
                                    if (tm == 0)
                                    {
                                        hp = 184;
                                        hp_max = hp;
                                        free[0] = 0;
                                        free[1] = 0;
                                        free[3] = 0;
                                        free[4] = 1;
                                        free[5] = 1;
                                        ax = 0;
                                        ay = 0;
                                        free[8] = 0;
                                    }

                                    int waittm = 120;

                                    if (tm >= waittm)
                                    {
                                        int time3 = 4;
                                        if (free[3] == 0)
                                        {
                                            int time = 0;

                                            int time4 = 570;
                                            if (x <= time4 - time)
                                            {
                                                free[4] = 1;
                                            }
                                            if (x >= time4 + time)
                                            {
                                                free[4] = -1;
                                            }

                                            float f2 = 4 / 100f;
                                            if (free[4] == 1)
                                            {
                                                ax += f2;
                                            }
                                            if (free[4] == -1)
                                            {
                                                ax -= f2;
                                            }
                                            float f3 = 40 / 20f;
                                            if (ax > f3)
                                            {
                                                ax = f3;
                                            }
                                            if (ax < -f3)
                                            {
                                                ax = -f3;

                                            }


                                            int time2p2 = 120;
                                            int time3p2 = 240;

                                            if (y <= time3p2 - time2p2)
                                            {
                                                free[5] = 1;
                                            }
                                            if (y >= time3p2 + time2p2)
                                            {
                                                free[5] = -1;
                                            }

                                            float f4 = 4 / 100f + 8 / 1000f * (time3 + 1);
                                            if (free[5] == 1)
                                            {
                                                ay += f4;
                                            }
                                            if (free[5] == -1)
                                            {
                                                ay -= f4;
                                            }

                                            float f5 = 2f + 0.2f * (time3 + 1);
                                            if (ay > f5)
                                            {
                                                ay = f5;
                                            }
                                            if (ay < -f5)
                                            {
                                                ay = -f5;
                                            }
                                        }

                                        //撃破ストップ
                                        if (free[3] == 1)
                                        {
                                            float f2 = 0.03f;
                                            if (ax > f2)
                                            {
                                                ax -= f2;
                                            }
                                            else if (ax < -f2)
                                            {
                                                ax += f2;
                                            }
                                            else
                                            {
                                                ax = 0;
                                            }

                                            float f3 = 0.03f;
                                            if (ay > f3)
                                            {
                                                ay -= f3;
                                            }
                                            else if (ay < -f3)
                                            {
                                                ay += f3;
                                            }
                                            else
                                            {
                                                ay = 0;
                                            }
                                        }

                                        // At 64 HP or less it switches once (free[8]) to pattern 3
                                        // after a 60-frame wait.
                                        if (hp <= 64 && free[8] == 0)
                                        {
                                            free[8] = 1;
                                            free[0] = -60;
                                            free[1] = 3;
                                            free[3] = 0;
                                        }

                                        int free1 = free[1];
                                        int free0 = free[0];

                                        if (free1 == 98)
                                        {
                                            // Defeat marks the UFO state as 2 and turns the boss
                                            // into a type2 1 melon at frame 203.
                                            s.ufoappear = 2;

                                            if (free0 <= 1)
                                            {
                                                ax = 0;
                                                ay = 0;
                                                free[3] = -1;
                                            }

                                            int time = 60;
                                            if (free0 == time)
                                            {
                                                s.efg.efc((int)x, (int)y, s.efg.BOSSEXPLODE, 0);
                                            }
                                            if (free0 == time + 143)
                                            {
                                                s.eng.enc((int)x, (int)y, s.eng.MELLON, 1);
                                                destroy();
                                                for (int i = 0; i < s.efg.effect_max; i++)
                                                {
                                                    if (s.efg.ef[i].on != 0 && s.efg.ef[i].type == s.efg.BOSSLIFE)
                                                    {
                                                        s.efg.ef[i].destroy();
                                                    }
                                                }
                                            }
                                        }

                                        // This boss advances free[0] before its patterns, unlike
                                        // the final boss, but they all read the copy taken above.
                                        free[0]++;

                                        if (free1 == 0)
                                        {
                                            if (free0 == 0)
                                            {
                                                int num2 = s.efg.efc(0, 0, s.efg.BOSSLIFE, 0);
                                                s.efg.ef[num2].free[0] = num;
                                            }
                                            if (free0 >= 60)
                                            {
                                                free[0] = -1;
                                                free[1] = 1;
                                            }
                                        }

                                        if (free1 == 1)
                                        {
                                            int time = 24;
                                            int interval = 24;
                                            int tt = 1;
                                            for (int i = 0; i <= time; i += 6)
                                            {
                                                if (free0 % 60 == i)
                                                {
                                                    for (int th = -interval * tt; th <= interval * tt; th += interval)
                                                    {
                                                        s.eng.back();
                                                        int num2 = s.eng.enc((int)x, (int)y, s.eng.ENEMYSHOT, 0);
                                                        s.eng.en[num2].th = m.search(x, y, s.pl.x, s.pl.y) + th;
                                                        s.eng.en[num2].sp = 11;
                                                        s.so.se_play(55);
                                                        s.so.se_wait(55, 1);
                                                    }
                                                }
                                            }
                                            if (free0 >= 276)
                                            {
                                                free[0] = -1;
                                                free[1] = 10;
                                            }
                                        }

                                        // Pattern 2: five walls of still shots from x = 640 at
                                        // frames 120..600, each with its own gap pattern, and at
                                        // 80 frames after each a ring of 30 fast shots closing on
                                        // the player from 720 px away. Moving to pattern 11 at
                                        // frame 759.
                                        if (free1 == 2)
                                        {
                                            int time = 120;
                                            for (int i = 1; i <= 5; i++)
                                            {
                                                if (free0 == time * i)
                                                {
                                                    int lane = 40;
                                                    if (i == 3 || i == 4)
                                                    {
                                                        lane = 60;
                                                    }

                                                    for (int j = -240; j <= 240 * 3; j += lane)
                                                    {
                                                        // && binds tighter than ||, so each alternative is
                                                        // one wall's rule: wall 1 has a gap at 160..280,
                                                        // wall 2 only covers 80..400, wall 3 uses every
                                                        // third lane, wall 4 is full, wall 5 has a gap at
                                                        // 160..320.
                                                        if ((j < 160 || j > 280) && i == 1 ||
                                                            (j >= 80 && j <= 400 && i == 2) ||
                                                            (i == 3 && j % 120 == 0) ||
                                                            i == 4 ||
                                                            (j < 160 || j > 320) && i == 5)
                                                        {
                                                            s.eng.back();
                                                            int num2 = s.eng.enc(640, j, s.eng.ENEMYSHOT, 0);
                                                            s.eng.en[num2].th = 180;
                                                            s.eng.en[num2].sp = 0;
                                                            s.eng.en[num2].asp = 0.06f;
                                                            s.eng.en[num2].free[4] = 3;
                                                            s.eng.en[num2].free[5] = 1;
                                                            s.eng.en[num2].free[6] = 1;
                                                            if (i == 4)
                                                            {
                                                                s.eng.en[num2].type2 = 13;
                                                                if (j % 120 == 0)
                                                                {
                                                                    s.eng.en[num2].type2 = 14;
                                                                }
                                                            }
                                                            if (i == 5)
                                                            {
                                                                if (j <= 240)
                                                                {
                                                                    s.eng.en[num2].type2 = 7;
                                                                }
                                                                else
                                                                {
                                                                    s.eng.en[num2].type2 = 8;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    s.so.se_play(57);
                                                    s.so.se_wait(57, 1);
                                                }
                                            }

                                            for (int i = 1; i <= 5; i++)
                                            {
                                                if (free0 == time * i + 80)
                                                {
                                                    for (int th = 0; th < 360; th += 12)
                                                    {
                                                        float x2 = s.pl.x + m.cos_r(80 * 9, th);
                                                        float y2 = s.pl.y + m.sin_r(80 * 9, th);
                                                        int angle_offset = 12 - 4;
                                                        s.eng.back();
                                                        int num2 = s.eng.enc((int)x2, (int)y2, s.eng.ENEMYSHOT, 0);
                                                        s.eng.en[num2].th = m.search(x2, y2, s.pl.x, s.pl.y) - angle_offset;
                                                        s.eng.en[num2].sp = 12;
                                                        s.eng.en[num2].free[4] = 4;
                                                        s.eng.en[num2].free[6] = 1;
                                                    }
                                                    s.so.se_play(58);
                                                    s.so.se_wait(58, 1);
                                                }
                                            }

                                            if (free0 >= 759)
                                            {
                                                free[0] = -1;
                                                free[1] = 11;
                                            }
                                        }

                                        //上下に流れる弾
                                        {
                                            for (int i = 0; i < s.eng.enemy_max; i++)
                                            {
                                                if (s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.ENEMYSHOT)
                                                {
                                                    if (s.eng.en[i].type2 == 7 || s.eng.en[i].type2 == 8)
                                                    {
                                                        float sp2 = -0.7f;
                                                        if (s.eng.en[i].type2 == 7)
                                                        {
                                                            s.eng.en[i].y -= sp2;
                                                        }
                                                        if (s.eng.en[i].type2 == 8)
                                                        {
                                                            s.eng.en[i].y += sp2;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Pattern 3 (below 64 HP): rotating four-way fire from
                                        // near the right edge in three stages. The last one has no
                                        // end frame, so it keeps firing until defeat.
                                        if (free1 == 3)
                                        {
                                            int time = 30;
                                            if (free0 >= 30 + time && free0 <= 270 + time && free0 % 6 == 0)
                                            {
                                                for (int th = 0; th < 360; th += 90)
                                                {
                                                    float x2 = 580 + m.cos_r(30, th);
                                                    float y2 = y + m.sin_r(30, th);
                                                    int num2 = s.eng.enc((int)x2, (int)y2, s.eng.ENEMYSHOT, 0);
                                                    int angle_offset = 0;
                                                    if (free0 % 12 == 0)
                                                    {
                                                        angle_offset = 45;
                                                    }
                                                    s.eng.en[num2].th = th + m.sin_r(90, free0) + angle_offset;
                                                    s.eng.en[num2].sp = 9;
                                                    s.eng.en[num2].free[4] = 3;
                                                }
                                                s.so.se_play(55);
                                                s.so.se_wait(55, 1);
                                            }
                                            time = 360;
                                            if (free0 >= 30 + time && free0 <= 270 + time && free0 % 6 == 0)
                                            {
                                                for (int th = 0; th < 360; th += 90)
                                                {
                                                    float x2 = 600 + m.cos_r(30, th);
                                                    float y2 = y + m.sin_r(30, th);
                                                    int num2 = s.eng.enc((int)x2, (int)y2, s.eng.ENEMYSHOT, 0);
                                                    int angle_offset = 0;
                                                    if (free0 % 12 == 0)
                                                    {
                                                        angle_offset = 45;
                                                    }
                                                    s.eng.en[num2].th = th + m.sin_r(90, free0) + angle_offset;
                                                    s.eng.en[num2].sp = 8;
                                                    s.eng.en[num2].free[4] = 1;
                                                }
                                                s.so.se_play(55);
                                                s.so.se_wait(55, 1);
                                            }

                                            time = 720;
                                            if (free0 >= 30 + time && free0 % 4 == 0)
                                            {
                                                for (int th = 0; th < 360; th += 90)
                                                {
                                                    float x2 = 580 + m.cos_r(20, th);
                                                    float y2 = y + m.sin_r(20, th);
                                                    int num2 = s.eng.enc((int)x2, (int)y2, s.eng.ENEMYSHOT, 0);
                                                    int angle_offset = 0;
                                                    if (free0 % 8 == 0)
                                                    {
                                                        angle_offset = 45;
                                                    }
                                                    s.eng.en[num2].th = th + m.sin_r(100, free0) + angle_offset;
                                                    s.eng.en[num2].sp = 7;
                                                    s.eng.en[num2].free[4] = 3;
                                                    s.eng.en[num2].free[5] = 1;
                                                }
                                                for (int th = 0; th < 360; th += 90)
                                                {
                                                    float x2 = 580 + m.cos_r(20, th);
                                                    float y2 = y + m.sin_r(20, th);
                                                    int num2 = s.eng.enc((int)x2, (int)y2, s.eng.ENEMYSHOT, 0);
                                                    int angle_offset = 0;
                                                    if (free0 % 8 == 0)
                                                    {
                                                        angle_offset = 45;
                                                    }
                                                    s.eng.en[num2].th = th + m.sin_r(100, -free0) + angle_offset;
                                                    s.eng.en[num2].sp = 7;
                                                    s.eng.en[num2].free[4] = 1;
                                                    s.eng.en[num2].free[5] = 1;
                                                }
                                                s.so.se_play(55);
                                                s.so.se_wait(55, 1);
                                            }
                                        }

                                        if (free1 == 10)
                                        {
                                            //初期設定
                                            if (free0 == 10)
                                            {
                                                free[3] = 1;
                                                free[7] = 0;
                                            }

                                            int time = 40;
                                            int t2 = 60;
                                            if (free0 == time)
                                            {
                                                free2[0] = x;
                                                free2[1] = y;
                                                free2[2] = 560 - x;
                                                free2[3] = 240 - y;
                                            }
                                            if (free0 >= time && free0 <= time + t2)
                                            {
                                                x = free2[0] - m.sin_r(free2[2], (free0 - time) * 90 / t2);
                                                y = free2[1] - m.sin_r(free2[3], (free0 - time) * 90 / t2);
                                            }

                                            if (free0 == 70 + 40)
                                            {
                                                s.eng.back();
                                                int num2 = s.eng.enc((int)x, (int)y, s.eng.ENEMYSHOT, 4);
                                                s.eng.en[num2].th = 180;
                                                s.eng.en[num2].sp = 8;
                                                s.eng.en[num2].free[4] = 3;
                                                s.so.se_play(58);
                                            }

                                            if (free0 == 180)
                                            {
                                                free[3] = 0;
                                            }
                                            if (free0 >= 399)
                                            {
                                                free[0] = -1;
                                                free[1] = 2;
                                            }
                                        }

                                        // Shots of type2 4 slow to a stop and burst into 60 shots
                                        // at 120 frames. Type2 5 spin by 2.2 degrees per frame and
                                        // are removed at 164 frames.
                                        for (int i = 0; i < s.eng.enemy_max; i++)
                                        {
                                            if (s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.ENEMYSHOT && s.eng.en[i].type2 == 4)
                                            {
                                                s.eng.en[i].sp -= 0.1f;
                                                if (s.eng.en[i].sp < 0)
                                                {
                                                    s.eng.en[i].sp = 0;
                                                }
                                                //炸裂
                                                if (s.eng.en[i].tm == 120)
                                                {
                                                    s.eng.en[i].destroy();
                                                    for (int th = 0; th < 360; th += 6)
                                                    {
                                                        s.eng.back();
                                                        int num2 = s.eng.enc((int)s.eng.en[i].x, (int)s.eng.en[i].y, s.eng.ENEMYSHOT, 5);
                                                        s.eng.en[num2].th = th;
                                                        s.eng.en[num2].sp = 6;
                                                        s.eng.en[num2].free[4] = 3;
                                                    }
                                                    s.so.se_play(45);
                                                }
                                            }
                                            if (s.eng.en[i].on != 0 && s.eng.en[i].type == s.eng.ENEMYSHOT && s.eng.en[i].type2 == 5)
                                            {
                                                s.eng.en[i].th += 2.2f;
                                                if (s.eng.en[i].tm >= 164)
                                                {
                                                    s.eng.en[i].destroy();
                                                }
                                            }
                                        }

                                        // Pattern 11: marks the lanes, then fires all lanes except
                                        // within ±40 px of the boss's height, then fills that band
                                        // 120 frames later if the player is still alive.
                                        if (free1 == 11)
                                        {
                                            //初期設定
                                            if (free0 == 10)
                                            {
                                                free[3] = 1;
                                                free[7] = 0;
                                            }

                                            int time = 40;
                                            int t2 = 60;
                                            if (free0 == time)
                                            {
                                                free2[0] = x;
                                                free2[1] = y;
                                                free2[2] = 560 - x;
                                                free2[3] = s.pl.y - y;
                                            }
                                            if (free0 >= time && free0 <= time + t2)
                                            {
                                                x = free2[0] - m.sin_r(free2[2], (free0 - time) * 90 / t2);
                                                y = free2[1] - m.sin_r(free2[3], (free0 - time) * 90 / t2);
                                            }

                                            for (int i = 4; i <= 20; i += 4)
                                            {
                                                if (free0 == 110 + i)
                                                {
                                                    s.efg.efc((int)(x - i * 30), (int)y, s.efg.SEARCH, 0);
                                                }
                                            }

                                            if (free0 == 190)
                                            {
                                                int lane = 40;
                                                for (int dw = -240; dw <= 720; dw += lane)
                                                {
                                                    if (!(dw >= y - 40) || !(dw <= y + 40))
                                                    {
                                                        for (int j = 0; j <= 8 - 1; j++)
                                                        {
                                                            s.eng.back();
                                                            int num2 = s.eng.enc(640, dw, s.eng.ENEMYSHOT, 0);
                                                            s.eng.en[num2].th = 180;
                                                            s.eng.en[num2].sp = 12 - 1.2f * j;
                                                            s.eng.en[num2].free[4] = 3;
                                                            s.eng.en[num2].free[7] = 1;
                                                        }
                                                    }
                                                }
                                                s.so.se_play(58);
                                                s.so.se_wait(58, 1);
                                            }

                                            if (free0 == 310 && s.pl.on == 1)
                                            {
                                                int lane = 40;
                                                for (int dw = -240; dw <= 720; dw += lane)
                                                {
                                                    if (dw >= y - 40 && dw <= y + 40)
                                                    {
                                                        for (int j = 0; j <= 8 - 1; j++)
                                                        {
                                                            s.eng.back();
                                                            int num2 = s.eng.enc(640, dw, s.eng.ENEMYSHOT, 0);
                                                            s.eng.en[num2].th = 180;
                                                            s.eng.en[num2].sp = 12 - 1.2f * j;
                                                            s.eng.en[num2].free[4] = 1;
                                                            s.eng.en[num2].free[7] = 1;
                                                        }
                                                    }
                                                }
                                                s.so.se_play(58);
                                                s.so.se_wait(58, 1);
                                            }

                                            if (free0 == 360)
                                            {
                                                free[3] = 0;
                                            }
                                            if (free0 >= 427)
                                            {
                                                free[0] = -1;
                                                free[1] = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (tm == 0)
                                {
                                    free2[0] = y;
                                }

                                y = free2[0] + m.sin_r(12f, tm * 2 % 360);

                                if (type2 == 98)
                                {
                                    x -= 1.8f;
                                }
                            }
                        }

                        // Shot speed grows by asp each frame. Speed between 7 and 10 is clamped to
                        // 7 unless free[7] is set, so a shot started above 10 keeps its speed.
                        if (type == s.eng.ENEMYSHOT || type == s.eng.URCHINSHOT)
                        {
                            {
                                sp += asp;
                                if (sp > 7 && sp <= 10 && free[7] == 0)
                                {
                                    sp = 7;
                                }
                            }

                            x += m.cos_r(sp, th);
                            y += m.sin_r(sp, th);

                            // free[5] is a fade-in value: a shot created with 1 fades in by 8 per
                            // frame; anything at 0 or below starts fully opaque at 255.
                            if (free[5] <= 0)
                            {
                                free[5] = 255;
                            }
                            if (free[5] >= 1 && free[5] <= 255 - 1)
                            {
                                free[5] += 8;
                                if (free[5] > 255)
                                {
                                    free[5] = 255;
                                }
                            }

                            {
                                // Removed 120 px outside the screen horizontally and 200 px
                                // vertically, or six times that when free[6] is 1 (shots that
                                // start far off screen).
                                int reach = 1;
                                if (free[6] == 1)
                                {
                                    reach = 6;
                                }
                                if (dx >= 640 + 120 * reach || dx <= -(120 * reach) ||
                                    dy >= 480 + 200 * reach || dy <= -(200 * reach))
                                {
                                    destroy();
                                }
                            }

                            if (flydecision() == 1)
                            {
                                destroy();
                            }

                            // type2 1/2 and 13/14 arc: vertical speed starts at -5.4 (or -4.9), up
                            // or down by sign, and is bent back by 0.06 per frame.
                            if (type2 == 1 || type2 == 2)
                            {
                                int reach = 1;
                                if (type2 == 2)
                                {
                                    reach = -1;
                                }

                                if (tm == 0)
                                {
                                    ay = -5.4f * reach;
                                }
                                ay += 0.06f * reach;
                            }
                            if (type2 == 13 || type2 == 14)
                            {
                                int reach = 1;
                                if (type2 == 14)
                                {
                                    reach = -1;
                                }

                                if (tm == 0)
                                {
                                    ay = -4.9f * reach;
                                }
                                ay += 0.06f * reach;
                            }

                            // type2 10 homes vertically on the player at 0.12 per frame up to 4
                            // (16/2/2 in integer division).
                            if (type2 == 10)
                            {
                                float speed = 0.12f;
                                if (s.pl.y < y)
                                {
                                    ay -= speed;
                                }
                                if (s.pl.y > y)
                                {
                                    ay += speed;
                                }
                                float max = 16 / 2 / 2;
                                if (ay > max)
                                {
                                    ay = max;
                                }
                                if (ay < -max)
                                {
                                    ay = -max;
                                }
                            }
                        }
                    }
                    else
                    {
                        //トラップ限定
                        if (traptype == 1)
                        {
                            if (tm <= 10)
                            {
                                y -= 16 / 4;
                            }
                            //プレイヤー以外の判定
                            int freerange = 80;
                            int freerange2 = -8;
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (num != i && s.eng.en[i].on != 0 &&
                                    s.eng.en[i].player_have == 0 && s.eng.en[i].type != s.eng.URCHINSHOT &&
                                    s.eng.en[i].type != s.eng.SPRINKLER &&
                                    s.eng.en[i].fly == 0 &&
                                    s.eng.en[i].type != s.eng.STONE && s.eng.en[i].type != s.eng.JUMPMUSHROOM &&
                                    s.eng.en[i].type != s.eng.SUPERJUMPMUSHROOM)
                                {
                                    if (s.eng.en[i].x >= x - freerange &&
                                        s.eng.en[i].x <= x + freerange &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 + freerange2 &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 48)
                                    {

                                        s.eng.en[i].destroy();
                                        //画面外はSEは鳴らさない
                                        if (dx >= -120 && dx <= 760)
                                        {
                                            s.so.se_play(11);
                                        }
                                    }
                                }
                            }
                        }

                        if (traptype == 2)
                        {
                            // Type 2 traps always collide, fall at up to 8, and play their
                            // entrance sound the first time they come below y = -100.
                            fly = 0;
                            if (ay >= 8)
                            {
                                ay = 8;
                            }
                            if (y <= -100)
                            {
                                free[0] = 0;
                            }
                            if (y > -100 && free[0] == 0)
                            {
                                free[0] = 1;
                                s.so.se_play(48);
                            }
                            //プレイヤー以外の判定
                            int freerange = 40;
                            int freerange2 = -8;
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (num != i && s.eng.en[i].on != 0 &&
                                    s.eng.en[i].player_have == 0 && s.eng.en[i].traptype != 2 &&
                                    s.eng.en[i].type != s.eng.URCHINSHOT &&
                                    s.eng.en[i].type != s.eng.SPRINKLER &&
                                    s.eng.en[i].fly == 0 &&
                                    s.eng.en[i].type != s.eng.STONE && s.eng.en[i].type != s.eng.JUMPMUSHROOM &&
                                    s.eng.en[i].type != s.eng.SUPERJUMPMUSHROOM)
                                {
                                    if (s.eng.en[i].x >= x - freerange &&
                                        s.eng.en[i].x <= x + freerange &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 + freerange2 &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 48)
                                    {

                                        s.eng.en[i].destroy();
                                        //画面外はSEは鳴らさない
                                        if (dx >= -120 && dx <= 760)
                                        {
                                            s.so.se_play(11);
                                        }
                                    }
                                }
                            }
                        }

                        //グラス
                        if (type == s.eng.GRASS)
                        {
                            int freerange = 60;
                            int freerange2 = -8;
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (num != i && s.eng.en[i].on != 0 &&
                                    s.eng.en[i].player_have == 0 && s.eng.en[i].type != s.eng.URCHINSHOT &&
                                    s.eng.en[i].type != s.eng.SPRINKLER &&
                                    s.eng.en[i].fly == 0 &&
                                    s.eng.en[i].type != s.eng.STONE && s.eng.en[i].type != s.eng.JUMPMUSHROOM &&
                                    s.eng.en[i].type != s.eng.SUPERJUMPMUSHROOM)
                                {
                                    if (s.eng.en[i].x >= x - freerange &&
                                        s.eng.en[i].x <= x + freerange &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 + freerange2 &&
                                        s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 48)
                                    {
                                        s.eng.en[i].destroy();
                                        //画面外はSEは鳴らさない
                                        if (dx >= -120 && dx <= 760)
                                        {
                                            s.so.se_play(11);
                                        }
                                    }
                                }
                            }
                        }

                        //温泉
                        if (type == s.eng.HOTSPRINGS)
                        {
                            if (tm <= 1)
                            {
                                free[0] = 0;
                            }

                            int freerange = 60;
                            int freerange2 = 0;
                            for (int i = 0; i < s.eng.enemy_max; i++)
                            {
                                if (num != i && s.eng.en[i].on != 0 &&
                                    s.eng.en[i].player_have == 0)
                                {
                                    // Frogs are ignored for their first 10 frames so a frog
                                    // released into the water is not removed at once.
                                    if (s.eng.en[i].type != s.eng.FROG || s.eng.en[i].tm > 10)
                                    {
                                        if (s.eng.en[i].x >= x - freerange &&
                                            s.eng.en[i].x <= x + freerange &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 >= y - h / 2 + freerange2 &&
                                            s.eng.en[i].y + s.eng.en[i].h / 2 <= y - h / 2 + 32)
                                        {
                                            // Objects that fall in vanish with a splash (on = 0,
                                            // no destroy()). A sprinkler falling in starts the
                                            // counter: after 120 frames an achievement (if the
                                            // player is alive) and a steam effect.
                                            s.eng.en[i].on = 0;

                                            s.so.se_play(93);

                                            if (s.eng.en[i].type == s.eng.SPRINKLER)
                                            {
                                                free[0] = 1;
                                            }

                                            {
                                                //エフェクト
                                                int x2 = (int)(s.eng.en[i].x);
                                                int y2 = (int)(s.eng.en[i].y);
                                                for (int dwt = -1; dwt <= 1; dwt += 2)
                                                {
                                                    int numi = s.efg.efc(x2, y2, s.efg.WATERBREAK, dwt);
                                                    s.efg.ef[numi].layer = 3;
                                                    numi = s.efg.efc(x2, y2, s.efg.WATERBREAK, dwt * 2);
                                                    s.efg.ef[numi].layer = 3;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            if (free[0] >= 1)
                            {
                                free[0]++;

                                if (free[0] == 120 && s.pl.on != 0)
                                {
                                    s.ac.AchievementOpen(14);
                                }

                                //温泉中は滝エフェクトを出す
                                if (free[0] >= 120)
                                {
                                    if (tm % 2 == 0)
                                    {
                                        int num2 = s.efg.efc((int)x, (int)(y - 10), s.efg.WATER1, 1);
                                        s.efg.ef[num2].layer = 2;
                                    }
                                }
                            }
                        }
                    }

                    //当たり判定
                    chara_type = 1;
                    // decision reads chara_type and chara_type2, so they are set first; earthflag
                    // is cleared here and only set again by decision, which is why every per-type
                    // test of earthflag above sees last frame's result.
                    chara_type2 = type;
                    earthflag = 0;
                    // Flying objects get no terrain or enemy collision at all, so they also never
                    // land (earthflag stays 0).
                    if (fly == 0)
                    {
                        decision();
                        // A goal flag collides with terrain but is excluded from enemy-to-enemy
                        // collision.
                        if (type != s.eng.GOALFLAG)
                        {
                            enemyDecision();
                        }
                    }

                    //地上の摩擦
                    if (fly == 0 && earthflag != 0)
                    {
                        float brake = 0.1f;
                        if (ax > brake)
                        {
                            ax -= brake;
                        }
                        else if (ax < -brake)
                        {
                            ax += brake;
                        }
                        else
                        {
                            ax = 0;
                        }
                    }

                    //プレイヤーに持たれている
                    if (player_have == 1 && s.pl.on != 0)
                    {
                        x = s.pl.x;
                        y = s.pl.y - s.pl.h / 2 - h / 2 - 16;
                        inversion = s.pl.inversion;
                    }

                    //重力
                    if (fly == 0)
                    {
                        ay += s.gravity;
                        if (s.stage == 3 && s.floor == 0)
                        {
                            ay -= s.gravity * 2 / 3;
                        }
                        // The cap of 12 is applied after the stage 3 reduction, so it bounds the
                        // final ay for every stage.
                        if (ay >= 12)
                        {
                            ay = 12;
                        }
                    }
                }
            }
            // norangwait counts down to -2 and then stays there, so tests of "has expired" must
            // use a value below -1.
            if (norangwait >= -1)
            {
                norangwait--;
            }
            //爆発破壊
            if (explode_break_tm >= 0)
            {
                // While the explosion countdown runs, blockflag 2 is forced every frame, so
                // nothing else can switch drawing back on before the object is removed.
                blockflag = 2;//描画停止

                // An explode_break countdown of 0 is the frame the object disappears; the
                // decrement below then leaves it at -1, which is the "not exploding" value tested
                // at the top of run.
                if (explode_break_tm == 0)
                {
                    on = 0;
                }
                explode_break_tm -= 1;
            }
            // Anything that falls below y = 10000 is switched off outright, whatever its type, as
            // a final catch for objects whose own off-screen check never fires.
            if (y >= 10000)
            {
                on = 0;
            }

            // The frame counter stops at 100001 so that it can never overflow; per-type logic that
            // compares against tm therefore sees a stable large value on very long-lived objects.
            if (tm <= 100000)
            {
                tm++;
            }
        }
    }
