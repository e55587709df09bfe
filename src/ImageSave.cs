/// <summary>
/// Loads and keeps the game's graphic handles. init builds img as 8 groups of 32 slots of 32 frame
/// handles and fills it from files under gamedata/img, picking a folder, a file and a horizontal
/// frame count for each group and slot. shortimg is one group of 32 slots that shortload frees and
/// refills on demand with background strips, an ending picture or a world map. split_load is the
/// shared path: it loads a file whole, or cuts a sheet into a grid of frames and frees the sheet.
/// set must run before init, which reads m, g and s.
/// </summary>
public class ImageSave
{
	//変数宣言 ****************************************************
	
	private static int TYPE = 8;
	private static int NUMBER_1 = 32;
	private static int NUMBER_2 = 32;
	
	/// <summary>
	/// Indexed [group][slot][frame]; each entry holds a handle from g.load_image or g.split_image,
	/// and entries with no file keep 0.
	/// </summary>
	public int[][][] img = new int[TYPE][][];		//数字の添字は番号
	/// <summary>
	/// Filled only by shortload; the BackGround tiles draw from shortimg[0][0] and shortimg[0][1].
	/// </summary>
	public int[][][] shortimg = new int[1][][];		//数字の添字は番号
	
	
	
	//System
	Misc m;
	MainCanvas g;
	Summary s;

	
	public void set(Misc m, MainCanvas g, Summary s)
	{
		this.m = m;
		this.g = g;
		this.s = s;

	}
	
	public void init()
	{
		
		int i;
		// Every level must be allocated before loading, because split_load writes straight into
		// img[group][slot][frame] and would hit a null row otherwise.
		for(i=0;i<TYPE;i++){
			img[i] = new int[NUMBER_1][];
		}
		
		int j;
		int k;
		for(j=0;j<TYPE;j++){
			for(k=0;k<NUMBER_1;k++){
				img[j][k] = new int[NUMBER_2];
			}
		}
		
		for(j=0;j<1;j++){
			shortimg[j] = new int[NUMBER_1][];
		}
		
		int l;
		for(j=0;j<1;j++){
			for(l=0;l<NUMBER_1;l++){
				shortimg[j][l] = new int[NUMBER_2];
			}
		}

		
		// d is the root folder, d1 the group folder and f the file below it; the load path is
		// their concatenation.
		string d = "gamedata/img/";
		string d1 ="";
		string f ="";
    	
		int l1 = 1;
		int l2 = 1;
		
		for(int j1=0; j1<TYPE; j1++){
			for(int k1=0; k1<NUMBER_1; k1++){
				
				// l1 is the number of frames side by side in a sheet and l2 the number of rows;
				// both reset to 1 for each slot, so a frame count never carries over to a
				// single-image file.
				l1 = 1;
				l2 = 1;
				// An empty f means the slot has no file: the strlength check at the end skips the
				// load and the slot keeps 0.
				f = "";
				if(j1==0){
					d1 = "player/";
					if(k1==0){
						f = "player.png";
					}
					if(k1==1){
						f = "playermove.png";
						// 11 frames in one row, so split_load stores them in img[0][1][0..10].
						l1=11;
					}
					if(k1==2){
						f = "player2.png";
					}
					if(k1==3){
						f = "playermove2.png";
						l1=11;
					}
					if(k1==4){
						f = "playerout.png";
					}
					if(k1==5){
						f = "playerladder.png";
						l1 = 8;
					}
					if(k1==6){
						f = "swimming.png";
						l1 = 8;
					}
					if(k1==7){
						f = "player3.png";
						l1=6;
					}
					if(k1==8){
						f = "player4.png";
						l1=9;
					}
					if(k1==9){
						f = "player5.png";
						l1 = 17;
					}
					
					// From slot 10 on, files sit directly under gamedata/img or in the subfolder
					// written into f.
					if(k1>=10){
						d1 = "";
					}
					
					if(k1==10){
						f = "menu/point1.png";
					}
					if(k1==11){
						f = "menu/point2.png";
					}
					if(k1==12){
						f = "menu/point1clear.png";
					}
					if(k1==13){
						f = "waterbg.png";
					}
					if(k1==14){
						f = "block2.png";
					}
					
					if(k1==15){
						f = "obje2/water1.png";
					}
					if(k1==16){
						f = "obje2/snowmini.png";
					}
					if(k1==17){
						f = "obje2/soil.png";
					}
					if(k1==18){
						f = "battlebg.png";
					}
					if(k1==19){
						f = "eryihouse.png";
					}
					if(k1==21){
						f = "menu/window1.png";
					}
					if(k1==22){
						f = "menu/window2.png";
					}
					if(k1==23){
						f = "final.png";
					}
					if(k1==24){
						f = "logo.png";
					}
					if(k1==25){
						f = "title.png";
					}
					if(k1==26){
						f = "menu/gameover.png";
					}
					// This image loads only when s.trial is 1, which is one reason s must be set
					// before init.
					if(k1==27 && s.trial==1){
						f = "menu/trial.png";
					}
					if(k1==29){
						f = "menu/froghouse.png";
					}
					
					if(k1==30){
						f = "effect/magic1.png";					
					}
					if(k1==31){
						f = "effect/magic2.png";					
					}

				}
				if(j1==1){
					d1 = "block/";
					if(k1==0){
						f = "blockbreak.png";
					}
					
					if(k1==1){
						f = "hint.png";
					}
					if(k1==2){
						f = "splinter.png";
					}
					if(k1==3){
						f = "hardblock.png";
					}
					if(k1==4){
						f = "splinterc2.png";
					}

					// Group 1 mixes folders: slots 0 to 4 come from block/, 6 to 19 and 27 to 29
					// from player/, and 20 to 25 from obje2/; slots 5 and 26 get no file.
					if(k1>=6){
						d1 = "player/";
					}
					if(k1==6){
						f = "playerout8.png";
						l1=6;
					}
					if(k1==7){
						f = "playerout9.png";
						l1=6;
					}
					if(k1==8){
						f = "playerout10.png";						
					}
					if(k1==9){
						f = "playerout11.png";
						l1=6;
					}
					if(k1==10){
						f = "playerout2.png";						
					}
					if(k1==11){
						f = "flying.png";
						l1=4;
					}
					if(k1==12){
						f = "playerout3.png";						
					}
					if(k1==13){
						f = "playerwin.png";						
					}
					if(k1==14){
						f = "eryiwing.png";						
					}
					if(k1==15){
						f = "playerout4.png";						
					}
					if(k1==16){
						f = "playerout5.png";						
					}
					if(k1==17){
						f = "playerout6.png";						
					}
					if(k1==18){
						f = "playerout7.png";
						l1=5;
					}
					if(k1==19){
						f = "playerout7+.png";						
					}

					
					if(k1>=20){
						d1 = "obje2/";
					}
					if(k1==20){
						f = "babble.png";
					}
					if(k1==21){
						f = "snowgrass.png";
					}
					if(k1==22){
						f = "player_shot.png";
					}
					if(k1==23){
						f = "wing.png";
					}
					if(k1==24){
						f = "mellon.png";
					}
					if(k1==25){
						f = "tub.png";
					}

					if(k1>=27){
						d1 = "player/";
					}
					if(k1==27){
						f = "playerout12.png";
						l1=6;
					}
					if(k1==28){
						f = "playerout6+.png";						
					}
					if(k1==29){
						f = "playerout13.png";						
					}

				}
				if(j1==2){
					// Slot 0 of this group has no file and keeps 0.
					d1 = "enemy/";
					if(k1==1){
						f = "enemy1.png";
						l1 = 8;
					}
					if(k1==2){
						f = "enemy2.png";
						l1=6;
					}
					if(k1==3){
						f = "enemy3.png";
						l1=3;
					}
					if(k1==4){
						f = "enemy4.png";
					}
					if(k1==5){
						f = "enemy5.png";
						l1=4;
					}
					if(k1==6){
						f = "enemy6.png";
					}
					if(k1==7){
						f = "enemy7.png";
						l1=8;
					}
					if(k1==8){
						f = "enemy8.png";
						l1=4;
					}
					if(k1==9){
						f = "enemy9.png";
					}
					if(k1==10){
						f = "enemy10.png";
						l1=8;
					}
					if(k1==11){
						f = "enemy11.png";
						l1=8;
					}
					if(k1==12){
						f = "enemy12.png";
					}
					if(k1==13){
						f = "enemy13.png";
					}
					if(k1==14){
						f = "snowman.png";
					}
					if(k1==15){
						f = "enemy14.png";
					}
					if(k1==16){
						f = "enemy15.png";
					}
					if(k1==17){
						f = "enemy16.png";
						l1=8;
					}
					if(k1==18){
						f = "ufo.png";
					}
					if(k1==19){
						f = "boss2+.png";
						l1 = 6;
					}
					if(k1==20){
						f = "boss1.png";
						l1 = 6;
					}
					if(k1==21){
						f = "boss2.png";
						l1 = 6;
					}
					if(k1==22){
						f = "boss3.png";
					}
					if(k1==23){
						f = "fata.png";
						l1 = 6;
					}
					if(k1==24){
						f = "hfata.png";
						l1 = 6;
					}
					if(k1==25){
						f = "enemy10+.png";
					}
					if(k1==26){
						f = "enemy12+.png";
						l1 = 13;
					}
					if(k1==27){
						f = "enemy12++.png";
						l1 = 6;
					}
					if(k1==28){
						f = "boss1+.png";
					}
					if(k1==29){
						f = "boss1++.png";
					}
					if(k1==30){
						f = "boss1+++.png";
					}
					if(k1==31){
						f = "enemy5_2.png";
						l1 = 4;
					}

				}
				if(j1==3){
					d1 = "obje/";
					if(k1==0){
						f = "sprinkler.png";
						l1 = 3;
					}						
					if(k1==1){
						f = "windmill1.png";
					}	
					if(k1==2){
						f = "windmill2.png";
					}
					if(k1==3){
						f = "warppot.png";
					}	
					if(k1==4){
						f = "saveflag.png";
						l1 = 5;
					}	
					if(k1==5){ 
						f = "goal.png";
					}	
					if(k1==6){
						f = "jumpmushroom.png";
						l1 = 4;
					}	
					if(k1==7){
						f = "jumpmushroom2.png";
						l1 = 4;
					}	
					if(k1==8){
						f = "splinterball.png";
						l1 = 4;
					}	
					if(k1==9){ 
						f = "ironball.png";
					}	
					if(k1==10){
						f = "bullet1.png";
						l1 = 5;
					}	
					if(k1==11){
						f = "bullet2.png";
					}	
					if(k1==12){					
                                        f = "switch1.png";
						l1 = 2;
					}	
					if(k1==13){
						f = "switch2.png";
						l1 = 3; 
					}	
					if(k1==14){
						f = "stone.png";
					}
					if(k1==15){
						f = "hotsprings.png";
						l1 = 4;
					}
					if(k1==16){
						f = "ladder.png"; 
					}
					if(k1==17){
						f = "goal2.png";
						l1 = 6; 
					}
					if(k1==18){
						f = "mcactus.png"; 
					}
					if(k1==19){
						f = "item1.png";
						l1 = 7; 
					}
					if(k1==20){
						f = "icebox.png";
						l1 = 4;
					}
					if(k1==21){
						f = "seaweed.png";
						l1 = 4;
					}
					if(k1==22){
						f = "water1.png";
					}
					if(k1==23){
						f = "water2.png";
					}
					if(k1==24){
						f = "splinter2.png";
					}
					if(k1==25){
						f = "igloo.png";
					}
					if(k1==26){
						f = "ice.png";
					}
					if(k1==27){
						f = "snowball.png";
					}
					if(k1==28){
						f = "electrical.png";
						l1 = 10;
					}
					if(k1==29){
						f = "item2.png";
						l1 = 7; 
					}
					if(k1==30){
						f = "eryifly.png";
						l1 = 3;
					}
				}
				// Group 4 has only two files, and group 5 has no branch at all, so all its slots
				// keep 0.
				if(j1==4){
										
					d1 = "earth/";					
					if(k1==0){
						f = "lift.png"; 
					}
					if(k1==1){
						f = "liftbreak.png";
					}
				}

				// Here each file is one frame, loaded whole into img[6][k1][i1]: with type3 = i1,
				// or with frame counts of 0 at i1 = 0, split_load takes its single-image path. f
				// is cleared after every inner loop, so the general load at the end of the slot
				// loop does nothing for this group.
				if(j1==6){
					d1 = "bg/";
					if(k1==0){
						// Slot 0 puts the four type1 decorations in frames 0 to 3; i1 values with
						// no name leave f empty and are skipped.
						for(int i1=0; i1 <= 32; i1++){
							string o="";
							o = "type1/";
							f = "";
							if(i1==0){
								f = o+"flower.png";
							} 
							if(i1==1){
								f = o+"grass.png";
							} 
							if(i1==2){
								f = o+"cactus.png";
							} 
							if(i1==3){
								f = o+"tree.png";
							} 
							if(m.strlength(f)>=1){
								split_load(d+d1+f,j1,k1,i1,0,0,0);
							}
							f="";
						}
					}
					if(k1==1){
						for(int i1=0; i1 <= 32; i1++){
							string n="";
							n = "type2/";
							f = "";
							if(i1==0){
								f = n+"mushroom.png";
							}
							if(i1==1){
								f = n+"stump.png";
							}
							if(i1==2){
								f = n+"cactus2.png";
							}						
							if(m.strlength(f)>=1){
								split_load(d+d1+f,j1,k1,i1,0,0,0);
							}
							f="";
						}
					}
					if(k1==2){
						for(int i1=0; i1 <= 32; i1++){
							// The folder number is k1 + 1, so slot 2 reads from type3/.
							string n = "type"+(k1+1)+"/";
							f = "";
							if(i1==0){
								f = n+"stone2.png";
							}
							if(m.strlength(f)>=1){
								split_load(d+d1+f,j1,k1,i1,0,0,0);
							}
							f="";
						}
					}
					if(k1==3){
						for(int i1=0; i1 <= 32; i1++){
							string n = "type"+(k1+1)+"/";
							f = "";
							if(i1==0){
								f = n+"gem.png";
							}
							if(m.strlength(f)>=1){
								split_load(d+d1+f,j1,k1,i1,0,0,0);
							}
							f="";
						}
					}
					// Terrain sets type1 to type10 place ground pieces in frames 19 to 31: shadow,
					// earth1, earthup1 and earthup5 for every k1 except 6 and 9, earth2 to earth4
					// and earthup2 to earthup4 only for k1 0 to 4, and earth5 to earth7 only for
					// k1 1 and 2, so k1 6 and 9 get none.
					if(k1>=0 && k1<=9){
						// Example: k1 = 1 (type2/) gets shadow at 19, earth1 at 20, earth2 to
						// earth4 at 21 to 23, earthup1 to earthup5 at 24 to 28 and earth5 to
						// earth7 at 29 to 31.
						for(int i1=19; i1 <= 32; i1++){
							string n = "";
							n = "type"+(k1+1)+"/";
							f = "";
							
							switch(k1){							
							case 6:
								break;
							case 9:
								break;
							default:
								if(i1==19){
									f = n+"shadow.png";
								}
								if(i1==20){
									f = n+"earth1.png";
								}
								break;
							}
							if(k1>=0 && k1<=4){
								if(i1==21){
									f = n+"earth2.png";
								}
								if(i1==22){
									f = n+"earth3.png";
								}
								if(i1==23){
									f = n+"earth4.png";
								}
							}


                            
							switch(k1){							
							case 6:
								break;
							case 9:
								break;
							default:
								if(i1==24){
									f = n+"earthup1.png";
								}
								break;
							}

							if(k1>=0 && k1<=4){
								if(i1==25){
									f = n+"earthup2.png";
								}
								if(i1==26){
									f = n+"earthup3.png";
								}
								if(i1==27){
									f = n+"earthup4.png";
								}
							}
							switch(k1){							
							case 6:
								break;
							case 9:
								break;
							default:
								if(i1==28){
									f = n+"earthup5.png";
								}
								break;
							}
													
							if(k1>=1 && k1<=2){
								if(i1==29){
									f = n+"earth5.png";
								}
								if(i1==30){
									f = n+"earth6.png";
								}
								if(i1==31){
									f = n+"earth7.png";
								}
							}
							
							
							
							
							if(m.strlength(f)>=1){
								split_load(d+d1+f,j1,k1,i1,0,0,0);
							}
							f="";
						}
					}
				}				
				
				if(j1==7){
					d1 = "effect/";
					if(k1==0){
						f = "explode1.png";
						l1 = 6;
					}	
					if(k1==1){
						f = "explode2.png";
						l1 = 10;
					}	
					if(k1==2){
						f = "explode3.png";
						l1 = 12;
					}	
					if(k1==3){
						f = "cexplode.png";
					}	
					if(k1==4){
						f = "shockwave.png";
					}
					if(k1==5){
						f = "snow1.png";
					}
					if(k1==6){
						f = "snow2.png";
					}
					if(k1==7){
						f = "laser.png";
					}
					if(k1==8){
						f = "rect.png";
					}
					
					if(k1==9){
						f = "bosslife1.png";
					}	
					if(k1==10){
						f = "bosslife2.png";
					}	
					if(k1==11){
						f = "blockbreak.png";
						l1=6;
					}	
					if(k1==12){
						f = "target.png";
					}
					if(k1==13){
						f = "target2.png";
					}
							
					if(k1==14){
						f = "explode4.png";
						l1 = 12;
					}
					if(k1==15){
						f = "particles.png";
						l1 = 7;
					}
					if(k1==16){
						f = "bikkuri.png";
					}
					if(k1==17){
						f = "star.png";
					}
					if(k1==18){
						f = "search.png";
					}
					if(k1==19){
						f = "explode5.png";
						l1 = 6;
					}
					if(k1==20){
						f = "explode6.png";
						l1 = 10;
					}
					if(k1==21){
						f = "clothes.png";
						l1=4;
					}
					if(k1==22){
						f = "cloud1.png";
					}	
					if(k1==23){
						f = "cloud2.png";
					}	
					if(k1==24){
						f = "particles2.png";
						l1 = 7;
					}
					
					
					if(k1>=25){
						d1 = "enemy/";
					}
					if(k1==25){
						f = "fata2.png";
						l1=4;
					}
					if(k1==26){
						f = "fata3.png";
						l1=6;
					}
					if(k1==27){
						f = "hfata2.png";
						l1=4;
					}
					if(k1==28){
						f = "hfata3.png";
						l1=6;
					}
					if(k1==29){
						f = "fata4.png";
						l1=6;
					}
					if(k1==30){
						f = "hfata4.png";
						l1=6;
					}
					if(k1==31){
						// Clearing d would change every later path, but this is the last slot of
						// the last group, so only this file is affected.
						d = "";
						d1 = "system/";
						f = "qualarel-media-logo.png";
					}
				}
								
				
				
				
				// The frame counts chosen above go to split_load with type3 = 0, so a sheet's
				// frames fill frame indices 0 upward.
				if(m.strlength(f)>=1){
					//split_load(パス、type1,type2,type3,横分割,縦分割,先読み)
					split_load(d+d1+f,j1,k1,0,l1,l2,0);
				}
			}
		}		
	}	
	
	/// <summary>
	/// Replaces what shortimg holds. Type 0 loads haikei1 and haikei2 from folder type{type2} into
	/// slots 0 and 1 as 32 columns each; type 1 loads menu/ending{type2+1} whole into slot 0; type
	/// 2 loads worldmap (type2 0) or hworldmap into slot 0 as 22 frames. The BackGround tiles read
	/// slots 0 and 1, so type 0 has to be loaded for them to show strips.
	/// </summary>
	public void shortload(int type, int type2)
	{
		int i;
		int j;
		int k;
		for(i=0;i<1;i++){
			for(j=0;j<NUMBER_1;j++){
				for(k=0;k<NUMBER_2;k++){
					// Unused entries are 0, not -1, so delete_graph is also called for them; a
					// freed entry becomes -1, so it is not freed again.
					if((shortimg[i][j][k])!=(-1)){
						g.delete_graph(shortimg[i][j][k]);
						shortimg[i][j][k]=-1;
					}
				}
			}
		}
		
		
		string d = "gamedata/img/";
		string d1 = "";
		string f = "";
		int l1=1;
		int l2=1;
		
		
		// Any slot the chosen type does not load keeps -1 from the freeing pass above.
		for(int i2=0; i2<1; i2++){
			for(int j2=0; j2<NUMBER_1; j2++){
				if(type==0){
					d1 = "bg/";
					f = "";
					string n="";				
					n="type"+type2+"/";
					if(j2==0){
						f = n+"haikei1.png";
						// 32 equal columns; a tile's imnum1 picks one of them.
						l1 = NUMBER_1;
					}
					if(j2==1){
						f = n+"haikei2.png";
						l1 = NUMBER_1;
					}
					if(m.strlength(f)>=1){
						split_load(d+d1+f,i2,j2,0,l1,l2,1);
					}
				}
				// l1 and l2 are still 1 here, so the ending picture loads whole into
				// shortimg[0][0][0].
				if(type==1 && j2==0){
					d1 = "";
					f="menu/ending"+(type2+1)+".png";
					if(m.strlength(f)>=1){
						split_load(d+d1+f,i2,j2,0,l1,l2,1);
					}
				}
				if(type==2){
					d1 = "";
					f = "";
					string n="";
					n="";
					if(j2==0){
						if(type2==0) f = n+"worldmap.png"; else f=n+"hworldmap.png";
						// 22 frames side by side, each one twenty-second of the sheet's width.
						l1 = 22;
					}
					if(m.strlength(f)>=1){
						split_load(d+d1+f,i2,j2,0,l1,l2,1);
					}
				}
			}
		}
		
		
	}
	/// <summary>
	/// Stores into img when sload is 0, otherwise into shortimg, at [type][number]. Because
	/// &amp;&amp; binds tighter than ||, the file loads whole into frame type3 when it is a single
	/// frame (x_num and y_num at most 1) or when type3 is 1 or more. Otherwise, with type3 = 0, the
	/// sheet is loaded, cut into an x_num by y_num grid stored row by row from frame 0, and its own
	/// handle deleted. An empty name does nothing.
	/// </summary>
	private void split_load(string name, int type, int number, int type3, int x_num, int y_num, int sload)
	{
		if(m.strlength(name)>=1){
			if(x_num<=1 && y_num<=1 || type3>=1){
				if(sload==0){
					img[type][number][type3] = g.load_image(name);
				}
				else{
					shortimg[type][number][type3] = g.load_image(name);
				}
			}
			else if(x_num>=2 || y_num>=2){
				if(type3==0){
					int k=0;
					k = g.load_image(name);
					// A grid of more than 32 cells would not fit the frame array; then nothing is
					// stored and the slot keeps its old value, but the sheet is still deleted.
					if(x_num*y_num <= NUMBER_2){
						for(int i=1; i<=y_num; i++){
							for(int j=1; j<=x_num; j++){
								int w,h;
								
								// DxLib's GetGraphSize gives the sheet's width and height in
								// pixels.
								DxLibDLL.DX.GetGraphSize( k, out w, out h ) ;
								int x1 = x_num;
								int y1 = y_num;
								
								if(sload==0){
									// Cell (j, i) goes to frame j-1 + (i-1)*x_num and starts at
									// left (j-1)*w/x_num. An 11-frame sheet 880 wide gives 80-wide
									// frames, and the third starts at 160; integer division drops
									// any leftover columns at the right edge.
									img[type][number][j-1 + (i-1)*x1] = g.split_image(k, (j-1)*w / x1, (i-1)*h / y1, w / x1, h / y1);
								}
								else{
									shortimg[type][number][j-1 + (i-1)*x1] = g.split_image(k, (j-1)*w / x1, (i-1)*h / y1, w / x1, h / y1);
								}

							}
						}
					}
					// Only the cut frames are kept; the whole-sheet handle is deleted after the
					// loop.
					g.delete_graph(k);
				}
			}
		}
	}
	
	public void run()
	{
		
	}
	public void draw()
	{
		
	}
}
