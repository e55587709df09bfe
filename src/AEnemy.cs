/// <summary>
/// Spawns a real enemy through s.eng.enc when this placeholder's spot nears the screen, and tracks
/// that spawn so it is not repeated. run must be called every frame. It keeps the spawned slot in
/// apnum and clears apnum and apflag once that enemy's on drops to 0, so a later approach can spawn
/// it again.
/// </summary>
public class AEnemy : SuperMove
{
    private int tm;

    private int apnum;
    private int apflag;
    public void init()
    {
        init2();

        tm = 0;

        apnum = -1;
        apflag = 0;
    }

    public void create()
    {
    }

    public void run()
    {
        int i_x, i_y;
        if (on == 0)
        {
            return;
        }

        i_x = (int)((x - s.cam.x) + s.dw / 2);
        i_y = (int)((y - s.cam.y) + s.dh / 2);

        // The spawn bands are 40 pixels wide and lie off screen: -80..-40 when inversion is -1,
        // and 680..720 when it is 1.
        if ((i_x >= -80 && i_x <= -40 && s.cam.inversion == -1) || (i_x >= 680 && i_x <= 720 && s.cam.inversion == 1))
        {
            if (apflag == 0)
            {
                apflag = 1;
                apnum = s.eng.enc((int)x, (int)y, type, type2);
                if (s.cam.inversion == -1)
                {
                    s.eng.en[apnum].inversion = 1;
                }
            }
        }

        // A placeholder already on screen in its first two frames (tm 0 or 1) spawns at once;
        // setting tm to 2 keeps this from repeating.
        if (i_x >= 0 && i_x <= 640 && tm <= 1)
        {
            tm = 2;
            apflag = 1;
            apnum = s.eng.enc((int)x, (int)y, type, type2);
        }

        if (apflag == 1 && apnum >= 0)
        {
            if (s.eng.en[apnum].on == 0)
            {
                apflag = 0;
                apnum = -1;
            }
        }


        if (tm <= 10000000)
        {
            tm++;
        }
    }
    public void draw()
    {
        int i_x, i_y;
        if (on == 0)
        {
            return;
        }
        i_x = (int)((x - s.cam.x) + s.dw / 2);
        i_y = (int)((y - s.cam.y) + s.dh / 2);

        if (type == s.eng.ZIEN)
        {
            g.sc(60, 60, 60);
            g.drawRect(i_x, i_y, 40, 40, 1, 0);
        }


    }
}
