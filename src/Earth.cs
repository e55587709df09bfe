/// <summary>
/// A terrain piece that is updated by run and drawn by draw, reacting to the player through
/// s.pl.earthflag and s.pl.earth_num == num. traptype chooses the behaviour: crumbling, rising, a
/// triangle board, a button, a cannon, or slide-ins. Trap states are written back into traptype or
/// type2 and kept until the motion ends. lift_sp scrolls the piece vertically and wraps it around
/// the screen. draw tiles 240-px images over the w×h area and adds cap, edge and flow-effect
/// strips.
/// </summary>
public class Earth:SuperMove
{
	public int w;
	public int h;				//下のタイルの面積
	public int uptype;
	public int downtype;
	public int priority_draw;	//0死ぬ前はキャラより上に描画
	public int traptype;		//1崩れる
	public float lift_sp;		//一定の速度で下にスクロが動くときの余計な下移動

	public int tm;
	public int shadowleft;		//左端の影描画
	public int shadowright;
	
	public int decision;

	public int layer=2;
	
	/*--初期化----------------------------------------------------*/

	public new void init(){
		init2();
		w=1;
		h=1;
		tm=0;
		traptype=0;
		layer=2;
		lift_sp=0;
		priority_draw=0;
		shadowleft=0;
		shadowright=0;
		decision=1;
	}
	
	public void create(){
		if(type==1){
			layer=3;
		}
	}
	
	public void destroy(){
		on=0;
	}

	/*--動き------------------------------------------------------*/

	public void run(){
		if(on!=0){
			// First-frame setup runs once, since tm has not yet been incremented.
			if(tm==0){
				if(uptype!=0){
					priority_draw=-1;
				}
				if(type==1){
					shadowSet(1,1);
				}
			}
			if(tm<=9999999){tm++;}
			
			//崩れる地形
			if(traptype==1 || traptype==1101){
				int jw=4;
				// Triggers only when the player stands on this piece at least 4 px inside both
				// edges; state 1101 then falls, carrying the player.
				if(s.pl.x>=x+jw && s.pl.x<=x+w-jw && traptype==1 && s.pl.earthflag==1 && s.pl.earth_num==num){
					traptype=1101;
				}
				if(traptype==1101){
					if(s.pl.earthflag==1 && s.pl.earth_num==num){s.pl.y+=ay;}
					y+=ay; ay+=s.gravity;
					if(ay>=12.0f){ay=12.0f;}
					if(y>=1000){destroy();}
				}
			}
			
			//下がる地形
			if(traptype==4){
				if(type2<=1 && s.pl.earthflag==1 && s.pl.earth_num==num){
					type2=1002;
				}
				if(type2==1002){
					if(s.pl.earthflag==1 && s.pl.earth_num==num){s.pl.y+=ay;}
					// Rises rather than falls: ay goes down by gravity each frame, bottoms out at
					// -8, and the piece is removed above -1000.
					y+=ay; ay-=s.gravity;
					if(ay<=-8.0f){ay=-8.0f;}
					if(y<=-1000){destroy();}
				}
			}
			
			//三角の板
			if(traptype==6){
				// A negative jw widens the trigger range 10 px past each edge. free[0] is the
				// frame counter, free[1] the starting y, and free[2] a request to relaunch.
				int jw=-10;
				if(s.pl.x>=x+jw && s.pl.x<=x+w-jw || free[2]==1){
					if(type2<=1){
						if(s.pl.earthflag==1 && s.pl.earth_num==num || free[2]==1){
							type2=1006;
							free[0]=0;free[1]=(int)y;free[2]=0;
						}
					}
				}
				if(type2==1006){
					int r=60;
					// The angle argument is free[0]*180/60, i.e. free[0]*3, running 0 to 180 over
					// 60 frames; type2 resets after free[0] passes 60.
					y=free[1]-m.sin_r(60,(free[0]*180/r));
					free[0]++;
					if(free[0]>r){type2=0;}
					
					if(s.pl.earthflag==1 && s.pl.earth_num==num){
						if(free[0]<=10){
							// The player is carried only during the first 10 frames; from frame 50
							// free[2] makes the board relaunch right away.
							s.pl.y+=-m.sin_r(30,(free[0]*180/r));
						}
						if(free[0]>=50){
							free[2]=1;//プレイヤーが離れる角度に来たら跳ね上がる
						}
					}
				}
			}
			
			//ボタン
			if(traptype==14 && s.pl.earthflag==1 && s.pl.earth_num==num){
				// Every active traptype 14 piece, this one included, becomes 15 with lift_sp 3, so
				// the button acts once.
				for(int n=0;n<s.eg.earth_max;n++){
					if(s.eg.ea[n].on!=0 && s.eg.ea[n].traptype==14){
						s.eg.ea[n].lift_sp=3;
						s.eg.ea[n].traptype=15;
					}
				}
			}
			
			/*--大砲------------------------------------------------*/
			if(traptype==19){
				// On the first pass tm is forced to 4 and ay to -6. Sixteen frames later, at tm
				// 20, six bullets fire at by = -150 to 100 in steps of 50. The rise slows by 0.09
				// per frame until ay reaches 0.
				if(tm<=4){
					tm=4;ay=-6;
					s.so.se_play(48);
				}
				if(tm==20){
					s.so.se_play(15);
					for(int by=-150;by<=100;by+=50){
						int n=s.eng.enc(-60,by-8+30,s.eng.CANNONBULLET2,4);
						s.eng.en[n].inversion=1;
					}
				}
				y+=ay;ay+=0.09f;
				if(ay>0){ay=0;}
			}
			// After frame 920 the piece sinks 1 px per frame until y passes 640.
			if(traptype==20 && tm>=920 && y<=640){
				ay=1.0f;
				y+=ay;
			}
			
			
			//ファンネルボックス出現
			if(traptype==60){
				if(tm<=1){
					// -640.0f/1000*10 gives -6.4; slowing by 0.1 per frame, the slide lasts about
					// 64 frames and covers roughly 208 px to the left.
					ax=-640.0f/1000*10;
				}
				x+=ax;
				ax+=0.1f;
				if(ax>0){
					ax=0;
				}
			}
			
			/*-一定の速度で上下が出たり入ったり---------*/
			if(lift_sp!=0){
				y+=lift_sp;
				if(type2!=30){
					if(lift_sp<0){
						int jw=20;
						// Wraps by the screen height plus 20 px margins on both sides; type2 30
						// never wraps.
						if(y<=-jw){
							y+=s.dh+(jw*2);
							return;
						}
					}else if(lift_sp >0){
						int jw=20;
						if(y>=s.dh+jw){
							y-=s.dh+(jw*2);
						}
					}
				}
			}
		}
	}
	
	
	/*--影描画----------------------------------------------------*/
	
	public void shadowSet(int left,int right){
		shadowleft=left;
		shadowright=right;
	}
	
	/*--描画-----------*/

	public void draw(){
		if(on!=0){
			int x2=(int)((int)x-s.cam.x+s.dw/2);
			int y2=(int)((int)y-s.cam.y+s.dh/2);
			int w2=w;int h2=h;
			int[] aj=new int[3]{0,210,0};
			if(type==1){aj[0]=60;aj[1]=240;aj[2]=60;}
			if(type==2){aj[0]=240;aj[1]=240;aj[2]=60;}
			int itw=6;
			int gt=s.stageimgtype;
			

			
			//上にブロック流れのエフェクトがある時の描画
			if(x2+w2>=-20 && x2<=640+20 && type<=1){
				if(uptype>=1){
					// A strip w/3 high (uptype ±1) or 2w/3 high (±2) is taken from the top of the
					// body height h2.
					int u=w;if(uptype==2){u=u*2/3;}if(uptype==1){u=u/3;}
					y2+=u;h2-=u;
					int it=24-uptype;
					g.turn();
					g.drawrectImage(im.img[itw][gt][it],x2-(240-w2),y2-u,240-w2,0,240,u);
					g.turnre();
				}
				if(uptype<=-1){
					int u=w;if(uptype==-2){u=u*2/3;}if(uptype==-1){u=u/3;}
					int it=24+uptype;
					g.drawrectImage(im.img[itw][gt][it],x2-(240-w2),y2-u,0,0,240,u);
				}
				
				//下にエフェクトがある時の描画
				if(s.stage==2 || s.stage==3){
					if(downtype<=-1){
						int u=w;if(downtype==-2){u=u*2/3;}if(downtype==-1){u=u/3;}
						h2-=u;
						int it=29+(3+downtype);
						g.turn();
						g.drawrectImage(im.img[itw][gt][it],x2,y2+h-u,0,0,w,u);
						g.turnre();
					}
					if(downtype>=1){
						int u=w;if(downtype==2){u=u*2/3;}if(downtype==1){u=u/3;}
						int it=29+(3-downtype);
						g.drawrectImage(im.img[itw][gt][it],x2,y2+h,0,0,w,u);
					}
				}
				
				//メインブロック
				int jw=6;
				if(type==1){g.setBright(jw*38);}
				// Covers the area in 240-px tiles; for w2 = 500 the columns are 240, 240 and 20 px
				// wide.
				for(int b=0;b<w2;b+=240){
					for(int c=0;c<h2;c+=240){
						int hh=w2-b;
						int www=h2-c;
						if(hh>240){hh=240;}
						if(www>240){www=240;}
						g.drawrectImage(im.img[itw][gt][20],x2+b,y2+c,0,0,hh,www);
					}
				}
				g.setBrightre();
				
				//左右端の影
				for(int c=0;c<h2;c+=240){
					int www=h2-c;
					if(www>240){
						www=240;
					}
					if(shadowleft==1){
						g.drawrectImage(im.img[6][gt][19],x2,y2+c,0,0,w2,www);
					}
					if(shadowright==1){
						g.turn();
						g.drawrectImage(im.img[6][gt][19],x2,y2+c,0,0,w2,www);
						g.turnre();
					}
				}

				//上に地面が続かない時はブロックの長さを高めにして描画
				if(uptype==0){
					if(type==1){g.setBright(228);}
					int t1=8;
					for(int b=0;b<w2;b+=240){
						int j=w2-b;
						if(j>240){j=240;}
						g.drawrectImage(im.img[itw][gt][24],x2+b,y2-t1+jw,0,0,j,24);
					}
					if(shadowleft==1){g.drawImage(im.img[itw][gt][28]	,x2-2		,y2-t1+22);}
					if(shadowright==1){
						g.turn();
						g.drawImage(im.img[itw][gt][28],x2+w2+4-2	,y2-t1+22);
						g.turnre();
					}
					g.setBrightre();
				}
				//上にエフェクトがある時に長さ調整
				int t2=-15;
				if(uptype==1 || uptype==-1){
					t2=-14;
				}
				if(uptype==2 || uptype==-2){
					t2=-11;
				}
				if(uptype>=1){
					int u=w;if(uptype==2){u=u*2/3;}if(uptype==1){u=u/3;}
					g.turn();
					int it=28-uptype;
					g.drawrectImage(im.img[itw][gt][it],x2-(240-w2),y2-u+t2+jw,240-w2,0,240,u+16-t2);
					g.turnre();
				}
				if(uptype<=-1){
					int u=w;if(uptype==-2){u=u*2/3;}if(uptype==-1){u=u/3;}
					int it=28+uptype;
					g.drawrectImage(im.img[itw][gt][it],x2-(240-w2),y2-u+t2+jw,0,0,240,u+16-t2);
				}
				
			}
			if(type==2){
				g.drawImage2(im.img[4][0][0],x2,y2);
			}
		}
	}
}
