/// <summary>
/// One parallax background tile: run wraps x by 1278 whenever its zmag-scaled screen position
/// leaves the -60..1220 band, and draw paints frame shortimg[0][imnum2][imnum1] at that camera
/// offset, with zmag turned into an integer percent.
/// </summary>
public class BackGround : SuperMove
{
	public int imnum1;
	public int imnum2;
	public float zmag;
	public int layer;

	public void init()
	{
		init2();
		
	    imnum1 = 0;
		imnum2 = 0;
		zmag = 1;
		layer = 2;
	}
	
	public void create()
	{
	}
	public void run()
	{
		if(on!=0){
			int tx = 1280;
			int r = (int)( x + ( -s.cam.x - s.cam.x2 + s.dw/2 )*zmag);
			
			if(r < -60){
				x += tx-2;
			}
			
			if(r > tx-60){
				x -= tx-2;
			}
		}
	}
	public void draw()
	{
		if(on!=0){
			int bs = (int)(zmag*100);
			int r = (int)( x + ( -s.cam.x - s.cam.x2 + s.dw/2 )* bs / 100);
			int r2 = (int)( y + ( -s.cam.y  - s.cam.y2 + s.dh/2 )* bs / 100);
			
			g.drawImage2(im.shortimg[0][imnum2][imnum1], r, r2);
		}

	}
}
