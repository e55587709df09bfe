/// <summary>
/// Lays out the floor given by s.stage and s.floor, places the player and starts the weather. The
/// original layouts are not kept, so each floor gets a plain one that can be played to its end.
/// </summary>
public class Stage
{
	Misc m;
	MainCanvas g;
	ImageSave im;
	Summary s;
	public int switch_on;//スイッチ
	int tm;
	static int G=400;//地面の高さ

	public void set(Misc m,MainCanvas g,ImageSave im,Summary s){
		this.m=m;
		this.g=g;
		this.im=im;
		this.s=s;
	}
	public void init(){
		switch_on=0;
	}
	public void run(){
		tm++;
		// New flakes fall from above the screen, new bubbles rise from below it. A bubble lives
		// about 2300 frames, so one every 30 keeps some 80 of them within the 192 effects.
		if(s.stage==5 && tm%10==0){
			s.efg.efc(0,0,s.efg.SNOW,0);
		}
		if(swimming() && tm%30==0){
			s.efg.efc(0,0,s.efg.BABBLE,0);
		}
	}
	bool swimming(){
		return (s.stage==3 && s.floor==0) || (s.stage==12 && s.floor==3);
	}
	bool is_floor(int[] list){
		for(int i=0;i<list.Length;i+=2){
			if(s.stage==list[i] && s.floor==list[i+1]){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Builds the floor; the callers own stage, floor, save_*, music and the fade that follows.
	/// </summary>
	public void stagestart(){
		s.eg.init();
		s.eng.init();
		switch_on=0;
		int stage=s.stage;
		int floor=s.floor;
		// The first floor of each map stage holds its save flag and its jewel (jewel[0] to [6]).
		int[] first={1,0, 2,0, 3,0, 4,1, 5,0, 6,0, 12,0};
		int[] warp={1,0, 2,0, 3,0, 3,1, 4,1, 5,0, 6,0};
		int[] imgtype={0, 0,1,2,3,4,5, 0,7,8,7,8,8};
		int[] soundtype={0, 1,2,3,4,1,2, 0,10,10,9,9,3};
		int start_x=80;
		int start_y=200;
		int pltype=0;

		if(stage>=1 && stage<=12){
			s.stageimgtype=imgtype[stage];
			s.stagesoundtype=soundtype[stage];
		}
		if(stage==92 || stage==96){
			s.stageimgtype=6;
			s.stagesoundtype=stage==92 ? 1 : 2;
		}
		if(stage==99){
			s.stageimgtype=0;
			s.stagesoundtype=8;
		}

		if(stage==9){
			arena();
			s.eng.enc(560,200,s.eng.BOSS1,0);
		}else if(stage==8 && floor==0){
			arena();
			s.eng.enc(560,340,s.eng.BOSS2,0);
		}else if(stage==8){
			s.stage_length=2400;
			s.eg.eac(-200,G,3400,80,0);
			s.eng.enc(200,340,s.eng.BOSS2,1);
			s.eng.enc(2600,G-140,s.eng.GOALFLAG,0);
			pltype=s.pl.FLYING;
			start_y=240;
		}else if(stage==11){
			arena();
			s.eng.enc(80,-140,s.eng.BOSS3,0);
		}else if(stage==10 && floor==0){
			arena();
			s.eng.enc(480,240,s.eng.LASTBOSS,1);
		}else if(stage==10){
			s.stage_length=0;
			s.stagesoundtype=6;
			s.eng.enc(570,240,s.eng.LASTBOSS,2);
			pltype=s.pl.SHOOTING;
			start_x=100;
			start_y=240;
		}else if(stage==92){
			s.stage_length=0;
			s.eg.eac(-400,G,1600,80,0);
		}else if(stage==96){
			s.stage_length=0;
			s.eg.eac(-200,G,1200,80,0);
			s.eng.tc(720,240,2900,0);
			s.eg.blc(400,280,1,s.hardmode==1 ? 40 : 29);
		}else if(stage==99){
			s.stage_length=3400;
			s.eg.eac(-200,G,4400,80,0);
			s.eng.enc(3600,G-140,s.eng.GOALFLAG,0);
		}else{
			s.stage_length=1600;
			s.eg.eac(-200,G,2800,80,0);
			s.eng.aec(1200,G-40,s.eng.ZIEN,0);
			if(is_floor(warp) || (stage==12 && floor!=10)){
				s.eng.enc(1800,G-40,s.eng.WARPBOX,0);
			}else{
				s.eng.enc(1800,G-140,s.eng.GOALFLAG,0);
			}
			if(is_floor(first)){
				s.eng.enc(900,G-40,s.eng.SAVEFLAG,1);
				s.eng.enc(1400,G-40,s.eng.ITEM2,stage==12 ? 6 : stage-1);
				if(s.save_flag>0 && s.save_x>0){
					start_x=s.save_x;
					start_y=s.save_y;
				}
			}
			if(stage==1 && floor==0){
				s.eg.blc(400,280,1,0);
			}
			if(swimming()){
				pltype=s.pl.SWIMMING;
			}
		}
		im.shortload(0,s.stageimgtype+1);

		s.pl.init();
		s.pl.on=1;
		s.pl.type=pltype;
		s.pl.x=start_x;
		s.pl.y=start_y;

		s.cam.x=s.pl.x+120;
		if(s.cam.x>s.stage_length){
			s.cam.x=s.stage_length;
		}
		if(s.cam.x<320){
			s.cam.x=320;
		}
		s.cam.y=240;
		s.cam.x2=0;
		s.cam.y2=0;
		s.cam.inversion=1;

		// Weather spread over the screen; run() keeps it coming. What a restart leaves of the
		// last weather goes first, so the effects do not pile up.
		for(int i=0;i<s.efg.effect_max;i++){
			if(s.efg.ef[i].on!=0 && (s.efg.ef[i].type==s.efg.SNOW || s.efg.ef[i].type==s.efg.BABBLE)){
				s.efg.ef[i].destroy();
			}
		}
		for(int i=0;i<30;i++){
			int x=(int)s.cam.x-320+m.rand(640);
			int y=m.rand(480);
			if(stage==5){
				s.efg.efc(x,y,s.efg.SNOW,99);
			}
			if(swimming()){
				s.efg.efc(x,y,s.efg.BABBLE,99);
			}
		}
	}
	/// <summary>
	/// A boss arena: one screen with a fixed camera.
	/// </summary>
	void arena(){
		s.stage_length=0;
		s.eg.eac(-200,G,1040,80,0);
	}
}
