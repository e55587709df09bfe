/// <summary>
/// A breakable or interactive level block, driven once per frame by run and drawn by draw after
/// init and create. Hit reactions fire on the frame block_hit_tm equals 2: type 0 breaks, HINT
/// shows a hint, and type -1 plays a sound. destroy turns the block off and spawns any itemenemy
/// through s.eng.enc. ontm can end the block after a countdown, and traptype 11 drops it under
/// gravity once the player stands on it.
/// </summary>
public class Block:SuperMove
{
	public int w=40;
	public int h=40;
	public int rang;				//攻撃範囲　-1,1
	public int itemenemy;			//アイテム
	public int tm;
	public int ontm;		//ブロックが消滅するまでの時間
	public int hidden;		//エフェクト無しで消滅

	/// <summary>
	/// Counts up each frame and stops just above 100; starting at 1000 keeps the hit reactions and
	/// the bump offset from firing.
	/// </summary>
	public int block_hit_tm=1000;

	public int clear_per;
	
	public int HINT=1;
	public int SPLINTER=2;		//24/40	慣性が無い残骸
	public int traptype;

	
	/*--初期化----------------------------------------------------*/

	public new void init() {
		init2();
		w=40;
		h=40;
		rang=1;
		itemenemy=-1;
		tm=0;
		block_hit_tm=1000;
		hidden=0;
		clear_per=255;
		ontm--;

		traptype=0;
	}

	public void create(){
		if(type==SPLINTER)
		{
			// Splinters get an attack range of 0 instead of the 1 set in init.
			rang=0;
		}
	}

	public void destroy(){
		s.so.se_play(41);
		on=0;
		if(itemenemy>=0){
			// enc returns the spawned enemy's index in s.eng.en; the item appears 16 px right and
			// 16 px up and is thrown upward with ay -6.
			int n=s.eng.enc((int)x,(int)y,itemenemy,0);
			s.eng.en[n].inversion=1;
			s.eng.en[n].x+=16;s.eng.en[n].y-=16;s.eng.en[n].ay=-6;
			if(itemenemy==s.eng.BOMB2 || itemenemy==s.eng.BREAKSPRINKLER){
				s.eng.en[n].fly=1;
				s.eng.en[n].free[0]=1;
				s.eng.en[n].tm=1;
			}
			if(itemenemy==s.eng.THROWE){
				s.eng.en[n].inversion=-1;
			}
			if(itemenemy==s.eng.SNOWMAN){s.eng.en[n].x+=3;}
			if(traptype==1){
				// Spawns nine more copies with ax = 0.5*j, from -2 to 2; those with ax <= 0 face
				// -1.
				for(int j=-4;j<=4;j++){
					n=s.eng.enc((int)x,(int)y,itemenemy,0);
					s.eng.en[n].inversion=1;
					s.eng.en[n].ax=0.5f*j;
					s.eng.en[n].y-=16;s.eng.en[n].ay=-8-m.rand(4);
					if(s.eng.en[n].ax<=0){s.eng.en[n].inversion=-1;}
				}
			}
		}

	}

	/*--動き------------------------------------------------------*/

	public void run(){
		if(on!=0){
			if(type==-1){
				if(block_hit_tm==2){s.so.se_play(31);}
				//出現ブロック
				if(type2==102){
					// ax starts at 7.8 and loses 0.4 per frame, so the block slides for 20 frames
					// (7.8 + 7.4 + … + 0.2 = 80 px) and then stops.
					if(tm==0){ax=7.8f;}
					x-=ax;ax-=0.4f;
					if(ax<0){ax=0;}
				}
				//出現ブロック
				if(type2==103){
					if(tm==0){ax=7.8f;}
					x+=ax;ax-=0.4f;
					if(ax<0){ax=0;}
				}

			}
			if(type==0){
				// Equality with 2 holds for only one frame, because run only ever increments
				// block_hit_tm.
				if(block_hit_tm==2){
					s.efg.efc((int)x,(int)y,s.efg.BLOCKBREAK,0);
					destroy();
				}
			}
			if(type==HINT){
				if(block_hit_tm==2){s.so.se_play(30);s.hint_on(type2);}
			}
			//スイッチ　押してないのにon 押しているのにoff　の時に on off を切り替える
			if(type==s.eg.SWITCH1){
				// free[0] follows s.st.switch_on; the block fades 16 per frame toward 0 while the
				// switch is on and back toward 255 while it is off, taking 16 frames each way.
				if(tm==0){free[0]=0;}
				if(s.st.switch_on==1 && free[0]==0){free[0]=1;}
				if(s.st.switch_on==0 && free[0]==1){free[0]=0;}
				if(free[0]==1){clear_per-=16;if(clear_per<0){clear_per=0;}}
				if(free[0]==0){clear_per+=16;if(clear_per>255){clear_per=255;}}
			}
			if(type==s.eg.APPEAR){
				if(clear_per <255){clear_per+=16;}
				if(clear_per >255){clear_per=255;}
			}
			
			if(traptype==11 || traptype==1101){
				if(s.pl.earthflag==1 && s.pl.earth_num==num){
					traptype=1101;
				}
				// Once triggered it keeps falling even after the player leaves; ay is capped at
				// 12, and the player is moved by the same ay while standing on this block.
				if(traptype==1101){
					if(s.pl.earthflag==1 && s.pl.earth_num==num){s.pl.y+=ay;}
					y+=ay; ay+=s.gravity;
					if(ay>=12.0f){ay=12.0f;}
					if(y>=1000){on=0;}
				}
			
			}
			
			//ontmが0になったら消滅　常に減少
			if(ontm>=0){ontm--;}
			// Expires on the frame ontm reaches 0; a negative ontm stays put, so the block never
			// expires.
			if(ontm==0){destroy();}
			
			if(tm<=1000000){tm++;}
			if(block_hit_tm<=100){block_hit_tm++;}
		}
	}


	//--描画-----------
	public void draw(){
		if(on!=0){
			int x=(int)(this.x-s.cam.x+s.dw/2);
			int y=(int)(this.y-s.cam.y+s.dh/2);
			// A bump of 1, 2, then 1 px upward over hit-timer values 1 to 6.
			if(block_hit_tm>=1 && block_hit_tm<=2){y-=1;}
			if(block_hit_tm>=3 && block_hit_tm<=4){y-=2;}
			if(block_hit_tm>=5 && block_hit_tm<=6){y-=1;}
			int gr=0;
			int it=0;
			int ie=0;
			if(type==-1){gr=1;it=3;}
			if(type==0){it=14;}
			if(type==1){gr=1;it=1;}
			if(type==2){gr=1;it=2;}
			if(type==3){gr=1;it=3;}
			if(type==4){gr=1;it=3;}
			if(type==s.eg.FRAGILE){it=14;}
			if(type==s.eg.SWITCH1){it=14;}
			//描画
			if(type>=-1){
				// Transparency is set only below 255 and is reset below with the same test.
				if(clear_per<=254){
					g.setClear(clear_per);
				}
				if(hidden==0 && type!=s.eg.NONE){
					g.drawImage2(im.img[gr][it][ie],x,y);
					
				}
				else{
					// Hidden or NONE blocks show only a debug outline, and only when decision_draw
					// is 1.
					if(s.decision_draw==1){
						g.sc(240,120,120);
						g.drawRect(x,y,40,40,0,0);
					}
				}
				if(clear_per<=254){
					g.setClearre();
				}
			}
			
			// Switch blocks are drawn a second time at clear level 90, so a faint image stays
			// after they fade out.
			if(type==s.eg.SWITCH1){
				g.setClear(90);
				g.drawImage2(im.img[gr][it][ie],x,y);
				g.setClearre();
			}
		}
	}
}
