/*
 * Wraps DxLib drawing for a 640x480 screen and keeps a current color, font index, mirror flag and
 * screen-shake offset that later draw calls read. init() must run first: it registers a font from
 * a data file with GDI, creates the font handles and resets the shake. run(), once per frame,
 * recomputes the shake from swing_set's parameters. The image draw methods add that shake and skip
 * images lying outside the screen plus a margin, returning -1, or 0 for drawImage2.
 */
using System;
using System.Runtime.InteropServices;
using DxLibDLL;
using System.Windows.Forms;

public class MainCanvas{
	static int display_w=640;
	static int display_h=480;
	int world_w=display_w;
	int world_h=display_h;
	/// <summary>
	/// Only indexes 0 and 3 to 6 get handles in init; setfont chooses which one str uses.
	/// </summary>
	int[] fontbox=new int[9];
	int point_x;
	int point_y;
	int color;
	int turnflag;
	int fonttype;
	Misc m=new Misc();
	System.Drawing.Text.PrivateFontCollection fontCollection=new System.Drawing.Text.PrivateFontCollection();
	int swing_wait;
	int swing_wait_max;
	int swing_type;
	int swing_power;
	int swing_x;
	int swing_y;
	[DllImport("gdi32.dll")]
	private static extern IntPtr AddFontMemResourceEx(IntPtr pFileView, System.UInt32 cjSize, IntPtr pvReserved, IntPtr pNumFonts);
	public void init(){
		SetPrivateFont();
		fonttype=0;
		fontbox[0] = createfont(20,-1,0,0);
		fontbox[3] = createfont(33,6,2,2);
		fontbox[4] = createfont(25,6,2,2);
    	fontbox[5] = createfont(33,6,3,2);
    	fontbox[6] = createfont(18,6,2,3);
		setfont(0);
		swing_wait=-1;
		swing_wait_max=1;
		swing_type=0;
		swing_power=0;
		swing_x=0;
		swing_y=0;
	}
	/// <summary>
	/// Changes each byte of the file by an amount that depends on its index, wraps the result into
	/// 0..255, and inverts it. The buffer is then pinned and registered with GDI as a memory font,
	/// so CreateFontToHandle can find that face by name.
	/// </summary>
	unsafe private void SetPrivateFont(){
		byte[] fontData=System.IO.File.ReadAllBytes("system/load2.dat");
		for(int i=0;i<fontData.Length;i++){
			int n=fontData[i];
			n-=i+128;
			n-=(i+128)%2;
			n-=(i+128)%3;
			n-=(i+128)%5;
			n-=(i+128)%7;
			n-=(i+128)%11;
			while(n<0){
				n+=256;
			}
			n=255-n;
			fontData[i]=(byte)n;
		}
		fixed(byte* p = fontData){
			int nLength=0;
			int* nLengthPtr = &nLength;
			AddFontMemResourceEx((IntPtr)p, (System.UInt32)fontData.Length, (IntPtr)0, (IntPtr)nLengthPtr);
		}
	}
	/// <summary>
	/// Offsets go back to 0 every frame, so shaking stops once swing_wait drops below 0. The phase
	/// runs from 0 to 180 degrees over the duration; with tm=10 the first tick gives
	/// (10-9)*180/10=18. Type 1 passes cos and sin of power at that phase through m.rand2. Type 2
	/// is vertical only and flips sign on two ticks in every four.
	/// </summary>
	public void run(){
		swing_x=0;
		swing_y=0;
		if(swing_wait>=0){
			swing_wait--;
			if(swing_type==1){
				swing_x=m.rand2((int)m.cos_r(swing_power,(swing_wait_max-swing_wait)*180/swing_wait_max));
				swing_y=m.rand2((int)m.sin_r(swing_power,(swing_wait_max-swing_wait)*180/swing_wait_max));
			}if(swing_type==2){
				swing_y=(int)m.sin_r(swing_power,(swing_wait_max-swing_wait)*180/swing_wait_max);
				if(swing_wait%4<=1){
					swing_y*=-1;
				}
			}
		}
	}
	/// <summary>
	/// tm is a count of frames; it must not be 0, because run divides by swing_wait_max.
	/// </summary>
	public void swing_set(int type,int power,int tm){
    	swing_type=type;
    	swing_power=power;
    	swing_wait=tm;
    	swing_wait_max=tm;
	}
	public void turn(){
		turnflag=1;
	}
	public void turnre(){
		turnflag=0;
	}
	public void sc(int all){
		setcolor(all);
	}
	public void sc(int red,int green,int blue){
		setcolor(red,green,blue);
	}
	public void setcolor(int all){
		setcolor(all,all,all);
	}
	/// <summary>
	/// Each channel is clamped before DX.GetColor, so (300,-5,128) becomes (255,0,128).
	/// </summary>
	public void setcolor(int red,int green,int blue){
		int[] setColor = new int[3];
		setColor[0] = red;
		setColor[1] = green;
		setColor[2] = blue;
		for(int i=0;i<=2;i++){
			if(setColor[i]<0){
				setColor[i]=0;
			}
			if(setColor[i]>255){
				setColor[i]=255;
			}
		}
		color = DX.GetColor(setColor[0],setColor[1],setColor[2]);
	}
	public void sc0(){
		setcolor(0,0,0);
	}
	public void sc1(){
		setcolor(255,255,255);
	}
	public void drawLine(float x1,float y1,float x2,float y2){
		DX.DrawLine((int)x1,(int)y1,(int)x2,(int)y2,color);
	}
	public void drawRect(int x,int y,int w,int h){
		x+=point_x;
		y+=point_y;
		DX.DrawBox(x,y,x+w,y+h,color,1);
	}
	/// <summary>
	/// A nonzero Center makes x,y the middle of the box. Returns 1 when the box is drawn and 0 when
	/// it lies more than one pixel off screen.
	/// </summary>
	public int drawRect(int x,int y,int w,int h,int Center,int FillFlag){
		if(Center!=0){
			x-=w/2;//ターゲットの範囲図りやすいように移動（画像にしなくても範囲図れるので・・・）
			y-=h/2;
		}
		int range=1;
		int ok=0;
		if(Center==0){
			if(x+w>=-range && x<=display_w+range && y+h>=-range && y<=display_h+range){
				ok=1;
			}
		}else{
			if(x+w>=-range && x-w<=display_w+range && y+h>=-range && y-h<=display_h+range){
				ok=1;
			}
		}
		if(ok==1){
			x+=point_x;
			y+=point_y;
			DX.DrawBox(x,y,x+w,y+h,color,FillFlag);
		}
		return ok;
	}
	public void drawTriangle(int x1,int y1,int x2,int y2,int x3,int y3,int FillFlag){
		DX.DrawTriangle(x1,y1,x2,y2,x3,y3,color,FillFlag);
	}
	public void drawCircle(float x,float y,float r,int FillFlag){
		DX.DrawCircle((int)x,(int)y,(int)r,color,FillFlag);
	}
	public void str(string st,float x,float y){
		if(y>=-30 && y<=display_h+1){
			DX.DrawStringToHandle((int)x,(int)y,st,color,fontbox[fonttype]);
		}
	}
	/// <summary>
	/// Draws black copies at the four diagonal one-pixel offsets, then the text in the current
	/// color, which gives an outline.
	/// </summary>
	public void str2(string st,float x,float y){
		if(y>=-30 && y<=display_h+1){
			for(int i=-1;i<=1;i+=2){
				for(int j=-1;j<=1;j+=2){
					DX.DrawStringToHandle((int)(x+i),(int)(y+j),st,DX.GetColor(0,0,0),fontbox[fonttype]);
				}
			}
			str(st,x,y);
		}
	}
	public void str3(string st,float x,float y){
		str(st,x,y);
	}
	public void setfont(int fonttype1){
		fonttype=fonttype1;
	}
	/// <summary>
	/// Faces other than type 2 use Arial. z 0 to 3 maps to the DxLib font type argument with 2 and
	/// 3 swapped; any other z returns -1 and creates no font.
	/// </summary>
	public int createfont(int x,int y,int z,int type){
		string stringlist="Arial";
		if(type==2){
			stringlist="GrilledCheese BTN Wide";
		}
		if(z==0){
			return DX.CreateFontToHandle(stringlist,x,y,0,0);
		}
		if(z==1){
			return DX.CreateFontToHandle(stringlist,x,y,1,0);
		}
		if(z==2){
			return DX.CreateFontToHandle(stringlist,x,y,3,0);
		}
		if(z==3){
			return DX.CreateFontToHandle(stringlist,x,y,2,0);
		}
		return -1;
	}
	public void load_image_back_color(int c1,int c2,int c3){
		DX.SetTransColor(c1,c2,c3);
	}
	public int load_image(string name){
		return DX.LoadGraph(name);
	}
	public int split_image(int img,int x,int y,int w,int h){
		return DX.DerivationGraph(x,y,w,h,img);
	}
	public int delete_graph(int img){
		return DX.DeleteGraph(img);
	}
	/// <summary>
	/// Culls using the position without shake; the overload then adds the shake and culls again.
	/// The image is centered on x,y.
	/// </summary>
	public int drawImage(int img,int x,int y){
		int xx;
		int yy;
		DX.GetGraphSize(img,out xx,out yy);
		int ok=0;
		int range=60;
		if(x+xx/2>=-range && x-xx/2<=world_w+range &&
		y+yy/2>=-range && y-yy/2<=world_h+range){
			ok=1;
		}
		if(ok==1){
			return drawImage(img,x,y,1,0);
		}
		return -1;
	}
	public int drawImage(int img,int x,int y,float large,float angle){
		x+=swing_x;
		y+=swing_y;
		int xx;
		int yy;
		DX.GetGraphSize(img,out xx,out yy);
		int ok=0;
		int range=60;
		if(x+xx/2>=-range && x-xx/2<=world_w+range &&
		y+yy/2>=-range && y-yy/2<=world_h+range){
			ok=1;
		}
		if(ok==1){
			float pai=3.141592f;
			// The angle is in degrees and is negated before conversion to radians, so it turns
			// opposite to DxLib's direction; turnflag mirrors the image horizontally.
			return DX.DrawRotaGraph(x,y,large,-angle/360*pai*2,img,1,turnflag);
		}
		return -1;
	}
	public int drawturnImage(int img,int x,int y){
		x+=swing_x;
		y+=swing_y;
		int xx;
		int yy;
		DX.GetGraphSize(img,out xx,out yy);
		int ok=0;
		int range=40;
		if(x+xx/2>=-range && x-xx/2<=world_w+range &&
		y+yy/2>=-range && y-yy/2<=world_h+range){
			ok=1;
		}
		if(ok==1){
			return DX.DrawTurnGraph(x-xx/2,y-yy/2,img,1);
		}
		return -1;
	}
	/// <summary>
	/// Here x,y is the top-left corner, so the cull uses the full size rather than half of it.
	/// </summary>
	public int drawImage2(int img,int x,int y){
		x+=swing_x;
		y+=swing_y;
		int xx;
		int yy;
		DX.GetGraphSize(img,out xx,out yy);
		int ok=0;
		int range=10;
		if(x+xx>=-range && x<=world_w+range &&
		y+yy>=-range && y<=world_h+range){
			ok=1;
		}
		int ok2=0;
		if(ok==1){
			ok2=DX.DrawGraph(x,y,img,1);
		}
		return ok2;
	}
	public void drawrectImage(int img,int x,int y,int x2,int y2,int w2,int h2){
		x+=swing_x;
		y+=swing_y;
		int xx;
		int yy;
		DX.GetGraphSize(img,out xx,out yy);
		int ok=0;
		// A 1280 margin makes this cull very loose. It also measures the whole image, though only
		// the w2 by h2 source rectangle at x2,y2 is drawn.
		int range=1280;
		if(x+xx/2>=-range && x-xx/2<=world_w+range &&
		y+yy/2>=-range && y-yy/2<=world_h+range){
			ok=1;
		}
		if(ok==1){
			DX.DrawRectGraph(x,y,x2,y2,w2,h2,img,1,turnflag);
		}
	}
	public void setdrawarea(int x1,int y1,int x2,int y2){
		DX.SetDrawArea(x1,y1,x2,y2);
	}
	public void setClear(int x){
		DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA,x);
	}
	public void setClearre(){
		DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA,255);
	}
	public void setBright(int x1){
		setBright(x1,x1,x1);
	}
	public void setBright(int x1,int x2,int x3){
		DX.SetDrawBright(x1,x2,x3);
	}
	public void setBrightre(){
		setBright(255,255,255);
	}
}
