/// <summary>
/// Runs the player character of a side-on platformer once per frame through run(), then draws it
/// with draw(). run() resets the per-frame movement settings, lets either a timed autoplay script
/// or the input block drive the go_right, go_left, act_jump, act_jump_con and act_have helpers, and
/// applies the movement rules of the current type. After that it moves the camera, keeps the player
/// inside the stage and checks contact with every enemy in enemyDecision. It then handles falling
/// out, death, the pause key and the goal sequence. damage() raises outflag, and run turns that
/// into the death sequence later in the same call when muteki_flag and autoplay are both 0, so
/// outpattern and th_memo must already hold the death details by then.
/// </summary>
public class Player : Decision
{
    private float acgravity;
    /// <summary>
    /// Set by damage() and by the fall check in run. The death check in run consumes it and the end
    /// of run clears it, so a value set between frames is acted on at the next run.
    /// </summary>
    public int outflag;
    /// <summary>
    /// -1 while no goal is active. Once something sets it to 0, run counts it up by one per frame,
    /// drives the goal walk, sound and fade from its value, and keeps player input off.
    /// </summary>
    public int goaltm;
    /// <summary>
    /// Input is read only while this is -1 or lower. run lowers it by one per frame until it
    /// reaches -2, so a value of n blocks input for n+1 frames: for n = 2 the values 2, 1 and 0
    /// block, then -1 lets input through.
    /// </summary>
    public int noinputtm;
    /// <summary>
    /// Either 0 for normal play or one of the constants below. At the end of run any value other
    /// than STICK, FLYING, SHOOTING, SWIMMING or WIN goes back to 0, so LADDER lasts only one frame
    /// unless it is set again.
    /// </summary>
    public int type;
    /// <summary>
    /// 0 lets the player's input drive the character. Other values select a timed script in run,
    /// and any nonzero value also skips the input block, the left and right stage clamps and the
    /// death handling.
    /// </summary>
    public int autoplay;
    /// <summary>
    /// 1 while dashing. run sets it back to 0 at the start of every frame, before the goal, the
    /// scripts or the input block can set it again; it raises the speed cap and skips the walk
    /// limit in go_right and go_left.
    /// </summary>
    private int dush;
    /// <summary>
    /// Set by the movement helpers during the frame and cleared at its start. When it is 0, ground
    /// friction is stronger.
    /// </summary>
    private int moveflag;
    /// <summary>
    /// 1 while an enemy is carried, matching that enemy's own player_have flag. act_have, the STICK
    /// start and the death path clear both sides of the pair together.
    /// </summary>
    public int player_have;
    /// <summary>
    /// Frame counter for the scripts, STICK timing, the shooting cooldown, command resets and
    /// animations. It stops growing after 10000001.
    /// </summary>
    public int tm;
    /// <summary>
    /// Idle frame count that picks the stretch and sleep sprites in draw(). It is zeroed by any
    /// movement helper, by being airborne, by carrying, by autoplay and by the goal.
    /// </summary>
    public int waittm;
    /// <summary>
    /// Walk-cycle accumulator that draw() divides into sprite frames. It also drives the ladder
    /// frames, where climbing down adds to it and climbing up subtracts.
    /// </summary>
    public float movecounttm;
    /// <summary>
    /// 1 selects the jump sprite. It is cleared on landing and set while jumpframe is between 1 and
    /// 8.
    /// </summary>
    public int jumpflag;
    /// <summary>
    /// Handed to the PLAYER_OUT effect as free2[3] on death, then reset to 361. RAMMING contact and
    /// the shooting bomb write other values.
    /// </summary>
    public float th_memo;
    /// <summary>
    /// Chosen by the contact or hazard that caused damage and handed to the PLAYER_OUT effect as
    /// free[3]. While muteki_flag is 0 it is cleared at the end of every run, so it must be set in
    /// the same frame as the death check.
    /// </summary>
    public int outpattern;
    /// <summary>
    /// Progress through a ten-press key sequence, carried across frames. Each of the two sequence
    /// checkers in run loads it at the start and stores it back at the end.
    /// </summary>
    public int commandmemo;
    /// <summary>
    /// Counts bomb presses in SHOOTING mode. The tenth press explodes the player, and damage()
    /// zeroes the count.
    /// </summary>
    public int bombcount;

    /// <summary>
    /// Frames since the last act_jump, counted up to 1001 and then held. jumpflag and act_jump_con
    /// only react in the 1 to 8 window, so 1000 stands for "no recent jump".
    /// </summary>
    public int jumpframe = 1000;

    /// <summary>
    /// Values for type. They lie well away from 0, so none of them collides with the normal state.
    /// </summary>
    public int LADDER = 6000, STICK = 6001, FLYING = 6002, SHOOTING = 6003, SWIMMING = 6004, WIN = 6005;

    /// <summary>
    /// Puts the player back into its start state for a stage. The wrap coordinates override the
    /// default position when they are positive.
    /// </summary>
    public void init()
    {
        autoplay = 0;
        acgravity = 0.00f;
        earthflag = 0;
        blockearthflag = 0;
        jumpframe = 1000;
        this.init2();
        type = 0;
        x = 80;
        y = 80;
        goaltm = -1;
        inversion = 1;
        noinputtm = -1;
        dush = 0;
        moveflag = 0;
        movepoint = 0.18f;
        max_speed = 4.4f;
        player_have = 0;
        tm = 0;
        waittm = 0;

        // A wrap value of 0 or less keeps the default 80, so a wrap position exactly at 0 can't be
        // requested.
        if (s.wrap_x > 0) x = s.wrap_x;
        if (s.wrap_y > 0) y = s.wrap_y;

        movecounttm = 0;
        jumpflag = 0;
        // 361 is the same reset value the death path writes back after handing th_memo to the
        // effect.
        th_memo = 361;

        outpattern = 0;
        commandmemo = 0;
        bombcount = 0;
    }


    /// <summary>
    /// Raises outflag on every call, even with muteki_flag on, but the effect spawning below needs
    /// on != 0 and muteki_flag == 0. The death itself happens later in run.
    /// </summary>
    public void damage()
    {
        outflag = 1;
        if (on != 0 && s.muteki_flag == 0)
        {
            if (type == this.FLYING)
            {
                // A player who dies while FLYING leaves an ERYIFLY effect facing the same way.
                int type2 = s.efg.efc((int)x, (int)y, s.efg.ERYIFLY, 0);
                s.efg.ef[type2].inversion = inversion;
            }
            if (type == this.SHOOTING)
            {
                // A SHOOTING death spawns a WING effect and resets the bomb counter, so the next
                // SHOOTING run starts from zero presses.
                int encoding = s.efg.efc((int)x, (int)y, s.efg.WING, 1);
                s.efg.ef[encoding].inversion = inversion;
                bombcount = 0;
            }
        }
    }

    /// <summary>
    /// Acceleration added per go_right or go_left call. run resets it to 0.18 each frame, and
    /// dashing, the goal and some scripts raise it to 0.2.
    /// </summary>
    float movepoint = 0.18f;
    /// <summary>
    /// Speed cap while dashing. It is always 4.4 in this class, and act_jump and act_jump_con
    /// compare against it to give a higher jump at full speed.
    /// </summary>
    float max_speed = 4.4f;

    /// <summary>
    /// Everything is inside on != 0, so a player switched off neither moves nor counts tm. The
    /// order matters: settings are reset, then scripts or input act, then type physics, speed caps,
    /// camera, contact, death, pause, goal and gravity follow.
    /// </summary>
    public void run()
    {
        if (on != 0)
        {
            // The screen y is taken before this frame's movement, so the fall-out checks near the
            // end use last frame's position.
            int yy = (int)(y - s.cam.y + s.dh / 2);

            // While m.abs(ax)/4 is used as the step, it is clamped to 0.5–1. With m.abs(ax) = 2.4
            // the counter gains 0.6 per frame, and near the 4.4 cap it gains 1.
            if (ax > 0.1f || ax < -0.1f)
            {
                float movecount = m.abs(ax) / 4;
                if (movecount < 0.5f) movecount = 0.5f;
                if (movecount > 1) movecount = 1;
                movecounttm += movecount;
            }
            else
            {
                // On a ladder the counter is kept when horizontally still, so the climbing frame
                // holds while no key is pressed.
                if (type != LADDER) movecounttm = 0;
            }

            // The jump sprite ends on landing; the window check below can set it again in the same
            // frame just after a jump.
            if (earthflag == 1) jumpflag = 0;

            if (jumpframe >= 1 && jumpframe <= 8) jumpflag = 1;


            // These four values are rebuilt every frame, so dash and walk settings from earlier
            // frames never carry over.
            dush = 0;
            moveflag = 0;
            movepoint = 0.18f;
            max_speed = 4.4f;

            // waittm is raised first and then zeroed by any of the conditions below, so it only
            // keeps growing while the player stands on the ground doing nothing.
            waittm++;
            if (earthflag == 0) waittm = 0;
            if (player_have == 1) waittm = 0;
            if (autoplay != 0) waittm = 0;

            if (goaltm >= 0) waittm = 0;

            // During the goal walk the player moves with dash settings, and the input block is
            // skipped because goaltm >= 0.
            if (goaltm >= 0)
            {
                movepoint = 0.2f;
                dush = 1;
            }

            int atm;
            // A demo script timed by s.an.tm rather than this.tm, with every window shifted by zz
            // = 40. Windows can overlap; at atm 260 both go_right and go_left run in the same
            // frame.
            if (autoplay == 1)
            {
                atm = s.an.tm;
                dush = 1;
                movepoint = 0.2f;
                int zz = 40;
                if (atm >= zz && atm <= 160 + zz) go_right();
                if (atm == 68 + zz) act_jump();
                // Held-jump frames right after a jump, so act_jump_con reaches its even jumpframe
                // boosts and the demo jump gets higher.
                if (atm >= 70 + zz && atm <= 75 + zz) act_jump_con();
                if (atm == 128 + zz) act_jump();
                if (atm == 190 + zz) act_jump();
                if (atm >= 191 + zz && atm <= 200 + zz) act_jump_con();
                if (atm >= 163 + zz && atm <= 167 + zz) go_left();
                if (atm >= 170 + zz && atm <= 220 + zz) go_right();
                if (atm >= 220 + zz && atm <= 224 + zz) go_left();
                if (atm >= 240 + zz && atm <= 244 + zz) go_right();
                if (atm == 250 + zz) act_jump();
                if (atm >= 251 + zz && atm <= 256 + zz) act_jump_con();
                if (atm == 310 + zz) act_jump();
                if (atm >= 290 + zz && atm <= 364 + zz) go_right();
                if (atm == 350 + zz) act_jump();
                if (atm >= 351 + zz && atm <= 360 + zz) act_jump_con();
                if (atm >= 388 + zz && atm <= 424 + zz) go_left();
                // act_have alternately picks up and throws, so the two calls at 420+zz and 500+zz
                // grab an enemy and throw it again.
                if (atm == 420 + zz) act_have();
                if (atm >= 425 + zz && atm <= 500 + zz) go_right();
                if (atm == 500 + zz) act_have();
                if (atm == 580 + zz) act_jump();
                if (atm >= 581 + zz && atm <= 641 + zz) act_jump_con();
                if (atm >= 560 + zz && atm <= 920 + zz) go_right();
                if (atm == 720 + zz) act_have();
                if (atm == 750 + zz) act_have();
                if (atm == 780 + zz) act_jump();
                if (atm == 880 + zz) act_jump();
                if (atm >= 881 + zz && atm <= 911 + zz) act_jump_con();
                if (atm >= 920 + zz && atm <= 940 + zz) go_left();
                if (goaltm < 0 && atm >= 980 + zz && atm <= 1060 + zz) go_right();
                // These two times are absolute and carry no zz offset: the fade starts at 1800 and
                // the restart follows 60 frames later at 1860.
                if (atm == 1800) s.efg.efc(0, 0, s.efg.FADE_OUT, 60);
                // Restarts the demo on stage 99 and sets s.an.tm back to 1, so the script replays
                // from its start.
                if (atm == 1860)
                {
                    s.stage = 99;
                    s.st.stagestart();
                    s.efg.efc(0, 0, s.efg.FADE_IN, 45);
                    s.pl.autoplay = 1;
                    s.an.tm = 1;
                }

            }
            // Walks right at normal speed for tm 0 to 60, 61 frames in all, with no dash.
            if (autoplay == 2)
            {
                atm = this.tm;
                int zz = 0;
                dush = 0;
                movepoint = 0.18f;
                if (atm >= zz && atm <= 60 + zz) go_right();
            }
            // Walks right, turns around four times by flipping inversion every 30 frames, then
            // walks right again with movepoint 0.2 from tm 270 to 390 and finally faces left.
            if (autoplay == 3)
            {
                atm = this.tm;
                int zz = 0;
                dush = 0;
                movepoint = 0.18f;
                if (atm >= zz && atm <= 60 + zz) go_right();
                if (atm == 120 + zz) inversion = -1;
                if (atm == 150 + zz) inversion = 1;
                if (atm == 180 + zz) inversion = -1;
                if (atm == 210 + zz) inversion = 1;
                if (atm >= 270 + zz)
                {
                    dush = 0;
                    movepoint = 0.2f;
                }
                if (atm >= 270 + zz && atm <= 390 + zz) go_right();
                if (atm == 420 + zz) inversion = -1;
            }
            // Walks, dash-walks from tm 120 to 170, jumps at 200, switches to SHOOTING at 580 and
            // from 670 flies off up and to the right. The SHOOTING input block is skipped because
            // autoplay isn't 0.
            if (autoplay == 4)
            {
                atm = this.tm;
                int zz = 0;
                dush = 0;
                movepoint = 0.18f;
                if (atm >= zz && atm <= 60 + zz) go_right();
                if (atm >= 120 + zz)
                {
                    dush = 1;
                    movepoint = 0.2f;
                }
                if (atm >= 120 + zz && atm <= 170 + zz) go_right();

                if (atm == 200) act_jump();
                if (atm == 420) inversion = -1;

                if (atm == 580) type = SHOOTING;
                if (atm == 640)
                {
                    inversion = 1;
                    free2[0] = 0;
                    free2[1] = 0;
                }
                if (atm == 680) s.so.se_play(9);
                // The velocity in free2 is applied before it grows. After 10 frames from tm 670 it
                // is (1.0, -0.6), and it is capped at 10 horizontally and -10 vertically.
                if (atm >= 670)
                {
                    x += free2[0];
                    y += free2[1];
                    free2[0] += 0.1f;
                    free2[1] -= 0.06f;
                    if (free2[0] > 10) free2[0] = 10;
                    if (free2[1] < -10) free2[1] = -10;
                }


            }
            // Flies the player in from off-screen left, then hands control back to the player at
            // tm 220.
            if (autoplay == 5)
            {
                if (this.tm == 0)
                {
                    inversion = 1;
                    free2[0] = 0;
                    free2[1] = 0;
                    x = -80;
                    y = 450;
                    // Placement and the input wait happen only on the first frame; motion starts
                    // 30 frames later.
                    input.wait(60);
                }
                int zz = 0;
                if (this.tm >= zz + 30)
                {
                    x += free2[0];
                    y += free2[1];

                    // Until tm 90 the player speeds up to the right, capped at 4, which is reached
                    // around tm 69 after 40 steps of 0.1. Upward speed grows until tm 80 and is
                    // capped at -3.
                    if (this.tm < zz + 90)
                    {
                        free2[0] += 0.1f;
                        if (this.tm < zz + 80) free2[1] -= 0.04f;
                    }
                    else
                    {
                        // From tm 90 to 159 the horizontal speed drops by 0.1 per frame. After
                        // that it rises by 0.06 but is clamped at 0, so it can't turn rightward
                        // again.
                        if (this.tm < zz + 160)
                        {
                            free2[0] -= 0.1f;
                        }
                        else
                        {
                            free2[0] += 0.06f;
                            if (free2[0] > 0) free2[0] = 0;
                        }
                        // From tm 130 the vertical speed shrinks toward 0 and stops there, so the
                        // player slows its climb without starting to fall from this script.
                        if (this.tm >= zz + 130)
                        {
                            free2[1] += 0.04f;
                            if (free2[1] >= 0) free2[1] = 0;
                        }
                    }

                    if (free2[0] > 4) free2[0] = 4;
                    if (free2[1] < -3) free2[1] = -3;

                    // Setting autoplay to 0 gives the input block and the death handling back to
                    // the player from the next frame on.
                    if (this.tm == zz + 220)
                    {
                        autoplay = 0;
                    }

                }

            }
            // A timed win sequence counted from zz = 270: volume change at 180, music stop and
            // sound at 270, WIN pose at 440, and fade plus waitactSet at 480.
            if (autoplay == 10)
            {
                int zz = 270;
                if (this.tm == zz - 90) s.so.bgm_chvol(-1, 0, 60);
                if (this.tm == zz)
                {
                    s.so.bgm_stop();
                    s.so.se_play(5);
                }
                if (this.tm == zz + 170) type = WIN;
                if (this.tm == zz + 180 + 30)
                {
                    s.efg.efc(0, 0, s.efg.FADE_OUT, 60);
                    s.waitactSet(13, 60);
                    s.so.bgm_stop();
                }
            }
            // At tm 80 every FROG enemy is turned to face left and gets a BIKKURI effect 68 px
            // above it. At tm 100 the player-out effect, waitactSet(1, 166) and the life loss run
            // without going through damage().
            if (autoplay == 11)
            {

                int wa = 0;
                if (this.tm == 80)
                {
                    // Scans all enemy_max slots and acts on every FROG; other enemies are left
                    // alone.
                    for (wa = 0; wa < s.eng.enemy_max; wa++)
                    {
                        if (s.eng.en[wa].type == s.eng.FROG)
                        {
                            s.eng.en[wa].inversion = -1;
                            int ef = s.efg.efc((int)s.eng.en[wa].x, (int)s.eng.en[wa].y - 68, s.efg.BIKKURI, 0);
                            s.efg.ef[ef].layer = 1;
                        }
                    }
                    s.so.se_play(20);
                }
                if (this.tm == 100)
                {
                    s.efg.back();
                    int ef = s.efg.efc((int)x, (int)y, s.efg.PLAYER_OUT, 48);
                    s.efg.ef[ef].free[3] = 10;
                    s.waitactSet(1, 166);
                    s.so.bgm_stop();
                    s.life -= 1;
                }
            }
            // From tm 50 the player accelerates off up and to the right in the same way as
            // autoplay 4. At tm 150 a FLASHFADE and waitactSet(17, 210) end the scene.
            if (autoplay == 20)
            {
                int wa = 0;
                if (this.tm == wa + 20)
                {
                    inversion = 1;
                    free2[0] = 0;
                    free2[1] = 0;
                }
                if (this.tm == wa + 60) s.so.se_play(9);
                if (this.tm >= wa + 50)
                {
                    x += free2[0];
                    y += free2[1];
                    free2[0] += 0.1f;
                    free2[1] -= 0.06f;
                    if (free2[0] > 10) free2[0] = 10;
                    if (free2[1] < -10) free2[1] = -10;
                }

                if (this.tm == 150)
                {
                    s.efg.efc(0, 0, s.efg.FLASHFADE, 0);
                    s.waitactSet(17, 210);
                    s.so.bgm_chvol(-1, 0, 120);
                }
            }

            // Holds s.pl at x 0, y -640 with no vertical speed for the first 3560 frames, drops it
            // at (700, 360) on frame 3560, then walks it left.
            if (autoplay == 98)
            {
                if (this.tm >= 0 && this.tm < 3560)
                {
                    s.pl.x = 0 * 2;
                    s.pl.y = -640 / 2 * 2;
                    s.pl.ay = 0;
                }
                else if (this.tm == 3560)
                {
                    s.pl.x = 700;
                    s.pl.y = 360;
                    s.pl.ay = 0;
                }
                else
                {
                    go_left();
                }
                // After 3560 the walk left stops at x -50 and the leftward speed never goes past
                // -2.
                if (x <= -50) x = -50;
                if (ax <= -2) ax = -2;
            }

            // Direct control runs only in normal type with no goal, no input lock and no script.
            // The ladder, flying, swimming and shooting types read their own input further down.
            if (goaltm <= -1 && noinputtm <= -1 && type == 0
            && autoplay == 0
            )
            {

                // Dash comes from index 4, or, when no joypad is in use and autodush is 1, from
                // simply holding left or right.
                if (input.rinput(0, 4) != 0
                ||
                (input.joypad_flag == 0 && (input.rinput(0, 0) != 0 || input.rinput(0, 2) != 0) && s.autodush == 1)
                )
                {
                    dush = 1;
                    movepoint = 0.2f;
                }

                if (input.rinput(0, 0) != 0) go_right();
                if (input.rinput(0, 2) != 0) go_left();

                // When act_have actually grabbed or threw something, the key_on_box entries for
                // indices 3 and 6 are zeroed.
                if ((input.rinput(1, 3) != 0 && input.joypad_flag == 0) || input.rinput(1, 6) != 0)
                {
                    int zz = act_have();
                    if (zz != 0)
                    {
                        input.key_on_box[3][0] = 0;
                        input.key_on_box[6][0] = 0;
                    }
                }
                // act_jump only works on the ground. act_jump_con, with channel 0, runs every
                // frame the key is held and adds its boosts inside the jumpframe window.
                if ((input.rinput(1, 1) != 0 && input.joypad_flag == 0) || input.rinput(1, 5) != 0) act_jump();
                if ((input.rinput(0, 1) != 0 && input.joypad_flag == 0) || input.rinput(0, 5) != 0) act_jump_con();

                // Progress is dropped during the first two frames after tm is reset, so a sequence
                // can't carry over into a new run.
                if (this.tm <= 1) commandmemo = 0;
                int cc = commandmemo;

                // ff is 1 when any rinput(1, 0..6) is set this frame. Frames with none of them
                // leave the progress unchanged, so pauses between presses don't break the
                // sequence.
                int ff = 0;
                int gg;
                for (gg = 0; gg <= 6; gg++)
                {
                    if (input.rinput(1, gg) != 0)
                    {
                        ff = 1;
                        break;
                    }
                }

                // Expected order is index 3, 3, 1, 1, 0, 0, 2, 2, 6, then 4. bb allows only one
                // step per frame, and any qualifying press that doesn't match the next expected
                // index sets cc back to 0. For example, cc = 4 with index 2 pressed gives cc = 0.
                if (ff == 1)
                {
                    int bb = 0;
                    if (input.rinput(1, 3) != 0 && cc == 0 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 0) cc = 0;

                    if (input.rinput(1, 3) != 0 && cc == 1 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 1) cc = 0;

                    if (input.rinput(1, 1) != 0 && cc == 2 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 2) cc = 0;

                    if (input.rinput(1, 1) != 0 && cc == 3 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 3) cc = 0;

                    if (input.rinput(1, 0) != 0 && cc == 4 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 4) cc = 0;

                    if (input.rinput(1, 0) != 0 && cc == 5 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 5) cc = 0;

                    if (input.rinput(1, 2) != 0 && cc == 6 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 6) cc = 0;

                    if (input.rinput(1, 2) != 0 && cc == 7 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 7) cc = 0;

                    //OK
                    if (input.rinput(1, 6) != 0 && cc == 8 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 8) cc = 0;

                    //cancel
                    if (input.rinput(1, 4) != 0 && cc == 9 && bb == 0)
                    {
                        // At cc 9, index 4 is accepted without raising cc further. Any other press
                        // at 9 falls into the else branch and clears the sequence.
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 9) cc = 0;
                }
                // Completing the sequence in ACTION mode breaks the clothes effect and kills the
                // player with outpattern 17. commandmemo is cleared here, but the store below
                // writes cc back.
                if (cc >= 9
                && s.pl.on == 1
                && s.gametype == s.ACTION
                && input.rinput(1, 4) != 0
                )
                {
                    s.efg.efc((int)s.pl.x, (int)s.pl.y, s.efg.CLOTHESBREAK, 0);
                    outpattern = 17;
                    damage();
                    commandmemo = 0;
                }


                commandmemo = cc;
            }

            // Up sets a fixed upward speed of -3 and runs the frame counter backwards; down moves
            // the player 5 px per frame directly rather than through ay.
            if (type == LADDER)
            {

                if (input.rinput(0, 1) != 0)
                {
                    ay = -3;
                    movecounttm += -0.6f;
                }
                if (input.rinput(0, 3) != 0)
                {
                    y += 5;
                    movecounttm += 1;
                }

            }


            // Holds the player still for the whole of STICK. At tm 0 every carried enemy is
            // released, between tm 20 and 179 a BLOCKFAKE3 above y 150 ends the wait early, and
            // from tm 180 type returns to 0.
            if (type == STICK)
            {
                ax = 0;
                ay = 0;
                // The release runs only on the frame where tm is exactly 0, so STICK relies on tm
                // being 0 when it begins.
                if (this.tm == 0)
                {
                    int i;
                    for (i = 0; i < s.eng.enemy_max; i++)
                    {
                        if (s.eng.en[i].on != 0
                        && s.eng.en[i].player_have == 1
                        )
                        {
                            s.eng.en[i].player_have = 0;
                        }
                    }
                    player_have = 0;
                }
                if (this.tm >= 20 && this.tm <= 179)
                {
                    int i;
                    for (i = 0; i < s.eng.enemy_max; i++)
                    {
                        if (s.eng.en[i].on != 0
                        && s.eng.en[i].type == s.eng.BLOCKFAKE3
                        && s.eng.en[i].y < 150
                        )
                        {
                            // Jumping tm to 180 makes the end branch below run in this same frame.
                            this.tm = 180;
                        }
                    }
                }
                // Ending STICK breaks and destroys every active BLOCKFAKE3, each with a BLOCKBREAK
                // effect placed 20 px up and left of it.
                if (this.tm >= 180)
                {
                    type = 0;
                    int i;
                    for (i = 0; i < s.eng.enemy_max; i++)
                    {
                        if (s.eng.en[i].on != 0
                        && s.eng.en[i].type == s.eng.BLOCKFAKE3
                        )
                        {
                            s.efg.efc((int)s.eng.en[i].x - 20, (int)s.eng.en[i].y - 20, s.efg.BLOCKBREAK, 0);
                            s.eng.en[i].destroy();
                        }
                    }
                }
            }

            // Flying moves x and y by the speeds directly. Gravity is added at one eighth strength
            // and taken away again once ay reaches 1, so falling speed stays near 1.
            if (type == FLYING)
            {
                x += ax;
                y += ay;
                ay += s.gravity / 8;
                if (ay >= 1) ay -= s.gravity / 8;
                float fflam = 0.08f;
                if (input.rinput(0, 0) != 0)
                {
                    ax += fflam;
                    inversion = 1;
                }
                if (input.rinput(0, 2) != 0)
                {
                    ax -= fflam;
                    inversion = -1;
                }
                if ((input.rinput(0, 1) != 0 && input.joypad_flag == 0) || input.rinput(0, 5) != 0)
                {
                    // Rising is refused above y 20, which keeps the player from climbing off the
                    // top. Upward speed is capped at -2 and the downward push at 3.
                    if (y >= 20) ay -= 0.1f;
                    if (ay <= -2) ay = -2;
                }
                if (input.rinput(0, 3) != 0)
                {
                    ay += 0.07f;
                    float zz = 3f;
                    if (ay >= zz) ay = zz;
                }
                {
                    // Horizontal flying speed is capped at ±1.6, reached after 20 frames of
                    // holding with the 0.08 step.
                    float zz = 1.6f;
                    if (ax > zz) ax = zz;
                    if (ax < -zz) ax = -zz;
                }

                // On the ground while flying, horizontal speed bleeds off 0.01 per frame and snaps
                // to 0 once within ±0.01.
                if (earthflag != 0)
                {
                    float zz = 0.01f;
                    if (ax > zz)
                    {
                        ax -= zz;
                    }
                    else if (ax < -zz)
                    {
                        ax += zz;
                    }
                    else
                    {
                        ax = 0;
                    }

                }
            }

            // Gravity at a quarter strength applies only while ay is 1 or less, which limits the
            // sinking speed in water.
            if (type == SWIMMING)
            {
                if (ay <= 1) ay += s.gravity / 4;
                float fflam = 0.2f;
                if (input.rinput(0, 0) != 0)
                {
                    ax += fflam;
                    inversion = 1;
                }
                if (input.rinput(0, 2) != 0)
                {
                    ax -= fflam;
                    inversion = -1;
                }
                // A new press lifts the player by 4 px at once, and holding adds upward speed
                // capped at -3.2. Both are refused above y 20 except on stage 12.
                if ((input.rinput(1, 1) != 0 && input.joypad_flag == 0) || input.rinput(1, 5) != 0)
                {
                    if (y >= 20 || s.stage == 12) y -= 4;
                }
                if ((input.rinput(0, 1) != 0 && input.joypad_flag == 0) || input.rinput(0, 5) != 0)
                {
                    if (y >= 20 || s.stage == 12)
                    {
                        ay -= 0.32f;
                        if (ay <= -3.2f) ay = -3.2f;
                    }
                }
                if (input.rinput(0, 3) != 0)
                {
                    ay += 0.18f;
                    if (ay >= 4) ay = 4;
                }
                {
                    // Horizontal swimming speed is capped at ±3.6. Ground friction in water is 0.1
                    // per frame, ten times the flying value.
                    float zz = 3.6f;
                    if (ax > zz) ax = zz;
                    if (ax < -zz) ax = -zz;
                }

                if (earthflag != 0)
                {
                    float zz = 0.1f;
                    if (ax > zz)
                    {
                        ax -= zz;
                    }
                    else if (ax < -zz)
                    {
                        ax += zz;
                    }
                    else
                    {
                        ax = 0;
                    }
                }
            }

            // Emits a PARTICLES effect 20 px ahead of the player on every even s.pl.tm, but only
            // while 190 or fewer effect slots are in use, so the trail never fills the effect
            // table.
            if (type == SHOOTING)
            {
                int bb = 0;
                int cc;
                for (cc = 0; cc < s.efg.effect_max; cc++)
                {
                    if (s.efg.ef[cc].on != 0) bb += 1;
                }
                if (bb <= 190 && s.pl.tm % 2 == 0)
                {
                    int ff = s.efg.efc((int)(x + inversion * 20), (int)y, s.efg.PARTICLES, 0);
                    s.efg.ef[ff].inversion = inversion;
                    s.efg.ef[ff].layer = 3;
                }
            }

            if (type == SHOOTING && autoplay == 0)
            {
                // On stage 10, floor 1, the player is forced to face right.
                if (s.stage == 10 && s.floor == 1) inversion = 1;
                float speed = 5;
                float flam = 0.71f;
                // Diagonal pairs are checked before single directions, each moving 5 × 0.71 = 3.55
                // px per axis, about 5 px in length. If three keys are held, the first matching
                // pair in this order wins.
                if (input.rinput(0, 0) != 0 && input.rinput(0, 1) != 0)
                {
                    x += speed * flam;
                    y -= speed * flam;
                }
                else if (input.rinput(0, 1) != 0 && input.rinput(0, 2) != 0)
                {
                    x -= speed * flam;
                    y -= speed * flam;
                }
                else if (input.rinput(0, 2) != 0 && input.rinput(0, 3) != 0)
                {
                    x -= speed * flam;
                    y += speed * flam;
                }
                else if (input.rinput(0, 3) != 0 && input.rinput(0, 0) != 0)
                {
                    x += speed * flam;
                    y += speed * flam;
                }
                else if (input.rinput(0, 0) != 0)
                {
                    x += speed;
                }
                else if (input.rinput(0, 1) != 0)
                {
                    y -= speed;
                }
                else if (input.rinput(0, 2) != 0)
                {
                    x -= speed;
                }
                else if (input.rinput(0, 3) != 0)
                {
                    y += speed;
                }


                // free[0] works as a cooldown: each shot sets it to 12 and it drops by 1 at the
                // end of this block, so holding fire gives one shot every 12 frames. No shot comes
                // in the first 4 frames of tm.
                if (input.rinput(0, 4) != 0
                && free[0] <= 0
                && this.tm >= 4
                )
                {
                    free[0] = 12;
                    s.eng.enc((int)(x + 32 + 27), (int)(y + 5 + 8), s.eng.PLAYERSHOT, 0);
                }

                // Each bomb press adds one. Presses 1 to 9 only play a sound, and the 10th blows
                // the player up with outpattern 1 and th_memo 0.
                if (input.rinput(1, 5) != 0)
                {
                    bombcount += 1;
                    if (bombcount < 10)
                    {
                        s.so.se_play(67);
                        s.so.se_wait(67, 1);
                    }
                    else
                    {
                        th_memo = 0;
                        outpattern = 1;
                        s.efg.efc((int)x, (int)y, s.efg.EXPLODE, 0);
                        damage();
                        s.so.se_play(43);
                        s.ac.AchievementOpen(30);
                    }
                }


                if (autoplay == 0)
                {
                    // Keeps the shooting player 20 px inside a 640×480 area, so x stays in 20..620
                    // and y in 20..460.
                    int maxx = 20;
                    if (x <= maxx) x = maxx;
                    if (x >= 640 - maxx) x = 640 - maxx;
                    if (y <= maxx) y = maxx;
                    if (y >= 480 - maxx) y = 480 - maxx;
                }


                // Same mechanism as the sequence check in the input block, but the order here is
                // index 1, 1, 3, 3, 2, 0, 2, 0, 5, then 4, and success also plays sound 54.
                if (this.tm <= 1) commandmemo = 0;
                int cc = commandmemo;

                int ff = 0;
                int gg;
                for (gg = 0; gg <= 6; gg++)
                {
                    if (input.rinput(1, gg) != 0)
                    {
                        ff = 1;
                        break;
                    }
                }

                if (ff == 1)
                {

                    int bb = 0;
                    if (input.rinput(1, 1) != 0 && cc == 0 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 0) cc = 0;

                    if (input.rinput(1, 1) != 0 && cc == 1 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 1) cc = 0;

                    if (input.rinput(1, 3) != 0 && cc == 2 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 2) cc = 0;

                    if (input.rinput(1, 3) != 0 && cc == 3 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 3) cc = 0;

                    if (input.rinput(1, 2) != 0 && cc == 4 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 4) cc = 0;

                    if (input.rinput(1, 0) != 0 && cc == 5 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 5) cc = 0;

                    if (input.rinput(1, 2) != 0 && cc == 6 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 6) cc = 0;

                    if (input.rinput(1, 0) != 0 && cc == 7 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 7) cc = 0;

                    //OK
                    if (input.rinput(1, 5) != 0 && cc == 8 && bb == 0)
                    {
                        cc++;
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 8) cc = 0;

                    //cancel
                    if (input.rinput(1, 4) != 0 && cc == 9 && bb == 0)
                    {
                        bb = 1;
                    }
                    else if (bb == 0 && cc <= 9) cc = 0;
                }
                if (cc >= 9
                && s.pl.on == 1
                && s.gametype == s.ACTION
                && input.rinput(1, 4) != 0
                )
                {
                    s.efg.efc((int)s.pl.x, (int)s.pl.y, s.efg.CLOTHESBREAK, 0);
                    outpattern = 17;
                    damage();
                    commandmemo = 0;
                    s.so.se_play(54);
                }

                commandmemo = cc;


                free[0] -= 1;
            }


            // Speed limits and friction for walking and ladder types only; the other modes handle
            // their own speeds above.
            if (type != FLYING
            && type != SHOOTING
            && type != SWIMMING
            )
            {
                float max_speed2 = 4.4f;
                if (dush == 1)
                {
                    max_speed2 = max_speed;
                    // A dash in the air slowly bleeds speed above ±3.2 by 0.08 per frame. For
                    // example, ax 4.4 comes down to 3.2 after 15 airborne frames.
                    if (earthflag == 0)
                    {
                        float cut2 = 3.2f;
                        if (ax > cut2)
                        {
                            ax -= 0.08f;
                            if (ax < cut2) ax = cut2;
                        }
                        if (ax < -cut2)
                        {
                            ax += 0.08f;
                            if (ax > -cut2) ax = -cut2;
                        }
                    }
                }
                // Walking on the ground above ±2.4 is pulled back by 0.3 per frame but never below
                // 2.4. For example, ax 3.0 becomes 2.7 and then 2.4.
                if (dush == 0)
                {
                    if (max_speed2 > max_speed) max_speed2 = max_speed;
                    if (earthflag != 0)
                    {
                        if (ax > 2.4f)
                        {
                            ax -= 0.3f;
                            if (ax < 2.4f) ax = 2.4f;
                        }
                        if (ax < -2.4f)
                        {
                            ax += 0.3f;
                            if (ax > -2.4f) ax = -2.4f;
                        }
                    }
                }

                // During the goal walk the cap is 4 instead of 4.4.
                if (goaltm >= 0) max_speed2 = 4;

                // Clamps ax to the cap in one step: for example, ax 4.7 with a cap of 4.4 gives a
                // cut of 0.3, so ax becomes 4.4.
                if (ax >= max_speed2)
                {
                    float cut = ax - max_speed2;
                    ax -= cut;
                }
                if (ax <= -max_speed2)
                {
                    float cut = ax + max_speed2;
                    ax -= cut;
                }


                if (type != SHOOTING)
                {
                    if (earthflag != 0)
                    {
                        // Ground friction is 0.08 after a movement call this frame, otherwise
                        // 0.12. With no input, ax 0.5 goes to 0.38, 0.26, 0.14 and then 0.02,
                        // which is inside ±0.12 and snaps to 0.
                        float moveok = 0.08f;
                        if (moveflag == 0) moveok += 0.04f;
                        if (ax > moveok)
                        {
                            ax -= moveok;
                        }
                        else if (ax < -moveok)
                        {
                            ax += moveok;
                        }
                        else
                        {
                            ax = 0;
                        }

                    }

                }
            }

            // Counting stops at -2, so an inactive timer stays below -1 and keeps input open.
            if (noinputtm >= -1) noinputtm -= 1;

            {
                // The camera keeps the player's screen x at or left of 200. If the screen x would
                // be 230, cam.x moves by 30. It follows back left only while cam.x is above 320.
                int zz = 200;
                if (x - s.cam.x + s.dw / 2 > zz)
                {
                    float cut = x - s.cam.x + s.dw / 2 - zz;
                    s.cam.x += cut;
                    s.cam.inversion = 1;
                }
                if (x - s.cam.x + s.dw / 2 < zz && s.cam.x > 320)
                {
                    float cut = x - s.cam.x + s.dw / 2 - zz;
                    s.cam.x += cut;
                    s.cam.inversion = -1;
                }
            }
            // Left stage edge: the player stops half its width plus 10 px from x 0, and the
            // horizontal speed is quartered instead of zeroed.
            if (autoplay == 0 && x <= w / 2 + 10)
            {
                x = w / 2 + 10;
                ax /= 4;
            }

            // cam.x is clamped to stage_length first and to 320 afterwards, so 320 wins if
            // stage_length is below 320.
            if (s.cam.x > s.stage_length)
            {
                s.cam.x = s.stage_length;
            }
            // The right edge is stage_length + 640 minus half the width and 10 px. It is lifted
            // during the goal, under autoplay and on stage 96.
            if (autoplay == 0
            && goaltm < 0
            && s.stage != 96
            && x >= 640 + s.stage_length - w / 2 - 10
            )
            {
                x = 640 + s.stage_length - w / 2 - 10;
                ax /= 4;
            }

            if (s.cam.x < 320)
            {
                s.cam.x = 320;
            }

            run2();
            chara_type = 0;
            chara_type2 = 0;

            // enemyDecision runs after decision, so enemy contact and block landings work from the
            // position left by the calls above.
            decision();
            enemyDecision();

            // With muteki_flag on the player can't fall out: y is held at 440 and treated as
            // standing on ground.
            if (s.muteki_flag == 1)
            {
                if (y > 440)
                {
                    y = 440;
                    this.acgravity = 0;
                    earthflag = 1;
                }
            }
            else
            {
                // A screen y of 580 or more, taken before this frame's movement, counts as falling
                // out through outflag without calling damage().
                if (yy >= 580)
                {
                    this.outflag = 1;
                }
                // Going 250 px above the screen top kills with outpattern 11, except on stages 1,
                // 6 and 12.
                if (s.stage != 1 && s.stage != 6 && s.stage != 12 && yy <= -250)
                {
                    this.outpattern = 11;
                    damage();
                }
            }


            if (s.muteki_flag == 0)
            {
                // The death sequence: the player is switched off, a PLAYER_OUT effect takes over
                // with th_memo, outpattern and facing, the memo values are reset, music stops,
                // every carried enemy is released and a life is taken.
                if (outflag == 1 && autoplay == 0)
                {
                    on = 0;
                    s.efg.back();
                    int num = s.efg.efc((int)x, (int)y, s.efg.PLAYER_OUT, 48);
                    s.efg.ef[num].layer = 1;
                    s.efg.ef[num].free2[3] = th_memo;
                    s.efg.ef[num].free[3] = outpattern;
                    s.efg.ef[num].inversion = inversion;
                    this.th_memo = 361;
                    this.outpattern = 0;
                    s.waitactSet(1, 166);
                    s.so.bgm_stop();

                    int ii;
                    for (ii = 0; ii < s.eng.enemy_max; ii++)
                    {
                        if (s.eng.en[ii].on != 0
                        && s.eng.en[ii].player_have == 1
                        )
                        {
                            s.eng.en[ii].player_have = 0;
                        }
                    }
                    s.life -= 1;
                }
                // Cleared every frame, so an outpattern that didn't lead to death this frame won't
                // leak into a later one.
                outpattern = 0;
            }

            outflag = 0;

            // The pause key opens the start menu only in ACTION mode with no pending input wait.
            // The short wait and the zeroed push timers keep the same press from acting again
            // straight away.
            if (s.pl.on != 0
            && input.rinput(1, 7) != 0
            && input.input_wait <= 0
            && s.gametype == s.ACTION
            )
            {
                input.wait(2);
                input.key_push_tm[1][0] = 0;
                input.key_push_tm[3][0] = 0;
                s.gametype = s.STARTMENU;
                s.meg.init();
                s.an.reset();
                s.an.tm = 0;
            }

            // goaltm is used as a frame counter from 0. At 0 the player faces right and stops, at
            // 30 the goal sound plays, at 240 the screen fades out, and each step runs once
            // because the counter rises by one per frame.
            if (goaltm >= 0)
            {
                int zz = goaltm;
                if (zz == 0)
                {
                    inversion = 1;
                    ax = 0;
                    if (autoplay == 0)
                    {
                        s.so.bgm_stop();
                    }
                    // On stage 8 the goal also ends any special type and leaves an ERYIFLY effect
                    // behind.
                    if (s.stage == 8)
                    {
                        s.pl.type = 0;
                        int encoding = s.efg.efc((int)x, (int)y, s.efg.ERYIFLY, 0);
                        s.efg.ef[encoding].inversion = inversion;
                        input.wait(120);
                    }
                }
                if (zz == 30)
                {
                    if (autoplay == 0 || autoplay == 99)
                    {
                        s.so.se_play(5);//VOICEFILE	2301	ゴール
                    }
                }
                // On most stages the player walks right from goaltm 60 to 180 with 0.2 added per
                // frame, capped at 4 by the goal speed limit, and then stops.
                if (s.stage != 8 || s.floor != 1)
                {
                    if (zz >= 60 && zz <= 180)
                    {
                        inversion = 1;
                        ax += 0.2f;
                    }
                    if (zz >= 180) ax = 0;
                }
                else
                {
                    // On stage 8, floor 1, autoplay becomes 99 from the second goal frame, which
                    // shuts off input and death handling while still allowing the goal sound and
                    // fade. WIN is set at goaltm 200.
                    if (zz >= 1) autoplay = 99;
                    if (zz == 60)
                    {
                        inversion = 1;
                        input.wait(300);
                    }
                    if (zz == 200) type = this.WIN;
                }
                if (zz == 240)
                {
                    if (autoplay == 0 || autoplay == 99)
                    {
                        s.efg.efc(0, 0, s.efg.FADE_OUT, 60);
                        s.waitactSet(13, 60);
                    }
                }

                goaltm++;
            }


            // The counter stops at 1001, far outside the 1 to 8 jump window.
            if (jumpframe <= 1000) jumpframe++;
            // Gravity is added only in normal type, capped at a fall speed of 12. Ladder frames
            // get none because this check runs before LADDER is reset below.
            if (type == 0)
            {
                ay += s.gravity;
                if (ay >= 12) ay = 12;
            }
            if (type != STICK
            && type != FLYING
            && type != SHOOTING
            && type != SWIMMING
            && type != WIN
            )
            {
                type = 0;
            }

            // tm stops at 10000001, so it never reaches the int limit.
            if (tm <= 10000000) tm += 1;
        }
    }

    /// <summary>
    /// Acceleration is cut to 88% in the air. Without dash, a step that takes ax to 2.4 or more is
    /// undone: at movepoint 0.18, ax 2.3 goes to 2.48 and back to 2.3, so walking stays below 2.4.
    /// </summary>
    private void go_right()
    {
        waittm = 0;
        float low = 1f;
        if (earthflag == 0) low = 0.88f;
        ax += movepoint * low;
        moveflag = 1;
        if (dush == 0
        && ax >= 2.4f
        )
        {
            ax -= movepoint;
        }

        // On sloped ground, y changes by m.abs(ax) × num × 2. For uptype 2 with m.abs(ax) = 3, y
        // grows by 3 × 0.66 × 2 = 3.96.
        if (earth_num >= 0)
        {
            float num = 0f;
            if (s.eg.ea[earth_num].uptype == 3) num = 1;//右上60度
            if (s.eg.ea[earth_num].uptype == 2) num = 0.66f;//右上30度
            if (s.eg.ea[earth_num].uptype == 1) num = 0.33f;//右上15度

            if (s.eg.ea[earth_num].uptype == -1) num = -0.33f;//右下15度
            if (s.eg.ea[earth_num].uptype == -2) num = -0.66f;//右下30度
            if (s.eg.ea[earth_num].uptype == -3) num = -1f;//右下60度

            if (num != 0)
            {
                y += m.abs(ax) * num * 2;
            }
        }

        this.inversion = 1;
        moveflag = 1;
    }

    /// <summary>
    /// Mirror of go_right, but only negative uptypes move y here, and always with a positive num.
    /// </summary>
    private void go_left()
    {
        waittm = 0;
        float low = 1f;
        if (earthflag == 0) low = 0.88f;
        ax -= movepoint * low;
        moveflag = 1;
        if (dush == 0 && ax <= -2.4f) ax += movepoint;

        if (earth_num >= 0)
        {
            float num = 0f;
            if (s.eg.ea[earth_num].uptype == -1) num = 0.33f;//右下15度
            if (s.eg.ea[earth_num].uptype == -2) num = 0.66f;//右下30度
            if (s.eg.ea[earth_num].uptype == -3) num = 1f;//右下60度
            if (num != 0)
            {
                y += m.abs(ax) * num * 2;
            }
        }

        this.inversion = -1;
        this.moveflag = 1;
    }

    /// <summary>
    /// Works only on the ground: starts jumpframe at 0 and lifts the player 18 px with ay -6. At
    /// the 4.4 dash cap the jump is stronger, with ay -7 and 8 px more lift.
    /// </summary>
    private void act_jump()
    {
        waittm = 0;
        if (on != 0 && earthflag == 1)
        {
            ay = -6;
            y -= 18;
            moveflag = 1;
            jumpframe = 0;
            s.so.se_play(0);//VOICEFILE	1001	ジャンプ
            if (m.abs(ax) >= max_speed)
            {
                ay = -7;
                y -= 8;
            }
        }
    }

    /// <summary>
    /// jumpframe becomes 1 at the end of the jump frame, so boosts fall on jumpframe 2, 4, 6 and 8:
    /// up to four resets of ay to -6 with 9 px of lift each while the key is held.
    /// </summary>
    private void act_jump_con()
    {
        if (on != 0
        && jumpframe >= 1 && jumpframe <= 8 && jumpframe % 2 == 0
        )
        {
            ay = -6;
            y -= 9;
            if (m.abs(ax) >= max_speed)
            {
                ay = -6.4f;
            }
        }
    }

    /// <summary>
    /// Returns 1 when something was thrown or picked up, 0 otherwise. If an enemy is carried it is
    /// thrown; only when none is carried does it look for one to grab.
    /// </summary>
    private int act_have()
    {
        waittm = 0;
        int num = 0;
        int have = 0;
        int i;
        // Throws the first carried enemy. Except for CANNONBULLET, it gets ax = 2.1 × inversion +
        // ax/2 and ay -8.4, so facing right at ax 4 gives a throw speed of 4.1.
        for (i = 0; i < s.eng.enemy_max; i++)
        {
            if (s.eng.en[i].on != 0
            && s.eng.en[i].player_have == 1
            )
            {
                have = 1;
                s.eng.en[i].player_have = 0;
                if (s.eng.en[i].type != s.eng.CANNONBULLET)
                {
                    s.eng.en[i].ax = 2.1f * inversion + ax / 2;
                    s.eng.en[i].ay = -8.4f;
                    s.eng.en[i].player_have = 0;
                }
                player_have = 0;
                s.so.se_play(1);
                num = 1;
                break;
            }
        }

        // Picks up the first active enemy in slot order that allows it and lies in reach.
        if (have == 0)
        {
            int i2;
            for (i2 = 0; i2 < s.eng.enemy_max; i2++)
            {
                if (s.eng.en[i2].on != 0
                && s.eng.en[i2].player_have == 0
                && s.eng.en[i2].have_ok == 1
                )
                {
                    // Reach spans 30 px behind to 70 px ahead in the facing direction. Vertically
                    // the player's y must lie between 60 px above and 76 px below the enemy's y.
                    if ((inversion == 1 && x - 30 <= s.eng.en[i2].x && x + 70 >= s.eng.en[i2].x)
                    || (inversion == -1 && x + 30 >= s.eng.en[i2].x && x - 70 <= s.eng.en[i2].x)
                    )
                    {
                        if (y >= s.eng.en[i2].y - 60
                        && y <= s.eng.en[i2].y + 60 + 16
                        )
                        {
                            s.eng.en[i2].player_have = 1;
                            player_have = 1;
                            s.so.se_play(21);
                            num = 1;

                            int fatal = 0;
                            // Grabbing a CANNONBULLET2 kills the player with outpattern 8 and
                            // places the bullet above s.pl. Other pickups leave the loop at once
                            // without moving the enemy.
                            if (s.eng.en[i2].type == s.eng.CANNONBULLET2)
                            {
                                fatal = 1;
                                this.outpattern = 8;
                                s.so.se_play(25);
                                s.pl.damage();
                                s.ac.AchievementOpen(7);
                                s.ac.AchievementOpen(22);
                            }
                            if (fatal != 1) break;
                            s.eng.en[i2].x = s.pl.x;
                            s.eng.en[i2].y = s.pl.y - s.pl.h / 2 - h / 2 - 16;
                            break;
                        }
                    }
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Checks the player against every active enemy that isn't being carried. blockflag 0 and 3
    /// mean stompable or harmful contact, and blockflag 1 means a solid block the player can land
    /// on, bump from below or be pushed out of from the side.
    /// </summary>
    public void enemyDecision()
    {
        int i;
        for (i = 0; i < s.eng.enemy_max; i++)
        {
            if (s.eng.en[i].player_have != 1 && s.eng.en[i].on != 0)
            {
                int x1 = (int)this.x;
                int y1 = (int)this.y;
                int w1 = this.w;
                int h1 = this.h;
                int x2 = (int)s.eng.en[i].x;
                int y2 = (int)s.eng.en[i].y;
                int w2 = s.eng.en[i].w;
                int h2 = s.eng.en[i].h;
                // Horizontal margin of 5 px for the stomp test; it is reassigned before the damage
                // test below.
                int check = 5;

                if (s.eng.en[i].blockflag == 0 || s.eng.en[i].blockflag == 3)
                {
                    // A stomp needs blockflag 0, a walking or ladder type, the player's centre
                    // within the enemy's width plus 5 px, and uprang != 0.
                    if (s.eng.en[i].blockflag == 0 && s.pl.type != s.pl.FLYING && s.pl.type != s.pl.SHOOTING && s.pl.type != s.pl.SWIMMING && x1 >= x2 - w2 / 2 - check && x1 <= x2 + w2 / 2 + check && s.eng.en[i].uprang != 0)
                    {
                        int check2 = -8;
                        // The player's bottom must be at least 8 px below the enemy's top while y1
                        // stays close to the top. KILLERFLOWER and CANNONBULLET2 can't be stomped.
                        if (y1 + h1 / 2 >= y2 - h2 / 2 - check2 && y1 <= y2 - h1 / 2 + 8 && s.eng.en[i].type != s.eng.KILLERFLOWER && s.eng.en[i].type != s.eng.CANNONBULLET2)
                        {
                            // Only the local y1 used by the damage test below changes, not this.y.
                            // jumpframe 1 lets a held jump add act_jump_con boosts to the -8
                            // bounce.
                            y1 = y2 - h2 / 2 - check2 - h1 / 2 - 1 - check2;//上に来た
                            this.ay = -8f;
                            this.jumpframe = 1;
                            // Setting norangwait here, before the damage test in the same pass,
                            // makes that test fail for this enemy, so a stomp doesn't also hurt
                            // the player.
                            s.eng.en[i].norangwait = 3;
                            if (s.eng.en[i].invincible == 0)
                            {
                                if (s.eng.en[i].type != s.eng.BOMB2)
                                {
                                    s.eng.en[i].destroy();
                                }
                                else
                                {
                                    s.eng.en[i].free[0] = 1;
                                }
                            }
                            s.so.se_play(22);
                        }
                    }

                    // The damage box is shrunk by 8 px horizontally and 12 px vertically on each
                    // side, so grazing contact doesn't count. For blockflag 3 the full boxes are
                    // used.
                    check = -8;
                    int check3 = -12;
                    if (s.eng.en[i].blockflag == 3)
                    {
                        check = 0;
                        check3 = 0;
                    }
                    if (x1 + w1 / 2 >= x2 - w2 / 2 - check && x1 - w1 / 2 <= x2 + w2 / 2 + check)
                    {
                        // Harm also needs norangwait at 0 or below. An ENEMYSHOT counts only once
                        // its free[5] is above 254.
                        if (y1 + h1 / 2 >= y2 - h2 / 2 - check3 && y1 - h1 / 2 <= y2 + h2 / 2 + check3 && s.eng.en[i].norangwait <= 0 && (s.eng.en[i].type != s.eng.ENEMYSHOT || s.eng.en[i].free[5] > 254))
                        {
                            // Below traptype 2000, or for blockflag 3, contact damages the player
                            // with an outpattern and sound chosen by the enemy's type. 1999 also
                            // calls traphit first. Other trap types only call traphit and don't
                            // harm the player.
                            if (s.eng.en[i].traptype < 2000 || s.eng.en[i].blockflag == 3)
                            {
                                if (s.eng.en[i].traptype == 1999)
                                {
                                    s.eng.en[i].traphit(s.eng.en[i].traptype);
                                }

                                if (s.eng.en[i].traptype == 1 || s.eng.en[i].traptype == 2 || s.eng.en[i].type == s.eng.NEEDLEDOWN || s.eng.en[i].type == s.eng.NEEDLEUP)
                                {
                                    s.so.se_play(11);//間違ったトラップ
                                }
                                else if (s.eng.en[i].type == s.eng.BOMB1 || s.eng.en[i].type == s.eng.SPLINTERALL || s.eng.en[i].type == s.eng.BSPLINTERALL || s.eng.en[i].type == s.eng.ARAMAKI)
                                {
                                    s.so.se_play(11);//間違ったトラップ
                                }
                                else if (s.eng.en[i].type == s.eng.GRASS || s.eng.en[i].type == s.eng.IRONGRASS)
                                {
                                    // For GRASS, outpattern 17 replaces 6 when m.rand(7) returns 1
                                    // or less.
                                    outpattern = 6;
                                    if (m.rand(7) <= 1) outpattern = 17;
                                    s.efg.efc((int)s.pl.x, (int)s.pl.y, s.efg.CLOTHESBREAK, 0);
                                    s.so.se_play(11);
                                    s.ac.AchievementOpen(5);
                                }
                                else if (s.eng.en[i].type == s.eng.KILLERFLOWER)
                                {
                                    outpattern = 6;
                                    if (m.rand(7) <= 1) outpattern = 17;
                                    s.efg.efc((int)s.pl.x, (int)s.pl.y, s.efg.CLOTHESBREAK, 0);
                                    s.so.se_play(12);
                                    s.ac.AchievementOpen(5);
                                }
                                else if (s.eng.en[i].type == s.eng.WINDMILL2)
                                {
                                    s.so.se_play(14);
                                }
                                else if (s.eng.en[i].type == s.eng.SYAKIN)
                                {
                                    this.outpattern = 17;
                                    s.so.se_play(24);
                                    s.efg.efc((int)s.pl.x, (int)s.pl.y, s.efg.CLOTHESBREAK, 0);
                                    s.eng.en[i].free[0] = 1;
                                    s.ac.AchievementOpen(5);
                                    s.ac.AchievementOpen(18);
                                }
                                else if (s.eng.en[i].type == s.eng.ENEMYSHOT)
                                {
                                    // ENEMYSHOT picks its death by free[4]. For values 0 and 1,
                                    // outpattern 16 is used instead of 8 when the player is above
                                    // the shot.
                                    if (s.eng.en[i].free[4] == 0 || s.eng.en[i].free[4] == 1)
                                    {
                                        outpattern = 8;
                                        if (y < s.eng.en[i].y) outpattern = 16;
                                        s.so.se_play(54);
                                        s.ac.AchievementOpen(7);
                                    }
                                    if (s.eng.en[i].free[4] == 2)
                                    {
                                        outpattern = 7;
                                        s.so.se_play(52);
                                        s.ac.AchievementOpen(11);
                                    }
                                    if (s.eng.en[i].free[4] == 3)
                                    {
                                        s.pl.outpattern = 5;
                                        s.so.se_play(45);
                                        s.ac.AchievementOpen(10);
                                    }
                                    if (s.eng.en[i].free[4] == 4)
                                    {
                                        outpattern = 6;
                                        s.efg.efc((int)s.pl.x, (int)s.pl.y, s.efg.CLOTHESBREAK, 0);
                                        s.so.se_play(54);
                                    }
                                }
                                else if (s.eng.en[i].type == s.eng.CANNONBULLET2)
                                {
                                    outpattern = 8;
                                    if (y < s.eng.en[i].y) outpattern = 16;
                                    s.so.se_play(25);
                                    s.ac.AchievementOpen(7);
                                }
                                else if (s.eng.en[i].type == s.eng.ELECTRICAL)
                                {
                                    outpattern = 7;
                                    s.so.se_play(52);
                                    s.ac.AchievementOpen(11);
                                }
                                else if (s.eng.en[i].type == s.eng.RAMMING)
                                {
                                    s.so.se_play(10);
                                    outpattern = 3;
                                    // th_memo here is 180 when the rammer faces left and 0
                                    // otherwise, and is passed on to the PLAYER_OUT effect.
                                    if (s.eng.en[i].inversion == -1) th_memo = 180f;
                                    else th_memo = 0f;

                                }
                                else if (s.eng.en[i].type == s.eng.HOTSPRINGS
                                || s.eng.en[i].type == s.eng.HOTSPRINGS2
                                )
                                {
                                    s.so.se_play(10);
                                    outpattern = 4;
                                    s.ac.AchievementOpen(6);
                                }
                                else if (s.eng.en[i].type == s.eng.TUB)
                                {
                                    s.so.se_play(61);
                                    outpattern = 9;
                                    s.eng.en[i].ay = -6;
                                    s.ac.AchievementOpen(4);
                                }
                                else if (s.eng.en[i].type == s.eng.FISH)
                                {
                                    s.so.se_play(10);
                                    if (s.eng.en[i].inversion == -1) outpattern = 12;
                                    else outpattern = 13;
                                    s.ac.AchievementOpen(8);
                                }
                                else
                                {
                                    s.so.se_play(10);
                                }
                                // Every branch of the type chain above ends in damage(), so any
                                // harmful contact in this path kills the player when muteki_flag
                                // is 0.
                                damage();

                            }
                            else
                            {
                                s.eng.en[i].traphit(s.eng.en[i].traptype);
                            }
                        }
                    }
                }
                else if (s.eng.en[i].blockflag == 1)
                {
                    // SPRINKLER blocks stop being solid once the goal sequence has started.
                    if (s.eng.en[i].type != s.eng.SPRINKLER || s.pl.goaltm < 0)
                    {
                        int check2 = 0;
                        if (s.eng.en[i].type == s.eng.NEEDLEUP)
                        {
                            check2 = -6;
                        }
                        // Horizontal overlap for landing and head bumps. For NEEDLEUP the range is
                        // narrowed by 6 px on each side.
                        if (x1 >= x2 - w1 / 2 - w2 / 2 - check2 && x1 <= x2 + w2 + w1 / 2 - w2 / 2 + check2)//横方向
                        {
                            int check3 = -4;
                            // Landing needs the player to be falling or still and its bottom
                            // within a 12 px band starting 4 px below the block's top edge. The
                            // player is then snapped onto the block and marked as grounded.
                            if (ay >= 0 && y1 + h1 / 2 >= y2 - h2 / 2 + check3 && y1 + h1 / 2 <= y2 + check3 + 12 - h2 / 2)//上から
                            {
                                this.y = y2 - h1 / 2 + 1 - h2 / 2 + check3;
                                this.ay = 0;
                                earthflag = 1;
                                blockearthflag = 1;

                                // On a WARPBOX with a new index 3 press, type2 0, 2 or 3 hides the
                                // player and starts a GOTOWARPBOX effect that carries the box's x
                                // in free2[2]. type2 1 only stops the player and waits 80 frames.
                                if (s.eng.en[i].type == s.eng.WARPBOX
                                && input.rinput(1, 3) != 0
                                )
                                {
                                    if (s.eng.en[i].type2 == 0 || s.eng.en[i].type2 == 2 || s.eng.en[i].type2 == 3)
                                    {
                                        this.ax = 0;
                                        input.wait(80);
                                        s.so.se_play(68);
                                        s.pl.on = 0;
                                        int encoding = s.efg.efc((int)s.pl.x, (int)s.pl.y, s.efg.GOTOWARPBOX, s.eng.en[i].type2);
                                        s.efg.ef[encoding].layer = 3;
                                        s.efg.ef[encoding].free2[2] = s.eng.en[i].x;
                                    }
                                    if (s.eng.en[i].type2 == 1)
                                    {
                                        //動く床（ワープ）
                                        this.ax = 0;
                                        input.wait(80);
                                    }
                                }
                                // Standing on an IGLOO sets its free[0] from 0 to 1 and carries
                                // the player vertically by the igloo's ay.
                                if (s.eng.en[i].type == s.eng.IGLOO)
                                {
                                    if (s.eng.en[i].free[0] == 0) s.eng.en[i].free[0] = 1;
                                    s.pl.ax = 0;
                                    s.pl.ay = 0;
                                    y += s.eng.en[i].ay;
                                }

                            }
                            // A rising player whose top lies within 16 px above y2 + h2 is moved
                            // just below that line, and its upward speed is turned into the same
                            // downward speed.
                            if (ay < 0 && y1 - h1 / 2 >= y2 + h2 - 16 && y1 - h1 / 2 <= y2 + h2)//下から
                            {
                                this.y = y2 + h2 + h1 / 2 + 1;
                                this.ay = -ay;
                            }
                        }
                        // Side pushes apply only inside a vertical band that excludes the block's
                        // top 10 px, so a landing player isn't shoved sideways as well. Entering
                        // 16 px from either side pushes the player out and zeroes ax.
                        if (y1 + h1 / 2 >= y2 - h2 / 2 + 10 && y1 - h1 / 2 <= y2 + h2 - 16 - h2 / 2 + 4)//縦方向
                        {
                            if (x1 >= x2 + w2 - 16 - w2 / 2 && x1 <= x2 + w2 + w1 / 2 - w2 / 2)//右から
                            {
                                this.x = x2 + w2 + w1 / 2 + 1 - w2 / 2;
                                this.ax = 0;
                            }
                            if (x1 + w1 / 2 >= x2 - w2 / 2 && x1 + w1 / 2 <= x2 + 16 - w2 / 2)//左から
                            {
                                this.x = x2 - w1 / 2 - w2 / 2;
                                this.ax = 0;
                            }
                        }

                    }
                }


            }
        }
    }

    /// <summary>
    /// Draws the sprite that fits the type, idle time, carry state and motion, at the player's
    /// position relative to the camera. g.turn() is called only when facing left, and g.turnre() is
    /// called at the end in either case.
    /// </summary>
    public void draw()
    {
        if (on != 0)
        {
            int camx = (int)(x - s.cam.x + s.dw / 2);
            int camy = (int)(y - s.cam.y + s.dh / 2);

            if (inversion == -1) g.turn();

            if (type == this.LADDER)
            {
                // Eight ladder frames, four counter units each. Since climbing up drives the
                // counter negative, negatives are shifted: movecounttm -5 gives -5 % 32 = -5, then
                // -5 / 4 = -1 and -1 % 8 = -1, plus 8 gives frame 7.
                int pat = (int)movecounttm % 32 / 4 % 8;
                if (pat < 0) pat += 8;
                g.drawImage(im.img[0][5][pat], camx, camy - 4, 1, 0);
            }
            else if (type == this.SHOOTING)
            {
                g.drawImage(im.img[1][14][0], camx - inversion * 4, camy - 12, 1, 0);
            }
            else if (type == this.WIN) g.drawImage(im.img[1][13][0], camx - inversion * 4, camy - 12, 1, 0);
            else if (type == this.SWIMMING)
            {
                int pats;
                // Swimming cycles 8 frames with 8 ticks each of tm.
                pats = this.tm / 8 % 8;
                g.drawImage(im.img[0][6][pats], camx, camy, 1, 0);
            }
            else if (type == this.FLYING)
            {
                int pats;
                // Flying cycles 4 frames every 3 ticks and is drawn 12 px behind and 20 px up.
                pats = this.tm / 3 % 4;
                if (pats < 0) pats = 0;
                g.drawImage(im.img[1][11][pats], camx - inversion * 12, camy - 20, 1, 0);
            }
            else if (type == this.STICK)
            {
                // During STICK the plain frame shows for the first 50 ticks, then a 6-frame cycle
                // of 2 ticks per frame.
                if (this.tm >= 50)
                {
                    int pats;
                    pats = this.tm / 2 % 6;
                    if (pats < 0) pats = 0;
                    g.drawImage(im.img[1][27][pats], camx + inversion * 3, camy - 7, 1, 0);
                }
                else
                {
                    g.drawImage(im.img[0][1][7], camx, camy - 4, 1, 0);//通常
                }
            }
            else
            {
                // Idle sprites by waittm: from 63 a 6-frame sequence at 7 ticks each, from 399 a
                // 9-frame sequence at 6 ticks, and from 1263 a 17-frame loop at 6 ticks.
                int goal = 63;
                if (waittm >= goal)
                {
                    if (waittm >= 1263)
                    {
                        int pats;
                        pats = (waittm - 1263) / 6 % 17;
                        if (pats < 0) pats = 0;
                        g.drawImage(im.img[0][9][pats], camx + 4 * inversion, camy - 17, 1, 0);//寝る
                    }
                    else if (waittm >= 399)
                    {
                        int pats;
                        // For example, waittm 500 gives (500 - 399) / 6 = 16, and 16 % 9 = 7.
                        pats = (waittm - 399) / 6 % 9;
                        if (pats < 0) pats = 0;
                        g.drawImage(im.img[0][8][pats], camx + 4 * inversion, camy - 17, 1, 0);//寝てる時に戻る
                    }
                    else
                    {
                        int pats;
                        pats = (waittm - goal) / 7 % 6;
                        if (pats < 0) pats = 0;
                        g.drawImage(im.img[0][7][pats], camx - 4 * inversion, camy - 17, 1, 0);//ストレッチ
                    }
                }
                else if (jumpflag == 1)
                {
                    // In the air, the carry state picks between two fixed frames.
                    if (player_have == 0)
                    {
                        g.drawImage(im.img[0][1][7], camx, camy - 4, 1, 0);//通常
                    }
                    else
                    {
                        g.drawImage(im.img[0][3][7], camx, camy - 4, 1, 0);//ジャンプしてるのを持ってる
                    }
                }
                else if (ax <= 0.2f && ax >= -0.2f)
                {
                    if (player_have == 0)
                    {
                        g.drawImage(im.img[0][0][0], camx, camy - 4, 1, 0);//通常
                    }
                    else
                    {
                        g.drawImage(im.img[0][2][0], camx, camy - 4, 1, 0);//持ってる
                    }
                }
                else
                {
                    int pats;
                    // The walk cycle has 11 frames, each 4 counter units long, or 3 during
                    // STAFFROLE. At the cap, where the counter gains 1 per frame, the frame
                    // changes every 4 frames.
                    pats = (int)movecounttm / 4 % 11;
                    if (s.gametype == s.STAFFROLE) pats = (int)movecounttm / 3 % 11;
                    if (player_have == 0)
                    {
                        g.drawImage(im.img[0][1][pats], camx, camy - 4, 1, 0);
                    }
                    else
                    {
                        g.drawImage(im.img[0][3][pats], camx, camy - 4, 1, 0);
                    }
                }
            }



            g.turnre();
        }
    }
}
