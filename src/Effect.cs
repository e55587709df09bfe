/// <summary>
/// A pooled visual effect whose behaviour is chosen entirely by comparing `type` against constants
/// on `s.efg`, with `type2` and the inherited `free`/`free2` arrays holding per-type parameters.
/// `init` resets timers and size, and `create` applies one-time setup such as fade lengths,
/// lifetimes and heights. `run` advances one frame of logic, then increments `tm` and counts `ontm`
/// down to an automatic `destroy`. `draw` renders camera-relative sprites, and `draw2` renders
/// full-screen overlays such as fades and the stage title card. Many branches spawn further effects
/// through `s.efg.efc`, using the returned index to set `layer` or seed fields, and some also drive
/// sound, camera, player and enemy state.
/// </summary>
public class Effect:SuperMove
{
	/// <summary>
	/// `tm` counts frames since spawn and is bumped at the end of each `run`. `ontm` is a countdown
	/// lifetime: -1 disables it, and when a decrement lands on 0 the effect destroys itself, so
	/// `ontm`=24 gives 24 runs.
	/// </summary>
	public int tm,ontm;
	/// <summary>
	/// Size used by the player contact boxes and by the `efset` ground snap, where `y=ey-h/2` puts
	/// the bottom edge on a block top.
	/// </summary>
	public int w,h;
	/// <summary>
	/// `efset`=1 asks the next `run` to snap onto a block once and is then cleared. `inversion` is
	/// a facing sign, default -1, that mirrors sprites and flips drift direction.
	/// </summary>
	public int efset,inversion;

    /// <summary>
    /// Runs `init2` first, then sets defaults that `create` may override per type.
    /// </summary>
    public void init()
	{
		init2();
		tm=0;
		ontm=-1;

		w=40;
		h=40;
		efset=0;
		inversion=-1;
	}
	/// <summary>
	/// FADE_IN and FADE_OUT take their length from `type2`, copied into both `free[0]` (the divisor
	/// `draw2` uses for opacity) and `ontm`; for example, `type2`=48 gives a 48-frame fade.
	/// </summary>
	public void create(){
		//エフェクトが作られる時の処理
		if(type==s.efg.FADE_IN){
			free[0]=type2;
			ontm=free[0];

			//他の消えるパターンのエフェクトは停止
			for(int i=0;i<s.efg.effect_max;i++){
				if(s.efg.ef[i].on!=0 && s.efg.ef[i].type==s.efg.FADE_OUT){
					s.efg.ef[i].on=0;
				}
			}
		}
		if(type==s.efg.FADE_OUT){
			free[0]=type2;
			ontm=free[0];
		}
		
		if(type==s.efg.BLOCKBREAK){//破壊エフェクト
			// 24 frames matches `draw`, which shows `tm/4` frames 0–5.
			ontm=24;
		}
		if(type==s.efg.BLOCKBREAK2){//破壊エフェクト2
			ontm=24;
		}
		
		if(type==s.efg.FLOWER){
			// Scenery heights only matter for the `efset` snap, which rests the sprite's bottom
			// edge on the block top.
			h=24;
		}
		if(type==s.efg.GRASS){
			h=40;
		}
		if(type==s.efg.CACTUS){
			h=40;
		}
		if(type==s.efg.TREE){
			h=120;
		}
		if(type==s.efg.MUSHROOM){
			h=40;
		}
		if(type==s.efg.STUMP){
			h=76;
		}
		if(type==s.efg.CACTUS2){
			h=40;
		}
		if(type==s.efg.STONE2){
			h=30;
		}
		if(type==s.efg.GEM){
			h=110;
		}
		if(type==s.efg.SEAWEED){
			h=120;
		}
	}
	/// <summary>
	/// Only clears `on`, so the rest of the current `run` still executes, including `tm++` and the
	/// `ontm` countdown; later `run` and `draw` calls skip the effect.
	/// </summary>
	public void destroy(){
		//エフェクトが消える時の処理
		on=0;
	}
	public void run()
	{
		if(on!=0){
			// `n` and `r` are the screen position with the camera centred on the display. They are
			// taken before this frame's movement and are used for WATER1 culling and SNOW/BABBLE
			// wrapping.
			int n=(int)(x-s.cam.x+s.dw/2);
			int r=(int)(y-s.cam.y+s.dh/2);
			// For PLAYER_OUT, `free[3]` selects the death pattern that both `run` and `draw`
			// branch on.
			int t=free[3];
			
			if(type==s.efg.PLAYER_OUT){//プレイヤー死亡演出

				int maxay=10;//最大落下速度
				
				// Motion runs only while `y` is inside -180..525, except that patterns 4–12, 16
				// and 17 keep moving anywhere.
				if(y<=525 && y>=-180 ||	(t>=4 && t<=12 || t==16 || t==17)){
				
					if(t==7){
						maxay=30;
					}
					
					// Bounce patterns stay still until `tm` reaches `maxay` (10, or 30 for pattern
					// 7), then get `ay`=-7 (pattern 9 gets no kick) and fall with 0.32 per frame
					// of gravity, with `y` capped at 1000.
					if(t==0 || t>=4 && t<=9 || t==16 || t==17){//通常の一回弾む演出
						if(tm==maxay && t!=9){
							ay=-7;
						}
						if(tm>=maxay){
							ay+=0.32f;
							y+=ay;
							if(ay>=10){
								//ドットきれいに描くため、10に制限
								ay=10;
							}
							if(y>1000){
								y=1000;
							}
						}
					}
					else if(t==11){//フローティング死亡
						// Held at y=-10 for the first five frames, then sinks 1 px per frame. At
						// frame 60 it spawns a STAR, plays a sound and opens achievement 13.
						if(tm<=4){
							y=0-10;
						}else{
							if(tm==60){
								s.efg.efc((int)x,(int)y,s.efg.STAR,0);
								s.so.se_play(84);
								
								s.ac.AchievementOpen(13);
								
							}
							y+=1;
						}
						}else if(t==12 || t==13){//回転
						// Patterns 12 and 13 pick a sideways speed of ∓3.2 and then rise 1 px per
						// frame while the speed decays by 0.06 per frame to exactly 0, about 53
						// frames from 3.2.
						if(tm<=4){
							if(t==13){
								ax=3.2f;
							}else{
								ax=-3.2f;
							}
						}else{
							y-=1;
							x+=ax;
							
							float addax=0.06f;
							if(ax>addax){
								ax-=addax;
							}
							else if(ax<-addax){
								ax+=addax;
							}else{
								ax=0;
							}
							
						}
						}else{//普通に落下
						
						// Ballistic fall for the remaining patterns (1, 2, 3, 14, 15 and others),
						// using the `ax`/`ay` set by the inertia block below.
						x+=ax;
						
						ay+=0.32f;
						
						y+=ay;
						if(ay>=10){
							//ドットきれいに描くため、10に制限
							ay=10;
						}
						}
				}
				
				
				
				//前進の慣性
				if(tm==3){
					// At frame 3 a launch is applied: `ax` is -4.8, flipped to +4.8 when
					// `free2[3]`==0 or for pattern 15, and `ay` is -12 (upward), or +4 for pattern
					// 2. For example, `free2[3]`=180 flings the body left.
					if(t==1 || t==2 || t==14 || t==15){
						float r2=free2[3];
						
						float iax=-4.8f;
						if(r2==0 || t==15){
							iax*=-1;	
						}
						ax=iax;
						ay=-12;
						if(t==2){
							ay=4;
						}
					}
					
					// Pattern 3 uses a smaller launch of ±3.3 sideways and -8 upward, with the
					// same sign rule.
					if(t==3){
						float iax=-3.3f;
						float r2=free2[3];
						if(r2==0){
							iax*=-1;
						}
						ax=iax;
						ay=-8;
					}
				}
				
				//死亡SE
				if(tm==0){
					// Stops the sound held in `se_box[5]` at spawn, plays the death sound at frame
					// 10, and starts a 48-frame FADE_OUT at frame 100.
					s.so.stop(s.so.se_box[5]);
				}
				if(tm==10){
					s.so.se_play(4);
				}
				
				if(tm==100){
					s.efg.efc(0,0,s.efg.FADE_OUT,48);
				}
				}
			
			if(type==s.efg.GOTOWARPBOX){//ワープの箱
				// `free2[0]` is the draw scale. It starts at 1 and loses 0.012 per frame, about
				// 0.28 by frame 60, when `draw` stops showing the box.
				if(tm==0){
					ay=-2.4f;
					free2[0]=1;
				}
				
				//送るワープ先を決める
				if(tm==60){
					// For `type2` 0, 3 or 20, frame 60 starts a 48-frame fade to dark, queues
					// `waitactSet(2,66)` and calls `bgm_chvol(-1,0,60)` on the music.
					if(type2==0 || type2==3 || type2==20){
						s.efg.efc(0,0,s.efg.FADE_OUT,48);
						s.waitactSet(2,66);
						s.so.bgm_chvol(-1,0,60);
					}
				}
				
				if(tm==80){
					// For `type2`==2 the player reappears at the box's x, is pushed up 5 px and
					// launched with `ay`=-21, and input waits 30 frames. This must run before the
					// destroy at frame 80 below, which is in the same frame.
					if(type2==2){
						s.pl.x=x;
						s.pl.on=1;
						s.so.se_play(15);
						input.wait(30);
						
						s.pl.y=s.pl.y-5;
						s.pl.ay=-21;
					}
				}
				
				
				if(tm>=80){
					destroy();
				}
				
				
				// Falls at one third of gravity only while `y`<=500.
				if(y<=500){
					y+=ay;
					ay+=s.gravity/3;
				}
				
				// Eases `x` toward the target in `free2[2]` by 0.8 per frame, snapping to it once
				// within 1.0. For example, x=10 with a target of 0 goes 9.2, 8.4, and so on.
				float maxax=1.0f;
				float addax=0.8f;
				float spx=free2[2];
				if(x>=spx+maxax){
					x-=addax;
				}else if(x<=spx-maxax){
					x+=addax;
				}else{
					x=1.0f*spx;
				}
				
				free2[0]-=0.012f;
				
			}
			if(type==s.efg.GAME_START){//ゲームスタートエフェクト
				// At frame 60 the stage music is loaded into slot 0 if it is not already there,
				// except on the world map. Playback is suppressed for stage 9 with
				// `talksave[0]`==0 and for stage 8 floor 0.
				if(tm==60){
					int a=0;
					int bgmok=1;
					
					if(s.stage==9 && s.talksave[0]==0){
						bgmok=0;
					}
					if(s.stage==8 && s.floor==0){
						bgmok=0;
					}
					
					if(s.gametype!=s.WORLDMAP){
						if(s.so.load_num[a]!=s.stagesoundtype){
							s.so.bgm_load2(s.stagesoundtype,a);
						}
					}
					if(bgmok==1){
						s.so.bgm_wait_play2(a,50);
					}
					
					// The same two cases as `bgmok`==0 switch `stagesoundtype` to 9 and load and
					// play it in slot 1 instead.
					if((s.stage==9 && s.talksave[0]==0) ||
					  (s.stage==8 && s.floor==0)){
						s.stagesoundtype=9;
					a=1;
					if(s.gametype!=s.WORLDMAP){
						if(s.so.load_num[a]!=s.stagesoundtype){
							s.so.bgm_load2(s.stagesoundtype,a);
						}
					}
					s.so.bgm_wait_play2(a,50);
					}
				}
				if(tm>300){
					destroy();
				}
				}
			
			if(type==s.efg.EXPLODE){//爆発
				
				// Two passes per frame during frames 0–30: pass 0 spawns an EXPLODEMINI1 every 4
				// frames and pass 1 spawns an EXPLODEMINI2 every 2 frames, so frame 0 spawns both
				// and frame 2 only the second.
				for(int j=0;j<=1;j++){
				int makeoutbaku1=4;
				if(j==1){
					makeoutbaku1=2;
				}
				
				if(tm>=0 && tm<=30){
				if(tm%makeoutbaku1==0){
					int baseX=(int)x;
					int baseY=(int)y;
					// Random radius from 10 up and random angle in degrees. Y subtracts the sine
					// because screen y grows downward.
					int mx=10+m.rand(80);
					int mbaseY=m.rand(360);
					float drawX=baseX+m.cos_r(mx,mbaseY);
					float drawY=baseY-m.sin_r(mx,mbaseY);
					s.efg.back();
					int ene=s.efg.EXPLODEMINI1;
					if(j==1){
						ene=s.efg.EXPLODEMINI2;
					}
					// Passing `type2` on lets value 1 pick the alternate sprite row in `draw`.
					s.efg.efc((int)drawX,(int)drawY,
					ene,type2);
				}
				}
				}
				
				if(tm>=400){
					destroy();
				}
				}
			if(type==s.efg.EXPLODEMINI1 ||
			type==s.efg.EXPLODEMINI2 ||
			type==s.efg.EXPLODEMINI3
			){//ミニ爆発
				
				// A fixed cleanup time; `draw` stops showing the sprite well before this.
				if(tm>=200){
					destroy();
				}
				}
			
			if(type==s.efg.WING){//羽（後ろに急に飛ぶのと前後するのあり）
				
				if(tm==0){
					ay=-9;
				}				
				
				
				// Forward wings arc right with three-quarter gravity. At frame 70 they vanish into
				// a small CEXPLODE (`type2` 1) on layer 1, which still spawns after `destroy`
				// because `destroy` only clears `on`.
				if(type2==0){//前方
					x+=2.3f;
					y+=ay;
					ay+=s.gravity*3/4;
					
					if(tm==70){
						s.so.se_play(63);
						destroy();
						s.efg.back();
						int ef=s.efg.efc((int)x,(int)y,s.efg.CEXPLODE,1);
						s.efg.ef[ef].layer=1;
					}
				}
				// Backward wings arc left and are removed once below y=600.
				if(type2==1){//後方
					x-=2.3f;
					y+=ay;
					ay+=s.gravity*3/4;
					if(y>=600){
						destroy();
					}
				}

				}
				
			if(type==s.efg.SEARCH){//？
				
				// `free[0]` is opacity: it rises 4 per frame up to frame 60, falls from frame 240
				// and is clamped to 0–255. `free2[1]` is the scale, shrinking from 3 to 1 by 0.08
				// per frame, which takes about 25 frames.
				if(tm==0){
					s.so.se_play(53);
					s.so.se_wait(53,1);
					
					free2[1]=3;
				}
				if(tm<=60){
					free[0]+=4;
				}
				if(tm>=240){
					free[0]-=4;
				}
				
				if(free[0]>255){
					free[0]=255;
				}
				if(free[0]<0){
					free[0]=0;
				}
				
				if(true){
					free2[1]-=0.08f;
					if(free2[1]<1){
						free2[1]=1;
					}
				}
				}
			
			if(type==s.efg.CEXPLODE){//中爆発
				// `free2[0]` is the scale, `free2[1]` its growth per frame and `free[0]` opacity.
				// `type2` 1 starts smaller and grows slower.
				if(tm==0){
					free2[0]=0.30f;
					free2[1]=0.16f;
					free[0]=255;

					if(type2==1){
						free2[0]=0.20f;
						free2[1]=0.08f;
					}
				}
				
				free[0]-=4;
				if(free[0]<0){
					free[0]=0;
				}
			
				// Growth slows by 0.0024 per frame, so a rate of 0.16 lasts about 67 frames. The
				// scale is capped at 8, and opacity 255 hits 0 after about 64 frames.
				free2[0]+=free2[1];
				free2[1]-=0.0024f;
				if(free2[1]<0){
					free2[1]=0;
				}
				if(free2[0]>8){
					free2[0]=8;
				}
				
				if(tm>=300){
					destroy();
				}
				}
				
			if(type==s.efg.SHOCKWAVE){//衝撃波のエフェクト
				// `type2` 0 shrinks the ring from 7.1 by 0.24 per frame and is destroyed at the
				// 0.1 floor, about 30 frames. `type2` 1 grows from 0.01 by 0.08 and is destroyed
				// at 6.2, about 78 frames.
				if(type2==0){
					if(tm==0){
						free2[0]=7.1f;
						free[0]=0;
					}
					
					free2[0]-=0.24f;
					if(free2[0]<0.1f){
						free2[0]=0.1f;
				
						destroy();
					}
				}
				
				if(type2==1){
					if(tm==0){
						free2[0]=0.01f;
						free[0]=0;
					}
					
					free2[0]+=0.08f;
					if(free2[0]>6.2f){
						free2[0]=6.2f;
				
						destroy();
					}
				}
				}
				
				
			if(type==s.efg.PARTICLES){//飛び散る粒
				if(tm==0){
					free[0]=m.rand(1);
					
					
					// `free2[0]` is speed and `free2[1]` heading in degrees. Outward bursts aim
					// roughly at 180 ±40, turned a half circle when `inversion` is -1.
					if(type2==0){//中心から外へ
						free2[0]=4.8f+m.rand2(0.4f);
						free2[1]=180+m.rand2(40);
						free2[3]=free2[1];
						if(inversion==-1){
							free2[1]+=180;
						}
					}
					
					if(type2==1){//下から上
						free2[0]=2.4f+m.rand(3.6f);
						free2[1]=m.rand(360);
						free2[3]=free2[1];
					}
				}
				
				// Moves along the heading each frame and dies outside the box -30..670 by
				// -30..520, tested on world `x`/`y`, not screen coordinates.
				x=x+m.cos_r(free2[0],free2[1]);
				y=y+m.sin_r(free2[0],free2[1]);
				
				
				if(x<=-30 || x>=670 || y<=-30 || y>=520){
					destroy();
				}
				
				}
			if(type==s.efg.BOSSEXPLODE){//ボス爆発
				
				// Spawns two EXPLODEMINI3s every 5 frames during frames 0–105 on layer 1, with a
				// sound every 10 frames. A SHOCKWAVE follows at frame 80, then a screen swing and
				// CEXPLODE at frame 140.
				for(int j=0;j<=1;j++){
				int makeoutbaku1=5;
				
				if(tm>=0 && tm<=105){
				if(tm%makeoutbaku1==0){
					int baseX=(int)x;
					int baseY=(int)y;
					int mx=10+m.rand(120);
					int mbaseY=m.rand(360);
					float drawX=baseX+m.cos_r(mx,mbaseY);
					float drawY=baseY-m.sin_r(mx,mbaseY);
					s.efg.back();
					int ene=s.efg.EXPLODEMINI3;
					int id=s.efg.efc((int)drawX,(int)drawY,
					ene,0);
					s.efg.ef[id].layer=1;
					
					if (tm%(makeoutbaku1*2)==0){
						s.so.se_play(91);
						s.so.se_wait(91,1);
					}
				}
				}
				}
				
				if(tm==80){
					
					s.efg.back();
					int id2=s.efg.efc((int)x,(int)y,
					s.efg.SHOCKWAVE,0);
					s.efg.ef[id2].layer=1;
				}
				
				//ボスの破壊時反動
				if(tm==140){
					g.swing_set(1,12,60);
					s.so.se_play(90);
					s.efg.back();
					int ea=s.efg.efc((int)x,(int)y,
					s.efg.CEXPLODE,0);
					s.efg.ef[ea].layer=1;
				}			
				
				if(tm>=400){
					destroy();
				}

				}
				
			if(type==s.efg.WATER1){//水のエフェクト
				// Random spray at spawn: `ay` goes at least 7 upward and `ax` is random around 0,
				// wider for `type2` 1.
				if(tm==0){
					ax=0+m.rand2(2.4f);
					ay=-7-m.rand(7f);
					
					if(type2==1){
						ax=0+m.rand2(3.6f);
					}
					
				}
				
				// Culled once more than 40 px past either side or 30 px below the screen. There is
				// no top limit, so drops may rise off-screen and fall back.
				if(n>-40 && n<=s.dw+40 && r<s.dh+30){
				}else{
					destroy();
				}
				
				//接触判定
				if(type2==1 || type2==2){
				// Hurtful water (`type2` 1 or 2) hits when the player's box, padded 4 px sideways
				// and 8 px vertically, overlaps this one. The type sets the player's `outpattern`
				// (4 or 5), sound and achievement.
				int gap=4;
				int gap2=8;
				if(s.pl.x+s.pl.w/2+gap>=x-w/2 &&
				s.pl.x-s.pl.w/2-gap<=x+w/2 &&
				s.pl.y+s.pl.h/2+gap2>=y-h/2 &&
				s.pl.y-s.pl.h/2-gap2<=y+h/2 &&
				s.pl.on!=0){
				s.pl.damage();
				if(type2==1){
				s.so.se_play(10);
				s.pl.outpattern=4;
				
				s.ac.AchievementOpen(6);
				}
				if(type2==2){
				s.pl.outpattern=5;
				s.so.se_play(45);
				
				s.ac.AchievementOpen(10);
				}
				}
				}
				
				x+=ax;
				y+=ay;
				ay+=s.gravity;
				
				}
			if(type==s.efg.SNOW || type==s.efg.COLDTANKSNOW){//雪かき氷演出
				if(tm==0){
					// Plain snow spawns at a random x near the camera and just above the screen.
					// `type2` 99 or 10 and COLDTANKSNOW keep the spawner's position.
					if(type2!=99 && type2!=10 && type!=s.efg.COLDTANKSNOW){
					x=s.cam.x+320+m.rand2(400);
					y=0-40-m.rand(80);
					}
					
					free[0]=m.rand(1);//0～1
					// `free2[0]` is speed, `free2[1]` heading, `free2[2]` draw scale and
					// `free2[3]` sprite rotation, which starts at the heading and turns by the
					// speed each frame.
					free2[0]=1.6f+m.rand2(0.40f);
					free2[1]=225+m.rand2(16);//225度 斜め矢印
					free2[2]=0.2f+m.rand(0.4f);
					
					free2[3]=free2[1];
					
					if(type==s.efg.COLDTANKSNOW){
						// COLDTANKSNOW packs direction and speed into `type2`: the angle is
						// `type2%360` and the speed is 3.2+1.6 per full 360. For example, 765
						// gives 45° at 6.4. `type2` is then zeroed so `draw` uses the translucent
						// branch.
						free2[1]=type2%360;
						free2[0]=3.2f+1.6f*(int)(type2/360);
						type2=0;
					}
					
					if(type2==99){
						type2=0;
					}
					if(type2==10){
						// `type2` 10 moves twice as fast toward the upper-right diagonal.
						free2[0]*=2;
						free2[1]=315+m.rand2(16);//斜め矢印
					}
				}
				x+=m.cos_r(free2[0],free2[1]);
				y+=m.sin_r(free2[0],free2[1]);
				free2[3]-=free2[0];
				
				//下方向に過ぎたら
				if(y>=520){
					destroy();
				}
				
				if(type!=s.efg.COLDTANKSNOW){
				//左端に過ぎたとき
				if(n<-40){
					x=x+720;
					y+=m.rand2(40);
				}
				
				//右端に過ぎたとき
				if(n>680){
					x=x-720;
					y+=m.rand2(40);
				}
				}else{
					//一定時間経過で消える
					if(tm>=360){
						destroy();
					}
				}
				
				//接触判定
				if(type==s.efg.COLDTANKSNOW){
				// Tank snow uses the same padded overlap test as hurtful water and always applies
				// `outpattern` 5.
				int gap=4;
				int gap2=8;
				if(s.pl.x+s.pl.w/2+gap>=x-w/2 &&
				s.pl.x-s.pl.w/2-gap<=x+w/2 &&
				s.pl.y+s.pl.h/2+gap2>=y-h/2 &&
				s.pl.y-s.pl.h/2-gap2<=y+h/2 &&
				s.pl.on!=0){
				
				s.pl.outpattern=5;
				s.pl.damage();
				s.so.se_play(45);
				
				s.ac.AchievementOpen(10);
				
				}
				}

				}
				
				
				
			if(type==s.efg.BABBLE){//気泡のエフェクト
				if(tm==0){
					if(type2!=99){
						// Unless `type2` is 99, bubbles start at a random x near the camera, below
						// the bottom edge.
						x=s.cam.x+320+m.rand2(400);
						y=520+m.rand(80);
					}
					
					// `free2[0]` is both the rise per frame and the draw scale, so larger bubbles
					// rise faster.
					free2[0]=0.3f+m.rand(0.4f);
					free2[2]=0.6f+m.rand(0.2f);
					
					//垂直方向は物理演算しない
					ay=0;
				}
				
				//左端に過ぎたとき
				if(n<-40){
					x=x+720;
					y+=m.rand2(100);
				}
				
				//右端に過ぎたとき
				if(n>680){
					x=x-720;
					y+=m.rand2(100);
				}
				
					
				//垂直方向は物理演算しない
				y=y-free2[0];
				
				if(y<-600){
					destroy();
				}
				}
				
			if(type==s.efg.ERYIFLY){
				
				if(tm==0){
					ay=0;
				}
				// Accelerates upward by 0.1 per frame from rest until `y`<-600.
				ay=ay-0.1f;
				y=y+ay;
				
				
				if(y<-600){
					destroy();
				}
			
				}
				
			if(type==s.efg.LIFTBREAK){//リフトラストライド、破壊演出
				if(tm==0){
					// Thrown up and to the left, or to the right for `type2` 1, then falls under
					// gravity until y reaches 1000.
					ax=-2;
					ay=-5;
					if(type2==1){
						ax=ax*-1;
					}
				}

				if(y>=1000){
					destroy();
				}
				
				x=x+ax;
				y=y+ay;
				ay=ay+s.gravity;
				}
				
			if(type==s.efg.SNOWBREAK ||
			type==s.efg.SOILBREAK ||
			type==s.efg.WATERBREAK ){//氷ダッシュ、破壊演出
				if(tm==0){
					ax=-2;
					ay=-5;
					// A `type2` of ±2 is halved to ±1 by integer division and gets a higher throw.
					// After that only 1 throws right.
					if(type2==-2 || type2==2){
						type2=(int)(type2/2);//-1か1に
						ay=-7;
					}
					if(type2==1){
						ax=ax*-1;
					}
				}

				if(y>=1000){
					destroy();
				}
				
				x=x+ax;
				y=y+ay;
				ay=ay+s.gravity;
				}	

				
			if(type==s.efg.YARARE_ENEMY1 ||
			type==s.efg.YARARE_ENEMY2 ||
			type==s.efg.YARARE_THROWE ||
			type==s.efg.YARARE_FLOWER ||
			type==s.efg.YARARE_RAMMING ||
			type==s.efg.YARARE_CANNONBULLET
			){//敵の破壊演出
				// Defeated enemies pop up and drift opposite their facing (`-inversion` times a
				// per-type speed) while falling, and are removed at y=1000.
				if(tm==0){
					ay=-5;
				}
				
				if(type==s.efg.YARARE_ENEMY1){
				float ax1=1;
				if(type2==4){
					ax1=4;
				}
					// ENEMY1 and ENEMY2 drift only while `ax` is near zero, so a spawner-set `ax`
					// replaces the drift. `type2` 4 quadruples ENEMY1's drift.
					if(ax>=-0.1f && ax<0.1f){
						x+=0.5f*inversion*ax1*-1;
					}
				}
				if(type==s.efg.YARARE_ENEMY2){
					if(ax>=-0.1f && ax<0.1f){
						x+=2.0f*inversion*-1;
					}
				}
				if(type==s.efg.YARARE_THROWE){
						x+=0.4f*inversion*-1;
				}
				if(type==s.efg.YARARE_FLOWER){
						x+=0.7f*inversion*-1;
				}
				if(type==s.efg.YARARE_RAMMING){
					if(x>=4000){
						x+=4*inversion*-1;
					}else{
						x+=3.3f*inversion*-1;
					}
				}
				if(type==s.efg.YARARE_CANNONBULLET){
					if(type2==0){
						x+=2.0f*inversion*-1;
					}
					if(type2==1){
						x+=4.0f*inversion*-1;
					}
					if(type2==2){
						x+=6.0f*inversion*-1;
					}
				}
			
				x=x+ax;
				y=y+ay;
				ay=ay+s.gravity;

				if(y>=1000){
					destroy();
				}
				}				
			//エリア200にゴールしたときの演出
			if(type==s.efg.GOALBREAK){
				if(tm==0){
					ax=3.0f;
					ay=-5;

				}

				if(y>=1000){
					destroy();
				}
				
				x=x+ax;
				y=y+ay;
				ay=ay+s.gravity;
				}
			if(type==s.efg.SAVEPOINT){//セーブしたときの演出
				if(tm==0){
					// Setting `ontm` here uses the shared countdown below, so the save text rises
					// 0.5 px per frame for 96 frames.
					ontm=96;
				}
				
				y-=0.5f;
			}	

			if(type==s.efg.FADE_IN){//暗転
				// `free[2]` is a hold: each held frame adds one to `ontm`, cancelling the
				// countdown, and `draw2` stays fully black until it runs out.
				if(free[2]>=1){
					free[2]--;
					ontm++;
				}
			
			}
			if(type==s.efg.FADE_OUT){//明転
				// Keeping `ontm` at 2 or more before the decrement means it never reaches 0. The
				// fade-out stays dark until something turns it off, such as a new FADE_IN.
				if(ontm<=1){
					ontm=2;
				}
			}
			if(type==s.efg.GETDAMAGE){//ダメージした数字の演出
				
				y-=0.8f;
				if(tm>=96){
					destroy();
				}
				}
			if(type==s.efg.BOSSLIFE){//ボスのライフ残量を描く

				// `free[0]` is the enemy index and `free[1]` the bar length in pixels.
				if(tm==0){
					free[1]=0;
				}

				//増えるエフェクト
				if(tm>=21 && tm<=110 && tm%3==0){
					s.so.se_play(16);
					s.so.se_wait(16,0);
					
					free[1]+=4;
				}
				
				//攻撃を受けて減るエフェクト
				if(tm>=120 && free[0]>=0 && free[0]<s.eng.enemy_max){
					// From frame 120 the length tracks the HP ratio in integer math; for example,
					// hp 30 of 60 gives 120*30/60 = 60.
					free[1]=120*
					s.eng.en[free[0]].hp/s.eng.en[free[0]].hp_max;
				}
				
				//敵が死んでたら消える
				if(s.eng.en[free[0]].on==0){
					destroy();
				}
				}
				//UFOが出てきたときの演出（ライフ以外の演出）
				if(type==s.efg.UFOAPPEAR){

					// Warning sounds play at frames 120 and 180, which match the flashes in
					// `draw`. At frame 240 there is a shake and an explosion, and the SECRETBOSS
					// enemy is spawned at screen point (540,240).
					int wait=120;
					if(tm==wait || tm==wait+60){
						s.so.se_play(78);
					}
					if(tm==wait+120){
						s.so.se_play(79);
						g.swing_set(1,14,80);
						s.efg.back();
						int ea2=s.efg.efc(540,240,
						s.efg.CEXPLODE,0);
						s.efg.ef[ea2].layer=1;
						
						//UFO出現
						s.eng.enc(540,240,s.eng.SECRETBOSS,0);
					}
					if(tm>=1000){
						destroy();
					}
				}
				//ワールドマップの敵砲弾
				if(type==s.efg.WORLDENEMY){
					
					// The shell rises from y=100 with `ay`=-5 and gravity until it passes y=260.
					// Then `free[0]` becomes 1, and from the next frame it drifts down-right until
					// y=640.
					if(tm==0){
						s.so.se_play(0);
						y=100;
						ay=-5;
						free[0]=0;
					}
					
					int lastY=260;
					if(free[0]==0 && y<lastY){
						y+=ay;
						ay+=s.gravity;
					}else{
						if(free[0]==0){
							free[0]=1;
							y=lastY;
							//プレイヤー撃破演出（弾として）
							if(s.an.movepoint==2 && s.an.free[2]<0){
								s.efg.back();
								int ef2=s.efg.efc((int)s.an.free2[0],
								(int)s.an.free2[1],
								s.efg.PLAYER_OUT,48);
								s.efg.ef[ef2].layer=1;
								s.efg.ef[ef2].free[3]=17;
								s.so.se_play(12);
								s.efg.efc((int)s.an.free2[0],
								(int)s.an.free2[1],
								s.efg.CLOTHESBREAK,0);
								s.waitactSet(22,2+160);
								s.so.bgm_stop();
								
								s.life--;
								s.an.go_flag=0;
								s.an.free[2]=0;
								input.wait(180);//初めからの演出
		s.an.worldplayerdrawwait=240;//プレイヤーが現れていない演出をここまで伸ばす
							}
							
						}
						if(free[0]==1){
							x+=0.4f;
							y+=1;
							if(y>=480+160){
								destroy();
							}
						}
					}
				}
				//ワールドマップの敵砲弾2
				if(type==s.efg.WORLDENEMY2){
					
					if(tm==0){
						s.so.se_play(0);
						y=140;
						ay=-5;
						free[0]=0;
					}
					
					int lastY=330;
					if(free[0]==0 && y<lastY){
						y+=ay;
						ay+=s.gravity;
					}else{
						if(free[0]==0){
							free[0]=1;
							y=lastY;
							// This shell explodes as soon as it lands. The `free[0]`==1 drift
							// block below still runs this frame even though the shell has been
							// destroyed.
							destroy();
							s.so.se_play(43);
							s.efg.efc((int)x,(int)y,s.efg.EXPLODE,0);
							//プレイヤー撃破演出（弾として）
							if(s.an.movepoint==8 && s.an.free[2]<0){
								s.efg.back();
								int ef2=s.efg.efc((int)s.an.free2[0],
								(int)s.an.free2[1],
								s.efg.PLAYER_OUT,48);
								s.efg.ef[ef2].layer=1;
								// `free2[3]` is non-zero and the pattern is 1, so the inertia step
								// in PLAYER_OUT throws the body left.
								s.efg.ef[ef2].free2[3]=180;
								s.efg.ef[ef2].free[3]=1;								
								s.waitactSet(22,2+160);
								s.so.bgm_stop();
								
								s.life--;
								s.an.go_flag=0;
								s.an.free[2]=0;
								s.ac.AchievementOpen(5);
								input.wait(180);//初めからの演出
		s.an.worldplayerdrawwait=240;//プレイヤーが現れていない演出をここまで伸ばす
							}
							
						}
						if(free[0]==1){
							x+=0.4f;
							y+=1;
							if(y>=480+160){
								destroy();
							}
						}
					}
				}
				if(type==s.efg.STAFFROLE){//スタッフロール
					y-=0.5f;
				}
				
				if(type==s.efg.BattleChara1 || 
				   type==s.efg.BattleChara2 || 
				   type==s.efg.BattleChara3){//味方キャラ演出
					
					// In the BattleChara handlers, `free[0]` is a private frame counter, `free[1]`
					// a blink timer (hidden in two windows), `free[2]` opacity (a base y for hop
					// `type2` 6), and `free[4]` a slide-in offset.
					if(type==s.efg.BattleChara1 && type2==0){
						free[2]=255;
					}
					if(tm<=60){
						// The slide-in offset is (60-tm)*8: 480 px at frame 0, 120 at frame 45 and
						// 0 at frame 60.
						free[4]=-(tm-60)*8;
					}
					if((type2==-1) || (type==s.efg.BattleChara1 && type2!=2)){
						free[2]+=8;
						if(free[2]>255){
							free[2]=255;
						}
					}
					if(type2==1){
						//揺れ効果
						int damage=10;
						// A one-hit shake: it shifts 10 px at frame 20 and returns at frame 80.
						if(free[0]==20){
							x-=damage;
						}
						if(free[0]==80){
							x+=damage;
						}
					}
					if(type2==2){
						//フェードアウト
						free[2]-=8;
						if(free[2]<0){
							free[2]=0;
						}
					}
					
					if(type2==6){
					//少しだけ前に跳びはねながら前進、その後上昇する

						if(free[0]<=160){
							x-=1.20f;
						}
						// Records the starting y. The first 30 frames trace a 30-px sine arc from
						// it, then frame 31 jumps with `ay`=-16.
						if(free[0]==0){
							free[2]=(int)y;
							s.so.se_play(0);
						}
						
						if(free[0]<=30){
							y=free[2]+m.sin_r(30f,(free[0])*180/30);
						}else if(free[0]<=160){
							if(free[0]==31){
								ay=-16;
								s.so.se_play(60);
							}
							y+=ay;
							ay+=s.gravity;
							// Capping `ay` at 0 turns the jump into a rise that slows to a hover
							// instead of falling back.
							if(ay>0){
								ay=0;
							}
						}
					}
					
					//ワールドマップのイベント演出
					if(type2==9){
						//段々と中心へ

						if(free[0]==0){
							// Starts above the screen at y=-112 and falls 11 px per frame to y=229
							// by frame 30. It then moves right 6 px per frame along a sine curve
							// until frame 89.
							x=130;
							y=0-(60+32+20);
						}

						if(free[0]<=30){
							y+=11;
						}
						if(free[0]==30){
							s.so.se_play(6);
						}
						if(free[0]>=31 && free[0]<=89){
							x+=6;
							y=320+m.sin_r(120f,((free[0]-31+12)*180/70));
						}
						
						if(free[0]==90){
							//表示関係のミスで座標を強制変更
							x=510;
							y=320;
						}
						
					}
					
					free[0]+=1;
					if(free[1]>=1){
						free[1]-=1;
					}
				}				
				
				if(type==s.efg.BattleChara4){//味方キャラ演出

					if(type2==10){
						//揺れ効果
						int damage=10;
						// The mirror of the `type2` 1 shake, since BattleChara4 faces the other
						// way.
						if(free[0]==20){
							x+=damage;
						}
						if(free[0]==80){
							x-=damage;
						}
					}
					
					if(tm<=60){
						free[4]=-(tm-60)*8;
					}
					
					free[0]+=1;
					if(free[1]>=1){
						free[1]-=1;
					}
				}
				
				if(type==s.efg.BattleTHROWBOMB){//バトラー演出
					if(tm==0){
						ay=-7;
					}
					// Lobbed left at 6.8 px per frame with 0.35 of gravity, for 56 frames.
					x-=6.8f;
					y+=ay;
					ay+=0.35f;

					if(tm>=56){
						destroy();
					}
				}
				if(type==s.efg.BattleLASER){//バトラー演出
					if(tm==0){
						// `free2[1]` holds the heading set by the spawner. The laser flies at 12
						// px per frame until x reaches 1000.
						free2[0]=12;
						free2[2]=1;
						free2[3]=free2[1];
					}
				
					x+=m.cos_r(free2[0],free2[1]);
					y+=m.sin_r(free2[0],free2[1]);
					if(x>=1000){
						destroy();
					}
				}
				
				if(type==s.efg.CLOUDMASTER){
					if(tm==0){
						// At spawn the camera's second offset `cam.y2` is set to 840, and four
						// clouds of each layer are spawned at x -320, 320, 960 and 1600.
						s.cam.y2=840;
						//雲生成
						for(int i=-640;i<=1280;i+=640){
							s.efg.efc(320+i,480,s.efg.CLOUD,0);
						}
						for(int i=-640;i<=1280;i+=640){
							s.efg.efc(320+i,640,s.efg.CLOUD,1);
						}
						free2[0]=-6.4f;
					}
					
					int waitt=250;
					// Scrolls `cam.y2` by `free2[0]`, which starts at -6.4 and eases toward 0 by
					// 0.024 per frame. It is clamped at 0 and forced to 0 after frame 250.
					if(tm<=waitt){
						s.cam.y2+=free2[0];
						free2[0]+=0.024f;
						
						if(free2[0]>0){
							free2[0]=0;
						}
					}else{
						s.cam.y2=0;
					}
					if(s.cam.y2<0){
						s.cam.y2=0;
					}
				}
				
				if(efset==1 ){
					int abc=0;
					// Looks for an active, non-trap, plain block whose span, inset 6 px each side,
					// contains `x` and whose top is below the effect. The first match in array
					// order wins.
					for(int i=0;i<s.eg.earth_max;i++){
					if(s.eg.ea[i].on!=0 &&
					s.eg.ea[i].uptype==0 &&
					s.eg.ea[i].type<=1 &&
					s.eg.ea[i].traptype==0
					){

						int x2=(int)x;
						int ay1=(int)y;
						int ex=(int)s.eg.ea[i].x;
						int ey=(int)s.eg.ea[i].y;
						int ew=s.eg.ea[i].w;
						int mgap=0;
int mgap2=6;
			
						if(x2>=ex+mgap+mgap2 && x2<=ex+ew-mgap-mgap2 && ay1<ey){
						
						y=ey-h/2;
						abc=1;
						break;
						}
						}
						}
					
					//どのブロックでもそのヒット判定を満たさなかったら、遠くに強制移動
					if(abc==0){
						y=10000;
						destroy();
						}
					efset=0;
				}
			
			// Counters advance after every handler, so handlers see `tm`==0 on the first run.
			tm++;
			if(ontm>=0){
				ontm--;
			}
			if(ontm==0){
				destroy();
			}
			}
		}
    public void draw()
	{
		if(on!=0){
			// Screen position with the camera centred on the display. Some branches shift `sdy` so
			// the sprite art sits on the ground.
			int sdx=(int)(x-s.cam.x+s.dw/2);
			int sdy=(int)(y-s.cam.y+s.dh/2);
	
			if(type==s.efg.BLOCKBREAK){//破壊エフェクト
				int a=tm/4;
				if(a<6){
				g.drawImage(im.img[7][11][a],sdx+20,sdy+20,
				0.7f,0);
				}
			}
			if(type==s.efg.BLOCKBREAK2){//破壊エフェクト2
				// Opacity is 16 per remaining `ontm` frame, clamped to 255: fully opaque until the
				// last 16 frames, then fading, for example 128 at `ontm` 8.
				int d=ontm*16;
				if(d<0){
					d=0;
				}
				if(d>255){
					d=255;
				}
				g.setClear(d);

			g.drawImage2(im.img[1][3][0],sdx,sdy);
				
				g.setClearre();
			}
			
			if(type==s.efg.WATER1){//水のエフェクト
				g.setClear(210);
				g.drawImage(im.img[0][15][0],sdx,sdy,0.7f,0);
				g.setClearre();
				}
			if(type==s.efg.SNOW || type==s.efg.COLDTANKSNOW){//雪かき氷演出
				if(type2==0){
					int setclear1=120;
					if(type==s.efg.COLDTANKSNOW){
						setclear1=240;
					}
					g.setClear(setclear1);
				}
				
				// `free[0]` picks between the two snow sprites, `free2[2]` scales them and
				// `free2[3]` rotates them.
				g.drawImage(im.img[7][5+free[0]][0],
				sdx,sdy,free2[2],free2[3]);
				
				if(type2==0){
					g.setClearre();
				}
				}
			if(type==s.efg.BABBLE){//気泡のエフェクト

				g.setClear(120);
				
				g.drawImage(im.img[1][20][0],sdx,sdy,
				free2[0],0);

				g.setClearre();
				}
				
			if(type==s.efg.ERYIFLY){
				
					if(inversion==-1){
						g.turn();
					}
				// Cycles three animation frames, changing every 3 ticks.
				int a=tm/3%3;
				if(a<0){
					a=0;
				}
				g.drawImage(im.img[3][30][a],
				sdx-inversion*12,sdy-20,1,0);
				g.turnre();
				}
				
				
			if(type==s.efg.LIFTBREAK){//リフトラストライド、破壊演出
				int angle=-30;
				if(type2==1){
					angle*=-1;
					g.turn();
				}
				g.drawImage(im.img[4][1][0],sdx,sdy,1,angle);
				g.turnre();
			}
			if(type==s.efg.SNOWBREAK){//氷ダッシュ、破壊演出
				g.drawImage(im.img[0][16][0],sdx,sdy,1,0);
			}	
			if(type==s.efg.SOILBREAK){//土ラッシュ、破壊演出
				g.drawImage(im.img[0][17][0],sdx,sdy,1,0);
			}
			if(type==s.efg.WATERBREAK){//水ダッシュ、破壊演出
				g.drawImage(im.img[0][15][0],sdx,sdy,1,0);
			}				
			if(type==s.efg.YARARE_ENEMY1 ||
			type==s.efg.YARARE_ENEMY2 ||
			type==s.efg.YARARE_THROWE ||
			type==s.efg.YARARE_FLOWER ||
			type==s.efg.YARARE_RAMMING ||
			type==s.efg.YARARE_CANNONBULLET 
			){//敵の破壊演出
				// The sprite is drawn rotated 180° so the defeated enemy appears upside down, and
				// it is mirrored when `inversion` is 1.
				sdy+=2;//ドットの位置補正
				
				int a2=0;
				int a=0;
				
				if(inversion==1){
					g.turn();
				}
				
				if(type==s.efg.YARARE_ENEMY1){
					a2=2;
					a=1;					
				}
				if(type==s.efg.YARARE_ENEMY2){
					a2=2;
					a=3;
				}
				if(type==s.efg.YARARE_THROWE){
					a2=2;
					a=10;
				}
				if(type==s.efg.YARARE_FLOWER){
					a2=2;
					a=2;
				}
				if(type==s.efg.YARARE_RAMMING){
					a2=2;
					a=12;
				}
				if(type==s.efg.YARARE_CANNONBULLET){
					a2=2;
					a=6;
				}
				
				g.drawImage(im.img[a2][a][0],sdx,sdy,1,180);
				g.turnre();
				
				}
			if(type==s.efg.GOALBREAK){//エリア200にゴールしたときの演出
			
				g.drawImage(im.img[3][5][0],
				sdx,sdy,1,0);
					
				g.drawImage(im.img[3][17][0],
				sdx+21+16,sdy-120+56);
			}
			if(type==s.efg.SAVEPOINT){//セーブしたときの演出
				g.sc(0xff);
				g.str2(s.stringlist.str(40),sdx,sdy);
				}

			
			
			// A sprite chosen as img[a2][a3][a4] is drawn mirrored at the end whenever a branch
			// sets `a1flag`. Scenery that leaves `a2flag` alone uses sheet 6.
			int a1flag=0;
			int a2flag=6;
			int a3flag=1;
			int a4flag=0;
			if(type==s.efg.EXPLODEMINI1){//ミニ爆発の写像エフェクト

				// Six frames of 6 ticks, so 36 ticks; after that nothing is drawn, although `run`
				// keeps the effect until frame 200.
				int frame=tm/6;
				if(frame<6){
				a1flag=1;
				a2flag=7;
				a3flag=0;
				a4flag=frame;
				if(type2==1){
					a3flag=19;
				}
				}
			}
			if(type==s.efg.EXPLODEMINI2){//ミニ爆発の写像エフェクト
			
				int frame=tm/2;
				if(frame<10){
				a1flag=1;
				a2flag=7;
				a3flag=1;
				a4flag=frame;
				if(type2==1){
					a3flag=20;
				}
				}
			}
			if(type==s.efg.EXPLODEMINI3){//ボスミニ爆発の写像エフェクト
				int frame=tm/2;
				if(frame<12){
				a1flag=1;
				a2flag=7;
				a3flag=2;
				a4flag=frame;
				if(type2==1){
					a3flag=14;
				}
				}
			
			}
			if(type==s.efg.BIKKURI){//キャラがびっくりする
				a1flag=1;
				a2flag=7;
				a3flag=16;
				a4flag=0;
				
				}
			if(type==s.efg.WING){//羽
				inversion=1;
				if(inversion==-1){
					g.turn();
				}
				g.drawImage(im.img[1][23][0],sdx,sdy,1,0);
				g.turnre();
				}

				
			if(type==s.efg.SEARCH){//？
				g.setClear(free[0]);
				g.drawImage(im.img[7][18][0],sdx,sdy,free2[1],0);
				g.setClearre();
				}
			if(type==s.efg.CLOTHESBREAK){//服破壊演出
				layer=1;
				
				// Lifetime is handled here rather than in `run`: four frames of 4 ticks, then
				// destroyed at `tm` 16.
				int frame=tm/4;
				if(frame<4){
				a1flag=1;
				a2flag=7;
				a3flag=21;
				a4flag=frame;
				}
				else{
					destroy();
				}
				
				}
			
			if(type==s.efg.CEXPLODE){//中爆発
				g.setClear(free[0]);
				
				g.drawImage(im.img[7][3][0],sdx,sdy,free2[0],0);
				
				g.setClearre();
				}
			if(type==s.efg.SHOCKWAVE){//衝撃波演出
				g.setClear(96);
				
				if(type2==1){
					// The expanding ring fades as 160-3·`tm`, invisible from frame 54.
					int decend=(160-tm*3);
					if(decend<=0){
						decend=0;
					}
					g.setClear(decend);
				}
				
				g.drawImage(im.img[7][4][0],sdx,sdy,free2[0],0);
				g.setClearre();
				
				}		
				
			if(type==s.efg.PARTICLES){//飛び散る粒
				int a=15;
				if(type2==1){
					a=24;
				}
				
				// Loops four animation frames, one per tick.
				int frame=tm%4;
				if(frame<7){
				g.drawImage(im.img[7][a][frame],sdx,sdy);
				}
			
				}

			if(type==s.efg.FLOWER){
				a1flag=1;
				a3flag=0;
				a4flag=0;
				
				sdy+=6;
			}
			if(type==s.efg.GRASS){
				a1flag=1;
				a3flag=0;
				a4flag=1;
				
				// Stage 5 swaps grass for a sprite from sheet 1.
				if(s.stage==5){
					a2flag=1;
				a3flag=21;
				a4flag=0;
				}
			}
			if(type==s.efg.CACTUS){
				a1flag=1;
				a3flag=0;
				a4flag=2;
				sdy+=6;
			}
			if(type==s.efg.TREE){
			a1flag=1;
			a3flag=0;
			a4flag=3;
			sdy+=2;
			}
			if(type==s.efg.MUSHROOM){
			a1flag=1;
			a3flag=1;
			a4flag=0;
				sdy+=14;
			}
			if(type==s.efg.STUMP){
				a1flag=1;
				a3flag=1;
				a4flag=1;
				sdy+=10;
				}

			if(type==s.efg.CACTUS2){
				a1flag=1;
				a3flag=1;
				a4flag=2;
				sdy+=6;
				}
			
			if(type==s.efg.GEM){
				a1flag=1;
				a3flag=3;
				a4flag=0;
				sdy+=6;
				}
			if(type==s.efg.STAR){
				
				layer=4;
				int oa2flag=7;
				int oa3flag=17;
				int oa4flag=0;
				
				sdy+=6;

				// Scale pulses between 0.1 and 1.0 on a sine of the frame count, and rotation
				// turns 3° per frame. The star removes itself at frame 90.
				float aa=0.1f+m.sin_r(0.9f,(tm+10)*2);
				float aa2=-tm*3;
			
				g.drawImage(im.img[oa2flag][oa3flag][oa4flag],sdx,sdy,aa,aa2);
				
				if(tm>=90){
					destroy();
				}
				
			
				}

			if(type==s.efg.STONE2){
				a1flag=1;
				a3flag=2;
				a4flag=0;
				sdy+=6;
				}
			if(type==s.efg.SEAWEED){
				a1flag=1;
				a2flag=3;
				a3flag=21;
				// Four sway frames per 60-tick cycle; for example, `tm` 45 gives 45*4/60 = 3.
				a4flag=tm%60*4/60;
				sdy-=15;
			}
			
			
			if(type==s.efg.EXPLODEMINI3){//ミニ爆発の写像エフェクト
				// Boss mini-explosions are drawn at opacity 224 through the shared mirrored draw
				// below, and the setting is restored afterwards.
				g.setClear(224);
				
				}
			if(a1flag==1){
				g.drawturnImage(im.img[a2flag][a3flag][a4flag],sdx,sdy);
			}
			if(type==s.efg.EXPLODEMINI3){//ボスミニ爆発の写像エフェクト
				g.setClearre();
				}
			if(type==s.efg.CLOUD){

				// Parallax: the cloud is offset by the camera's second position, scaled 0.75 for
				// the back layer and 1.0 for the front. For example, `cam.x2`=100 on a 640-wide
				// screen shifts a back cloud (-100+320)*75/100 = 165 px.
				float aa=1;
				if(type2==0){
					aa=0.75f;
				}
				if(type2==1){
					aa=1.0f;
				}
				int aa2=(int)(aa*100);
				int arr=(int)((sdx)+(-s.cam.x2+s.dw/2)*aa2/100);
				int arr2=(int)((sdy)+(-s.cam.y2+s.dh/2)*aa2/100);

					if(type2==0){
					g.drawImage(im.img[7][22][0],arr,arr2);
					}
					if(type2==1){
					g.drawImage(im.img[7][23][0],arr,arr2);
					
					// Front clouds also fill a light rectangle 280 px below themselves so the area
					// under them is covered.
					if(arr2<=480){
						g.sc(247,255,255);
						g.drawRect(arr,arr2+280,
						640,400,1,1);
					}
					
					}
					
					if(arr<=-640-560){
					destroy();
					}
				}
				
				// Allied characters blink by being skipped while `free[1]` is in 3–6 or 15–18.
				int bb=1;
				if((free[1]>=3 && free[1]<=6) ||
				   (free[1]>=15 && free[1]<=18)){
				bb=0;
				}
				
				if(bb==1){
				if(type==s.efg.BattleChara1){
					g.setClear(free[2]);
					// Draws the standing sprite while the first ally has HP, the downed sprite
					// otherwise, and a different pose for `type2` 99.
					if(s.an.bchara_hp[0]>=1){
						if(type2!=99){
							g.drawturnImage(im.img[0][0][0],
							sdx+free[4],sdy);
								}else{
							g.drawturnImage(im.img[1][13][0],
							sdx+4+free[4],sdy-12);
						}
					}else{
						g.drawturnImage(im.img[1][12][0],
						sdx+free[4],sdy);
					}
					g.setClearre();
				}
				if(type==s.efg.BattleChara2){
					if(s.an.bchara_hp[1]>=1){
					g.drawImage(im.img[2][1][0],
					sdx+free[4],sdy);
					}
				}
				if(type==s.efg.BattleChara3){
					if(s.an.bchara_hp[2]>=1){
					g.drawImage(im.img[2][3][0],
					sdx+free[4],sdy);
					}
				}
				
				if(type==s.efg.BattleChara4){
					g.drawturnImage(im.img[2][22][0],
					sdx-free[4]-20,sdy);
				}
				}
				
				if(type==s.efg.BattleTHROWBOMB){//バトラー演出
					// Four bomb frames of 6 ticks each.
					int frame=tm%24/6;
					g.drawImage(im.img[2][31][frame],sdx,sdy);
				}	
				if(type==s.efg.BattleLASER){//バトラー演出
					g.drawImage(im.img[7][7][0],sdx,sdy);
				}
					
				if(type==s.efg.BattleSPARK){//バトラー演出
					// Two brief tinted flashes, on frames 1–4 and 7–9, over the upper 360 px; the
					// effect ends at frame 12.
					if((tm>=1 && tm<=4) ||
						(tm>=7 && tm<=9) 
					){
						g.setClear(64);
						g.sc(60,120,240);
						g.drawRect(0,0,640,360,0,1);
						g.setClearre();
					}
					if(tm>=12){
						destroy();
					}
				}

				if(type==s.efg.GETDAMAGE){//ダメージした数字の演出
					g.sc(240);
					// `free[0]` is the number shown. `type2` 1 overdraws it in green.
					g.str2(free[0]+"",sdx,sdy);
					
					if(type2==1){
					g.sc(60,240,60);
					g.str(free[0]+"",sdx,sdy);//被ダメ
					}
				}
				
				if(type==s.efg.BOSSLIFE){//ボスのライフ残量を描く
					g.sc(240);
					g.setfont(4);
					int bar_x=500;
					string enname="";
					// Picks the boss name by stage; UFO text overrides it when `s.ufoappear` is
					// set.
					if(s.stage==8){
						enname=s.enemyname[1];
					}
					if(s.stage==9){
						enname=s.enemyname[0];
					}
					if(s.stage==11){
						enname=s.enemyname[2];
					}
					if(s.stage==10){
						enname=s.enemyname[3];
					}
					 if(s.ufoappear>=1){
					 	enname=s.stringlist.str(41);
					 	//UFO
					 }
					
					g.str3(enname,bar_x-20-4,12);
					g.drawImage(im.img[7][9][0],bar_x+60+18-20,72);
					
					
					int gap=4;
					// The bar is built from segments every 4 px up to `free[1]`, so a full 120-px
					// bar uses 30 segments.
					for(int i=1;i<=free[1];i+=gap){
						g.drawImage2(im.img[7][10][0],
						bar_x+i-20,49);
					}
					g.setfont(0);
				}

				if(type==s.efg.PLAYER_OUT){//プレイヤー死亡演出
					
					//死亡原因に応じて右表示か左表示か
					if(s.pl.inversion==-1){
						g.turn();
					}
					
					
					int pat=free[3];
					if(!(s.stage==3 && s.floor==0) &&
						!(s.stage==12 && s.floor==3)
					){
					if(pat==4){
						g.drawImage(im.img[1][15][0],sdx,sdy-4,1,0);
					}
					else if(pat==5){
						g.drawImage(im.img[1][16][0],sdx,sdy-16,1,0);
					}
					else if(pat==6 || pat==17){
						if(pat==6){
						g.drawImage(im.img[1][17][0],sdx,sdy-9,1,0);
						}
						if(pat==17){
						g.drawImage(im.img[1][28][0],sdx,sdy-9,1,0);
						}
					}
					else if(pat==7){
						// Pattern 7 animates five frames over its first 30 ticks, then holds a
						// final pose.
						int waitt=30;
						if(tm<=waitt-1){
						int bbb=tm/3%5;
						g.drawImage(im.img[1][18][bbb],sdx,sdy-4,1,0);
						}else{
						g.drawImage(im.img[1][19][0],sdx,sdy-4,1,0);
						}
					}else if(pat==8){
					int bbb=tm/3%6;
					g.drawImage(im.img[1][6][bbb],sdx,sdy-12,1,0);
					}
					else if(pat==16){
					int bbb=tm/3%6;
					g.drawImage(im.img[1][9][bbb],sdx,sdy-8,1,0);
					}
					else if(pat==9){
					g.drawImage(im.img[1][12][0],sdx,sdy-6,1,0);
					}else if(pat==10){
					}else if(pat==11){
					
						if(tm<=60){
						int bbb=tm/3%6;
						g.drawImage(im.img[1][7][bbb],sdx,sdy,1,0);
						}
					}else if(pat==14 || pat==15){
					// Patterns 14 and 15 undo the mirror and flip the opposite way, drawing the
					// sprite at 1.2 scale.
					g.turnre();
					if(s.pl.inversion==1){
					g.turn();
					}
						g.drawImage(im.img[2][14][0],sdx,sdy-10,1.2f,0);
					g.turnre();
					}else{
					g.drawImage(im.img[0][4][0],sdx,sdy-4,1,0);
					}
						}else{
							//Ⅱ用
							if(pat==12 || pat==13){
							g.drawImage(im.img[1][8][0],sdx,sdy,1,0);
							}else if(pat==10){
							
							}else{
							g.drawImage(im.img[1][10][0],sdx,sdy-4,1,0);
							}
						}
					
					g.turnre();
				}
				if(type==s.efg.GOTOWARPBOX && tm<=60){//ワープの箱
					if(s.pl.inversion==-1){
						g.turn();
					}
					// Stage 3 floor 0 uses the sprite 6 columns further along. `type2` 20 hides
					// the box while keeping its timing.
					int atype=0;
					if(s.stage==3 && s.floor==0){
						atype+=6;
					}

					if(type2!=20){
					g.drawImage(im.img[0][atype][0],sdx,sdy-4,
					free2[0],0);
					}
					g.turnre();
				}
				

				//ボス出現のフラッシュ演出
				if(type==s.efg.UFOAPPEAR){
				
					int wait=120;
					
					g.sc(255);
					g.setClear(96);
					// Three-frame white flashes at frames 120 and 180.
					if(tm>=wait && tm<=wait+2 || tm>=wait+60 && tm<=wait+60+2){
						g.drawRect(0,0,640,480);
					}
					g.setClearre();

				}
				if(type==s.efg.WORLDENEMY && tm>=1){
					int wdx=(int)(x-s.cam.x+s.dw/2);
					// World-map shells use their raw `y` as the screen y, with only x
					// camera-relative.
					int wdy=(int)y;
					
					a2flag=2;
					a3flag=2;
					a4flag=tm%36/6;
					g.drawImage(im.img[a2flag][a3flag][a4flag],wdx,wdy);
					
				}
				if(type==s.efg.WORLDENEMY2 && tm>=1){
					int wdx=(int)(x-s.cam.x+s.dw/2);
					int wdy=(int)y;
					
					a2flag=2;
					a3flag=31;
					a4flag=tm%24/6;
					g.drawImage(im.img[a2flag][a3flag][a4flag],wdx,wdy);
					
				}
				if(type==s.efg.STAFFROLE){//スタッフロール
					g.setfont(5);
					g.sc(255);
					
					int dx=60;
					// Staff credits are 90 lines spaced 36 px apart, scrolled by `run`.
					int gap=4+2+30;
					
					for(int i=0;i<90;i++){
						g.str2(s.staffrolestr[i],dx,sdy+gap*i);
					}
					
					g.setfont(0);
				}
		}
		}
    public void draw2()
	{
		if(on!=0){
			if(type==s.efg.FADE_IN && free[0]>0){
				// Fade-in opacity is remaining/total: `ontm` 48 of 48 gives 255 and 24 gives 127.
				// It is forced opaque for the first frames and during the `free[2]` hold.
				int o=ontm*255/free[0];
				
				if(tm<=2){
					o=255;
				}
				
				if(o<0){
				o=0;
				}
				if(o>255){
				o=255;
				}
				
				if(free[2]>=1){
					o=255;
				}
				
				g.setClear(o);
				g.sc(0);
				g.drawRect(0,0,s.dw,s.dh,0,1);
				
				g.setClearre();
				}
			
			if(type==s.efg.FADE_OUT && free[0]>0){
				// Fade-out opacity rises as `ontm` falls: 47 of 48 gives 11, and it reaches 255 at
				// `ontm` 1, where `run` holds it.
				int o=255-((ontm-1)*255/free[0]);
				if(o<0){
				o=0;
				}
				if(o>255){
				o=255;
				}
				g.setClear(o);
				g.sc(0);
				g.drawRect(0,0,s.dw,s.dh,0,1);
				
				g.setClearre();
				}
				if(type==s.efg.BattleFADE){//ボス出現のフラッシュ演出
				
					// The image grows 0.2 in scale and turns -4° each frame until frame 100.
					float a=0.01f+0.2f*tm;
					float a2=-tm*4;
					g.sc(0);
					g.drawImage(im.img[7][8][0],320,240,a,a2);
					if(tm>=100){
						destroy();
					}
				}
				if(type==s.efg.FLASHFADE){//ボス出現のフラッシュ演出
					if(tm>=0 && tm<120){
					// A white overlay gains 3 opacity per frame, opaque by frame 85. From frame
					// 120 a full rectangle darkens from white to black by frame 205.
					int o=tm*3;
					if(o<0){
					o=0;
					}
					if(o>255){
					o=255;
					}
					
					g.setClear(o);
					g.sc(255);
					g.drawRect(0,0,s.dw,s.dh,0,1);
					g.setClearre();
					}
					if(tm>=120 && tm<230){
					int o2=255-(tm-120)*3;
					if(o2<0){
					o2=0;
					}
					if(o2>255){
					o2=255;
					}
					g.sc(o2);
					g.drawRect(0,0,s.dw,s.dh,0,1);
				}

				}
				if(type==s.efg.GAME_START){//ゲームスタートエフェクト
					int f=255;
					// Opacity ramps 0→255 over 24 frames, holds, and falls from frame 84 over 24
					// frames; for example, frame 96 gives 128. The card is destroyed at frame 108.
					if(tm<=24){
						f=tm*255/24;
					}
					if(tm>=84){
						f=255-(tm-84)*255/24;
					}
					
					if(tm>=24+84){
					destroy();
					}
					
					if(f<0){
					f=0;
					}
					if(f>255){
					f=255;
					}
					
					g.setClear(f);
					
					
					// These locals hide the position fields, so the title card uses fixed screen
					// coordinates.
					int x=240;
					int y=280;
					
			g.drawImage(im.img[0][0][0],x,y,1,0);

					
					int Xgap=0;
					string st="";
					if(s.stage==1){
						st=s.stringlist.str(42);
					}
					if(s.stage==2){
						st=s.stringlist.str(43);
					}
					if(s.stage==9){
						st=s.stringlist.str(44);
					}
					if(s.stage==3){
						st=s.stringlist.str(45);
					}
					if(s.stage==4){
						st=s.stringlist.str(46);
					}
					if(s.stage==8){
						st=s.stringlist.str(47);
					}
					if(s.stage==5){
						st=s.stringlist.str(48);
					}
					if(s.stage==6){
						st=s.stringlist.str(49);
					}
					if(s.stage==11){
						st=s.stringlist.str(50);
					}
					if(s.stage==10){
						st=s.stringlist.str(51);
					}
					if(s.stage==12){
						st=s.stringlist.str(52);
					}
					if(s.stage==96){
						st=s.stringlist.str(53);
					}
					if(s.stage==99){
						st=s.stringlist.str(54);
					}
					if(s.gametype==s.WORLDMAP){
						st=s.stringlist.str(55);
						Xgap=-16;
					}
					
					g.sc(255);
					
					g.setfont(4);
					g.str2(st,x+Xgap,y-130);
					// The lives count is appended to a string-list label under the title.
					g.str2(s.stringlist.eng(5)+s.life,x+60,y+10);
					g.setfont(0);
					g.setClearre();
					}
		}
    }
}
