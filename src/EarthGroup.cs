/// <summary>
/// Holds fixed pools of 128 Earth and 128 Block objects and runs every one of them each frame. set
/// must run before init, because init hands the stored references to each pooled object. Creation
/// fills the first slot whose on is 0. Calling back first makes only the next creation search from
/// the highest slot down.
/// </summary>
public class EarthGroup
{

    private Misc m;
    private MainCanvas g;
    private ImageSave im;
    private Summary s;
    private Input input;

    static private int earth_maxs = 128;
    public int earth_max = earth_maxs;
    public Earth[] ea = new Earth[earth_maxs];


    static private int block_maxs = 128;
    public int block_max = block_maxs;
    public Block[] bl =new Block[block_maxs];


    /// <summary>
    /// One-shot flag: 1 reverses the slot search of the next earthCreate or blockCreate, and that
    /// call resets it to 0.
    /// </summary>
    public int back_flag;

    public int APPEAR = 3;
    public int NONE = 4;
    public int FRAGILE = 5;
    public int SWITCH1 = 6;



    public void set(Misc m, MainCanvas g, ImageSave im,Input input, Summary s)
    {
        this.m = m;
        this.g = g;
        this.im = im;
        this.s = s;
        this.input = input;
    }
    public void init()
    {
        for (int i = 0; i < earth_max; i++)
        {
            ea[i] = new Earth();

            ea[i].set(m, g, im, input, s);
            ea[i].init();
        }
        for (int i = 0; i < block_max; i++)
        {
            bl[i] = new Block();
            bl[i].set(m, g, im, input, s);
            bl[i].init();

        }


    }
    public void run()
    {
        int i;

        for (i = 0; i < earth_max; i++)
        {
            ea[i].run();
        }
        for (i = 0; i < block_max; i++)
        {
            bl[i].run();
        }
    }
    public void draw()
    {
    }

    public void back()
    {
        back_flag = 1;
    }
    public int eac(int x, int y, int w, int h, int type)
    {
        return earthCreate(x, y, w, h, type);
    }


    /// <summary>
    /// Returns the index of the filled slot. When no slot is free, a forward search returns
    /// earth_max, which is one past the last index.
    /// </summary>
    public int earthCreate(int x, int y, int w, int h, int type)
    {
        int i;
        int ci = 0;

        ci = 0;
        for (i = 0; i < earth_max; i++)
        {
            ci = i;
            // Backward order maps step i to slot earth_max - i - 1: step 0 is slot 127, step 1 is
            // slot 126.
            if (back_flag == 1)
            {
                ci = earth_max - i - 1;


            }
            if (ea[ci].on == 0)
            {
                // init clears whatever the reused slot held before the new values are written.
                // create runs last so it sees them.
                ea[ci].init();
                ea[ci].on = 1;
                ea[ci].x = x;
                ea[ci].y = y;
                ea[ci].w = w;
                ea[ci].h = h;
                ea[ci].type = type;
                ea[ci].num = ci;
                ea[ci].create();


                break;
            }
        }
        // A backward search returns ci, because i counts steps and is not the slot index.
        if (back_flag != 0)
        {
            back_flag = 0;
            return ci;
        }

        return i;
    }

    public int blc(int x, int y, int type, int type2)
    {
        return blockCreate(x, y, type, type2);
    }
    /// <summary>
    /// Same slot search and return rules as earthCreate, for blocks, which carry type2 instead of a
    /// size.
    /// </summary>
    public int blockCreate(int x, int y, int type, int type2)
    {
        int i;
        int ci = 0;

        i = 0;
        for (; i < block_max; i++)
        {
            ci = i;
            if (back_flag == 1)
            {
                ci = block_max - i - 1;


            }
            if (bl[ci].on == 0)
            {
                bl[ci].init();
                bl[ci].on = 1;
                bl[ci].x = x;
                bl[ci].y = y;
                bl[ci].type = type;
                bl[ci].type2 = type2;
                bl[ci].num = ci;
                bl[ci].create();


                break;
            }
        }
        if (back_flag != 0)
        {
            back_flag = 0;
            return ci;
        }

        return i;
    }
}
