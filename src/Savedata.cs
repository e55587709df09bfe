using System;
using System.IO;

/// <summary>
/// Fixed 255-byte save image; each setting owns fixed offsets, so moving one breaks files already
/// written.
/// </summary>
public class Savedata
{
	private int savedata_max=255;
	public byte[] savedata_box=new byte[255];
	
	Misc m;
	MainCanvas g;
	ImageSave im;
	Summary s;
	Input input;
	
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
		int i;
		for(i=0;i<savedata_max;i++)
		{
			savedata_box[i]=0;
		}
	}
	
	public void filesave()
	{
		// Hard mode never writes the file, so its progress is not kept.
		if(s.hardmode!=1)
		{
			savedata_set();
			try 
			{ 		
				File.WriteAllBytes("system/savedata.dat", savedata_box);
			}
			catch (Exception e)
			{
				m.msbox(s.stringlist.str(105)+e);
				m.end();
			}
		}
	}
	
	
	public void fileload()
	{	
		// A missing, unreadable or short file is replaced by a fresh save of the current settings,
		// which are then read back.
		try {
			Array.Copy(File.ReadAllBytes("system/savedata.dat"), savedata_box, savedata_max);
		}catch{
			filesave();
		}
		savedata_load();
	}
	
	/// <summary>
	/// Only refreshes the byte image; settings are not applied, and read failures and short files
	/// are ignored.
	/// </summary>
	public void quickload()
	{
		try {
			Array.Copy(File.ReadAllBytes("system/savedata.dat"), savedata_box, savedata_max);
		}catch{
		}
	}
	
	
	private void savedata_set()
	{	
		int i;
		savedata_box[0]=1;
		savedata_box[1]=(byte)s.bgm_vol;
		savedata_box[2]=(byte)s.se_vol;
		savedata_box[3]=(byte)s.draw_count_max;
		savedata_box[4]=(byte)s.colormode;
		savedata_box[5]=(byte)s.windows_mode;
		savedata_box[9]=(byte)s.logocount;
		savedata_box[36]=(byte)s.pad_num;
		savedata_box[37]=(byte)s.autodush;	
		
		// Each of the four binding words is stored big-endian in four bytes, filling offsets 10 to
		// 25.
		for(i=0;i<=3;i++){
			savedata_box[10+i*4]=(byte)(input.input_save_box[i][0]>>24);
			savedata_box[11+i*4]=(byte)(input.input_save_box[i][0]>>16);
			savedata_box[12+i*4]=(byte)(input.input_save_box[i][0]>>8);
			savedata_box[13+i*4]=(byte)(input.input_save_box[i][0]);
		}	
		
		// A negative life is shifted up by 30000000 so its stored bytes hold a non-negative value;
		// the end of this method undoes this for the in-memory value.
		if(s.life<0)s.life+=30000000;
		
		savedata_box[40]=(byte)s.clear_stage;
		
		// Life is stored big-endian at 41 to 44; for example 30000005 becomes 01 C9 C3 85.
		savedata_box[41]=(byte)(s.life>>24);
		savedata_box[42]=(byte)(s.life>>16);
		savedata_box[43]=(byte)(s.life>>8);
		savedata_box[44]=(byte)(s.life);
		
		
		for(i=0;i<8;i++){
			savedata_box[46+i]=(byte)s.jewel[i];
		}
		
		// Values above 10000002 were shifted on write, so shifting back restores the negative
		// life; for example -3 stored as 29999997 reads back as -3.
		if(s.life>10000002)s.life-=30000000;
	}



	private void savedata_load()
	{	
		int i;
		s.bgm_vol=savedata_box[1];
		s.se_vol=savedata_box[2];
		s.draw_count_max=savedata_box[3];
		s.colormode=savedata_box[4];
		s.windows_mode=savedata_box[5];	
		s.logocount=savedata_box[9];
		s.pad_num=savedata_box[36];
		s.autodush=savedata_box[37];
		
		for(i=0;i<=3;i++){
			input.input_save_box[i][0]=(savedata_box[10+i*4]<<24)+(savedata_box[11+i*4]<<16)+(savedata_box[12+i*4]<<8)+savedata_box[13+i*4];		
		}
		for(i=0;i<8;i++){
			s.jewel[i]=savedata_box[46+i];
		}
		
		s.clear_stage=savedata_box[40];

		s.life=(savedata_box[41]<<24)+(savedata_box[42]<<16)+(savedata_box[43]<<8)+savedata_box[44];
		
		if(s.life>10000002)s.life-=30000000;
	}
	
	public void run()
	{
	}
	
	public void draw()
	{
	}
}
