/// <summary>
/// Keeps a fixed pool of 192 Effect objects that init() builds once, after set() has stored the
/// shared references, and that run, draw and draw2 then tick and paint every frame. Effects are
/// never allocated per event. effectCreate reuses a slot whose on flag is 0 and stamps it with a
/// position and one of the type codes below before calling its create. back() reverses the slot
/// search for the next single call.
/// </summary>
public class EffectGroup
{
	Misc m;
	MainCanvas g;
	ImageSave im;
	Summary s;
	Input input;
	/// <summary>
	/// Static so it can size the array in the field initializer; effect_max copies it.
	/// </summary>
	static int effect_maxs=192;
	public int effect_max=effect_maxs;
	public Effect[] ef=new Effect[effect_maxs];
	int back_flag;
	
	public int BLOCKBREAK=1;
	public int BLOCKBREAK2=2;
	public int EXPLODE=50;
	public int EXPLODEMINI1=51;
	public int EXPLODEMINI2=52;
	public int EXPLODEMINI3=61;
	public int CEXPLODE=80;
	public int SHOCKWAVE=81;
	public int PARTICLES=82;
	public int BOSSEXPLODE=90;
	public int WATER1=1010;
	public int SNOW=1020;
	public int BABBLE=1021;
	public int COLDTANKSNOW=1025;
	public int ERYIFLY=1030;
	public int LIFTBREAK=1200;
	public int GOALBREAK=1201;
	public int SNOWBREAK=1202;
	public int SOILBREAK=1203;
	public int WATERBREAK=1204;
	public int YARARE_ENEMY1=2000;
	public int YARARE_ENEMY2=2001;
	public int YARARE_THROWE=2002;
	public int YARARE_FLOWER=2003;
	public int YARARE_RAMMING=2004;
	public int YARARE_CANNONBULLET=2005;
	public int FLOWER=5100;
	public int GRASS=5101;
	public int CACTUS=5102;
	public int TREE=5103;
	public int MUSHROOM=5110;
	public int STUMP=5111;
	public int CACTUS2=5112;
	public int SEAWEED=5120;
	public int STONE2=5121;
	public int GEM=5130;
	public int STAR=5131;
	public int BIKKURI=8000;
	public int WING=9000;
	public int SEARCH=9001;
	public int CLOTHESBREAK=9002;
	public int SAVEPOINT=10010;
	public int FADE_OUT=10020;
	public int FADE_IN=10030;
	public int FLASHFADE=10040;
	public int PLAYER_OUT=20000;
	public int GOTOWARPBOX=20001;
	public int GAME_START=25000;
	public int GETDAMAGE=30001;
	public int BattleChara1=42001;
	public int BattleChara2=42002;
	public int BattleChara3=42003;
	public int BattleChara4=42004;
	public int BattleTHROWBOMB=42020;
	public int BattleSPARK=42100;
	public int BattleLASER=42101;
	public int BattleFADE=42102;
	public int BOSSLIFE=44000;
	public int UFOAPPEAR=45000;
	public int EFSET=9998;
	public int CLOUD=27000;
	public int CLOUDMASTER=27001;
	public int WORLDENEMY=51000;
	public int WORLDENEMY2=51001;
	public int STAFFROLE=60000;
	public void set(Misc m,MainCanvas g,ImageSave im,Input input,Summary s){
		this.m=m;
		this.g=g;
		this.im=im;
		this.s=s;
		this.input=input;
	}
	public void init(){
		for(int i=0;i<effect_max;i++){
			ef[i]=new Effect();
			ef[i].set(m,g,im,input,s);
			ef[i].init();
		}
	}
	public void run(){
		for(int i=0;i<effect_max;i++){
			ef[i].run();
		}
	}
	/// <summary>
	/// Ticks only FADE_OUT and GAME_START effects. It reads them through s.efg, so this group must
	/// already be stored in Summary.
	/// </summary>
	public void run3(){
		for(int i=0;i<effect_max;i++){
			if(ef[i].type==s.efg.FADE_OUT || ef[i].type==s.efg.GAME_START){
				ef[i].run();
			}
		}
	}
	public void draw(){
		for(int i=0;i<effect_max;i++){
			ef[i].draw();
		}
	}
	public void draw2(){
		for(int i=0;i<effect_max;i++){
			ef[i].draw2();
		}
	}
	public void back(){
		back_flag=1;
	}
	public int efc(int x,int y,int type,int type2){
		return effectCreate(x,y,type,type2);
	}
	/// <summary>
	/// Scans front to back, or back to front after back(). If every slot has on set, nothing is
	/// created.
	/// </summary>
	public int effectCreate(int x,int y,int type,int type2){
		int i=0;
		int number=0;
		for(i=0;i<effect_max;i++){
			number=i;
			if(back_flag==1){
				number=effect_max-i-1;
			}
			if(ef[number].on==0){
				ef[number].init();
				ef[number].on=1;
				ef[number].x=x;
				ef[number].y=y;
				ef[number].type=type;
				ef[number].type2=type2;
				ef[number].num=number;
				ef[number].create();
				break;
			}
		}
		// After back(), returns the slot used, or 0 when the pool is full, because the last index
		// scanned is 0; back_flag is cleared here so it affects one call only. Otherwise returns
		// i, which is the slot used, or 192 when the pool is full.
		if(back_flag!=0){
			back_flag=0;
			return number;
		}return i;
	}
}
