
/// <summary>
/// Base state for a moving object. run2 adds the velocity ax, ay to x, y each call. init2 returns
/// every field, the scratch arrays included, to its starting value.
/// </summary>
public class SuperMove
{	
	public int on=0,num=-1;
	public float x=0,y=0,ax=0,ay=0;
	public int[] free=new int[9];
	public float[] free2=new float[9];
	
	public int type=0,type2=0,layer=2;
	
	public Misc m;
	public MainCanvas g;
	public ImageSave im;
	public Summary s;
	public Input input;
	
	public void set(Misc m, MainCanvas g,  ImageSave im,  Input input,  Summary s)
	{	
		this.m=m;
		this.g=g;
		this.im=im;
		this.s=s;
		this.input=input;
	}
	
	public void init2()
	{
		on=0;
		x=0;
		y=0;
		ax=0;
		ay=0;
		num=-1;
		type=0;
		type2=0;
		layer=2;
		
		// The bound 9 matches both scratch array lengths.
		for(int i=0;i<9;i++){
			free[i]=0;
			free2[i]=0;
		}
	}
	
	public void run2()
	{
		x+=ax;
		y+=ay;
	}
	
	public void draw2()
	{
	}
}
