/// <summary>
/// Holds a fixed pool of 64 BackGround tiles and fills it with two parallax rows: 32 front strips
/// at half camera speed on layer 2 and 32 rear strips at quarter speed on layer 4. Each frame, run
/// lets every tile wrap itself, then moves the camera's x2 offset on some stage and floor
/// combinations, which keeps the rows drifting. draw paints a stage-specific still image instead
/// of, or before, the tiles. set must come before init, because init hands these references to each
/// tile.
/// </summary>
public class BackGroundGroup
{
	Misc m;
	MainCanvas g;
	ImageSave im;
	Summary s;
	Input input;
	private int back_flag;
	
	//配置変数
	private static int bg_maxs = 64;
	public int bg_max = bg_maxs;				//配置の限界数
	
	public void set(Misc m, MainCanvas g, ImageSave im, Input input, Summary s){
		this.m = m;
		this.g = g;
		this.im = im;
		this.s = s;
		this.input = input;
	}

	public BackGround[] bg = new BackGround [bg_maxs];
	
	public void init()
	{
		int numi;
		for(numi=0;numi<bg_max;numi++){
			bg[numi] = new BackGround();
			bg[numi].set(m, g, im, input, s);
			bg[numi].init();
		}
		//前景
		int tx = 1280;
		for(int numi2=0; numi2<32; numi2++){
      		// Strips start at x = -20 + 40*i (1280/32 = 40), so i=3 gives 100 and the 32 strips
      		// span one 1280-wide loop; imnum1 = i picks the matching column of the split sheet.
      		int num3 = bgc(-20+(numi2*(tx/32)), 0, 0, 0);   

      		bg[num3].imnum1 = numi2;
			bg[num3].zmag = 0.5f;
			bg[num3].imnum2 = 0;
			bg[num3].layer = 2;
		}
		//後景
		tx = 1280;
		for(int numi2=0; numi2<32; numi2++){
      		int num3 = bgc(-20+(numi2*(tx/32)), 0, 0, 0);
			
      		bg[num3].imnum1 = numi2;
			bg[num3].zmag = 0.25f;
			bg[num3].imnum2 = 1;
			bg[num3].layer = 4;
		}
		
	}
	
	public void run()
	{
		int numi;
		for(numi=0;numi<bg_max;numi++){
			bg[numi].run();
      
		}
	    
	    if(s.stage==8){
	    	s.cam.x2 += 1f;
	    }
	    if(s.stage==10 && s.floor==0){
	    	s.cam.x2 += 2f;
	    }
	    if(s.stage==10 && s.floor==1){
	    	s.cam.x2 += 8f;
	    }
	    if(s.stage==12 && s.floor==7){
	    	s.cam.x2 += 2f;
	    }
	}
	
	public void draw()
	{
		int type_bg = 1;
		if(s.stage==3 && s.floor==2){
			type_bg = 0;
			g.drawImage2(im.img[0][29][0], 0, 0);
		}
		
		if(s.stage==10 && s.floor==1){
			g.drawImage(im.img[0][23][0],320,240);
		}
		
		if(s.stage==12 && s.floor==3){
			type_bg = 0;
			g.drawImage2(im.img[0][13][0], 0, 0);
		}
		
		if(s.stage==96){
			type_bg = 0;
			g.drawImage2(im.img[0][19][0], 0, 0);
			
			if(s.hardmode==0){
				g.setfont(3);
				g.sc(255);							
				g.drawImage2(im.img[3][29][0],16,10);
				g.str3((s.jewel[0]+s.jewel[1]+s.jewel[2]+s.jewel[3]+s.jewel[4]+s.jewel[5]+s.jewel[6])+" / "+7,16+68,16);
				g.setfont(0);
			}
		}
		
		
		
		if(type_bg==1){
			// Layer 4 is drawn first, so the rear row ends up under the layer 2 row.
			for(int l=4; l>=1; l--){
				for(int numi=0; numi<bg_max; numi++){
					
					// 次の要素を描画開始
					if(bg[numi].on!=0 && l==bg[numi].layer){
						bg[numi].draw(); // 要素を描画               
		         	}
		        }
		    }
		}
		
	}
	
	private void back()
	{
		back_flag = 1;
	}
	
	private int bgc(int x, int y, int type, int type2)
	{
		return backgroundCreate(x,y,type,type2);
	}
	
	int backgroundCreate(int x, int y, int type, int type2)
	{
		int numi = 0;
		int numj = 0;

		numi=0;	
		while(numi < bg_max){
			numj=numi;
			// Returns the first slot with on == 0; with back_flag set, the scan runs from the last
			// slot down and numj is the slot used.
			if(back_flag==1){
				numj=bg_max-numi-1;
			}

			if(bg[numj].on == 0){
				bg[numj].init();
	  			bg[numj].on = 1;
	  			bg[numj].x = x;
				bg[numj].y = y;
				bg[numj].type = type;
				bg[numj].num = numj;
				bg[numj].create();
	  			break;
			}
			numi++;
		}

		if(back_flag!=0){
			back_flag=0;
			return numj;
		}
		else
			return numi;
	}
}
