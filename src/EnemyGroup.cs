public class EnemyGroup
{

    private Misc m;
    private MainCanvas g;
    private ImageSave im;
    private Summary s;
    private Input input;

    /// <summary>
    /// Fixed pool sizes. The last boss creates up to 216 shots in one frame.
    /// </summary>
    static private int enemy_maxs = 256;
    public int enemy_max = enemy_maxs;
    public Enemy[] en = new Enemy[enemy_maxs];


    static private int aenemy_maxs = 128;
    public int aenemy_max = aenemy_maxs;
    public AEnemy[] ae = new AEnemy[aenemy_maxs];


    private int back_flag;

    /// <summary>
    /// Object types, in the order Enemy.create handles them. None is 0, the type of a trap.
    /// </summary>
    public int ITEM1 = 1;
    public int ITEM2 = 2;
    public int TUB = 3;
    public int ZIEN = 4;
    public int YOUKAN = 5;
    public int ARAMAKI = 6;
    public int THROWE = 7;
    public int CANNONBULLET = 8;
    public int CANNONBULLET2 = 9;
    public int RAMMING = 10;
    public int FLY = 11;
    public int BACKATK = 12;
    public int FROG = 13;
    public int FISHING = 14;
    public int FISH = 15;
    public int BUBBLE = 16;
    public int URCHIN = 17;
    public int MELLON = 18;
    public int UFO = 19;
    public int SPRINKLER = 20;
    public int JUMPMUSHROOM = 21;
    public int SUPERJUMPMUSHROOM = 22;
    public int IRONGRASS = 23;
    public int STONE = 24;
    public int ENEMYICE = 25;
    public int SAVEFLAG = 26;
    public int GOALFLAG = 27;
    public int FAKEFLAG = 28;
    public int BOMB1 = 29;
    public int BOMB2 = 30;
    public int SNOWBALL = 31;
    public int SNOWMAN = 32;
    public int WINDMILL = 33;
    public int WINDMILL2 = 34;
    public int NEEDLEUP = 35;
    public int NEEDLEDOWN = 36;
    public int ROTATION = 37;
    public int IGLOO = 38;
    public int COLDTANK = 39;
    public int WARPBOX = 40;
    public int SWITCH1 = 41;
    public int SWITCH2 = 42;
    public int SWITCH3 = 43;
    public int SWITCHON = 44;
    public int LADDER = 45;
    public int GRASS = 46;
    public int BREAKSPRINKLER = 47;
    public int HOTSPRINGS = 48;
    public int HOTSPRINGS2 = 49;
    public int BLOCKFAKE = 50;
    public int BLOCKFAKE2 = 51;
    public int BLOCKFAKE3 = 52;
    public int KILLERFLOWER = 53;
    public int SPLINTERALL = 54;
    public int BSPLINTERALL = 55;
    public int ELECTRICAL = 56;
    public int IRONBALL = 57;
    public int WATERFLOW = 58;
    public int SYAKIN = 59;
    public int ICEWATER = 60;
    public int PLAYERSHOT = 61;
    public int ENEMYSHOT = 62;
    public int URCHINSHOT = 63;
    public int BOSS1 = 64;
    public int BOSS2 = 65;
    public int BOSS3 = 66;
    public int LASTBOSS = 67;
    public int SECRETBOSS = 68;



    public void set(Misc m, MainCanvas g, ImageSave im, Input input, Summary s)
    {
        this.m = m;
        this.g = g;
        this.im = im;
        this.s = s;
        this.input = input;
    }
    public void init()
    {
        for (int i = 0; i < enemy_max; i++)
        {
            en[i] = new Enemy();
            en[i].set(m, g, im, input, s);
            en[i].init();
        }
        for (int i = 0; i < aenemy_max; i++)
        {
            ae[i] = new AEnemy();
            ae[i].set(m, g, im, input, s);
            ae[i].init();
        }
    }
    /// <summary>
    /// Every slot runs: Enemy.run keeps its countdowns going for slots that are off.
    /// </summary>
    public void run()
    {
        int i;

        for (i = 0; i < enemy_max; i++)
        {
            en[i].run();
        }
        for (i = 0; i < aenemy_max; i++)
        {
            ae[i].run();
        }
    }
    /// <summary>
    /// MainFrame draws en[] itself, layer by layer.
    /// </summary>
    public void draw()
    {
        for (int i = 0; i < aenemy_max; i++)
        {
            ae[i].draw();
        }
    }

    /// <summary>
    /// One-shot flag. The next single create searches from the end of the pool, then clears it.
    /// </summary>
    public void back()
    {
        back_flag = 1;
    }
    public int enc(int x, int y, int type, int type2)
    {
        return enemyCreate(x, y, type, type2);
    }
    public int enemyCreate(int x, int y, int type, int type2)
    {
        return create(x, y, type, type2, 0, 0);
    }
    public int tc(int x, int y, int traptype, int type2)
    {
        return trapCreate(x, y, traptype, type2);
    }
    /// <summary>
    /// A trap is an object of type 0 whose traptype is set before create().
    /// </summary>
    public int trapCreate(int x, int y, int traptype, int traptype2)
    {
        return create(x, y, 0, 0, traptype, traptype2);
    }

    /// <summary>
    /// Returns the slot used. If no slot is free in forward search, it returns enemy_max. The
    /// flag is taken first, because create() may call enc again (WINDMILL).
    /// </summary>
    private int create(int x, int y, int type, int type2, int traptype, int traptype2)
    {
        int back = back_flag;
        int i;
        int ci = 0;

        back_flag = 0;
        for (i = 0; i < enemy_max; i++)
        {
            ci = i;
            if (back == 1)
            {
                ci = enemy_max - i - 1;
            }
            if (en[ci].on == 0)
            {
                en[ci].init();
                en[ci].on = 1;
                en[ci].x = x;
                en[ci].y = y;
                en[ci].type = type;
                en[ci].type2 = type2;
                en[ci].traptype = traptype;
                en[ci].traptype2 = traptype2;
                en[ci].num = ci;
                en[ci].create();
                break;
            }
        }
        if (back != 0)
        {
            return ci;
        }

        return i;
    }

    public int aec(int x, int y, int type, int type2)
    {
        return aenemyCreate(x, y, type, type2);
    }
    /// <summary>
    /// An appear point: AEnemy.run spawns its enemy when the camera reaches it.
    /// </summary>
    public int aenemyCreate(int x, int y, int type, int type2)
    {
        int i;

        for (i = 0; i < aenemy_max; i++)
        {
            if (ae[i].on == 0)
            {
                ae[i].init();
                ae[i].on = 1;
                ae[i].x = x;
                ae[i].y = y;
                ae[i].type = type;
                ae[i].type2 = type2;
                ae[i].num = i;
                ae[i].create();
                break;
            }
        }

        return i;
    }
}
