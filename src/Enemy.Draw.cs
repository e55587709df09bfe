public partial class Enemy : Decision
{
    /// <summary>
    /// Extra floats passed as drawImage's fourth and fifth arguments: index 0 for SYAKIN, URCHIN
    /// and SNOWBALL, 3 and 4 for SNOWBALL, 5 and 6 for LASTBOSS. Size 9 covers indexes 0 to 8.
    /// </summary>
    public float[] free2 = new float[9];

    /// <summary>
    /// Most types only pick an image set (draw_type), image (draw_num) and frame (draw_pat) and set
    /// draw_flag, leaving the draw to the shared block near the end. Types that draw themselves
    /// leave draw_flag at 0. The type checks are separate ifs tested one after another.
    /// </summary>
    public void draw()
    {
        int i_x, i_y;
        if (on == 0)
        {
            return;
        }
        // Screen position is world position minus camera plus half the screen. The extra 6 lowers
        // every enemy, and branches add their own offsets on top.
        i_x = (int)((x - s.cam.x) + s.dw / 2);
        i_y = (int)((y - s.cam.y) + s.dh / 2) + 6;

        int draw_z;
        // Fade from explode_break_tm: 20 gives 125 and 40 gives 250. A negative time skips the
        // fade, and the setClearre at the end has the same guard, so the two stay paired.
        draw_z = (int)((explode_break_tm * 250) / 40);
        if (explode_break_tm >= 0)
        {
            g.setClear(draw_z);
        }

        // Defaults for types that set draw_flag without their own values: set 2, image 1, frame 0.
        int draw_flag = 0;
        int draw_type = 2;
        int draw_num = 1;
        int draw_pat = 0;


        if (type == s.eng.ZIEN)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 1;
            // Eight frames of 8 ticks. While player_have is 1, the same frames play twice as fast.
            // For example, tm 70 gives 6/8 = 0 normally and 6/4 = 1 when held.
            draw_pat = (tm % 64) / 8;
            if (player_have == 1)
            {
                draw_pat = (tm % 32) / 4;
            }

            i_y = i_y + 2;
        }


        if (type == s.eng.KILLERFLOWER)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 2;
            // Six frames of 5 ticks each.
            draw_pat = (tm % 30) / 5;
            i_y = i_y + 6;
        }

        if (type == s.eng.SPLINTERALL || type == s.eng.BSPLINTERALL)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 8;
            // The frame depends on the stage, not on time: stage 3 gives (3+2)%4 = 1.
            draw_pat = (s.stage + 2) % 4;
        }
        if (type == s.eng.ELECTRICAL)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 28;
            // Ten frames of 4 ticks: tm 45 gives 11 % 10 = 1.
            draw_pat = ((tm / 4) % 10);
        }

        if (type == s.eng.ITEM1)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 19;
            // Seven frames of 6 ticks (42/6).
            draw_pat = ((tm % 42) / 6);
        }
        if (type == s.eng.ITEM2)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 29;
            draw_pat = ((tm % 42) / 6);
        }
        // Draws its own two layers of 40-pixel tiles across w, starting at i_x - w/2, and never
        // sets draw_flag.
        if (type == s.eng.ICEWATER)
        {
            {int x;
                // x <= w adds one tile past w/40: w 120 gives tiles at offsets 0, 40, 80 and 120.
                for (x = 0; x <= w; x += 40)
                {
                    g.drawImage(im.img[3][22][0], i_x - w / 2 + x, i_y);
                }
            
            }
            {int p = 0;
                // Overlay alpha fades as free[1] grows (free[1] 10 gives 215) and holds 240 when
                // free[1] is negative. While free[0] is 60 or less, it instead ramps in as
                // free[0]*4 (free[0] 30 gives 120). The result is clamped to 0..255 and then cut
                // to two thirds.
                if (free[1] >= 0)
                {
                    p = 255 - free[1] * 4;
                }
                if (free[1] < 0)
                {
                    p = 240;
                }
                if (free[0] <= 60)
                {
                    p = free[0] * 4;
                }
                if (p < 0)
                {
                    p = 0;
                }
                if (p > 255)
                {
                    p = 255;
                }
                g.setClear(p * 2 / 3);
                g.sc(240);
                for (int x = 0; x <= w; x += 40)
                {
                    g.drawImage(im.img[3][23][0], i_x - w / 2 + x, i_y);
                }
            }
            g.setClearre();
        }

        if (type == s.eng.SYAKIN)
        {
            draw_flag = 1;
            draw_type = 1;
            draw_num = 0;
            draw_pat = 0;
            // The stage picks the image: stages 2 and 6 use image 3, stage 12 uses image 1, and
            // all others use image 0.
            if (s.stage == 2 || s.stage == 6)
            {
                draw_num = 3;
            }
            if (s.stage == 12)
            {
                draw_num = 1;
            }
            // When free[0] is 1, an extra image sized by free2[0] is drawn before the main sprite
            // that the shared block draws later.
            if (free[0] == 1)
            {
                g.drawImage(im.img[3][24][0], i_x, i_y, free2[0], 0f);
            }
        }
        if (type == s.eng.SPRINKLER)
        {
            // Forces inversion to -1 on each draw, so the shared block never mirrors it. The field
            // keeps that value after draw returns.
            inversion = -1;
            draw_flag = 1;
            draw_type = 3;
            draw_num = 0;
            // Frames run backward, 2, 1, 0, at 5 ticks each.
            draw_pat = 2 - (tm % 15) / 5;
        }
        if (type == s.eng.STONE)
        {
            inversion = -1;
            draw_flag = 1;
            draw_type = 3;
            draw_num = 14;
            draw_pat = 0;
        }
        if (type == s.eng.YOUKAN)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 3;
            draw_pat = 0;
            // When earthflag is not 1, frame 2 shows while ay is below 2.0 and frame 1 from 2.0
            // up. Otherwise frame 0 shows.
            if (earthflag != 1)
            {
                if (ay < 2.0f)
                {
                    draw_pat = 2;
                }
                else
                {
                    draw_pat = 1;
                }
            }

        }

        if (type == s.eng.RAMMING)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 12;

            i_y = i_y - 4;

            // free[2] drives three phases at 4 ticks per frame. 0 or negative shows image 12.
            // 1..51 plays image 26's 13 frames. 52 and up loops image 27's 6 frames: free[2] 60
            // gives (60-52)/4 = 2.
            int draw_time = 4;

            if (free[2] == 0)
            {
                draw_pat = 0;
            }
            else if (free[2] > 0 && free[2] < draw_time * 13)
            {
                draw_num = 26;

                draw_pat = (free[2] / draw_time) % 13;
            }
            else if (free[2] >= draw_time * 13)
            {
                draw_num = 27;

                draw_pat = ((free[2] - draw_time * 13) / draw_time) % 6;
            }
        }
        if (type == s.eng.BACKATK)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 11;
            draw_pat = (tm % 48) / 6;
            // Frame 0 while ax is within -0.1..0.1.
            if (ax <= 0.1f && ax >= -0.1f)
            {
                draw_pat = 0;
            }
        }
        if (type == s.eng.FROG)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 7;
            draw_pat = (tm % 56) / 8;

            // type2 sets the pace: 0 gives 7 frames of 4 ticks, 2 gives 7 of 6, 3 holds frame 0,
            // and others give 7 of 8.
            if (type2 == 2)
            {
                draw_pat = (tm % 42) / 6;
            }
            if (type2 == 0)
            {
                draw_pat = (tm % 28) / 4;
            }
            if (type2 == 3)
            {
                draw_pat = 0;
            }

        }
        if (type == s.eng.FISHING)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 9;
            // draw writes layer 4 each time, so the value persists beyond this call.
            layer = 4;
        }
        if (type == s.eng.FISH)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 17;
            draw_pat = (tm / 8) % 8;
        }
        if (type == s.eng.BUBBLE)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 3;
        }
        if (type == s.eng.URCHIN)
        {
            g.drawImage(im.img[2][16][0], i_x, i_y, free2[0], 0f);
        }
        if (type == s.eng.FLY)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 8;
            draw_pat = (tm % 8) / 2;
        }
        if (type == s.eng.PLAYERSHOT)
        {
            draw_flag = 1;
            draw_type = 1;
            draw_num = 22;
        }
        // Draws itself at alpha free[5]. It uses frame free[4] only when that is 1..4 and frame 0
        // otherwise. draw_flag stays 0, so it is not drawn a second time.
        if (type == s.eng.ENEMYSHOT)
        {
            g.setClear(free[5]);
            draw_type = 3;
            draw_num = 10;
            if (free[4] >= 1 && free[4] <= 4)
            {
                draw_pat = free[4];
            }

            g.drawImage(im.img[draw_type][draw_num][draw_pat], i_x, i_y);
            g.setClearre();
        }
        if (type == s.eng.URCHINSHOT)
        {
            g.drawImage(im.img[3][11][0], i_x, i_y, 1f, th);
        }

        // Draws itself shifted 24 px against inversion and 8 px up, then restores i_x and i_y so
        // the debug outlines below use the unshifted spot.
        if (type == s.eng.BOSS1)
        {
            draw_type = 2;
            draw_num = 20;
            draw_pat = 5;
            // In state free[1] 99, free[0] above 60 with hp left shows image 29 if free[3] is 1,
            // and otherwise image 30 shows. Outside that state, free[8] up to 20 shows image 28,
            // and free[7] up to 99 steps a frame every 3, capped at 5: free[7] 10 gives 3. Any
            // remaining case keeps image 20 frame 5.
            if (free[1] == 99)
            {
                if (free[0] > 60 && hp > 0)
                {
                    if (free[3] == 1)
                    {
                        draw_num = 29;
                        draw_pat = 0;
                    }
                }
                else
                {
                    draw_num = 30;
                    draw_pat = 0;
                }
            }

            else
            {
                if (free[8] <= 20)
                {
                    draw_num = 28;
                    draw_pat = 0;
                }
                else
                {
                    if (free[7] <= 99)
                    {
                        int p = free[7] / 3;
                        if (p > 5)
                        {
                            p = 5;
                        }

                        draw_pat = p;
                    }
                }
            }

            int a = 24;
            int b = 8;

            i_x = i_x - a * inversion;
            i_y = i_y - b;
            if (inversion == -1)
            {
                g.drawImage(im.img[draw_type][draw_num][draw_pat], i_x, i_y);
            }
            else
            {
                g.drawturnImage(im.img[draw_type][draw_num][draw_pat], i_x, i_y);
            }
            i_x = i_x + a * inversion;
            i_y = i_y + b;
        }
        if (type == s.eng.BOSS2)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 21;
            draw_pat = (tm / 6) % 6;
            if (free[3] == 1)
            {
                draw_num = 19;
            }
            // With debug on, prints tm at a fixed screen spot.
            if (s.debug_on == 1)
            {
                g.sc(255);
                g.str2("tm " + tm, 466 + 2, 128);
            }
        }
        if (type == s.eng.BOSS3)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 22;
        }

        if (type == s.eng.LASTBOSS)
        {
            // On stage 10, once free[1] is 1 or more, two translucent layers (alpha 64 and 128),
            // turned by free2[6] and free2[5], are drawn before the boss. At tm 1, a full 640x480
            // rectangle in colour 255 at alpha 96 is drawn.
            if (s.stage == 10)
            {
                if (free[1] >= 1)
                {
                    g.setClear(64);
                    g.drawImage(im.img[0][31][0], i_x, i_y, 1f, free2[6]);
                    g.setClearre();
                    g.setClear(128);
                    g.drawImage(im.img[0][30][0], i_x, i_y, 1f, free2[5]);
                    g.setClearre();
                }

                if (tm == 1)
                {
                    g.sc(255);
                    g.setClear(96);
                    g.drawRect(0, 0, 640, 480);
                    g.setClearre();
                }
            }
            draw_flag = 1;
            draw_type = 2;
            draw_num = 23;
            // Hard mode swaps in its own images: 24 for 23, 27 for 25, 28 for 26 and 30 for 29.
            if (s.hardmode == 1)
            {
                draw_num = 24;
            }
            // The normal pace is 6 ticks per frame. Stage 10 floor 1 speeds it to 4, and hp at 0
            // or below slows it to 12.
            draw_pat = (tm / 6) % 6;
            if (s.stage == 10 && s.floor == 1)
            {
                draw_pat = (tm / 4) % 6;
            }
            if (hp <= 0)
            {
                draw_pat = (tm / 12) % 6;
            }
            // In state free[1] 11, free[0] 60..130 uses set 7 image 25 (4 frames of 3 ticks), and
            // 130..360 uses image 26 (6 frames of 8 ticks). At exactly 130 the later check wins.
            if (free[1] == 11)
            {
                int t = free[0];
                int start = 0;
                if (t >= (start + 60) && t <= (start + 130))
                {
                    draw_type = 7;
                    draw_num = 25;
                    draw_pat = (tm / 3) % 4;
                    if (s.hardmode == 1)
                    {
                        draw_num = 27;
                    }
                }
                if (t >= (start + 130) && t <= (start + 360))
                {
                    draw_type = 7;
                    draw_num = 26;
                    draw_pat = (tm / 8) % 6;
                    if (s.hardmode == 1)
                    {
                        draw_num = 28;
                    }
                }
            }
            // With hp at 0 or below, set 7 image 29 replaces any image chosen above.
            if (hp <= 0)
            {
                draw_type = 7;
                draw_num = 29;
                if (s.hardmode == 1)
                {
                    draw_type = 7;
                    draw_num = 30;
                }
            }
        }

        if (type == s.eng.SECRETBOSS)
        {
            draw_type = 2;
            draw_num = 18;
            i_y = i_y + 8;

            {
                // Fades in at 3 alpha per tick over the first 90 ticks: tm 30 gives 90, and tm 90
                // gives 270, which is clamped to 255.
                int bosssecret_light = 255;
                if (tm <= 30 * 3)
                {
                    bosssecret_light = tm * 3;
                }
                if (bosssecret_light > 255)
                {
                    bosssecret_light = 255;
                }

                g.setClear(bosssecret_light);
                g.drawImage(im.img[draw_type][draw_num][0], i_x, i_y);
                g.setClearre();
            }

        }

        if (type == s.eng.IRONBALL)
        {
            inversion = -1;
            draw_flag = 1;
            draw_type = 3;
            draw_num = 9;
        }

        // Draws a frozen enemy: the image inside is chosen from type2, then the ice image is drawn
        // over it with 1.1f as the fourth argument.
        if (type == s.eng.ENEMYICE)
        {
            if (free[2] == 1)
            {
                i_y = i_y + 8;
            }
            if (inversion != -1)
            {
                // Mirrors the frozen enemy unless it faces -1, as the shared draw does. The
                // mushroom undoes the turn first, so it is never mirrored.
                g.turn();
            }
            if (type2 == s.eng.ZIEN)
            {
                g.drawImage(im.img[2][1][0], i_x, i_y);
            }
            if (type2 == s.eng.KILLERFLOWER)
            {
                g.drawImage(im.img[2][2][0], i_x, i_y);
            }
            if (type2 == s.eng.JUMPMUSHROOM)
            {
                g.turnre();
                g.drawImage(im.img[3][6][0], i_x, i_y);
            }

            // turnre runs before the ice is drawn, so the ice itself is never mirrored.
            g.turnre();
            g.drawImage(im.img[3][26][0], i_x, i_y, 1.1f, 0f);
        }


        if (type == s.eng.GRASS)
        {
            // Stage 99 draws the grass 10 px lower.
            if (s.stage == 99)
            {
                i_y = i_y + 10;
            }
            // Three tiles at -34, 0 and +34 around i_x.
            for (int x = -34; x <= 34; x += 34)
            {
                g.drawImage(im.img[3][18][0], i_x + x, i_y);
            }
        }
        // traptype is separate from type, so these spikes, the image NEEDLEUP uses, are drawn in
        // addition to any type branch. 1 draws four from 20 px inside the left edge; 2 draws three
        // turned 180 degrees.
        if (traptype == 1)
        {
            for (int x = 0; x <= 3; x++)
            {
                g.drawImage(im.img[1][2][0], i_x + x * 40 - w / 2 + 20, i_y);
            }

        }

        if (traptype == 2)
        {
            for (int x = 0; x <= 2; x++)
            {
                g.drawImage(im.img[1][2][0], i_x + x * 40 - w / 2 + 16, i_y, 1f, 180f);
            }
        }

        if (type == s.eng.WINDMILL)
        {
            g.drawImage(im.img[3][1][0], i_x, i_y, 1.25f, 0f);
        }
        if (type == s.eng.WINDMILL2)
        {
            // The fifth argument -((tm/2) % 360) goes round once every 720 ticks: tm 100 gives
            // -50.
            g.drawImage(im.img[3][2][0], i_x, i_y, 1.25f, (float)(-((tm / 2) % 360)));
        }

        // Drawn only when hard mode is off.
        if (type == s.eng.MELLON && s.hardmode == 0)
        {
            draw_flag = 1;
            draw_type = 1;
            draw_num = 24;
        }
        if (type == s.eng.UFO)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 18;
            i_y = i_y + 8;
        }



        if (type == s.eng.IGLOO)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 25;
            i_y = i_y + 8;
        }


        if (type == s.eng.COLDTANK)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 20;
            draw_pat = (tm / 5) % 4;
            i_y = i_y + 7;
        }


        if (type == s.eng.WARPBOX)
        {
            inversion = -1;
            draw_flag = 1;
            draw_type = 3;
            draw_num = 3;
            i_y = i_y + 5;
        }

        if (type == s.eng.SWITCH1)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 12;
            i_y = i_y + 6;
        }
        if (type == s.eng.SWITCH2)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 13;
            draw_pat = 0;
            // free[0] 1 gives frame 1, 3 or more gives frame 2, and any other value gives frame 0.
            if (free[0] == 1)
            {
                draw_pat = 1;
            }

            if (free[0] == 2)
            {
                draw_pat = 0;
            }
            if (free[0] >= 3)
            {
                draw_pat = 2;
            }

        }
        if (type == s.eng.SWITCH3)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 12;
            i_y = i_y;
        }
        if (type == s.eng.SWITCHON)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 12;
            draw_pat = 1;
            i_y = i_y;
        }

        if (type == s.eng.SAVEFLAG)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 4;
            draw_pat = 0;
            i_y = i_y + 8;
            // Animates only once s.save_flag reaches this flag's type2: frames 1..4 at 3 ticks
            // each, or 9 ticks each on stage 3.
            if (s.save_flag >= type2)
            {
                draw_pat = ((tm % 12) / 3 + 1);
                if (s.stage == 3)
                {
                    draw_pat = ((tm % 36) / 9 + 1);
                }
            }
        }

        if (type == s.eng.JUMPMUSHROOM)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 6;
            // The frame comes from free[0], not tm, so it animates only while free[0] changes: 4
            // frames of 3 steps.
            draw_pat = (free[0] / 3) % 4;
            i_y = i_y + 5;
            inversion = -1;
        }
        if (type == s.eng.SUPERJUMPMUSHROOM)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 7;
            draw_pat = (free[0] / 3) % 4;
            i_y = i_y + 5;
            inversion = -1;
        }

        if (type == s.eng.IRONGRASS)
        {
            g.drawImage(im.img[3][18][0], i_x, i_y);
        }


        if (type == s.eng.THROWE)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 10;
            draw_pat = (tm % 80) / 10;
            // free[3] of 1 or more swaps to a still image.
            if (free[3] >= 1)
            {
                draw_num = 25;
                draw_pat = 0;
            }
            i_y = i_y + 5;
        }

        if (type == s.eng.GOALFLAG)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 5;

            i_x = i_x + 5;

            i_y = i_y + 9;

            // The light goes at i_x + w + 16. Frames 1..4 loop at 6 ticks each once free[0] is 1
            // or more; otherwise frame 0 shows.
            int game_over_flag_light = 0;
            if (free[0] >= 1)
            {
                game_over_flag_light = (tm % 24) / 6 + 1;
            }
            g.drawImage(im.img[3][17][game_over_flag_light], i_x + w + 16, i_y - h / 2 + 56);
        }


        if (type == s.eng.ARAMAKI)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 15;
            i_y = i_y + 10;
        }
        if (type == s.eng.BOMB1)
        {
            draw_flag = 1;
            draw_type = 3;
            draw_num = 8;
            i_y = i_y + 5;
        }
        if (type == s.eng.BOMB2)
        {
            // free[0] 0 shows image 5 at 4 frames of 30 ticks. Any other value shows image 31 at 6
            // ticks, shifted 8 px against inversion.
            if (free[0] == 0)
            {
                draw_flag = 1;
                draw_type = 2;
                draw_num = 5;
                draw_pat = (tm % 120) / 30;
                i_y = i_y + 6;
            }
            else
            {
                draw_flag = 1;
                draw_type = 2;
                draw_num = 31;
                draw_pat = (tm % 24) / 6;
                i_x = i_x - 8 * inversion;
            }
        }
        if (type == s.eng.BREAKSPRINKLER)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 5;
        }

        if (type == s.eng.SNOWBALL)
        {
            g.sc(240);
            // Fourth argument free2[0]/60: free2[0] 60 gives 1f and 30 gives 0.5f. When free[4] is
            // 2 or more, an overlay turned by free2[4] is added.
            g.drawImage(im.img[3][27][0], i_x, i_y, free2[0] / 60f, free2[3]);

            if (free[4] >= 2)
            {
                g.drawImage(im.img[1][29][0], i_x, i_y, 1f, free2[4]);
            }
        }

        if (type == s.eng.SNOWMAN)
        {
            inversion = -1;
            draw_flag = 1;
            draw_type = 2;
            draw_num = 14;
            i_y = i_y + 8;
        }


        if (type == s.eng.CANNONBULLET)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 6;
        }


        if (type == s.eng.CANNONBULLET2)
        {
            draw_flag = 1;
            draw_type = 2;
            draw_num = 13;
        }


        if (type == s.eng.BLOCKFAKE)
        {
            // A column of three tiles at vertical offsets -38, 2 and 42.
            for (int j_y = 0; j_y <= 2; j_y++)
            {
                g.drawImage(im.img[0][14][0], i_x, i_y + j_y * 40 - 40 + 2);
            }
        }
        if (type == s.eng.BLOCKFAKE2)
        {
            // A row of three tiles at -40, 0 and +40.
            for (int j_x = 0; j_x <= 2; j_x++)
            {
                g.drawImage(im.img[1][3][0], i_x + j_x * 40 - 40, i_y);
            }
        }

        if (type == s.eng.BLOCKFAKE3)
        {
            g.drawImage(im.img[1][0][0], i_x, i_y);
        }

        if (type == s.eng.NEEDLEUP)
        {
            // One tile per full 40 px of w: w 100 gives 2 tiles, at i_x-30 and i_x+10. type2 1 or
            // 2 uses a different image.
            for (int j = 0; j <= w / 40 - 1; j++)
            {
                if (type2 != 1 && type2 != 2)
                {
                    g.drawImage(im.img[1][2][0], i_x + j * 40 - w / 2 + 20, i_y);
                }
                else
                {
                    g.drawImage(im.img[1][4][0], i_x + j * 40 - w / 2 + 20, i_y);
                }
            }

        }

        if (type == s.eng.NEEDLEDOWN)
        {
            for (int j = 0; j <= w / 40 - 1; j++)
            {
                g.drawImage(im.img[1][2][0], i_x + j * 40 - w / 2 + 20, i_y, 1f, 180f);
            }
        }
        if (type == s.eng.TUB)
        {
            g.drawImage(im.img[1][25][0], i_x, i_y, 1f, 0f);
        }
        if (type == s.eng.LADDER)
        {
            g.drawImage(im.img[3][16][0], i_x, i_y);
        }
        // The shared draw for every type that set draw_flag: inversion -1 draws the image as is,
        // and any other value draws it mirrored.
        if (draw_flag == 1)
        {
            if (inversion == -1)
            {
                g.drawImage(im.img[draw_type][draw_num][draw_pat], i_x, i_y);
            }
            else
            {
                g.drawturnImage(im.img[draw_type][draw_num][draw_pat], i_x, i_y);
            }
        }


        if (type == s.eng.HOTSPRINGS)
        {
            // Four frames of 12 ticks, drawn 107 px below the enemy's point.
            int hotspring_a = (tm % (12 * 4)) / 12;
            g.drawImage(im.img[3][15][hotspring_a], i_x + 2, i_y + 107);
        }

        // With decision_draw on, outlines the w by h box at the draw point, after any per-type
        // offsets.
        if (s.decision_draw == 1)
        {
            int debugrect = 1;/*1ならのみ*/
            if (debugrect == 1)
            {
                g.sc(240, 240, 240);
                g.drawRect(i_x, i_y, w, h, 1, 0);
            }
        }

        // With decision_draw on, enemies with traptype 2000 or more also get a pink outline and
        // their traptype printed.
        if (traptype >= 2000 && s.decision_draw == 1)
        {
            g.sc(240, 120, 220);
            g.drawRect(i_x, i_y, w, h, 1, 0);
            g.str("" + traptype, i_x, i_y);
        }

        // Closes the fade opened at the top, under the same condition.
        if (explode_break_tm >= 0)
        {
            g.setClearre();
        }
    }
}
