// Stand-in for the DxLib graphics, sound and input library (namespace DxLibDLL), a native Windows
// library that no registry serves. It holds only the members the game calls, written from its
// callers: a WinForms window with a System.Drawing back buffer, the window's keyboard, keys F1-F8
// as the buttons of gamepad 1, and sound handles that keep their state (there is no speaker).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace DxLibDLL
{
	public static class DX
	{
		public const int DX_SCREEN_BACK = -2;
		public const int DX_BLENDMODE_ALPHA = 1;
		public const int DX_PLAYTYPE_BACK = 1;
		public const int DX_PLAYTYPE_LOOP = 2;
		public const int DX_INPUT_PAD1 = 1;
		public const int DX_INPUT_PAD2 = 2;
		public const int DX_INPUT_PAD3 = 3;
		public const int DX_INPUT_PAD4 = 4;
		public const int PAD_INPUT_RIGHT = 1;
		public const int PAD_INPUT_UP = 2;
		public const int PAD_INPUT_LEFT = 4;
		public const int PAD_INPUT_DOWN = 8;
		// Key codes are the window's own key codes.
		public const int KEY_INPUT_ESCAPE = (int)Keys.Escape;
		public const int KEY_INPUT_RETURN = (int)Keys.Return;
		public const int KEY_INPUT_SPACE = (int)Keys.Space;
		public const int KEY_INPUT_LSHIFT = (int)Keys.ShiftKey;// either shift key
		public const int KEY_INPUT_RIGHT = (int)Keys.Right;
		public const int KEY_INPUT_UP = (int)Keys.Up;
		public const int KEY_INPUT_LEFT = (int)Keys.Left;
		public const int KEY_INPUT_DOWN = (int)Keys.Down;
		public const int KEY_INPUT_0 = (int)Keys.D0;
		public const int KEY_INPUT_1 = (int)Keys.D1;
		public const int KEY_INPUT_2 = (int)Keys.D2;
		public const int KEY_INPUT_A = (int)Keys.A;
		public const int KEY_INPUT_C = (int)Keys.C;
		public const int KEY_INPUT_E = (int)Keys.E;
		public const int KEY_INPUT_I = (int)Keys.I;
		public const int KEY_INPUT_L = (int)Keys.L;
		public const int KEY_INPUT_O = (int)Keys.O;
		public const int KEY_INPUT_P = (int)Keys.P;
		public const int KEY_INPUT_Q = (int)Keys.Q;
		public const int KEY_INPUT_R = (int)Keys.R;
		public const int KEY_INPUT_S = (int)Keys.S;
		public const int KEY_INPUT_T = (int)Keys.T;
		public const int KEY_INPUT_U = (int)Keys.U;
		public const int KEY_INPUT_W = (int)Keys.W;
		public const int KEY_INPUT_X = (int)Keys.X;
		public const int KEY_INPUT_Y = (int)Keys.Y;
		public const int KEY_INPUT_Z = (int)Keys.Z;

		class Window : Form
		{
			public HashSet<Keys> held = new HashSet<Keys>();
			public bool closed;
			public Window(){
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque, true);
				KeyPreview = true;
			}
			protected override void OnKeyDown(KeyEventArgs e){ held.Add(e.KeyCode); e.Handled = true; }
			protected override void OnKeyUp(KeyEventArgs e){ held.Remove(e.KeyCode); e.Handled = true; }
			protected override bool IsInputKey(Keys keyData){ return true; }
			protected override void OnDeactivate(EventArgs e){ held.Clear(); base.OnDeactivate(e); }
			protected override void OnPaint(PaintEventArgs e){ Present(e.Graphics); }
			protected override void OnFormClosed(FormClosedEventArgs e){ closed = true; base.OnFormClosed(e); }
		}
		class Sound { public bool playing, loop; public int volume = 255; }

		static int screen_w = 640, screen_h = 480;
		static bool windowed, resizable;
		static string title = "", archive_key = "";
		static Window window;
		static Bitmap back, front;
		static Graphics bg, fg;
		static int alpha = 255, bright_r = 255, bright_g = 255, bright_b = 255;
		static int trans_color = -1;
		// Handle 0 is never handed out: the game treats 0 as an unused slot.
		static readonly List<Bitmap> graphs = new List<Bitmap> { null };
		static readonly List<Font> fonts = new List<Font>();
		static readonly List<Sound> sounds = new List<Sound> { null };

		public static int SetGraphMode(int w, int h, int colorbit){ screen_w = w; screen_h = h; return 0; }
		public static int ChangeWindowMode(int flag){ windowed = flag != 0; return 0; }
		public static int SetOutApplicationLogValidFlag(int flag){ return 0; }
		public static int SetBasicBlendFlag(int flag){ return 0; }
		public static int SetWindowSizeChangeEnableFlag(int flag){ resizable = flag != 0; return 0; }
		public static int SetDXArchiveKeyString(string key){ archive_key = key; return 0; }
		/// <summary>
		/// Ignored, so all drawing goes to the back buffer; DxLib can also point drawing at the
		/// front screen or at a graph.
		/// </summary>
		public static int SetDrawScreen(int screen){ return 0; }
		public static int SetWindowText(string text){
			title = text;
			if(window != null) window.Text = text;
			return 0;
		}

		public static int DxLib_Init(){
			try{
				window = new Window();
				window.Text = title;
				if(windowed){
					window.FormBorderStyle = resizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
					window.ClientSize = new Size(screen_w, screen_h);
				}else{
					window.FormBorderStyle = FormBorderStyle.None;
					window.Bounds = Screen.PrimaryScreen.Bounds;
				}
				window.Show();
				window.Activate();
				back = new Bitmap(screen_w, screen_h);
				front = new Bitmap(screen_w, screen_h);
				bg = Graphics.FromImage(back);
				fg = Graphics.FromImage(front);
				bg.Clear(Color.Black);
				Application.DoEvents();
				return 0;
			}catch(Exception){
				window = null;
				return -1;
			}
		}
		public static int DxLib_End(){
			if(window != null && !window.closed) window.Close();
			window = null;
			return 0;
		}
		public static int ProcessMessage(){
			Application.DoEvents();
			return window != null && !window.closed ? 0 : -1;
		}
		public static int CheckHitKey(int key){
			return window != null && window.held.Contains((Keys)key) ? 1 : 0;
		}
		// Pad 1 is keys F1-F8 as buttons 1-8 (bits 16 to 2048); no direction bit is ever set.
		public static int GetJoypadInputState(int pad){
			int state = 0;
			if(pad == DX_INPUT_PAD1 && window != null){
				for(int i = 0; i < 8; i++){
					if(window.held.Contains(Keys.F1 + i)) state |= 16 << i;
				}
			}
			return state;
		}

		// Shows the frame in the window and starts the next one on black.
		public static int ScreenFlip(){
			if(window == null) return -1;
			fg.DrawImageUnscaled(back, 0, 0);
			bg.Clear(Color.Black);
			if(!window.closed && window.Visible){
				using(Graphics wg = window.CreateGraphics()) Present(wg);
			}
			return 0;
		}
		static void Present(Graphics wg){
			if(front == null) return;
			Size size = window.ClientSize;
			if(size.Width == screen_w && size.Height == screen_h){
				wg.DrawImageUnscaled(front, 0, 0);
			}else{
				wg.InterpolationMode = InterpolationMode.NearestNeighbor;
				wg.DrawImage(front, 0, 0, size.Width, size.Height);
			}
		}

		public static int GetColor(int r, int g, int b){ return (r << 16) | (g << 8) | b; }
		static Color Tint(int color){
			return Color.FromArgb(alpha, ((color >> 16) & 255) * bright_r / 255, ((color >> 8) & 255) * bright_g / 255, (color & 255) * bright_b / 255);
		}
		public static int SetDrawBlendMode(int mode, int param){ alpha = Math.Max(0, Math.Min(255, param)); return 0; }
		public static int SetDrawBright(int r, int g, int b){ bright_r = r; bright_g = g; bright_b = b; return 0; }
		public static int SetDrawArea(int x1, int y1, int x2, int y2){
			if(bg != null) bg.SetClip(new Rectangle(x1, y1, Math.Max(0, x2 - x1), Math.Max(0, y2 - y1)));
			return 0;
		}

		public static int DrawLine(int x1, int y1, int x2, int y2, int color){
			if(bg == null) return -1;
			using(Pen p = new Pen(Tint(color))) bg.DrawLine(p, x1, y1, x2, y2);
			return 0;
		}
		public static int DrawBox(int x1, int y1, int x2, int y2, int color, int fill){
			if(bg == null) return -1;
			if(fill != 0){
				using(SolidBrush b = new SolidBrush(Tint(color))) bg.FillRectangle(b, x1, y1, x2 - x1, y2 - y1);
			}else{
				using(Pen p = new Pen(Tint(color))) bg.DrawRectangle(p, x1, y1, x2 - x1 - 1, y2 - y1 - 1);
			}
			return 0;
		}
		public static int DrawTriangle(int x1, int y1, int x2, int y2, int x3, int y3, int color, int fill){
			if(bg == null) return -1;
			Point[] pts = { new Point(x1, y1), new Point(x2, y2), new Point(x3, y3) };
			if(fill != 0){
				using(SolidBrush b = new SolidBrush(Tint(color))) bg.FillPolygon(b, pts);
			}else{
				using(Pen p = new Pen(Tint(color))) bg.DrawPolygon(p, pts);
			}
			return 0;
		}
		public static int DrawCircle(int x, int y, int r, int color, int fill){
			if(bg == null) return -1;
			if(fill != 0){
				using(SolidBrush b = new SolidBrush(Tint(color))) bg.FillEllipse(b, x - r, y - r, r * 2, r * 2);
			}else{
				using(Pen p = new Pen(Tint(color))) bg.DrawEllipse(p, x - r, y - r, r * 2, r * 2);
			}
			return 0;
		}

		public static int CreateFontToHandle(string face, int size, int thick, int fonttype, int charset){
			FontFamily family;
			try{
				family = new FontFamily(face);
			}catch(ArgumentException){
				family = FontFamily.GenericSansSerif;
			}
			fonts.Add(new Font(family, size, GraphicsUnit.Pixel));
			return fonts.Count;
		}
		public static int DrawStringToHandle(int x, int y, string text, int color, int handle){
			if(bg == null) return -1;
			if(handle < 1 || handle > fonts.Count){
				if(fonts.Count == 0) CreateFontToHandle("", 16, -1, 0, 0);
				handle = 1;
			}
			using(SolidBrush b = new SolidBrush(Tint(color))) bg.DrawString(text, fonts[handle - 1], b, x, y);
			return 0;
		}

		public static int SetTransColor(int r, int g, int b){ trans_color = GetColor(r, g, b); return 0; }
		static int AddGraph(Bitmap bmp){
			graphs.Add(bmp);
			return graphs.Count - 1;
		}
		static Bitmap Graph(int handle){
			return handle > 0 && handle < graphs.Count ? graphs[handle] : null;
		}
		public static int LoadGraph(string path){
			if(!File.Exists(path)) return -1;
			try{
				Bitmap bmp;
				using(Image img = Image.FromFile(path)) bmp = new Bitmap(img);
				if(trans_color >= 0) bmp.MakeTransparent(Color.FromArgb(trans_color | unchecked((int)0xff000000)));
				return AddGraph(bmp);
			}catch(Exception){
				return -1;
			}
		}
		public static int DerivationGraph(int x, int y, int w, int h, int src){
			Bitmap img = Graph(src);
			if(img == null || w <= 0 || h <= 0) return -1;
			Bitmap part = new Bitmap(w, h);
			using(Graphics pg = Graphics.FromImage(part)) pg.DrawImage(img, new Rectangle(0, 0, w, h), x, y, w, h, GraphicsUnit.Pixel);
			return AddGraph(part);
		}
		public static int DeleteGraph(int handle){
			Bitmap img = Graph(handle);
			if(img == null) return -1;
			img.Dispose();
			graphs[handle] = null;
			return 0;
		}
		public static int GetGraphSize(int handle, out int w, out int h){
			Bitmap img = Graph(handle);
			w = img == null ? 0 : img.Width;
			h = img == null ? 0 : img.Height;
			return img == null ? -1 : 0;
		}
		// Draws a part of a graph centred on (cx, cy), scaled, rotated clockwise by angle radians
		// and mirrored when turn is set, in the current blend and bright.
		static int Blit(int handle, Rectangle src, float cx, float cy, double scale, double angle, bool turn){
			Bitmap img = Graph(handle);
			if(img == null || bg == null) return -1;
			bg.TranslateTransform(cx, cy);
			if(angle != 0) bg.RotateTransform((float)(angle * 180 / Math.PI));
			bg.ScaleTransform((float)(turn ? -scale : scale), (float)scale);
			Rectangle dest = new Rectangle(-src.Width / 2, -src.Height / 2, src.Width, src.Height);
			if(alpha == 255 && bright_r == 255 && bright_g == 255 && bright_b == 255){
				bg.DrawImage(img, dest, src, GraphicsUnit.Pixel);
			}else{
				ColorMatrix cm = new ColorMatrix();
				cm.Matrix00 = bright_r / 255f;
				cm.Matrix11 = bright_g / 255f;
				cm.Matrix22 = bright_b / 255f;
				cm.Matrix33 = alpha / 255f;
				using(ImageAttributes ia = new ImageAttributes()){
					ia.SetColorMatrix(cm);
					bg.DrawImage(img, dest, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, ia);
				}
			}
			bg.ResetTransform();
			return 0;
		}
		static Rectangle Whole(int handle){
			int w, h;
			GetGraphSize(handle, out w, out h);
			return new Rectangle(0, 0, w, h);
		}
		/// <summary>
		/// The trans argument is ignored and transparent pixels always stay transparent; in DxLib a
		/// zero trans draws the graph opaque.
		/// </summary>
		public static int DrawGraph(int x, int y, int handle, int trans){
			Rectangle r = Whole(handle);
			return Blit(handle, r, x + r.Width / 2f, y + r.Height / 2f, 1, 0, false);
		}
		public static int DrawTurnGraph(int x, int y, int handle, int trans){
			Rectangle r = Whole(handle);
			return Blit(handle, r, x + r.Width / 2f, y + r.Height / 2f, 1, 0, true);
		}
		public static int DrawRotaGraph(int x, int y, double scale, double angle, int handle, int trans, int turn){
			return Blit(handle, Whole(handle), x, y, scale, angle, turn != 0);
		}
		public static int DrawRectGraph(int x, int y, int src_x, int src_y, int w, int h, int handle, int trans, int turn){
			return Blit(handle, new Rectangle(src_x, src_y, w, h), x + w / 2f, y + h / 2f, 1, 0, turn != 0);
		}

		static Sound Snd(int handle){
			return handle > 0 && handle < sounds.Count ? sounds[handle] : null;
		}
		static int AddSound(){
			sounds.Add(new Sound());
			return sounds.Count - 1;
		}
		/// <summary>
		/// Only checks that the file exists and decodes nothing, so an unreadable file still gets a
		/// handle; DxLib loads the sound data and returns -1 when it cannot.
		/// </summary>
		public static int LoadSoundMem(string path){
			return File.Exists(path) ? AddSound() : -1;
		}
		public static int LoadSoundMem2(string intro, string loop){
			return File.Exists(intro) && File.Exists(loop) ? AddSound() : -1;
		}
		public static int PlaySoundMem(int handle, int type, int top_position = 1){
			Sound so = Snd(handle);
			if(so == null) return -1;
			so.playing = true;
			so.loop = type == DX_PLAYTYPE_LOOP;
			return 0;
		}
		public static int StopSoundMem(int handle){
			Sound so = Snd(handle);
			if(so == null) return -1;
			so.playing = false;
			return 0;
		}
		/// <summary>
		/// Nothing here ever ends a sound, so a sound played once still reports 1 until it is
		/// stopped, even when it was not looped; DxLib returns 0 once a non-looping sound has
		/// finished.
		/// </summary>
		public static int CheckSoundMem(int handle){
			Sound so = Snd(handle);
			if(so == null) return -1;
			return so.playing ? 1 : 0;
		}
		public static int ChangeVolumeSoundMem(int volume, int handle){
			Sound so = Snd(handle);
			if(so == null) return -1;
			so.volume = volume;
			return 0;
		}
		public static int DeleteSoundMem(int handle){
			if(Snd(handle) == null) return -1;
			sounds[handle] = null;
			return 0;
		}
	}
}
