/*
 * Builds and drives the game. The constructor creates the shared helpers, shows a loading screen,
 * then creates each subsystem, stores it in Summary and calls set and init in a fixed order. strun
 * loops until the window closes or Escape is held: it calls run every tick and draw every
 * draw_count_max ticks, and passes a 17 ms tick length to m.wait. run advances a hint overlay
 * timer and the shared systems, plus the player, terrain, enemies and effects in gameplay modes.
 * draw paints the layers back to front and ends with a screen flip.
 */
using System.Runtime;
using DxLibDLL;
public class MainFrame
{
	long fps;
	Misc m;
	MainCanvas g;
	Summary s;
	Input input;
	ImageSave im;
	/// <summary>
	/// Slots 0 to 2 hold the run, draw and whole-tick durations shown in the debug overlay.
	/// </summary>
	long[] wait_time=new long[9];
	public MainFrame()
	{
		m=new Misc();
		g=new MainCanvas();
		s=new Summary();
		im=new ImageSave();
		input=new Input();
		// g.init must come before the loading text, since it creates the font that setfont(3)
		// selects.
		m.init();
		g.init();
		
		long time=m.get_time();
		g.sc(0);
		g.drawRect(0,0,640,480);
		g.sc(240);
		g.setfont(3);
		g.str3("Now Loading...",400,440);
		g.setfont(0);
		// Shows the loading message before the subsystems below are created.
		DX.ScreenFlip();
		// Summary and Input are set up first because every later set call receives them.
		s.set(m,g,input);
		s.init();
		input.set(m,g,s);
		input.init();
		im.set(m,g,s);
		im.init();
		
		s.stringlist=new StringList();
		s.so=new Sound();
		s.so.set(m,g,im,input,s);
		s.so.init();
		s.pl=new Player();
		s.pl.set(m,g,im,input,s);
		s.pl.init();
		s.eg=new EarthGroup();
		s.eg.set(m,g,im,input,s);
		s.eg.init();
		s.eng=new EnemyGroup();
		s.eng.set(m,g,im,input,s);
		s.eng.init();
		s.efg=new EffectGroup();
		s.efg.set(m,g,im,input,s);
		s.efg.init();
		s.bgg=new BackGroundGroup();
		s.bgg.set(m,g,im,input,s);
		s.bgg.init();
		s.meg=new MenuGroup();
		s.meg.set(m,g,im,input,s);
		s.meg.init();
		s.an=new Another();
		s.an.set(m,g,im,input,s);
		s.an.init();
		s.st=new Stage();
		s.st.set(m,g,im,s);
		s.st.init();
		
		s.save=new Savedata();
		s.save.set(m,g,im,input,s);
		s.save.init();
		
		s.ac=new AchievementControl();
		s.ac.set(m,g,im,input,s);
		s.ac.init();
		
		s.pl.on=1;
		
		if(s.gametype==s.LOGO){
			m.wait(time,m.get_time(),1000);
		}
	}
	public void strun()
	{
		s.an.init();
		s.save.fileload();
		s.an.movepoint=1;
		// DX.ProcessMessage returns nonzero on error or when the window closes, which ends the
		// loop, as does holding Escape.
		while(DX.ProcessMessage()==0 && DX.CheckHitKey(DX.KEY_INPUT_ESCAPE)==0){
			long time=m.get_time();
			long w=m.get_time();
			run();
			wait_time[0]=m.get_time()-w;
			fps=m.FpsTimeFunction();
			// In debug mode, holding 2 multiplies the draw interval by 5 and cuts the tick time
			// from 17 to 3 by integer division.
			int con_num=1;
			if(s.debug_on==1 && DX.CheckHitKey(DX.KEY_INPUT_2)!=0){
				con_num=5;
			}
			// The counter is reset to 0 and then incremented, so draw_count_max 2 draws every
			// second tick.
			if(s.draw_count>=s.draw_count_max*con_num){
				s.draw_count=0;
				long draw_time=m.get_time();
				draw();
				wait_time[1]=m.get_time()-draw_time;
			}s.draw_count++;
			int con_time=17;
			if(s.debug_on==1 && DX.CheckHitKey(DX.KEY_INPUT_2)!=0){
				con_time/=5;
			}
			m.wait(time,m.get_time(),con_time);
			wait_time[2]=m.get_time()-time;
		}
	}
	public void run()
	{
		g.run();
		if(s.debug_on==1){
			// In debug mode, holding 1 freezes the game here, polling until the key is released.
			while(true){
				if(DX.CheckHitKey(DX.KEY_INPUT_1)==0){
					break;
				}m.wait(10);
			}
		}
		// The hint timer counts down from 10000, and gameplay updates are skipped while it runs.
		// At 24 ticks it holds at 9976 until one of inputs 0 to 11 is pressed. At 48 ticks it
		// closes, and hint_wait ends at -2 after the final decrement.
		int hint = 0;
		if(s.hint_wait >= 0)
		{
			hint = 1;
			int number = 10000;
			if(number-s.hint_wait == 24)
			{
				s.hint_wait++;
				for(int x = 0; x < 12; x++)
				{
					if(input.rinput(1,x) != 0)
					{
						s.hint_wait--;
						break;
					}
				}
			}
			if(number-s.hint_wait == 48)
			{
				s.hint_wait = -1;
				hint = 0;
			}
			s.hint_wait--;
		}
		s.run();
		input.run();
		s.so.run();
		if(s.gametype==s.ACTION || s.gametype==s.TITLEPUSH || s.gametype==s.STAFFROLE){
			if(hint == 0)
			{
				// While stagestartwait is positive, the player, terrain and enemies stay frozen,
				// but effects, background and stage keep updating.
				if(s.stagestartwait<=0){
					s.pl.run();
					s.eg.run();
					s.eng.run();
				}else{
					s.stagestartwait--;
				}
				if(s.gametype!=s.TITLEPUSH){
					s.efg.run();
				}
				s.bgg.run();
				s.st.run();
			}
			if(s.debug_on==1){
				// Debug inputs: 10 toggles invincibility, 9 ends the stage with a 48-frame
				// fade-out and passes 1 and 66 to waitactSet, and 8 toggles the draw mode.
				if(input.rinput(1,10)!=0){//無敵モード
					s.muteki_flag++;
					if(s.muteki_flag==2){
						s.muteki_flag=0;
					}
				}
				if(input.rinput(1,9)!=0){//クリア
					s.pl.on=0;
					s.efg.efc(0,0,s.efg.FADE_OUT,48);
					s.waitactSet(1,60+6);
				}
				if(input.rinput(1,8)!=0){//描画モード
					s.decision_draw++;
					if(s.decision_draw==2){
						s.decision_draw=0;
					}
				}
				// Q to P and 0 pick a stage; the last held key checked wins. The jump waits until
				// input_wait is 0 or below and clears the save position before stagestart.
				int tenkey=0;
				if(DX.CheckHitKey(DX.KEY_INPUT_Q)!=0){
					tenkey=1;
				}
				if(DX.CheckHitKey(DX.KEY_INPUT_W)!=0){
					tenkey=2;
				}
				if(DX.CheckHitKey(DX.KEY_INPUT_E)!=0){
					tenkey=3;
				}if(DX.CheckHitKey(DX.KEY_INPUT_R)!=0){
					tenkey=4;
				}if(DX.CheckHitKey(DX.KEY_INPUT_T)!=0){
					tenkey=5;
				}if(DX.CheckHitKey(DX.KEY_INPUT_Y)!=0){
					tenkey=6;
				}if(DX.CheckHitKey(DX.KEY_INPUT_U)!=0){
					tenkey=7;
				}
				if(DX.CheckHitKey(DX.KEY_INPUT_I)!=0){
					tenkey=8;
				}
				if(DX.CheckHitKey(DX.KEY_INPUT_O)!=0){
					tenkey=9;
				}
				if(DX.CheckHitKey(DX.KEY_INPUT_P)!=0){
					tenkey=10;
				}
				if(DX.CheckHitKey(DX.KEY_INPUT_0)!=0){
					tenkey=11;
				}
				if(tenkey>=1 && input.input_wait<=0){
					s.save_flag=0;
					s.save_x=0;
					s.save_y=300;
					if(tenkey==1){
						s.stage=1;
						s.floor=0;
					}
					if(tenkey==2){
						s.stage=2;
						s.floor=0;
					}
					if(tenkey==3){
						s.stage=9;
						s.floor=0;
					}
					if(tenkey==4){
						s.stage=3;
						s.floor=0;
					}
					if(tenkey==5){
						s.stage=4;
						s.floor=1;
					}
					if(tenkey==6){
						s.stage=8;
						s.floor=0;
					}
					if(tenkey==7){
						s.stage=5;
						s.floor=0;
					}
					if(tenkey==8){
						s.stage=6;
						s.floor=0;
					}
					if(tenkey==9){
						s.stage=11;
						s.floor=0;
					}
					if(tenkey==10){
						s.stage=10;
						s.floor=0;
					}
					if(tenkey==11){
						s.stage=12;
						s.floor=0;
					}s.st.stagestart();
				}
				if(DX.CheckHitKey(DX.KEY_INPUT_L)!=0){
					s.pl.x=5600;
				}
				
			}
		}if(s.gametype>=2){
			s.an.run();
		}
	}
	public void draw()
	{
		// Layers draw from 4 down to 1, so lower numbers end on top; the player is drawn inside
		// layer 2.
		if(s.gametype==s.ACTION || s.gametype==s.TITLEPUSH)
		{
			
			s.eng.draw();
			s.bgg.draw();
			for(int layer=4;layer>=1;layer--){
				// At layer 2, every active WATER1 effect draws before the terrain so the terrain
				// covers it. The per-layer pass below skips WATER1 at layer 2 so those effects are
				// not drawn twice there.
				if(layer==2){
					for(int j=0;j<s.efg.effect_max;j++){
						if(s.efg.ef[j].on!=0 && s.efg.ef[j].type==s.efg.WATER1){
							s.efg.ef[j].draw();
						}
					}
				}
				// Terrain is hidden on stage 3 floor 2 and on stage 96. Within a layer, priority
				// -1 draws before priority 0.
				if(!(s.stage==3 && s.floor==2)){
					if(s.stage!=96){
						for(int i=0;i<s.eg.earth_max;i++){
							if(s.eg.ea[i].on!=0 && s.eg.ea[i].layer==layer && s.eg.ea[i].priority_draw==-1){
								s.eg.ea[i].draw();
							}
						}
						for(int i=0;i<s.eg.earth_max;i++){
							if(s.eg.ea[i].on!=0 && s.eg.ea[i].layer==layer && s.eg.ea[i].priority_draw==0){
								s.eg.ea[i].draw();
							}
						}
					}
				}
				for(int j=0;j<s.efg.effect_max;j++){
					if(s.efg.ef[j].on!=0 && s.efg.ef[j].layer==layer){
						if(!(layer==2 && s.efg.ef[j].type==s.efg.WATER1)){
							s.efg.ef[j].draw();
						}
					}
				}
				for(int i=0;i<s.eg.block_max;i++){
					if(s.eg.bl[i].on!=0 && s.eg.bl[i].layer==layer){
						s.eg.bl[i].draw();
					}
				}
				for(int i=0;i<s.eng.enemy_max;i++
				){
					if(s.eng.en[i].on!=0 && s.eng.en[i].layer==layer){
						s.eng.en[i].draw();
					}
				}
				if(layer==2){
					s.pl.draw();
				}
			}
			s.efg.draw2();
		}
		if(s.gametype>=2){
			s.an.draw();
		}
		if(s.gametype==s.ACTION || s.gametype==s.STAFFROLE || s.gametype==s.TITLE || s.gametype==s.OPTION)
		{
			if(s.debug_on==1){
				g.sc(244);
				g.str2("Player x :"+(int)s.pl.x,20,20);
				g.str2("Player y :"+(int)s.pl.y,20,40);
				g.str2("Cam x    :"+(int)s.cam.x,20,60);
				g.str2("Cam y    :"+(int)s.cam.y,20,80);
				g.str2("Player ax :"+(int)s.pl.ax,180,20);
				g.str2("run  :"+wait_time[0],488,20);
				g.str2("draw :"+wait_time[1],488,40);
				g.str2("max  :"+wait_time[2],488,60);
				g.str2("Player earthflag :"+s.pl.earthflag,20,260);
				g.str2("Player earthnum  :"+s.pl.earth_num,20,280);
				g.str2("無敵判定 :"+s.muteki_flag,20,420);
				g.str2("Sキーで切り替えできます",20,440);
				g.str2("SHIFTキーで判定表示の切り替え",20,360);
				g.str2("Aキーで リセット",20,380);
				int num1=0;//エネミー
				for(int i=0;i<s.eng.enemy_max;i++){
					if(s.eng.en[i].on!=0){
						num1++;
					}
				}
				int num2=0;//エネミー
				for(int i=0;i<s.eng.aenemy_max;i++){
					if(s.eng.ae[i].on!=0){
						num2++;
					}
				}
				int num3=0;//エフェクト
				for(int i=0;i<s.efg.effect_max;i++){
					if(s.efg.ef[i].on!=0){
						num3++;
					}
				}
				int num4=0;//地形
				for(int i=0;i<s.eg.earth_max;i++){
					if(s.eg.ea[i].on!=0){
						num4++;
					}
				}
				int num5=0;//ブロック
				for(int i=0;i<s.eg.earth_max;i++){
					if(s.eg.bl[i].on!=0){
						num5++;
					}
				}
				int count=0;
				int test_y=100;
				int test_x=20;
				count=1;
				g.str2("enemy    : "+num1+" / "+s.eng.enemy_max,test_x,test_y+count*20);
				count=2;
				g.str2("Aenemy   : "+num2+" / "+s.eng.aenemy_max,test_x,test_y+count*20);
				count=3;
				g.str2("effect   : "+num3+" / "+s.efg.effect_max,test_x,test_y+count*20);
				count=4;
				g.str2("earth    : "+num4+" / "+s.eg.earth_max,test_x,test_y+count*20);
				count=5;
				g.str2("block    : "+num5+" / "+s.eg.block_max,test_x,test_y+count*20);
			}
			// The hint panel shows as a band: end grows 10 pixels per tick from 16, and from 25
			// ticks on start follows 24 ticks behind; both are clamped to 480. At 5 ticks, start
			// is 0 and end is 66.
			if(s.hint_wait >= -10)
			{
				g.sc(244);
				int start = 0;
				int end = (10000-s.hint_wait)*10+16;
                if(10000-s.hint_wait >= 25)
				{
					start = (10000-(s.hint_wait+24))*10+16;
				}
				if(end > 480)
				{
					end = 480;
				}
				if(start > 480)
				{
					start = 480;
				}
				g.setdrawarea(0,start,s.dw,end);
				int drawupper = 120;
				int number = 0;
				// hint_type 10 to 18 selects the second panel image and moves the text.
				if(s.hint_type >= 10 && s.hint_type <= 18)
				{
					number = 1;
				}
				g.drawImage(im.img[0][21+number][0],s.dw/2,s.dh/2-drawupper);
				int x = 100;
				int y = 40;
				int jump = 30;
				if(s.hint_type >= 10 && s.hint_type <= 18)
				{
					x = 120;
					y = 50;
				}
				g.setfont(4);
				for(int k = 0; k < 7; k++)
				{
					g.str3(s.hintstrbox[k],x,y+(jump*k));
				}
				g.setfont(0);
			}
			// Restores the full-screen clip so the later text is not cut off.
			g.setdrawarea(0,0,s.dw,s.dh);
			if(s.debug_on==1){
				g.sc(232);
				g.str2("FPS "+fps,533,456);
			}
			if(s.pl.outflag>=1 && s.debug_on==1){
				g.str2("out !",20,456);
			}
			g.sc(255);
		}
		DX.ScreenFlip();
	}
}
