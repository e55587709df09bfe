using DxLibDLL;

/// <summary>
/// Keyboard and gamepad state, polled once a frame by run(). Logical keys: 0 Right, 1 Up, 2 Left,
/// 3 Down, 4 Accept/Dash, 5 Cancel/Jump, 6 Pick Up, 7 Start, 8 Shift, 9 A, 10 S (debug keys),
/// 11-14 no key. Only column [0] of each row is used.
/// </summary>
public class Input
{
	Misc m;
	MainCanvas g;
	Summary s;
	static int key_max=15;
	public int[][] key_on_box=rows();//押された瞬間
	public int[][] key_push_tm=rows();//押している時間
	public int[][] input_save_box=rows();//パッドのボタン割り当て（キー4～7）
	public int input_wait;
	public int joypad_flag;
	public int key_box1;
	public int key_all_on_box;
	bool[] held=new bool[key_max];
	int pad_before;
	int[] pad_type={DX.DX_INPUT_PAD1,DX.DX_INPUT_PAD2,DX.DX_INPUT_PAD3,DX.DX_INPUT_PAD4};
	int[][] key_code={
		new int[]{DX.KEY_INPUT_RIGHT},new int[]{DX.KEY_INPUT_UP},new int[]{DX.KEY_INPUT_LEFT},new int[]{DX.KEY_INPUT_DOWN},
		new int[]{DX.KEY_INPUT_Z},new int[]{DX.KEY_INPUT_X},new int[]{DX.KEY_INPUT_C},new int[]{DX.KEY_INPUT_RETURN,DX.KEY_INPUT_SPACE},
		new int[]{DX.KEY_INPUT_LSHIFT},new int[]{DX.KEY_INPUT_A},new int[]{DX.KEY_INPUT_S}
	};
	int[] pad_direction={DX.PAD_INPUT_RIGHT,DX.PAD_INPUT_UP,DX.PAD_INPUT_LEFT,DX.PAD_INPUT_DOWN};

	static int[][] rows(){
		int[][] a=new int[key_max][];
		for(int i=0;i<key_max;i++){
			a[i]=new int[1];
		}
		return a;
	}
	public void set(Misc m,MainCanvas g,Summary s){
		this.m=m;
		this.g=g;
		this.s=s;
	}
	public void init(){
		for(int i=0;i<key_max;i++){
			key_on_box[i][0]=0;
			key_push_tm[i][0]=0;
			input_save_box[i][0]=0;
			held[i]=false;
		}
		// Buttons 1 to 4 of the pad, as Menu's Restore Defaults sets them.
		input_save_box[0][0]=16;
		input_save_box[1][0]=32;
		input_save_box[2][0]=64;
		input_save_box[3][0]=128;
		input_wait=0;
		joypad_flag=0;
		key_box1=0;
		key_all_on_box=0;
		pad_before=0;
	}
	public void run(){
		if(input_wait>0){
			input_wait--;
		}
		int pad=DX.GetJoypadInputState(pad_type[s.pad_num-1]);
		int newpad=pad&~pad_before;
		pad_before=pad;
		key_box1=newpad&-newpad;
		key_all_on_box=newpad!=0 ? 1 : 0;
		bool keyboard=false;
		for(int k=0;k<key_max;k++){
			bool on=false;
			if(k<key_code.Length){
				foreach(int code in key_code[k]){
					if(DX.CheckHitKey(code)!=0){
						on=true;
					}
				}
			}
			keyboard|=on;
			if(k<4){
				on|=(pad&pad_direction[k])!=0;
			}else if(k<8){
				on|=(pad&input_save_box[k-4][0])!=0;
			}
			key_on_box[k][0]=on && !held[k] ? 1 : 0;
			key_push_tm[k][0]=on ? key_push_tm[k][0]+1 : 0;
			held[k]=on;
		}
		if(pad!=0){
			joypad_flag=1;
		}else if(keyboard){
			joypad_flag=0;
		}
	}
	/// <summary>
	/// type 0 held, 1 pressed this frame, 2 and 3 frames held; every type answers 0 during a wait.
	/// </summary>
	public int rinput(int type,int k){
		if(input_wait>0){
			return 0;
		}
		if(type==0){
			return held[k] ? 1 : 0;
		}
		if(type==1){
			return key_on_box[k][0];
		}
		return key_push_tm[k][0];
	}
	public void wait(int n){
		input_wait=n;
	}
}
