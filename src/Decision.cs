/*
 * Resolves collisions between one character's box, centred on the inherited x and y and sized w by
 * h, and the s.eg.ea terrain pieces and s.eg.bl blocks. decision() first clears the grounded
 * flags, then checks each active terrain piece, then each block, for landing, head bumps and side
 * pushes. A hit snaps x or y, zeroes or negates ax or ay, and sets earthflag, blockearthflag,
 * earth_num and, for enemies, inversion. Because blocks are checked after terrain, a block hit in
 * the same frame overrides the terrain's position and flags. flydecision() only reports contact
 * and changes no state.
 */
using System.Windows.Forms;

public class Decision : SuperMove
{
	/// <summary>
	/// w and h give the full width and height of the box, which is centred on x and y, so each edge
	/// lies w/2 or h/2 from the centre.
	/// </summary>
	public int w = 24;
	public int h = 48;         //プレイヤーや敵を判定する際に当たり判定

	/// <summary>
	/// Facing sign for enemies (chara_type 1). Terrain walls set it to +1 or -1 directly, while
	/// block walls flip it with *= -1.
	/// </summary>
	public int inversion = 1;
	/// <summary>
	/// Stays -1 unless a landing records a piece's num. Block landings record it only for traptype
	/// 11 or 1101.
	/// </summary>
	public int earth_num = -1;

	public int chara_type;     //0：プレイヤー1：敵
	public int chara_type2;    //0：プレイヤー1：敵で当たり判定に参照するenemy.typeの代わり（型とenum_let.csが容易に触れないため）
	public int blockearthflag;
	public int earthflag;

	/// <summary>
	/// Recomputes grounding from scratch on each call. Callers read earthflag and earth_num
	/// afterwards, so the call must come after x, y, ax and ay have been updated for the frame.
	/// </summary>
	public void decision()
	{
		earthflag = 0;
		earth_num = -1;


		// A swimming player uses a 32-high box, so the feet (y + h/2) sit 16 px higher than with
		// the normal 48.
		if (chara_type == 0)
		{
			if (s.pl.type == s.pl.SWIMMING)
				h = 32;
			else
				h = 48;

		}

		for (int i = 0; i < s.eg.earth_max; i++)
		{
			if (s.eg.ea[i].on != 0 && s.eg.ea[i].decision == 1)
			{

				// For any piece exactly one of the two passes matches, sloped (uptype != 0) or
				// flat, so the body below runs once per piece.
				for (int j = 0; j < 2; j++)
				{


					if ((j == 0 && s.eg.ea[i].uptype != 0) || (j == 1 && s.eg.ea[i].uptype == 0))
					{
						int x1 = (int)x;
						int y1 = (int)y;
						int w1 = w;
						int h1 = h;
						int x2 = (int)s.eg.ea[i].x;
						int y2 = (int)s.eg.ea[i].y;
						int w2 = s.eg.ea[i].w;
						int h2 = s.eg.ea[i].h;
						int uptype = s.eg.ea[i].uptype;
						int downtype = s.eg.ea[i].downtype;

						int addx = 0;           //上下地形で縮小していない方の幅
						int addx2 = 6;

						// Sloped pieces shrink the usable width by 8 px per side, or by 16 for
						// enemies, plus addx2. With w1 24 on a flat piece, x1 must lie in [x2-6,
						// x2+w2+6].
						if (uptype >= 1 || uptype <= -1)
						{
							addx = 8;
							if (chara_type == 1 && uptype != 0)
								addx = 16;
						}

						if (x1 >= x2 - (w1 / 2) + addx + addx2 && x1 <= x2 + w2 + (w1 / 2) - addx - addx2)
						{
							if (ay >= 0)
							{

								// Slope height at x1. For uptype -1 with x1-x2 = 30, downaddy =
								// 10, which raises the surface by 10. For uptype 2, it is -30*2/3
								// = -20, which lowers the surface by 20. Other negative or
								// positive values keep the full difference.
								int downaddy = 0;
								if (uptype <= -1)
								{
									downaddy = x1 - x2;

									if (uptype == -1)
										downaddy /= 3;
									if (uptype == -2)
										downaddy = (downaddy * 2) / 3;
								}
								if (uptype >= 1)
								{
									downaddy = -(x1 - x2);

									if (uptype == 1)
										downaddy /= 3;
									if (uptype == 2)
										downaddy = (downaddy * 2) / 3;
								}
								if (chara_type == 1)
									downaddy += 6;

								if (chara_type == 1 && chara_type2 == s.eng.SPRINKLER)
									downaddy += -8;

								// On slopes the catch band reaches 6 px higher, so a character
								// moving along the incline does not slip through.
								int earthaddy2 = 0;
								if (s.eg.ea[i].uptype != 0)
									earthaddy2 = 6;

								// The feet must lie between 8 px (14 px on slopes) above the
								// adjusted surface and 12 px below it.
								if (y1 + (h1 / 2) >= y2 - 8 - downaddy - earthaddy2 && y1 + (h1 / 2) <= y2 + 12 - downaddy)
								{

									// Only the player breaks traptype 3 pieces. The piece is
									// destroyed and two LIFTBREAK effects, with directions -1 and
									// +1, spawn at its centre without the character landing.
									if (s.eg.ea[i].traptype == 3 && chara_type == 0)
									{
										s.so.se_play(92);//せっかく作ったのにぜんぜんつかわれないアクション専用の効果音
										s.eg.ea[i].destroy();

										//エフェクト
										int EF_BB_x = (int)s.eg.ea[i].x + s.eg.ea[i].w / 2;
										int EF_BB_y = (int)s.eg.ea[i].y + s.eg.ea[i].h / 2;

										for (int j2 = -1; j2 <= 1; j2 += 2)
										{
											int a = s.efg.efc(EF_BB_x, EF_BB_y, s.efg.LIFTBREAK, j2);
											s.efg.ef[a].layer = 3;
										}
									}
									else if (s.eg.ea[i].traptype == 11)
									{
										// traptype 11 launches the character upward instead of
										// grounding it, so earthflag stays 0.
										ay = -11;   //程よい大きさのジャンプ力
										s.so.se_play(60);   //ブロック破壊SE鳴らす
									}
									else
									{
										// Snaps the feet to 7 px below the adjusted surface. With
										// y2 200, h1 48 and a flat piece, y becomes 169.
										y = y2 - h1 / 2 + 1 - 8 - downaddy;
										ay = 0;
										earthflag = 1;

										// Adds the piece's lift_sp to y, so the character moves
										// with the piece.
										if (s.eg.ea[i].lift_sp != 0)
											y += s.eg.ea[i].lift_sp;

										earth_num = s.eg.ea[i].num;
									}



								}

								// The traptype 1 piece gets type2 = 1 only when x1 lies within 12
								// px inside each end, using the inset width. earthflag may have
								// been set by any piece checked earlier.
								if (x1 >= x2 - (w1 / 2) + addx + 12 && x1 <= x2 + w2 + (w1 / 2) - addx - 12)
									if (earthflag == 1)
										if (s.eg.ea[i].traptype == 1)
										{
											s.eg.ea[i].type2 = 1;
										}

							}

							// Head bumps apply only while moving up and not against type 1 or 2
							// pieces. Both use the downtype slope computed like downaddy.
							if (s.eg.ea[i].type != 1 && s.eg.ea[i].type != 2 && ay < 0)
							{
								int upaddy = 0;
								if (downtype <= -1)
								{
									upaddy = x1 - x2;

									if (downtype == -1)
										upaddy /= 3;
									if (downtype == -2)
										upaddy = (upaddy * 2) / 3;
								}
								if (downtype >= 1)
								{
									upaddy = -(x1 - x2);

									if (downtype == 1)
										upaddy /= 3;
									if (downtype == 2)
										upaddy = (upaddy * 2) / 3;
								}

								// The head must be within 24 px above the underside. It is then
								// placed 1 px below and ay is reversed, so the upward speed
								// becomes downward.
								if (y1 - (h1 / 2) >= y2 + h2 - 24 - upaddy && y1 - (h1 / 2) <= y2 + h2 - upaddy)
								{
									y = y2 + h2 + (h1 / 2) + 1 - upaddy;
									ay = -ay;
								}
							}
						}

						// Side walls run even when the horizontal landing test failed. Each side
						// also needs its shadowright or shadowleft flag set.
						if (s.eg.ea[i].type != 1 && s.eg.ea[i].type != 2)
						{
							int downaddy = 0;
							if (uptype <= -1)
							{
								downaddy = x1 - x2;

								if (uptype == -1)
									downaddy /= 3;
								if (uptype == -2)
									downaddy = (downaddy * 2) / 3;
							}
							if (uptype >= 1)
							{
								downaddy = -(x1 - x2);

								if (uptype == 1)
									downaddy /= 3;
								if (uptype == 2)
									downaddy = (downaddy * 2) / 3;
							}

							int upaddy = 0;
							if (downtype <= -1)
							{
								upaddy = x1 - x2;

								if (downtype == -1)
									upaddy /= 3;
								if (downtype == -2)
									upaddy = (upaddy * 2) / 3;
							}
							if (downtype >= 1)
							{
								upaddy = -(x1 - x2);

								if (downtype == 1)
									upaddy /= 3;
								if (downtype == 2)
									upaddy = (upaddy * 2) / 3;
							}


							// The wall's vertical span skips 10 px at the top and 20 px at the
							// bottom, so standing on or bumping under the piece is not treated as
							// a wall hit.
							int addy2 = 10;
							int upaddy2 = 20;


							//右から判定
							if (s.eg.ea[i].shadowright >= 1)
								if (y1 + (h1 / 2) >= y2 - downaddy + addy2 && y1 - (h1 / 2) <= y2 + h2 - upaddy2 - upaddy)
									if (x1 - (w1 / 2) >= x2 + w2 - 16 && x1 - (w1 / 2) <= x2 + w2)
									{
										// Pushes the left edge 1 px past the piece's right edge
										// and stops horizontal motion.
										x = x2 + w2 + w1 / 2 + 1;
										ax = 0;
										if (chara_type == 1)
											inversion = 1;
									}

							//左から判定
							if (s.eg.ea[i].shadowleft >= 1)
								if (y1 + (h1 / 2) >= y2 + addy2 && y1 - (h1 / 2) <= y2 + h2 - upaddy2)
									if (x1 + (w1 / 2) >= x2 && x1 + (w1 / 2) <= x2 + 24)
									{
										x = x2 - w1 / 2;
										ax = 0;
										if (chara_type == 1)
											inversion = -1;
									}


						}
					}
				}

			}
		}

		// Blocks are checked only if on and rang are nonzero. NONE blocks are skipped, and SWITCH1
		// blocks are skipped while switch_on is 1.
		blockearthflag = 0;
		//32*32のブロッ↑ク 8 18
		for (int i = 0; i < s.eg.block_max; i++)
		{
			if (s.eg.bl[i].on != 0 && s.eg.bl[i].rang != 0)
			{
				if (s.eg.bl[i].type != s.eg.NONE)
					if (!(s.st.switch_on == 1 && s.eg.bl[i].type == s.eg.SWITCH1))
					{
						int x1 = (int)x;
						int y1 = (int)y;
						int w1 = w;
						int h1 = h;
						int x2 = (int)s.eg.bl[i].x;
						int y2 = (int)s.eg.bl[i].y;
						int w2 = s.eg.bl[i].w;
						int h2 = s.eg.bl[i].h;

						// A negative addx moves both bounds inward, so x1 must be at least 2 px
						// inside the w1/2 overhang on each side.
						int addx = -2;          //ブロック幅の判定を狭める

						int checky;

						if (x1 >= x2 - (w1 / 2) - addx && x1 <= x2 + w2 + (w1 / 2) + addx)
						{
							if (ay >= 0)
							{
								if (s.eg.bl[i].hidden != 1)
									if (y1 >= y2 - (h1 / 2) - 8 && y1 <= y2 - (h1 / 2) + 4)
									{
										checky = 1;

										// FRAGILE blocks hold only enemies that are not RAMMING.
										// The player or a RAMMING enemy breaks them instead of
										// landing.
										if (s.eg.bl[i].type == s.eg.FRAGILE)
										{
											if (chara_type2 == s.eng.RAMMING)
											{
												checky = 0;
											}
											if (chara_type == 0)
												checky = 0;
										}

										if (checky == 1)
										{
											// Only traptype 11 and 1101 landings record earth_num.
											// traptype 10 launches with ay = -11 instead.
											if (s.eg.bl[i].traptype == 11 ||
												s.eg.bl[i].traptype == 1101)
											{
												y = y2 - (h1 / 2) + 1 - 8;
												ay = 0;
												earthflag = 1;
												blockearthflag = 1;
												earth_num = s.eg.bl[i].num;
											}
											else if (s.eg.bl[i].traptype != 10)
											{
												y = y2 - (h1 / 2) + 1 - 8;
												ay = 0;
												earthflag = 1;
												blockearthflag = 1;

												// Landing on a hidden==2 block makes it fully
												// visible by setting hidden and clear_per to 0.
												if (s.eg.bl[i].hidden == 2)
												{
													s.so.se_play(31);//ブロック叩く音

													s.so.se_wait(31, 000);//本当は、spを取って、時間で待つ処理をしたかった(spがtypeみたいな形でとれなかったので挫けました)

													s.eg.bl[i].hidden = 0;
													s.eg.bl[i].clear_per = 0;
												}
											}
											else
											{
												ay = -11;   //程よい大きさのジャンプ力
												s.so.se_play(60);   //ブロック破壊SE鳴らす
											}
										}
										else
										{
											s.efg.efc((int)s.eg.bl[i].x, (int)s.eg.bl[i].y, s.efg.BLOCKBREAK, 0);
											s.eg.bl[i].destroy();
										}
									}
							}

							// Head bumps use a 4 px inset. Enemies pass through hidden==1 blocks,
							// while the player hits them.
							int addx2 = 4;


							if (x1 >= x2 - (w1 / 2) + addx2 && x1 <= x2 + w2 + (w1 / 2) - addx2)
								if (ay < 0)
								{
									if (chara_type != 1 || s.eg.bl[i].hidden != 1)
									{
										if (y1 - (h1 / 2) >= y2 + h2 - 16 && y1 - (h1 / 2) <= y2 + h2)
										{
											if (s.eg.bl[i].type != s.eg.FRAGILE)
											{
												y = y2 + h2 + h1 / 2 + 1;
												ay = -ay;

												if (s.eg.bl[i].hidden == 2)
												{
													s.so.se_play(31);//ブロック叩く音
													s.so.se_wait(31, 000);//本当は、spを取って、時間で待つ処理をしたかった(spがtypeみたいな形でとれなかったので挫けました)
													s.eg.bl[i].clear_per = 0;
												}

												// A bump by the player, or by an enemy on a type 0
												// block, resets block_hit_tm and reveals the block.
												// For the player, jumpframe is set to 100.
												if (chara_type == 0 || (chara_type == 1 && s.eg.bl[i].type == 0))
												{
													s.eg.bl[i].block_hit_tm = 0;
													s.eg.bl[i].hidden = 0;

													if (chara_type == 0)
														s.pl.jumpframe = 100;
												}


												// Type -1 blocks with type2 10 to 12 count bumps.
												// The bump that makes type2 13 switches the first
												// ROTATION enemy with type2 47 to 48 and opens
												// achievement 25.
												if (s.eg.bl[i].type == -1
												 && s.eg.bl[i].type2 >= 10 && s.eg.bl[i].type2 <= 13)
												{
													s.eg.bl[i].type2++;

													if (s.eg.bl[i].type2 == 13)
														for (int j2 = 0; j2 < s.eng.enemy_max; j2++)
														{
															if (s.eng.en[j2].on != 0)
																if (s.eng.en[j2].type == s.eng.ROTATION)
																	if (s.eng.en[j2].type2 == 47)
																	{
																		s.eng.en[j2].type2 = 48;
																		s.ac.AchievementOpen(25);
																		break;
																	}
														}
												}

												// A second counter runs from 30 to 35. Only a player
												// bump that reaches 35 damages the player, spawns
												// EXPLODE, destroys the block and opens achievement
												// 17.
												if (s.eg.bl[i].type == -1 && s.eg.bl[i].type2 >=30 && s.eg.bl[i].type2 <= 35)
												{
													s.eg.bl[i].type2++;
													if (s.eg.bl[i].type2 == 35 && chara_type == 0)
													{

														s.pl.th_memo = 180;
														s.pl.outpattern = 2;
														s.efg.efc((int)x, (int)y, s.efg.EXPLODE, 0);
														s.pl.damage();
														s.so.se_play(43);

														s.eg.bl[i].destroy();

														s.ac.AchievementOpen(17);
													}
												}


											}
											else
											{
												s.efg.efc((int)s.eg.bl[i].x, (int)s.eg.bl[i].y, s.efg.BLOCKBREAK, 0);
												s.eg.bl[i].destroy();
											}
										}
									}
								}

							int addy3 = 8;

							// Side pushes skip hidden==1 blocks and skip the character whose
							// inherited type is SNOWMAN.
							if (s.eg.bl[i].hidden != 1 && type != s.eng.SNOWMAN)
								if (y1 + (h1 / 2) >= y2 + addy3 && y1 - (h1 / 2) <= y2 + h2 - 16)
								{

									//右からぶつかったとき
									if (x1 >= x2 + w2 - 16 && x1 <= x2 + w2 + (w1 / 2))
									{
										if (s.eg.bl[i].type != s.eg.FRAGILE)
										{
											x = x2 + w2 + w1 / 2 + 1;
											ax = 0;
											if (chara_type == 1)
												inversion *= -1;

											if (s.eg.bl[i].hidden == 2)
											{
												s.so.se_play(31);//ブロック叩く音
												s.so.se_wait(31, 000);//本当は、spを取って、時間で待つ処理をしたかった(spがtypeみたいな形でとれなかったので挫けました)
												s.eg.bl[i].hidden = 0;
												s.eg.bl[i].clear_per = 0;
											}
										}
										else
										{
											s.efg.efc((int)s.eg.bl[i].x, (int)s.eg.bl[i].y, s.efg.BLOCKBREAK, 0);
											s.eg.bl[i].destroy();
										}


									}

									//左からぶつかったとき
									if (x1 + (w1 / 2) >= x2 && x1 + (w1 / 2) <= x2 + 16)
									{
										if (s.eg.bl[i].type != s.eg.FRAGILE)
										{
											x = x2 - w1 / 2;
											ax = 0;
											if (chara_type == 1)
												inversion *= -1;

											if (s.eg.bl[i].hidden == 2)
											{
												s.so.se_play(31);//ブロック叩く音
												s.so.se_wait(31, 000);//本当は、spを取って、時間で待つ処理をしたかった(spがtypeみたいな形でとれなかったので挫けました)
												s.eg.bl[i].hidden = 0;
												s.eg.bl[i].clear_per = 0;
											}
										}
										else
										{
											s.efg.efc((int)s.eg.bl[i].x, (int)s.eg.bl[i].y, s.efg.BLOCKBREAK, 0);
											s.eg.bl[i].destroy();
										}
									}
								}
						}
					}
			}
		}

	}
	/// <summary>
	/// Returns 1 if the box is near or touching any active terrain piece or block, and 0 otherwise.
	/// It ignores the terrain decision flag and the block rang, hidden and type fields, and it
	/// moves nothing.
	/// </summary>
	public int flydecision()
	{
		int ret = 0;

		//地形
		for (int i = 0; i < s.eg.earth_max; i++)
		{
			if (s.eg.ea[i].on != 0)
			{
				int x1 = (int)x;
				int y1 = (int)y;
				int w1 = w;
				int h1 = h;
				int x2 = (int)s.eg.ea[i].x;
				int y2 = (int)s.eg.ea[i].y;
				int w2 = s.eg.ea[i].w;
				int h2 = s.eg.ea[i].h;
				int uptype = s.eg.ea[i].uptype;
				int downtype = s.eg.ea[i].downtype;

				int addx = 0;           //上下地形で縮小していない方の幅
				int addx2 = 4;

				if (uptype >= 1 || uptype <= -1)
				{
					addx = 8;
					if (chara_type == 1 && uptype != 0)
						addx = 16;
				}

				// Uses addx2 4 instead of 6, so the horizontal window is 2 px wider per side than
				// in decision().
				if (x1 >= x2 - (w1 / 2) + addx + addx2 && x1 <= x2 + w2 + (w1 / 2) - addx - addx2)
				{
					if (ay >= 0)
					{
						int downaddy = 0;
						if (uptype <= -1)
						{
							downaddy = x1 - x2;

							if (uptype == -1)
								downaddy /= 3;
							if (uptype == -2)
								downaddy = (downaddy * 2) / 3;
						}
						if (uptype >= 1)
						{
							downaddy = -(x1 - x2);

							if (uptype == 1)
								downaddy /= 3;
							if (uptype == 2)
								downaddy = (downaddy * 2) / 3;
						}
						if (chara_type == 1)
							downaddy += 6;

						if (y1 + (h1 / 2) >= y2 - 8 - downaddy && y1 + (h1 / 2) <= y2 + 8 - downaddy)
						{
							ret = 1;
						}
					}

					int upaddy = 0;
					if (downtype <= -1)
					{
						upaddy = x1 - x2;

						if (downtype == -1)
							upaddy /= 3;
						if (downtype == -2)
							upaddy = (upaddy * 2) / 3;
					}
					if (downtype >= 1)
					{
						upaddy = -(x1 - x2);

						if (downtype == 1)
							upaddy /= 3;
						if (downtype == 2)
							upaddy = (upaddy * 2) / 3;
					}

					// Also counts as contact when the feet lie anywhere within 48 px above the
					// piece's adjusted underside.
					if (y1 + (h1 / 2) >= y2 + h2 - 48 - upaddy && y1 + (h1 / 2) <= y2 + h2 - upaddy)
					{
						ret = 1;
					}
				}

				if (s.eg.ea[i].type != 1 && s.eg.ea[i].type != 2)
				{
					int downaddy = 0;
					if (uptype <= -1)
					{
						downaddy = x1 - x2;

						if (uptype == -1)
							downaddy /= 3;
						if (uptype == -2)
							downaddy = (downaddy * 2) / 3;
					}
					if (uptype >= 1)
					{
						downaddy = -(x1 - x2);

						if (uptype == 1)
							downaddy /= 3;
						if (uptype == 2)
							downaddy = (downaddy * 2) / 3;
					}

					int upaddy = 0;
					if (downtype <= -1)
					{
						upaddy = x1 - x2;

						if (downtype == -1)
							upaddy /= 3;
						if (downtype == -2)
							upaddy = (upaddy * 2) / 3;
					}
					if (downtype >= 1)
					{
						upaddy = -(x1 - x2);

						if (downtype == 1)
							upaddy /= 3;
						if (downtype == 2)
							upaddy = (upaddy * 2) / 3;
					}



					int addy2 = 10;
					int upaddy2 = 20;

					//右から判定
					if (y1 + (h1 / 2) >= y2 - downaddy + addy2 && y1 - (h1 / 2) <= y2 + h2 - upaddy2 - upaddy)
						if (x1 - (w1 / 2) >= x2 + w2 - 16 && x1 - (w1 / 2) <= x2 + w2)
						{
							ret = 1;
						}

					//左から判定
					if (y1 + (h1 / 2) >= y2 + addy2 && y1 - (h1 / 2) <= y2 + h2 - upaddy2)
						if (x1 + (w1 / 2) >= x2 && x1 + (w1 / 2) <= x2 + 24)
						{
							ret = 1;
						}
				}
			}
		}

		// ブロック
		for (int i = 0; i < s.eg.block_max; i++)
		{
			if (s.eg.bl[i].on != 0)
			{
				int x1 = (int)x;
				int y1 = (int)y;
				int w1 = w;
				int h1 = h;
				int x2 = (int)s.eg.bl[i].x;
				int y2 = (int)s.eg.bl[i].y;
				int w2 = s.eg.bl[i].w;
				int h2 = s.eg.bl[i].h;
				// Blocks use a plain box overlap with no insets, so touching edges count as
				// contact.
				if (x1 + w1 / 2 >= x2 && x1 - w1 / 2 <= x2 + w2)
				{

					if (y1 + h1 / 2 >= y2 && y1 - h1 / 2 <= y2 + h2)
					{
						ret = 1;
					}
				}


			}
		}
		// ret is never reset, so any single contact found in either loop makes the result 1.
		return ret;
	}
}
