
/// <summary>
/// Keeps a fixed pool of Menu slots that share the objects passed to set, which must come before
/// init. run ticks every slot each frame. draw only paints slots whose on flag is set. menuCreate
/// claims a free slot and returns its index.
/// </summary>
public class MenuGroup
{
	Misc m;
	MainCanvas g;
	ImageSave im;
	Summary s;
	Input input;

	/// <summary>
	/// Loops use this as the slot count, so it must not exceed the length of me.
	/// </summary>
	public int me_max=8;
	public Menu[] me=new Menu[8];

	public int BATTLEMENU=1;
	public int OPTIONMENU=4;
	public int KEYCONFIGMENU=5;
	public int DELETEMENU=6;

	public int TITLEMENU=12;
	public int STARTMENU=40;
	public int STARTMENU2=41;
	
	/// <summary>
	/// One-shot flag: after back(), the next menuCreate searches from the last slot down and then
	/// clears it.
	/// </summary>
	public int back_flag = 0;
	
	public void set(Misc m, MainCanvas g,  ImageSave im,  Input input,  Summary s)
	{	
		this.m=m;
		this.g=g;
		this.im=im;
		this.s=s;
		this.input=input;
	}
	
	public void init()
	{
		for(int i=0;i<me_max;i++)
		{
			me[i]=new Menu();
			me[i].set(m,g,im,input,s);
			me[i].init();
		}
	}
	
	
	public void run()
	{	
		for(int i=0;i<me_max;i++)
		{
			me[i].run();
		}
	}
	public void draw()
	{
		for(int i=0;i<me_max;i++)
		{
			if(me[i].on!=0)me[i].draw();	
		}
	}
	
	public void back(){
		back_flag = 1;
	}

	public int mec(int x,int y,int type,int type2)
	{
		return menuCreate(x,y,type,type2);
	}
	
	public int menuCreate(int x,int y,int type,int type2)
	{
		int a=0,b = 0;
		// With slots 0 and 1 on, the forward search claims slot 2, while after back() it claims
		// slot 7. When every slot is on, the forward search returns me_max.
		for(a=0;a<me_max;a++)
		{
			b = a;
			if(back_flag == 1){
				b = me_max-a-1;
			}
			if(me[b].on==0)
			{	
				me[b].init();
				me[b].on=1;
				me[b].x=x;
				me[b].y=y;
				me[b].type=type;
				me[b].num=b;
				me[b].create();
				break;
			}
		}
		if(back_flag!=0){//使用出来る事は全部完了。解放
			back_flag = 0;
			return b;
		}
		return a;
	}		
}
