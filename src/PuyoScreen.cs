/*
 * Runs one level of a falling-gem battle game on XNA. The player steers pairs of colored gems into
 * a grid, and each connected group that reaches its color's break point spawns a caveman or dino
 * of that color into a lane, where it fights the other side. Update drives a small state machine
 * per grid (deal a pair, wait for gems to land, check for combos) and turns matched cells into
 * units through checkForCombos, removeCombos and ActorManager. Draw then renders actors, grids,
 * next-pair previews and HUD bars from that same state. Player one uses playfield and puyoList; a
 * second grid with P2-prefixed fields serves the dino side in versus or dino-campaign play. The
 * art and the VS and PLAY_AS_DINOS flags are static, so they carry over between screen instances
 * until something resets them.
 */
namespace QuabeNix
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The three constructors only set up lists, grids and flags. LoadContent must run before the
    /// first Update or Draw, because both read a_ficha, a_bomb and the other animations that
    /// LoadContent fills, and it also rolls the first next-pair previews.
    /// </summary>
    public class PuyoScreen : GameScreen
    {
        #region Field Region
        /// <summary>
        /// Level type taken from LevelManager.level at Score.level, or passed in directly for
        /// versus. It selects the background, whether music starts, snowflakes, the countdown clock
        /// (types 9 and 10) and extra actor movement (types 6 and 2). It is static so
        /// drawBackground can read it without an instance.
        /// </summary>
        public static int currentLevelType;

        /// <summary>
        /// Shared pool of hit markers. Update advances and Draw renders only entries that are not
        /// idle, so markers are reused rather than removed here.
        /// </summary>
        public static List<hit> hitsMarks = new List<hit>();

        // Puyo stuff
        protected float speedMod = 0;
        /// <summary>
        /// Preview colors shown in the next-pair box. chooseNextBalls moves them into pair and then
        /// rolls new ones, so the pair being dealt is always the one the player has just seen in
        /// the preview.
        /// </summary>
        protected int nextPairLeft = 0;
        protected int nextPairRight = 0;
        /// <summary>
        /// Second-grid previews, rolled from dinosToUse by chooseNextBallsP2 in the same way.
        /// </summary>
        protected int P2nextPairLeft = 0;
        protected int P2nextPairRight = 0;
        /// <summary>
        /// Chain depth for player one. removeCombos adds one per clearing pass, and the NEEDS_CHECK
        /// state sets it back to zero when a check finds nothing, so it counts consecutive clears
        /// from one drop. It multiplies the combo score and sets the cascade sounds and message.
        /// </summary>
        protected int cascades = 0;
        /// <summary>
        /// Gems in free fall for player one. Landed entries stay in the list as a pool that addPuyo
        /// reuses; their color then lives in playfield, and Draw skips them.
        /// </summary>
        protected List<Puyo> puyoList = new List<Puyo>();
        /// <summary>
        /// Grows by a tenth of each frame's milliseconds. Because the millisecond count is an
        /// integer, the division drops remainders, so a 16 ms frame adds 1 and frames under 10 ms
        /// add nothing.
        /// </summary>
        private static float m_timer;
        public static int skyState = 0;
        /// <summary>
        /// Brightness applied to level type 4's background, where 255 draws it untinted. The
        /// constructors and clearAll set it back to 255.
        /// </summary>
        private static int dark_factor = 255;
        /// <summary>
        /// Milliseconds since puyoFrame last advanced; Update sets it to zero after each step.
        /// </summary>
        private int animTimer;
        /// <summary>
        /// Player one's board state, cycling READY_FOR_NEW_PAIR, GEMS_DROPPING and NEEDS_CHECK in
        /// Update. It starts at READY, so the first Update deals a pair immediately.
        /// </summary>
        private int boardState = BOARD.STATE_READY_FOR_NEW_PAIR;
        protected PuyoPair pair = new PuyoPair(false);
        bool finishedLoading = false;
        /// <summary>
        /// Color indices that can be dealt to player one. When a group of a color clears, the same
        /// index, folded by modulo into the art table range, becomes the caveman type that spawns.
        /// </summary>
        List<int> humansToUse = new List<int>();
        List<int> dinosToUse = new List<int>();
        /// <summary>
        /// Player one's grid, indexed [column, row] with row 0 at the bottom. -1 marks an empty
        /// cell and any other value is a color or special-gem index. A row's screen y is (11 - row)
        /// * 25, so row 11 is the top.
        /// </summary>
        protected int[,] playfield = new int[SCREEN.PLAYFIELD_WIDTH, SCREEN.PLAYFIELD_HEIGHT];
        /// <summary>
        /// Animation frame each settled gem had when it landed. Settled gems keep their phase on
        /// screen, and removeCombos reuses it when it sends them falling again.
        /// </summary>
        protected int[,] lastFrame = new int[SCREEN.PLAYFIELD_WIDTH, SCREEN.PLAYFIELD_HEIGHT];
        /// <summary>
        /// Scratch marks for the single group that checkSurroundingGems is measuring.
        /// checkForCombos clears it before each start cell.
        /// </summary>
        bool[,] checkedPosition = new bool[SCREEN.PLAYFIELD_WIDTH, SCREEN.PLAYFIELD_HEIGHT];
        /// <summary>
        /// Cells to clear in the next removeCombos pass. They are set from whole matched groups,
        /// from bombExplode or from removeColor, and a confirmed cell is never used to start
        /// another group scan.
        /// </summary>
        protected bool[,] confirmedPosition = new bool[SCREEN.PLAYFIELD_WIDTH, SCREEN.PLAYFIELD_HEIGHT];

        /// <summary>
        /// Per-type caveman art, sized by STATS.HUMAN_LIFE.Length and filled lazily by loadUnit. A
        /// null animation means that type has not been loaded yet, which is what the null checks
        /// before each spawn look for.
        /// </summary>
        public static Texture2D[] t_hwalk = new Texture2D[STATS.HUMAN_LIFE.Length];
        public static Texture2D[] t_hattack = new Texture2D[STATS.HUMAN_LIFE.Length];
        public static Animation[] a_hwalk = new Animation[STATS.HUMAN_LIFE.Length];
        public static Animation[] a_hattack = new Animation[STATS.HUMAN_LIFE.Length];
        public static Texture2D bubble;

        // dino stuff
        public static Texture2D[] t_dwalk = new Texture2D[STATS.DINO_SPEED.Count()];
        /// <summary>
        /// Per-type dino art, sized by STATS.DINO_SPEED.Count() and filled lazily by loadDino. The
        /// a_dattack length also caps the type range in spawnDino and spawnHuman.
        /// </summary>
        public static Texture2D[] t_dattack = new Texture2D[STATS.DINO_SPEED.Count()];
        public static Animation[] a_dwalk = new Animation[STATS.DINO_SPEED.Count()];
        public static Animation[] a_dattack = new Animation[STATS.DINO_SPEED.Count()];
        public static Texture2D t_banana;

        // loaded art
        public static Texture2D spawnPos;
        /// <summary>
        /// Texture drawn for every active hit marker in Draw, centred and scaled by the marker's
        /// own size, rotation and alpha.
        /// </summary>
        public static Texture2D dinoHit;
        /// <summary>
        /// Lane-marker animation drawn at spawnPoint and P2spawnPoint. Its frame comes from
        /// puyoFrame modulo its own frame count.
        /// </summary>
        public static Animation a_spawnPos;
        /// <summary>
        /// Debris frames handed to particles by explosion; each particle starts on a random frame
        /// of this sheet.
        /// </summary>
        public static Texture2D t_rockAnim;
        public static Animation a_rockAnim;
        public static Texture2D hud;
        public static Texture2D hudBack;
        public static Texture2D energy;
        public static Texture2D bones;
        public static Texture2D t_stone;
        public static Texture2D t_javelin;
        public static Texture2D t_coco;
        public static Texture2D t_spit;
        public static Texture2D t_rock;
        public static Animation aBones;
        public static Animation a_coco;
        public static Animation a_spit;
        public static Animation a_rock;
        public static Texture2D Hbones;
        public static Animation aHBones;
        public static Texture2D ficha;
        public static Texture2D board;
        public static Texture2D multi;
        public static Texture2D flash;
        public static Texture2D bomb;

        // loaded puyo art
        public static int puyoFrame = 0;
        public static Texture2D t_trap;
        public static Texture2D t_food;
        public static Texture2D t_riding;
        public static Texture2D t_buildTrap;
        public static Animation a_trap;
        public static Animation a_food;
        public static Animation a_riding;
        public static Animation a_buildTrap;
        /// <summary>
        /// a_bomb also serves as the clock for puyoFrame: Update advances the shared gem frame
        /// whenever animTimer passes a_bomb.speed.
        /// </summary>
        public static Animation a_bomb;
        public static Animation a_multi;
        public static Animation a_flash;

        /// <summary>
        /// javalinera acts as the guard in LoadContent. While it is null the shared art block
        /// loads, and once it is set later screens skip that block and reuse the static textures.
        /// </summary>
        public static Texture2D javalinerw;
        public static Texture2D javalinera;
        /// <summary>
        /// Loaded only for level types 4, 9, 5 and 10. For other types this static field keeps
        /// whatever texture an earlier screen stored in it.
        /// </summary>
        protected static Texture2D background;
        /// <summary>
        /// Gem animation used for every colored cell, falling gem and preview. Stored frames are
        /// reduced modulo its count before they are drawn.
        /// </summary>
        public static Animation a_ficha;

        /// <summary>
        /// Player one's lane marker, where cavemen from cleared groups appear. Up and Down move it
        /// by 45 between Y 150 and 330: starting at 330, Up gives 285, 240, 195 and 150, and then
        /// stops because 150 is not above 180.
        /// </summary>
        public static Vector2 spawnPoint = new Vector2(225, 330);
        public static Vector2 P2spawnPoint = new Vector2(190, 330);
        /// <summary>
        /// Static mode flags read by Update, Draw and HandleInput. The versus constructor sets VS
        /// and ExitScreen clears it; every constructor sets PLAY_AS_DINOS.
        /// </summary>
        public static bool VS = false;
        public static bool PLAY_AS_DINOS = false;

        // Second player

        private Texture2D blood;

        PlayerIndex secondPlayer;


        /// <summary>
        /// Second grid, with the same [column, row] layout and -1 for empty cells as playfield.
        /// </summary>
        protected int[,] P2playfield = new int[SCREEN.PLAYFIELD_WIDTH, SCREEN.PLAYFIELD_HEIGHT];
        protected int[,] P2lastFrame = new int[SCREEN.PLAYFIELD_WIDTH, SCREEN.PLAYFIELD_HEIGHT];
        /// <summary>
        /// Accumulator shared by spawnDino and spawnHuman. Update calls at most one of them per
        /// frame, because one needs PLAY_AS_DINOS false and the other needs it true.
        /// </summary>
        protected int dinoSpawnTimer = 0;
        /// <summary>
        /// Offset from the board's origin to the grid's top-left corner, added when placing
        /// explosions and drawing settled cells.
        /// </summary>
        protected Vector2 puyoOffset = new Vector2(35, 35);
        /// <summary>
        /// Second grid's offset, passed to Puyo and PuyoPair drawing and to explosion placement.
        /// </summary>
        protected Vector2 P2puyoOffset = new Vector2(455, 35);

        /// <summary>
        /// Chain depth for the second grid, handled by removeCombosP2 and the P2 state machine the
        /// same way as cascades.
        /// </summary>
        protected int P2cascades = 0;
        bool[,] P2checkedPosition = new bool[SCREEN.PLAYFIELD_WIDTH, SCREEN.PLAYFIELD_HEIGHT];
        protected bool[,] P2confirmedPosition = new bool[SCREEN.PLAYFIELD_WIDTH, SCREEN.PLAYFIELD_HEIGHT];

        /// <summary>
        /// Falling gems on the second grid. Unlike puyoList, entries are removed once they land, so
        /// an empty list means nothing is falling.
        /// </summary>
        protected List<Puyo> P2puyoList = new List<Puyo>();
        /// <summary>
        /// Collects P2 gems that land during the foreach, so P2puyoList is not changed while it is
        /// being enumerated; Update removes them after the loop.
        /// </summary>
        List<Puyo> P2puyosToRemove = new List<Puyo>();
        /// <summary>
        /// Second grid's state, driven by the P2 block of Update.
        /// </summary>
        private int P2boardState = BOARD.STATE_READY_FOR_NEW_PAIR;
        protected PuyoPair P2pair = new PuyoPair(true);

        /// <summary>
        /// Two wave layers for level type 5. waterPos scrolls them and wraps at twice SCREEN.WIDTH.
        /// </summary>
        static Texture2D[] water = new Texture2D[2];
        static int waterPos = 0;
        #endregion

        #region Property Region
        #endregion

        #region Constructor Region

        /// <summary>
        /// Campaign constructor. Both sides get the last eight unlocked colors, or all of them if
        /// fewer are unlocked: with Score.maxColors at 10 the loops add 2 through 9, and with 5
        /// they add 0 through 4.
        /// </summary>
        public PuyoScreen(bool dinoCampaign)
        {
            PLAY_AS_DINOS = dinoCampaign;
            for (int i = Math.Max(0, Score.maxColors - 8); i < Score.maxColors; i++)
                humansToUse.Add(i);
            for (int i = Math.Max(0, Score.maxColors - 8); i < Score.maxColors; i++)
                dinosToUse.Add(i);
            Board.stopShake();
            P2Board.stopShake();
            // The level type comes from the current level's entry. Level types 5, 10, 6 and 2 do
            // not start music track 2 in this constructor.
            currentLevelType = LevelManager.level[Score.level];
            if (currentLevelType != 5 &&
                currentLevelType != 10 &&
                currentLevelType != 6 &&
                currentLevelType != 2)
                MusicManager.playMusic(2, true);

            skyState = 0;
            {
                dark_factor = 255;
                // Level types 6 and 2 scatter 100 snowflake actors at random positions across the
                // 640 by 360 screen.
                if (currentLevelType == 6 || currentLevelType == 2)
                {
                    for (int i = 0; i < 100; i++)
                        ActorManager.addSnowflake(new Vector2(Game1.NextRandom(640), Game1.NextRandom(360)), Game1.NextRandom(4));
                }
            }

            // Make sure all the rules can be loaded
            if (!(STATS.HUMAN_ATTACK.Length == TEXT.HUMAN_DESCRIP.Length))
            {
                // The caveman stat table and the description table must have the same length; if
                // they differ, construction fails with a plain Exception.
                throw new Exception();
            }
            // Every cell of both grids starts at -1 (empty), and all four check and confirm
            // matrices start cleared.
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    playfield[i, j] = -1;
                    P2playfield[i, j] = -1;
                }
            }
            resetConfirmMatrix();
            resetCheckMatrix();

            resetCheckMatrixP2();
            resetConfirmMatrixP2();

            Score.startLevel();
        }

        /// <summary>
        /// Constructor with a chosen unit list. hToUse becomes the player's own side (humansToUse
        /// when dinoCampaign is false, dinosToUse when true), and the other side gets the default
        /// last-eight range. The list reference is stored rather than copied, so later changes the
        /// caller makes to it show up here.
        /// </summary>
        public PuyoScreen(List<int> hToUse, bool dinoCampaign)
        {
            if (!dinoCampaign)
            {
                PLAY_AS_DINOS = false;
                humansToUse = hToUse;
                for (int i = Math.Max(0, Score.maxColors - 8); i < Score.maxColors; i++)
                    dinosToUse.Add(i);
                Board.stopShake();
                P2Board.stopShake();
                // Unlike the first constructor, this one starts music track 2 whatever the level
                // type.
                currentLevelType = LevelManager.level[Score.level];
                MusicManager.playMusic(2, true);
                skyState = 0;
                {
                    dark_factor = 255;
                    if (currentLevelType == 6 || currentLevelType == 2)
                    {
                        for (int i = 0; i < 100; i++)
                            ActorManager.addSnowflake(new Vector2(Game1.NextRandom(640), Game1.NextRandom(360)), Game1.NextRandom(4));
                    }
                }

                // Make sure all the rules can be loaded
                if (!(STATS.HUMAN_ATTACK.Length == TEXT.HUMAN_DESCRIP.Length))
                {
                    throw new Exception();
                }
                for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
                {
                    for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                    {
                        playfield[i, j] = -1;
                    }
                }
                resetConfirmMatrix();
                resetCheckMatrix();

                Score.startLevel();
            }
            else
            {
                // In the dino branch the player's own board is the second grid, so both grids and
                // both matrix pairs are cleared here.
                PLAY_AS_DINOS = true;
                dinosToUse = hToUse;
                for (int i = Math.Max(0, Score.maxColors - 8); i < Score.maxColors; i++)
                    humansToUse.Add(i);
                Board.stopShake();
                P2Board.stopShake();
                currentLevelType = LevelManager.level[Score.level];
                MusicManager.playMusic(2, true);
                skyState = 0;
                {
                    dark_factor = 255;
                    if (currentLevelType == 6 || currentLevelType == 2)
                    {
                        for (int i = 0; i < 100; i++)
                            ActorManager.addSnowflake(new Vector2(Game1.NextRandom(640), Game1.NextRandom(360)), Game1.NextRandom(4));
                    }
                }

                // Make sure all the rules can be loaded
                if (!(STATS.HUMAN_ATTACK.Length == TEXT.HUMAN_DESCRIP.Length))
                {
                    throw new Exception();
                }


                for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
                {
                    for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                    {
                        P2playfield[i, j] = -1;
                    }
                }
                resetConfirmMatrixP2();
                resetCheckMatrixP2();

                for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
                {
                    for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                    {
                        playfield[i, j] = -1;
                    }
                }
                resetConfirmMatrix();
                resetCheckMatrix();

                Score.startLevel();
            }
        }

        /// <summary>
        /// Versus constructor. The level type is given directly instead of looked up,
        /// Score.startLevel runs before anything else, both sides use the caller's lists, and no
        /// snowflakes are added.
        /// </summary>
        public PuyoScreen(PlayerIndex player2, List<int> hToUse, List<int> dToUse, int currentLevel)
        {
            currentLevelType = currentLevel;
            Score.startLevel();
            // VS is static, so it stays true for every later PuyoScreen until ExitScreen clears
            // it.
            VS = true;
            PLAY_AS_DINOS = false;
            humansToUse = hToUse;
            dinosToUse = dToUse;
            secondPlayer = player2;
            MusicManager.playMusic(2, true);
            skyState = 0;
            {
                dark_factor = 255;
            }

            // Make sure all the rules can be loaded
            if (!(STATS.HUMAN_ATTACK.Length == TEXT.HUMAN_DESCRIP.Length))
            {
                throw new Exception();
            }

            MusicManager.playMusic(2, true);
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    playfield[i, j] = -1;
                }
            }

            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    P2playfield[i, j] = -1;
                }
            }
            resetConfirmMatrix();
            resetCheckMatrix();
            resetConfirmMatrixP2();
            resetCheckMatrixP2();
        }
        #endregion

        #region Method Region
        /// <summary>
        /// Clears the static VS flag before leaving, so a later campaign screen does not inherit
        /// versus behaviour.
        /// </summary>
        public override void ExitScreen()
        {
            VS = false;
            base.ExitScreen();
        }

        /// <summary>
        /// Clears the scratch marks for one group scan; checkForCombos calls it before each start
        /// cell.
        /// </summary>
        public void resetCheckMatrix()
        {
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    checkedPosition[i, j] = false;
                }
            }
        }

        /// <summary>
        /// Second-grid version of resetCheckMatrix, called per start cell by checkForCombosP2.
        /// </summary>
        public void resetCheckMatrixP2()
        {
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    P2checkedPosition[i, j] = false;
                }
            }
        }

        /// <summary>
        /// Clears the cells queued for removal. checkForCombos calls it once at the start of each
        /// full scan, so marks left by the previous scan do not carry into the new one.
        /// </summary>
        public void resetConfirmMatrix()
        {
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    confirmedPosition[i, j] = false;
                }
            }
        }

        /// <summary>
        /// Second-grid version of resetConfirmMatrix.
        /// </summary>
        public void resetConfirmMatrixP2()
        {
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    P2confirmedPosition[i, j] = false;
                }
            }
        }

        /// <summary>
        /// Loads the per-screen textures (water, blood, art for both unit lists, the level
        /// background), then the shared art once per process, then rolls both previews.
        /// finishedLoading is set only after all of this and base.LoadContent have run.
        /// </summary>
        public override void LoadContent()
        {
            // loadUnit and loadDino create the same ContentManager on demand, so whichever of them
            // runs first creates it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            for (int i = 0; i < 2; i++)
                water[i] = content.Load<Texture2D>("AGUA" + i);

            blood = content.Load<Texture2D>("blood");

            // Art is preloaded for every listed type on both sides, so the null checks in the
            // spawn code only load types added later, such as a color unlocked at the end of a
            // level.
            foreach (int i in humansToUse)
            {
                loadUnit(i);
            }

            foreach (int i in dinosToUse)
            {
                loadDino(i);
            }

            // Only level types 4, 9, 5 and 10 set background here; the other types fall through
            // without assigning it.
            switch (currentLevelType)
            {
                case 4:
                case 9:
                    background = content.Load<Texture2D>("landlevel/background0");
                    break;
                case 5:
                case 10:
                    background = content.Load<Texture2D>("waterbackground");
                    break;
                default:
                    break;
            }

            if (javalinera == null)
            {
                t_rockAnim = content.Load<Texture2D>("particleanim");
                a_rockAnim = new Animation(8, 7, 50, 30, t_rockAnim);
                javalinera = content.Load<Texture2D>("h12attack1");
                javalinerw = content.Load<Texture2D>("h12walk1");
                t_stone = content.Load<Texture2D>("stone");
                t_spit = content.Load<Texture2D>("spit");
                a_spit = new Animation(4, 3, 10, 30, t_spit);

                #region Projectiles
                t_javelin = content.Load<Texture2D>("javelin1");
                a_spawnPos = new Animation(8, 7, 51, 30, spawnPos = content.Load<Texture2D>("spawnposition"));
                dinoHit = content.Load<Texture2D>("hit");
                hud = content.Load<Texture2D>("hud0");
                hudBack = content.Load<Texture2D>("hud1");
                energy = content.Load<Texture2D>("energy");

                // Puyo stuff

                t_food = content.Load<Texture2D>("food");
                a_food = new Animation(3, 1, 3, 0, t_food);
                t_trap = content.Load<Texture2D>("trap");
                a_trap = new Animation(4, 3, 11, 33, t_trap);

                bones = content.Load<Texture2D>("death");
                aBones = new Animation(4, 3, 12, 50, bones);
                Hbones = content.Load<Texture2D>("death2");
                aHBones = new Animation(5, 3, 14, 50, Hbones);

                #endregion
                board = content.Load<Texture2D>("board");
                multi = content.Load<Texture2D>("multi");
                flash = content.Load<Texture2D>("flash");
                bomb = content.Load<Texture2D>("bomb");
                a_bomb = new Animation(9, 7, 60, 30, bomb);
                a_multi = new Animation(9, 7, 60, 30, multi);
                a_flash = new Animation(9, 7, 60, 30, flash);
                ficha = content.Load<Texture2D>("ficha");
                a_ficha = new Animation(9, 7, 60, 30, ficha);
            }
            // Rolling both previews here means the first READY state in Update deals rolled colors
            // instead of the initial zeros.
            chooseNextBalls();
            chooseNextBallsP2();

            base.LoadContent();
            finishedLoading = true;
        }

        /// <summary>
        /// Handles a screen message by clearing every actor, refilling the clock for timed level
        /// types 9 and 10 at 20000 ms per level index (level 3 gives 60000 ms, shown as 1:00), and
        /// then leaving the screen.
        /// </summary>
        public override void message(int message)
        {
            ActorManager.clearAll();
            if (LevelManager.level[Score.level] == 9 || LevelManager.level[Score.level] == 10)
            {
                Score.time = 20000 * Score.level;
            }
            ExitScreen();
            base.message(message);
        }

        /// <summary>
        /// Outside versus play, pushes a newLevelScreen above this screen before base
        /// initialization runs.
        /// </summary>
        public override void Initialize()
        {
            if (!VS)
                QuabeNix.Game1.screenManager.AddScreen(new newLevelScreen(), ControllingPlayer);
            base.Initialize();
        }

        /// <summary>
        /// Scans player one's grid column by column, bottom row first, and measures the group of
        /// each colored cell that is not yet confirmed. The excess, salida, is group size minus
        /// COLOR_BREAK_POINT for the color minus Score.difficulty. When it is 0 or more, a caveman
        /// spawns with salida as its power, score is added and the group is queued. After the scan,
        /// removeCombos clears everything queued, and the return value says whether anything was
        /// found.
        /// </summary>
        public virtual bool checkForCombos()
        {
            bool comboFound = false;
            int powerMultiplier = 0;
            resetConfirmMatrix();

            for (int x = 0; x < SCREEN.PLAYFIELD_WIDTH; x++)
            {
                for (int y = 0; y < SCREEN.PLAYFIELD_HEIGHT; y++)
                {
                    // The scratch marks are cleared for each start cell, so each measurement
                    // counts only its own group.
                    resetCheckMatrix();
                    // MULTI cells never start a group; they only join neighbouring groups through
                    // checkSurroundingGems.
                    if (playfield[x, y] != -1 && !confirmedPosition[x, y] && playfield[x, y] != COLORS.MULTI)
                    {
                        powerMultiplier = checkSurroundingGems(x, y, playfield[x, y]);
                        // Example: a group of 5 with break point 4 and difficulty 0 gives salida
                        // 1. That shows "PowerBreak x1" and adds (1+2)*(1+2)*(cascades+2) to
                        // levelScore, which is 18 on a first pass where cascades is still 0.
                        int salida = powerMultiplier - COLORS.COLOR_BREAK_POINT[playfield[x, y]] - Score.difficulty;
                        if (salida >= 0)
                        {
                            if (salida > 0)
                                ActorManager.messages.Add(new TempMessage("PowerBreak x" + salida, 3000));
                            Score.levelScore += (salida + 2) * (salida + 2) * (cascades + 2);
                            MusicManager.Play(4);

                            // The color index is reduced modulo the art table length before
                            // loading and spawning, so an index past the table maps onto an
                            // earlier caveman type. The terrain lookup below still uses the raw
                            // index.
                            if (a_hattack [playfield [x, y] % a_hattack.Count ()] == null)
                            {
                                loadUnit(playfield[x, y] % a_hattack.Count());
                            }

                            // A caveman spawns when the lane at spawnPoint allows both terrains,
                            // the lane matches the unit's terrain, or the unit works on both.
                            // Otherwise a red warning appears, but the group is still scored and
                            // removed.
                            if (ActorManager.getLaneTerrain(spawnPoint.Y) == LANE_TYPE.BOTH ||
                                STATS.UNIT_TERRAIN[playfield[x, y]] == ActorManager.getLaneTerrain(spawnPoint.Y) ||
                                STATS.UNIT_TERRAIN[playfield[x, y]] == LANE_TYPE.BOTH)
                                ActorManager.addUnit(
                                    playfield[x, y] % a_hattack.Count(),
                                    spawnPoint,
                                    a_hwalk[playfield[x, y] % a_hattack.Count()],
                                    a_hattack[playfield[x, y] % a_hattack.Count()],
                                    salida);
                            else
                            {
                                ActorManager.showMessage("That caveman does not go there", 3000, Color.Red, new Vector2(320, 180));
                            }
                            System.Console.WriteLine("spawned human of type " + (playfield[x, y] % a_hattack.Count()));
                            // Per-type spawn tally on Score. It counts every qualifying group,
                            // including ones whose caveman was refused by the lane.
                            Score.humanSpawn[playfield[x, y] % a_hattack.Count()]++;

                            // Copying the group into confirmedPosition stops its other cells from
                            // starting a second scan of the same group later in the loop.
                            confirmBallsToRemove();
                            comboFound = true;
                        }
                    }
                }
            }
            if (comboFound)
                removeCombos();
            return comboFound;
        }

        /// <summary>
        /// Same scan for the second grid, using DINO_COLOR_BREAK_POINT and addDino. levelScore
        /// grows for every start cell scanned, whatever its salida, while Score.score grows only
        /// for groups that clear in the dino campaign.
        /// </summary>
        public virtual bool checkForCombosP2()
        {
            bool comboFound = false;
            int powerMultiplier = 0;
            resetConfirmMatrixP2();

            for (int x = 0; x < SCREEN.PLAYFIELD_WIDTH; x++)
            {
                for (int y = 0; y < SCREEN.PLAYFIELD_HEIGHT; y++)
                {
                    resetCheckMatrixP2();
                    if (P2playfield[x, y] != -1 && !P2confirmedPosition[x, y] && P2playfield[x, y] != COLORS.MULTI)
                    {
                        powerMultiplier = checkSurroundingGemsP2(x, y, P2playfield[x, y]);
                        int salida = powerMultiplier - COLORS.DINO_COLOR_BREAK_POINT[P2playfield[x, y]] - Score.difficulty;
                        Score.levelScore += (salida + 2) * (salida + 2) * (cascades + 2);
                        if (salida >= 0)
                        {
                            if (salida > 0)
                                ActorManager.messages.Add(new TempMessage("PowerBreak x" + salida, 3000));
                            if (PLAY_AS_DINOS)
                                Score.score += (salida + 2) * (salida + 2) * (cascades + 2);
                            MusicManager.Play(4);

                            if (a_hattack[P2playfield[x, y] % a_dattack.Count()] == null)
                            {
                                loadUnit(P2playfield[x, y] % a_dattack.Count());
                            }

                            // Dinos use only their own terrain against the lane at P2spawnPoint:
                            // they spawn if that terrain is BOTH or equals the lane's terrain.
                            if (STATS.DINO_TERRAIN[P2playfield[x, y] % a_hattack.Count()] == LANE_TYPE.BOTH ||
                                STATS.DINO_TERRAIN[P2playfield[x, y]] == ActorManager.getLaneTerrain(P2spawnPoint.Y))
                                ActorManager.addDino(
                                    P2playfield[x, y] % a_hattack.Count(),
                                    P2spawnPoint,
                                    a_dwalk[P2playfield[x, y] % a_hattack.Count()],
                                    a_dattack[P2playfield[x, y] % a_hattack.Count()],
                                    salida);
                            else
                            {
                                ActorManager.showMessage("That dino does not go there", 3000, Color.Red, new Vector2(320, 180));
                            }

                            // Queues the measured group on the second grid so removeCombosP2
                            // clears it after the scan.
                            confirmBallsToRemoveP2();
                            comboFound = true;
                        }
                    }
                }
            }
            if (comboFound)
                removeCombosP2();
            return comboFound;
        }

        /// <summary>
        /// Merges the current group's scratch marks into confirmedPosition. Marks build up across
        /// groups until resetConfirmMatrix runs.
        /// </summary>
        public void confirmBallsToRemove()
        {
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    if (checkedPosition[i, j])
                    {
                        confirmedPosition[i, j] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Second-grid version of confirmBallsToRemove.
        /// </summary>
        public void confirmBallsToRemoveP2()
        {
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    if (P2checkedPosition[i, j])
                    {
                        P2confirmedPosition[i, j] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Queues the 3x3 block centred on (X, Y) for removal. Indices off the grid throw
        /// IndexOutOfRangeException, which the empty catch absorbs, so a bomb at (0, 0) marks only
        /// the four in-bounds cells. It always returns true; removeCombos does the actual clearing.
        /// </summary>
        public bool bombExplode(int X, int Y)
        {
            for (int i = -1; i < 2; i++)
            {
                for (int j = -1; j < 2; j++)
                {
                    try
                    {
                        confirmedPosition[X + i, Y + j] = true;
                    }
                    catch
                    {
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Second-grid version of bombExplode, with the same corner behaviour.
        /// </summary>
        public bool bombExplodeP2(int X, int Y)
        {
            for (int i = -1; i < 2; i++)
            {
                for (int j = -1; j < 2; j++)
                {
                    try
                    {
                        P2confirmedPosition[X + i, Y + j] = true;
                    }
                    catch
                    {
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Flash effect for player one. It queues every cell of color col, wherever it is on the
        /// grid, and adds count squared times 10 to levelScore, so 5 cells give 250.
        /// </summary>
        public virtual bool removeColor(int col)
        {
            // How many gems were removed?
            int count = 0;
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    if (playfield[i, j] == col)
                    {
                        confirmedPosition[i, j] = true;
                        count++;
                    }
                }
            }
            Score.levelScore += count * count * 10;
            // Here you can spawn humans according to the col given
            if (col < COLORS.COLOR_BREAK_POINT.Length && count >= COLORS.COLOR_BREAK_POINT[col] + Score.difficulty)
            {
                #region spawn
                if (a_hwalk[col % a_hattack.Count()] == null)
                {
                    loadUnit(col % a_hattack.Count());
                }
                if (ActorManager.getLaneTerrain(spawnPoint.Y) == LANE_TYPE.BOTH ||
                    STATS.UNIT_TERRAIN[col] == ActorManager.getLaneTerrain(spawnPoint.Y) ||
                    STATS.UNIT_TERRAIN[col] == LANE_TYPE.BOTH)
                    ActorManager.addUnit(col % a_hattack.Count(),
                    spawnPoint,
                    a_hwalk[col % a_hattack.Count()],
                    a_hattack[col % a_hattack.Count()],
                    count - COLORS.COLOR_BREAK_POINT[col]);
                else
                {
                    ActorManager.showMessage("That caveman does not go there", 3000, Color.Red, new Vector2(320, 180));
                }
                #endregion
            }
            // The tally is bumped after the spawn block, so it counts every flash, including ones
            // below the threshold.
            Score.humanSpawn[col % a_hattack.Count()]++;
            return true;
        }

        /// <summary>
        /// Flash effect for the second grid. It queues every cell of col, scores only in the dino
        /// campaign, and spawns a dino at P2spawnPoint when count reaches the dino break point plus
        /// difficulty.
        /// </summary>
        public virtual bool removeColorP2(int col)
        {
            // How many gems were removed?
            int count = 0;
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    if (P2playfield[i, j] == col)
                    {
                        P2confirmedPosition[i, j] = true;
                        count++;
                    }
                }
            }
            if (PLAY_AS_DINOS)
                Score.levelScore += count * count * 10;
            // Here you can spawn dinos according to the col given
            if (count >= COLORS.DINO_COLOR_BREAK_POINT[col] + Score.difficulty)
            {
                #region spawn
                if (a_dattack[col % a_dwalk.Count()] == null)
                {
                    loadDino(col % a_hattack.Count());
                }
                if (STATS.DINO_TERRAIN[col] == LANE_TYPE.BOTH || STATS.DINO_TERRAIN[col] == ActorManager.getLaneTerrain(P2spawnPoint.Y))
                    ActorManager.addDino(col % a_hattack.Count(),
                    P2spawnPoint,
                    a_dwalk[col % a_dwalk.Count()],
                    a_dattack[col % a_dwalk.Count()],
                    count - COLORS.DINO_COLOR_BREAK_POINT[col]);
                else
                {
                    ActorManager.showMessage("That dino does not go there", 3000, Color.Red, new Vector2(320, 180));
                }
                #endregion
            }
            return true;
        }

        /// <summary>
        /// Returns -1 for a loss, 1 for a win and 0 to keep playing. The tests run in a fixed order
        /// and the first one that fires decides the result.
        /// </summary>
        public int checkWinLooseCondition()
        {
            //Check for "get out" condition
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                // Row 11 is the top row, so any gem settled there ends the game for player one
                // before any life total is checked.
                if (playfield[i, 11] != -1)
                {
                    return -1; // You lose
                }
            }
            // playerLife below zero is a loss for the human side but counts as a win when
            // PLAY_AS_DINOS is set.
            if (Score.playerLife < 0)
            {
                if (PLAY_AS_DINOS) return 1;
                else
                    return -1;
            }
            else if ((currentLevelType == 9 || currentLevelType == 10) && Score.time <= 0)
            {
                // Timed level types 9 and 10 lose once the countdown reaches zero or less.
                return -1;
            }
            else
            {
                // In versus, a filled top row on the second grid is the opponent's loss and
                // therefore a win here. In the dino campaign the next block treats the same
                // condition as the player's loss.
                if (VS)
                {
                    for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
                    {
                        if (P2playfield[i, 11] != -1)
                        {
                            return 1; // You win
                        }
                    }
                }
                if (PLAY_AS_DINOS)
                {
                    for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
                    {
                        if (P2playfield[i, 11] != -1)
                        {
                            return -1; // You lose
                        }
                    }
                }
                // dinoLife at zero or below is a win for the human side and a loss in the dino
                // campaign. If nothing above fires, the result is 0.
                if (!PLAY_AS_DINOS && Score.dinoLife <= 0)
                    return 1;
                else if (PLAY_AS_DINOS && Score.dinoLife <= 0)
                    return -1;

                else
                    return 0; // Neither
            }
        }

        /// <summary>
        /// Clears every confirmed cell of player one's grid and sends the gems left above them
        /// falling again, after counting the pass as one more cascade.
        /// </summary>
        public void removeCombos()
        {
            // From the second pass on, a "Cascade of n" message appears. Each threshold above 1,
            // 2, 3 and 4 plays sound 0 once more, so a fifth pass plays it four times. The third
            // pass unlocks achievement 3 the first time it happens.
            cascades++;
            if (cascades > Score.maxCascades)
                Score.maxCascades = cascades;
            if (cascades > 1)
            {
                ActorManager.messages.Add(new TempMessage("Cascade of " + cascades, 3000));
                MusicManager.Play(0);
            }
            if (cascades > 2)
            {
                if (!Score.Achievement[3])
                {
                    Score.Achievement[3] = true;
                    QuabeNix.Game1.screenManager.unlockedThings.Add(new newAchievementScreen(3));
                }
                MusicManager.Play(0);
            }
            if (cascades > 3)
                MusicManager.Play(0);
            if (cascades > 4)
                MusicManager.Play(0);

            // nextCombo is set by the first cleared cell and is not reset between columns. From
            // then on, every remaining gem visited, whether higher in that column or anywhere in a
            // later column, is lifted out and dropped again.
            bool nextCombo = false;
            for (int x = 0; x < SCREEN.PLAYFIELD_WIDTH; x++)
            {
                for (int y = 0; y < SCREEN.PLAYFIELD_HEIGHT; y++)
                {
                    if (confirmedPosition[x, y])
                    {
                        // The explosion is placed at about the cell's centre: 25x+12 across and
                        // (12-y)*25-12 down, offset by puyoOffset. Special gems beyond COLORLIST
                        // burst in white.
                        if (playfield[x, y] != -1)
                            explosion(
                                new Vector2(25 * x + 12, (12 - y) * 25 - 12) + puyoOffset, 1, 3,
                                (playfield[x, y] < COLORS.COLORLIST.Length) ? COLORS.COLORLIST[playfield[x, y]] : Color.White);
                        playfield[x, y] = -1;
                        nextCombo = true;
                    }
                    else if (nextCombo)
                    {
                        if (playfield[x, y] != -1)
                        {
                            // A lifted gem restarts from its cell's board-local pixel position
                            // with zero fall speed and the frame before its stored lastFrame.
                            // Update writes it back into playfield when it lands.
                            addPuyo(false, playfield[x, y], new Vector2(x * 25, (11 - y) * 25), a_ficha, false, lastFrame[x, y]-1);
                            playfield[x, y] = -1;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Counts gems in puyoList that are still falling; landed pool entries are not counted.
        /// </summary>
        private int getActivePuyoCount()
        {
            int puyos = 0;
            foreach (Puyo p in puyoList)
            {
                if (!p.Landed)
                    puyos++;
            }
            return puyos;
        }

        /// <summary>
        /// Reuses the first landed Puyo in puyoList instead of allocating, resetting its frame,
        /// color, position and animation. keepSpeed starts it at a fall speed of 10 instead of 0. A
        /// new Puyo is appended only when no landed one is free.
        /// </summary>
        private void addPuyo(bool isDinos, int col, Vector2 pos, Animation anim, bool keepSpeed, int fram)
        {
            foreach (Puyo p in puyoList)
            {
                if (p.Landed)
                {
                    p.Landed = false;
                    p.Frame = fram;
                    p.color_type = col;
                    p.Position = pos;
                    p.Anim = anim;
                    if (!keepSpeed)
                        p.velocity.Y = 0;
                    else
                        p.velocity.Y = 10.0f;
                    return;
                }
            }
            puyoList.Add(new Puyo(isDinos, col, pos, anim, keepSpeed, fram));
        }

        /// <summary>
        /// Second-grid version of removeCombos. Gems it lifts are always new Puyo objects appended
        /// to P2puyoList, which Update removes again once they land.
        /// </summary>
        public void removeCombosP2()
        {
            P2cascades++;
            if (P2cascades > Score.maxCascades)
                Score.maxCascades = P2cascades;
            if (P2cascades > 1)
            {
                ActorManager.messages.Add(new TempMessage("Cascade of " + P2cascades, 3000));
                MusicManager.Play(0);
            }
            if (P2cascades > 2)
            {
                if (!Score.Achievement[3])
                {
                    Score.Achievement[3] = true;
                    QuabeNix.Game1.screenManager.unlockedThings.Add(new newAchievementScreen(3));
                }
                MusicManager.Play(0);
            }
            if (P2cascades > 3)
                MusicManager.Play(0);
            if (P2cascades > 4)
                MusicManager.Play(0);

            bool nextCombo = false;
            for (int x = 0; x < SCREEN.PLAYFIELD_WIDTH; x++)
            {
                for (int y = 0; y < SCREEN.PLAYFIELD_HEIGHT; y++)
                {
                    if (P2confirmedPosition[x, y])
                    {
                        if (P2playfield[x, y] != -1)
                            explosion(
                                new Vector2(25 * x + 12, (12 - y) * 25 - 12) + P2puyoOffset, 1, 3,
                                (P2playfield[x, y] < COLORS.DINO_COLORLIST.Length) ? COLORS.DINO_COLORLIST[P2playfield[x, y]] : Color.White);
                        P2playfield[x, y] = -1;
                        nextCombo = true;
                    }
                    else if (nextCombo)
                    {
                        if (P2playfield[x, y] != -1)
                        {
                            P2puyoList.Add(new Puyo(true, P2playfield[x, y], new Vector2(x * 25, (11 - y) * 25), a_ficha, false, P2lastFrame[x, y] - 1));
                            P2playfield[x, y] = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursive flood fill over the four neighbours that counts cells of type or MULTI, with
        /// the bounds fixed at columns 0..5 and rows 0..11. The start cell is not marked, so a
        /// neighbour's recursion counts it on the way back: a lone cell returns 0, and any group of
        /// two or more returns its size (a pair gives 2, an L of three gives 3).
        /// </summary>
        public int checkSurroundingGems(int x, int y, int type)
        {
            int count = 0;

            if (x > 0)
            {
                if (!checkedPosition[x - 1, y])
                {
                    // Only checkedPosition is consulted, not confirmedPosition. A MULTI cell
                    // therefore bridges same-color cells on either side of it, and a MULTI already
                    // queued for one group can still count toward a group of another color.
                    if (playfield[x - 1, y] == type || playfield[x - 1, y] == COLORS.MULTI)
                    {
                        count++;
                        checkedPosition[x - 1, y] = true;
                        count += checkSurroundingGems(x - 1, y, type);
                    }
                }
            }

            if (x < 5)
            {
                if (!checkedPosition[x + 1, y])
                {
                    if (playfield[x + 1, y] == type || playfield[x + 1, y] == COLORS.MULTI)
                    {
                        count++;
                        checkedPosition[x + 1, y] = true;
                        count += checkSurroundingGems(x + 1, y, type);
                    }
                }
            }

            if (y > 0)
            {
                if (!checkedPosition[x, y - 1])
                {
                    if (playfield[x, y - 1] == type || playfield[x, y - 1] == COLORS.MULTI)
                    {
                        count++;
                        checkedPosition[x, y - 1] = true;
                        count += checkSurroundingGems(x, y - 1, type);
                    }
                }
            }

            if (y < 11)
            {
                if (!checkedPosition[x, y + 1])
                {
                    if (playfield[x, y + 1] == type || playfield[x, y + 1] == COLORS.MULTI)
                    {
                        count++;
                        checkedPosition[x, y + 1] = true;
                        count += checkSurroundingGems(x, y + 1, type);
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Same flood fill over the second grid, using P2checkedPosition for its marks.
        /// </summary>
        public int checkSurroundingGemsP2(int x, int y, int type)
        {
            int count = 0;

            if (x > 0)
            {
                if (!P2checkedPosition[x - 1, y])
                {
                    if (P2playfield[x - 1, y] == type || P2playfield[x - 1, y] == COLORS.MULTI)
                    {
                        count++;
                        P2checkedPosition[x - 1, y] = true;
                        count += checkSurroundingGemsP2(x - 1, y, type);
                    }
                }
            }

            if (x < 5)
            {
                if (!P2checkedPosition[x + 1, y])
                {
                    if (P2playfield[x + 1, y] == type || P2playfield[x + 1, y] == COLORS.MULTI)
                    {
                        count++;
                        P2checkedPosition[x + 1, y] = true;
                        count += checkSurroundingGemsP2(x + 1, y, type);
                    }
                }
            }

            if (y > 0)
            {
                if (!P2checkedPosition[x, y - 1])
                {
                    if (P2playfield[x, y - 1] == type || P2playfield[x, y - 1] == COLORS.MULTI)
                    {
                        count++;
                        P2checkedPosition[x, y - 1] = true;
                        count += checkSurroundingGemsP2(x, y - 1, type);
                    }
                }
            }

            if (y < 11)
            {
                if (!P2checkedPosition[x, y + 1])
                {
                    if (P2playfield[x, y + 1] == type || P2playfield[x, y + 1] == COLORS.MULTI)
                    {
                        count++;
                        P2checkedPosition[x, y + 1] = true;
                        count += checkSurroundingGemsP2(x, y + 1, type);
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Hands amount debris particles from the static rockPieces pool to a burst at position,
        /// each with a random direction, speed force, and random starting frame.
        /// </summary>
        private void explosion(Vector2 position, float force, int amount, Color color)
        {
            bool found = true;
            for (int i = 0; i < amount; i++)
            {
                foreach (Particle p in rockPieces)
                {
                    if (p.IsIdle)
                    {
                        p.Position = position;

                        // Game1.NextRandom() is scaled by 2π and shifted by −π to give a rotation
                        // about Z. The unit X vector turned by that rotation, times force, becomes
                        // the particle's velocity.
                        Matrix rotation = Matrix.CreateRotationZ((float)(Game1.NextRandom() * 2 * Math.PI - Math.PI));
                        p.velocity = Vector2.Transform(Vector2.UnitX, rotation);
                        p.velocity *= force;

                        p.Frame = Game1.NextRandom(a_rockAnim.count);
                        found = false;
                        p.Anim = a_rockAnim;
                        p.color = color;
                        p.IsIdle = false;
                        break;
                    }
                }
                // found starts true and is cleared by the first reuse. If it is still true after a
                // pass over the pool, one Particle is added and the whole request is retried
                // through recursion.
                if (found)
                {
                    rockPieces.Add(new Particle());
                    explosion(position, force, amount, color);
                }
            }
        }

        /// <summary>
        /// Moves the preview into the live pair, then rolls two new preview gems from humansToUse.
        /// Each preview gem is then upgraded to a special gem by its own separate roll.
        /// </summary>
        public void chooseNextBalls()
        {
            pair.Reset(nextPairLeft, nextPairRight);

            nextPairLeft = humansToUse[Game1.NextRandom(humansToUse.Count)];
            nextPairRight = humansToUse[Game1.NextRandom(humansToUse.Count)];

            int Power;
            // A Power of 1 or less gives FLASH if it is unlocked; failing that, 4 or less gives
            // MULTI if unlocked; failing that, 5 or less gives BOMB if unlocked. A locked gem lets
            // the roll fall through, so with only BOMB unlocked a Power of 1 still gives BOMB.
            Power = Game1.NextRandom(200);
            if (Power <= 1 && Score.unlockedGems[1])
                nextPairLeft = COLORS.FLASH;
            else
                if (Power <= 4 && Score.unlockedGems[0])
                    nextPairLeft = COLORS.MULTI;
                else
                    if (Power <= 5 && Score.unlockedGems[2])
                        nextPairLeft = COLORS.BOMB;

            Power = Game1.NextRandom(200);
            if (Power <= 1 && Score.unlockedGems[1])
                nextPairRight = COLORS.FLASH;
            else
                if (Power <= 4 && Score.unlockedGems[0])
                    nextPairRight = COLORS.MULTI;
                else
                    if (Power <= 5 && Score.unlockedGems[2])
                        nextPairRight = COLORS.BOMB;
        }

        /// <summary>
        /// Second-grid version of chooseNextBalls, drawing from dinosToUse with the same unlock and
        /// roll rules.
        /// </summary>
        public void chooseNextBallsP2()
        {
            P2pair.Reset(P2nextPairLeft, P2nextPairRight);

            P2nextPairLeft = dinosToUse[Game1.NextRandom(dinosToUse.Count)];
            P2nextPairRight = dinosToUse[Game1.NextRandom(dinosToUse.Count)];

            int Power;
            Power = Game1.NextRandom(200);
            if (Power <= 1 && Score.unlockedGems[1])
                P2nextPairLeft = COLORS.FLASH;
            else
                if (Power <= 4 && Score.unlockedGems[0])
                    P2nextPairLeft = COLORS.MULTI;
                else
                    if (Power <= 5 && Score.unlockedGems[2])
                        P2nextPairLeft = COLORS.BOMB;

            Power = Game1.NextRandom(200);
            if (Power <= 1 && Score.unlockedGems[1])
                P2nextPairRight = COLORS.FLASH;
            else
                if (Power <= 4 && Score.unlockedGems[0])
                    P2nextPairRight = COLORS.MULTI;
                else
                    if (Power <= 5 && Score.unlockedGems[2])
                        P2nextPairRight = COLORS.BOMB;
        }

        /// <summary>
        /// Idles every actor pool, empties player one's grid, and resets the pair, speedMod and sky
        /// state. It also puts the board back to READY so the next Update deals a fresh pair. The
        /// second grid is left as it is.
        /// </summary>
        public void clearAll()
        {
            foreach (Dino d in ActorManager.enemies)
            {
                d.IsIdle = true;
            }
            foreach (Human h in ActorManager.units)
            {
                h.IsIdle = true;
            }
            foreach (Particle p in ActorManager.particles)
            {
                p.IsIdle = true;
            }
            foreach (Carcass c in ActorManager.carcases)
            {
                c.IsIdle = true;
            }
            speedMod = 0;
            //clear board
            for (int i = 0; i < SCREEN.PLAYFIELD_WIDTH; i++)
            {
                for (int j = 0; j < SCREEN.PLAYFIELD_HEIGHT; j++)
                {
                    playfield[i, j] = -1;
                }
            }
            pair.reset();
            dark_factor = 255;
            skyState = 0;
            boardState = BOARD.STATE_READY_FOR_NEW_PAIR;
        }

        /// <summary>
        /// Static debris pool grown by explosion on demand; UnloadContent empties it.
        /// </summary>
        private static List<Particle> rockPieces = new List<Particle>();

        /// <summary>
        /// Each frame: advance the timers and effects, apply lane crossings to the life totals,
        /// settle a win or loss, tick the clock, spawn AI units, then run each active grid's state
        /// machine and its falling gems.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            waterPos++;
            // Keeps the water offset within twice the screen width, so drawBackground's four
            // copies keep the strip covered.
            if (waterPos > 2 * SCREEN.WIDTH)
                waterPos -= 2 * SCREEN.WIDTH;
            this.animTimer += gameTime.ElapsedGameTime.Milliseconds;
            foreach (Particle p in rockPieces)
                if (!p.IsIdle)
                    p.update(gameTime.ElapsedGameTime.Milliseconds);
            m_timer += gameTime.ElapsedGameTime.Milliseconds / 10;
            Board.update(gameTime.ElapsedGameTime.Milliseconds);
            P2Board.update(gameTime.ElapsedGameTime.Milliseconds);
            foreach (hit h in hitsMarks)
            {
                if (!h.IsIdle)
                    h.update(gameTime.ElapsedGameTime.Milliseconds);
            }

            // ActorManager moves and resolves all actors before the crossing checks below read
            // their positions.
            ActorManager.updateActors(gameTime.ElapsedGameTime.Milliseconds);

            foreach (Dino d in ActorManager.enemies)
            {
                if (!d.IsIdle)
                {
                    if (PLAY_AS_DINOS)
                    {
                        // In the dino campaign, a dino damages playerLife only once it is fully
                        // past the left edge, meaning X is below minus half its sprite width.
                        if (d.Position.X < -d.Anim.getModuleWidth() / 2)
                        {
                            d.IsIdle = true;
                            Score.playerLife -= d.damage;
                        }
                    }
                    else
                    {
                        // Otherwise X 175 is the line where a dino damages the player. Board one
                        // shakes only when the screen has a ControllingPlayer.
                        if (d.Position.X < 175)
                        {
                            d.IsIdle = true;
                            Score.playerLife -= d.damage;
                            if (ControllingPlayer != null)
                            {
                                Board.startShake(1000, 5);
                            }
                        }
                    }

                    // On level types 6 and 2, dinos that are not attacking and are in state 0 get
                    // one extra velocity step this frame, except the listed types.
                    if (currentLevelType == 6 || currentLevelType == 2)
                    {
                        if (!d.attacking && d.state == 0)
                            if (d.type != 12 && d.type != 7 && d.type != 5 && d.type != 10 && d.type != 16 && d.type != 19 && d.type != 18)
                            {
                                d.Position += d.velocity;
                            }
                    }

                }
            }

            foreach (Human h in ActorManager.units)
            {
                if (!h.IsIdle)
                {
                    // Humans count against dinoLife once they pass the right edge plus their
                    // sprite width: 800 in versus or dino play, 640 otherwise. Types 17 and 11
                    // leave without dealing damage.
                    if (h.Position.X > (PLAY_AS_DINOS || VS ? 800 : 640) + h.Anim.getModuleWidth())
                    {
                        if (h.type != 17 && h.type != 11) Score.dinoLife -= h.damage;
                        if (PLAY_AS_DINOS)
                        {
                            P2Board.startShake(1000, 5);
                        }
                        if (VS)
                        {
                            P2Board.startShake(1000, 5);
                        }
                        h.IsIdle = true;
                    }
                }
                if (currentLevelType == 6 || currentLevelType == 2)
                {
                    if (!h.attacking && h.state == 0)
                        if (h.type != 9 && h.type != 22 && h.type != 20 && h.type != 5 && h.type != 19 && h.type != 12 && h.type != 15)
                        {
                            h.Position += h.velocity;
                        }
                }
            }

            // puyoFrame wraps at a_bomb.count times a_ficha.count. That bound is a multiple of
            // both counts, so puyoFrame modulo either one cycles without a jump at the wrap.
            if (a_bomb != null && animTimer > a_bomb.speed)
            {
                puyoFrame++;
                animTimer = 0;
            }
            if (a_bomb != null && a_ficha != null && puyoFrame >= a_bomb.count * a_ficha.count)
                puyoFrame = 0;

            // A loss shows the debriefing screen; a win also applies unlocks. Either way the
            // screen exits and every actor is cleared.
            switch (checkWinLooseCondition())
            {
                case -1:
                    {
                        this.ScreenManager.AddScreen(new debriefingScreen(false),
                            ControllingPlayer);
                        ExitScreen();
                        ActorManager.clearAll();
                    }
                    break;
                case 1:
                    {
                        // Real levels 29 and 59 end with the congratulation screen instead of the
                        // debriefing screen.
                        if (Score.getRealLevel() != 29 && Score.getRealLevel() != 59)
                            this.ScreenManager.AddScreen(new debriefingScreen(true),
                            ControllingPlayer);
                        else
                            this.ScreenManager.AddScreen(new congratulationScreen(),
                            ControllingPlayer);
                        // On odd real levels, while colors remain, one more color is unlocked and
                        // its art loaded. For example, winning real level 5 with maxColors 6
                        // raises it to 7, loads type 6 and queues a newUnitScreen.
                        if (Score.maxColors < TEXT.HUMAN_DESCRIP.Length)
                        {
                            if (Score.getRealLevel() % 2 == 1)
                            {
                                Score.maxColors++;
                                loadUnit(Score.maxColors - 1);
                                loadDino(Score.maxColors - 1);
                                this.ScreenManager.unlockedThings.Add(new newUnitScreen(Score.maxColors - 1));
                            }
                        }
                        // Special gems unlock at real levels 7, 14 and 21, setting unlockedGems 0,
                        // 1 and 2 and queueing a newGemScreen for each.
                        if (Score.getRealLevel() == 7)
                        {
                            Score.unlockedGems[0] = true;
                            this.ScreenManager.unlockedThings.Add(new newGemScreen(this, 0));
                        }
                        if (Score.getRealLevel() == 14)
                        {
                            Score.unlockedGems[1] = true;
                            this.ScreenManager.unlockedThings.Add(new newGemScreen(this, 1));
                        }
                        if (Score.getRealLevel() == 21)
                        {
                            Score.unlockedGems[2] = true;
                            this.ScreenManager.unlockedThings.Add(new newGemScreen(this, 2));
                        }
                        ExitScreen();
                        ActorManager.clearAll();
                    }
                    break;
                case 0:
                    break;
            }

            // speedMod grows by 1 per 500 seconds of play: after 300000 ms it is 0.6, which makes
            // the pair fall at 1.6 and the spawn timer run at 1.06 times real time.
            speedMod += gameTime.ElapsedGameTime.Milliseconds / 500000.0f;

            // Timed level types 9 and 10 count the clock down; all others count it up.
            if (LevelManager.level[Score.level] == 9 || LevelManager.level[Score.level] == 10)
                Score.time -= gameTime.ElapsedGameTime.Milliseconds;
            else
                Score.time += gameTime.ElapsedGameTime.Milliseconds;

            // Single-player human games spawn AI dinos on every level type except 0 and 1; the
            // dino campaign spawns AI humans instead.
            if (!VS && !PLAY_AS_DINOS)
            {
                if (LevelManager.level[Score.getRealLevel()] != 0 && LevelManager.level[Score.getRealLevel()] != 1)
                    spawnDino(gameTime.ElapsedGameTime.Milliseconds);
            }
            if (PLAY_AS_DINOS)
            {
                spawnHuman(gameTime.ElapsedGameTime.Milliseconds);
            }

            // Player one's grid runs whenever the player is not on the dino side, which includes
            // versus.
            if (!PLAY_AS_DINOS || VS)
            {
                switch (boardState)
                {
                    case BOARD.STATE_READY_FOR_NEW_PAIR:
                        chooseNextBalls();
                        boardState = BOARD.STATE_GEMS_DROPPING;
                        break;
                    // The board stays in GEMS_DROPPING until the pair is idle and no Puyo is still
                    // falling. The getActivePuyoCount check also covers an empty list, where the
                    // foreach never sets NEEDS_CHECK.
                    case BOARD.STATE_GEMS_DROPPING:
                        if (pair.IsIdle)
                        {
                            foreach (Puyo p in puyoList)
                            {
                                if (!p.Landed)
                                {
                                    boardState = BOARD.STATE_GEMS_DROPPING;
                                    break;
                                }
                                else
                                {
                                    boardState = BOARD.STATE_NEEDS_CHECK;
                                }
                            }
                            if (getActivePuyoCount() == 0)
                                boardState = BOARD.STATE_NEEDS_CHECK;
                        }
                        break;
                    // A successful check goes back to GEMS_DROPPING, because removeCombos has just
                    // released gems that must land before the next check. cascades resets only
                    // when a check finds nothing.
                    case BOARD.STATE_NEEDS_CHECK:
                        if (!checkForCombos())
                        {
                            boardState = BOARD.STATE_READY_FOR_NEW_PAIR;
                            cascades = 0;
                        }
                        else
                            boardState = BOARD.STATE_GEMS_DROPPING;
                        break;
                }

                pair.update(gameTime.ElapsedGameTime.Milliseconds);

                if (!pair.IsIdle)
                {
                    // The pair lands when either half's bottom (Y + 25) passes the top of its
                    // column's stack. A column holding 2 gems has its top at 25 * (11 - 2) = 225.
                    // Both halves then become falling Puyos at full speed.
                    if (pair.Position.Y + 25 > 25 * (11 - getHeightofColum((int)((pair.Position.X + 5) / 25)))
                        || pair.Position.Y + 25 + pair.rightOffset.Y > 25 * (11 - getHeightofColum((int)((pair.Position.X + pair.rightOffset.X + 5) / 25))))
                    {
                        pair.IsIdle = true;
                        addPuyo(false, pair.Left, pair.Position, a_ficha, true, (puyoFrame % a_ficha.count));
                        addPuyo(false, pair.Right, pair.Position + pair.rightOffset, a_ficha, true, (puyoFrame % a_ficha.count));
                    }
                }

                bool nextCombo = false;

                foreach (Puyo p in puyoList)
                {
                    // A falling gem lands when it passes Y 275, the top of row 0, or the top of
                    // its column's stack. It then takes the column's first empty row as its row.
                    if (!p.Landed && (p.Position.Y > 275 || p.Position.Y > 25 * (11 - getHeightofColum((int)(p.Position.X / 25)))))
                    {
                        int x = (int)(p.Position.X / 25), y = getHeightofColum((int)(p.Position.X / 25));
                        p.Landed = true;
                        MusicManager.Play(1);

                        switch (p.color_type)
                        {
                            // A landing FLASH removes every gem on the grid whose color matches
                            // the gem just below it. In an empty column it only makes a burst, and
                            // the flash itself is never stored in the grid.
                            case COLORS.FLASH:
                                if (y > 0)
                                {
                                    removeColor(playfield[x, y - 1]);
                                    nextCombo = true;
                                }
                                else
                                    ActorManager.explosion(p.Position, -Vector2.UnitY * 5f, 5);
                                break;
                            // A landing BOMB queues the 3x3 block around its landing cell and is
                            // not stored in the grid either.
                            case COLORS.BOMB:
                                bombExplode(x, y);
                                nextCombo = true;
                                break;
                            default:
                                playfield[x, y] = p.color_type;
                                lastFrame[x, y] = p.Frame % a_ficha.count;
                                break;
                        }
                    }
                    // Only gems still falling are moved; landed ones wait in the pool until
                    // addPuyo reuses them.
                    if (!p.Landed)
                        p.update(gameTime.ElapsedGameTime.Milliseconds);
                }
                // Flash and bomb landings queue cells directly, so removeCombos runs here without
                // a combo check. The gems it lifts land again through the same state machine.
                if (nextCombo)
                    removeCombos();

            }
            // The second grid runs in versus or the dino campaign, with the same three states as
            // grid one.
            if (VS || PLAY_AS_DINOS)
            {
                switch (P2boardState)
                {
                    case BOARD.STATE_READY_FOR_NEW_PAIR:
                        chooseNextBallsP2();
                        P2boardState = BOARD.STATE_GEMS_DROPPING;
                        break;
                    case BOARD.STATE_GEMS_DROPPING:

                        if (P2pair.IsIdle)
                        {
                            foreach (Puyo p in P2puyoList)
                            {
                                if (!p.Landed)
                                {
                                    P2boardState = BOARD.STATE_GEMS_DROPPING;
                                    break;
                                }
                                else
                                {
                                    P2boardState = BOARD.STATE_NEEDS_CHECK;
                                }
                            }
                            // An empty P2puyoList means every landed gem has already been removed
                            // from it, so the board moves on to NEEDS_CHECK.
                            if (P2puyoList.Count == 0)
                                P2boardState = BOARD.STATE_NEEDS_CHECK;
                        }
                        break;
                    case BOARD.STATE_NEEDS_CHECK:
                        if (!checkForCombosP2())
                        {
                            P2boardState = BOARD.STATE_READY_FOR_NEW_PAIR;
                            P2cascades = 0;
                        }
                        else
                            P2boardState = BOARD.STATE_GEMS_DROPPING;
                        break;
                }

                // The P2 pair is only updated while active. It lands when either half's Y passes
                // the top of its column's stack, and its halves are always added as new Puyos.
                if (!P2pair.IsIdle)
                {
                    P2pair.update(gameTime.ElapsedGameTime.Milliseconds);
                    if (P2pair.Position.Y > 25 * (11 - getHeightofColumP2((int)(P2pair.Position.X / 25)))
                        || P2pair.Position.Y + P2pair.rightOffset.Y > 25 * (11 - getHeightofColumP2((int)((P2pair.Position.X + P2pair.rightOffset.X + 1) / 25))))
                    {
                        P2pair.IsIdle = true;
                        P2puyoList.Add(new Puyo(true, P2pair.Left, P2pair.Position, a_ficha, true, (puyoFrame % a_ficha.count)));
                        P2puyoList.Add(new Puyo(true, P2pair.Right, P2pair.Position + P2pair.rightOffset, a_ficha, true, (puyoFrame % a_ficha.count)));
                    }
                }

                bool nextCombo = false;

                foreach (Puyo p in P2puyoList)
                {
                    // Unlike grid one, each P2 gem is updated before its landing test. Its row
                    // comes from its own Y rather than the column height: Y 225 gives row 11 - 9 =
                    // 2.
                    p.update(gameTime.ElapsedGameTime.Milliseconds);
                    if (!p.Landed && (p.Position.Y > 275 || p.Position.Y > 25 * (11 - getHeightofColumP2((int)(p.Position.X / 25)))))
                    {
                        int x = (int)p.Position.X / 25, y = 11 - (int)p.Position.Y / 25;
                        p.Landed = true;
                        MusicManager.Play(1);

                        switch (p.color_type)
                        {
                            case COLORS.FLASH:
                                if (y > 0)
                                {
                                    removeColorP2(P2playfield[x, y - 1]);
                                    nextCombo = true;
                                }
                                else
                                    ActorManager.explosion(p.Position, -Vector2.UnitY * 5f, 5);
                                break;
                            case COLORS.BOMB:
                                bombExplodeP2(x, y);
                                nextCombo = true;
                                break;
                            default:
                                P2playfield[x, y] = p.color_type;
                                P2lastFrame[x, y] = p.Frame % a_ficha.count;
                                break;
                        }
                        // Landed gems are collected here and removed after the loop, so the list
                        // is not changed while the foreach is enumerating it.
                        P2puyosToRemove.Add(p);
                    }
                }

                if (nextCombo)
                    removeCombosP2();
                foreach (Puyo p in P2puyosToRemove)
                {
                    P2puyoList.Remove(p);
                }
                P2puyosToRemove.Clear();
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Returns the first empty row counting from the bottom, which is the stack height when the
        /// column has no gaps. With rows 0 and 1 filled it returns 2; a full column returns
        /// SCREEN.PLAYFIELD_HEIGHT.
        /// </summary>
        public int getHeightofColum(int column)
        {
            for (int i = 0; i < SCREEN.PLAYFIELD_HEIGHT; i++)
            {
                if (playfield[column, i] == -1)
                    return i;
            }
            return SCREEN.PLAYFIELD_HEIGHT;
        }

        /// <summary>
        /// Second-grid version of getHeightofColum.
        /// </summary>
        public int getHeightofColumP2(int column)
        {
            for (int i = 0; i < SCREEN.PLAYFIELD_HEIGHT; i++)
            {
                if (P2playfield[column, i] == -1)
                    return i;
            }
            return SCREEN.PLAYFIELD_HEIGHT;
        }

        /// <summary>
        /// Adds frame time scaled by speedMod to the spawn timer. Once the timer passes
        /// SPAWN.DELAY, it picks a weighted random dino type and a lane that suits it, spawns the
        /// dino at power 1 on the right edge, and resets the timer.
        /// </summary>
        public virtual void spawnDino(int time)
        {
            dinoSpawnTimer += (int)(time * (speedMod / 10f + 1f));
            if (dinoSpawnTimer > SPAWN.DELAY)
            {
                // maxType is the highest type allowed by both the unlocked colors and the dino art
                // slots.
                int maxType = Math.Min(Score.maxColors, a_dattack.Count()) - 1;
                // Weighted pick: with break points 3, 4 and 5 the running sums are 3, 5 and 6, so
                // a roll of 2 gives type 0, a roll of 4 gives type 1, and anything from 5 up falls
                // through to maxType.
                int roll = Game1.NextRandom(getSummedProbabilities(maxType) - 1);
                int type = maxType;
                for (int i = 0; i < maxType; i++)
                {
                    if (roll < getSummedProbabilities(i))
                    {
                        type = i;
                        break;
                    }
                }
                int lane = getValidDinoSpawnPoint(type, 0);
                if (type < a_dwalk.Count() && a_dwalk[type] == null)
                    loadDino(type);
                // getValidDinoSpawnPoint returns -1 when its tries run out. spawnDino then calls
                // itself with the same time, and because dinoSpawnTimer is still above the delay
                // it picks a new type and lane straight away.
                if (lane > 0)
                    ActorManager.addDino(type, new Vector2(getSpawnPositionX(lane), lane), a_dwalk[type], a_dattack[type], 1);
                else
                {
                    spawnDino(time);
                }
                dinoSpawnTimer = 0;
            }
        }

        /// <summary>
        /// Mirror of spawnDino for the dino campaign. It uses human weights and terrain, and humans
        /// enter at X 0 on the chosen lane.
        /// </summary>
        public virtual void spawnHuman(int time)
        {
            dinoSpawnTimer += (int)(time * (speedMod / 10f + 1f));
            if (dinoSpawnTimer > SPAWN.DELAY)
            {
                int maxType = Math.Min(Score.maxColors, a_dattack.Count()) - 1;
                int roll = Game1.NextRandom(getSummedHumanProbabilities(maxType) - 1);
                int type = maxType;
                for (int i = 0; i < maxType; i++)
                {
                    if (roll < getSummedHumanProbabilities(i))
                    {
                        type = i;
                        break;
                    }
                }
                int lane = getValidHumanSpawnPoint(type, 0);
                if (type < a_hwalk.Count() && a_hwalk[type] == null)
                    loadUnit(type);
                if (lane > 0)
                    ActorManager.addUnit(type, new Vector2(0, lane), a_hwalk[type], a_hattack[type], 1);
                else
                {
                    spawnHuman(time);
                }
                dinoSpawnTimer = 0;
            }
        }

        /// <summary>
        /// Every lane gets SCREEN.WIDTH as its entry X.
        /// </summary>
        protected int getSpawnPositionX(int Y)
        {
            return SCREEN.WIDTH;
        }

        /// <summary>
        /// Picks a random lane at 330 minus a multiple of 45 and accepts it when its terrain
        /// matches the dino's or the dino works on both. It tries up to 11 times (iterations 0
        /// through 10) and then returns -1.
        /// </summary>
        public int getValidDinoSpawnPoint(int dinoType, int iterations)
        {
            if (iterations > 10)
                return -1;
            else
            {
                int lane = 330 - 45 * Game1.NextRandom(5);
                if (ActorManager.getLaneTerrain(lane) == STATS.DINO_TERRAIN[dinoType] || STATS.DINO_TERRAIN[dinoType] == LANE_TYPE.BOTH)
                    return lane;
                else
                    return getValidDinoSpawnPoint(dinoType, iterations + 1);
            }
        }

        /// <summary>
        /// Human version of the lane search, checking STATS.UNIT_TERRAIN with the same retry limit.
        /// </summary>
        public int getValidHumanSpawnPoint(int humanType, int iterations)
        {
            if (iterations > 10)
                return -1;
            else
            {
                int lane = 330 - 45 * Game1.NextRandom(5);
                if (ActorManager.getLaneTerrain(lane) == STATS.UNIT_TERRAIN[humanType] || STATS.UNIT_TERRAIN[humanType] == LANE_TYPE.BOTH)
                    return lane;
                else
                    return getValidHumanSpawnPoint(humanType, iterations + 1);
            }
        }

        /// <summary>
        /// Running weight of dino types 0 through maxDino, where each type weighs 6 minus its break
        /// point, so types with lower break points come up more often.
        /// </summary>
        public int getSummedProbabilities(int maxDino)
        {
            int sum = 0;
            for (int i = 0; i <= maxDino; i++)
            {
                sum += 6 - COLORS.DINO_COLOR_BREAK_POINT[i];
            }
            return sum;
        }

        /// <summary>
        /// Human version of the running weight, using COLOR_BREAK_POINT.
        /// </summary>
        public int getSummedHumanProbabilities(int MaxHuman)
        {
            int sum = 0;
            for (int i = 0; i <= MaxHuman; i++)
            {
                sum += 6 - COLORS.COLOR_BREAK_POINT[i];
            }
            return sum;
        }

        /// <summary>
        /// Space opens the in-game menu. Up and Down move the active side's lane marker; A, D, W
        /// and S steer the falling pair.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input.IsNewKeyPress(Keys.Space))
            {
                this.ScreenManager.AddScreen(new IGMenuScreen(this), ControllingPlayer);
            }

            if (input.IsNewKeyPress(Keys.Up))
            {
                if (PLAY_AS_DINOS)
                {
                    // In the dino campaign the arrows move P2spawnPoint instead, within the same
                    // 150 to 330 range.
                    if (P2spawnPoint.Y > 180) P2spawnPoint.Y -= 45;
                }
                else
                {
                    if (spawnPoint.Y > 180) spawnPoint.Y -= 45;
                }
            }
            if (input.IsNewKeyPress(Keys.Down))
            {
                if (PLAY_AS_DINOS)
                {
                    if (P2spawnPoint.Y < 315) P2spawnPoint.Y += 45;
                }
                else
                {
                    if (spawnPoint.Y < 315) spawnPoint.Y += 45;
                }
            }
            if (input.IsNewKeyPress(Keys.A))
            {
                if (PLAY_AS_DINOS)
                {
                    // A moves the pair one column left only if both halves stay at column 1 or
                    // beyond and the cells to their left, in the row each half is entering, are
                    // empty.
                    if (!P2pair.IsIdle && P2pair.Position.X >= 25 &&
                        P2pair.Position.X + P2pair.rightOffset.X >= 25 &&
                        P2playfield[(int)(P2pair.Position.X / 25) - 1, 10 - (int)P2pair.Position.Y / 25] == -1 &&
                        P2playfield[(int)((P2pair.Position.X + P2pair.rightOffset.X) / 25) - 1, 10 - (int)(P2pair.Position.Y + P2pair.rightOffset.Y) / 25] == -1)
                    {
                        P2pair.Position -= new Vector2(25, 0);
                        MusicManager.Play(2); //slide sound
                    }
                }
                else
                {
                    if (!pair.IsIdle && pair.Position.X >= 25 &&
                        pair.Position.X + pair.rightOffset.X >= 25 &&
                        playfield[(int)(pair.Position.X / 25) - 1, 10 - (int)pair.Position.Y / 25] == -1 &&
                        playfield[(int)((pair.Position.X + pair.rightOffset.X) / 25) - 1, 10 - (int)(pair.Position.Y + pair.rightOffset.Y) / 25] == -1)
                    {
                        pair.Position -= new Vector2(25, 0);
                        MusicManager.Play(2); //slide sound
                    }
                }
            }
            if (input.IsNewKeyPress(Keys.D))
            {
                if (PLAY_AS_DINOS)
                {
                    // D moves right only while both halves sit left of X 125, which is column 5,
                    // and the cells to their right are empty.
                    if (!P2pair.IsIdle && P2pair.Position.X < 125 &&
                        P2pair.Position.X + P2pair.rightOffset.X < 125 &&
                        P2playfield[(int)(P2pair.Position.X / 25) + 1, 10 - (int)P2pair.Position.Y / 25] == -1 &&
                        P2playfield[(int)((P2pair.Position.X + P2pair.rightOffset.X) / 25) + 1, 10 - (int)(P2pair.Position.Y + P2pair.rightOffset.Y) / 25] == -1)
                    {
                        P2pair.Position += new Vector2(25, 0);
                        MusicManager.Play(2); //slide sound
                    }
                }
                else
                {
                    if (!pair.IsIdle && pair.Position.X < 125 &&
                        pair.Position.X + pair.rightOffset.X < 125 &&
                        playfield[(int)(pair.Position.X / 25) + 1, 10 - (int)pair.Position.Y / 25] == -1 &&
                        playfield[(int)((pair.Position.X + pair.rightOffset.X) / 25) + 1, 10 - (int)(pair.Position.Y + pair.rightOffset.Y) / 25] == -1)
                    {
                        pair.Position += new Vector2(25, 0);
                        MusicManager.Play(2); //slide sound
                    }
                }
            }
            if (input.IsNewKeyPress(Keys.W))
            {
                // W rotates player one's pair. Any index error from probing outside the grid lands
                // in the empty catch, which cancels the rotation.
                try
                {
                    Vector2 pos = pair.Position;
                    // Rotating rightOffset by π/2 about Z turns (25, 0) into about (0, 25). The
                    // tiny X left by float rounding is snapped to 0 so the column arithmetic stays
                    // exact.
                    Vector2 offset = Vector2.Transform(pair.rightOffset, Matrix.CreateRotationZ((float)(Math.PI / 2.0d)));
                    if (Math.Abs(offset.X) < 0.25) offset.X = 0;
                    // If the rotation swings the partner leftwards and it would leave the grid or
                    // hit a gem, the pair is kicked one column right; the else branch kicks it
                    // left in the mirror case. The move happens only if both target cells are then
                    // free.
                    if ((int)offset.X - (int)pair.rightOffset.X < 0)
                    {
                        if (pos.X + offset.X < 0 || playfield[(int)((pos.X + offset.X) / 25), 11 - (int)((pos.Y + offset.Y) / 25)] != -1)
                            pos.X = pos.X + 25;
                        if (playfield[(int)(pos.X / 25), 10 - (int)(pos.Y / 25)] == -1 && playfield[(int)((pos.X + offset.X) / 25), 10 - (int)((pos.Y + offset.Y) / 25)] == -1)
                        {
                            pair.Position = pos;
                            pair.rightOffset = offset;
                            MusicManager.Play(3); //rotate sound
                        }
                    }
                    else
                    {
                        if (pos.X + offset.X > 125 || playfield[(int)((pos.X + offset.X) / 25), 11 - (int)((pos.Y + offset.Y) / 25)] != -1)
                            pos.X = pos.X - 25;
                        if (playfield[(int)(pos.X / 25), 10 - (int)(pos.Y / 25)] == -1 && playfield[(int)((pos.X + offset.X) / 25), 10 - (int)((pos.Y + offset.Y) / 25)] == -1)
                        {
                            pair.Position = pos;
                            pair.rightOffset = offset;
                            MusicManager.Play(3); //rotate sound
                        }
                    }
                }
                catch { }
            }
            try
            {
                // Holding S speeds the pair up to 5 plus speedMod (3 on the dino side); releasing
                // it returns to 1 plus speedMod.
                if (input.IsKeyPressed(Keys.S))
                { if (PLAY_AS_DINOS) P2pair.speed = 3 + speedMod; else pair.speed = 5 + speedMod; }
                else
                { if (PLAY_AS_DINOS) P2pair.speed = 1 + speedMod; else pair.speed = 1 + speedMod; }
            }
            catch { }
            base.HandleInput(input);
        }

        /// <summary>
        /// Draws the level background inside the caller's begun SpriteBatch. Several cases end the
        /// batch, reset the render target and clear to a flat color, then leave a batch begun, so
        /// the caller's later Draw calls still work.
        /// </summary>
        public static void drawBackground(SpriteBatch spriteBatch)
        {
            switch (currentLevelType)
            {
                case 4:
                    // Level type 4 tints the background grey by dark_factor; at 255 it is drawn
                    // unchanged.
                    spriteBatch.Draw(background, Vector2.Zero, new Color((byte)dark_factor, (byte)dark_factor, (byte)dark_factor));
                    break;
                case 5:
                    spriteBatch.Draw(background, Vector2.Zero, Color.White);
                    // Layer 0 scrolls right by waterPos and layer 1 scrolls left at half that
                    // speed. Four copies spaced one texture width apart run along the bottom edge
                    // at alpha 100 to keep the strip covered as the offset grows.
                    for (int i = 0; i < 2; i++)
                    {
                        spriteBatch.Draw(water[i], new Vector2((i == 1 ? -1 : 1) * waterPos / (i + 1) - water[i].Width * 2, 360 - water[i].Height), new Color((byte)255, (byte)255, (byte)255, (byte)100));
                        spriteBatch.Draw(water[i], new Vector2((i == 1 ? -1 : 1) * waterPos / (i + 1) - water[i].Width, 360 - water[i].Height), new Color((byte)255, (byte)255, (byte)255, (byte)100));
                        spriteBatch.Draw(water[i], new Vector2((i == 1 ? -1 : 1) * waterPos / (i + 1), 360 - water[i].Height), new Color((byte)255, (byte)255, (byte)255, (byte)100));
                        spriteBatch.Draw(water[i], new Vector2((i == 1 ? -1 : 1) * waterPos / (i + 1) + water[i].Width, 360 - water[i].Height), new Color((byte)255, (byte)255, (byte)255, (byte)100));
                    }
                    break;
                case 3:
                    spriteBatch.End();
                    QuabeNix.Game1.screenManager.GraphicsDevice.Clear(Color.LightSkyBlue);
                    QuabeNix.Game1.screenManager.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Begin(
                  SpriteBlendMode.None, SpriteSortMode.Deferred,
                  SaveStateMode.SaveState);
                    spriteBatch.End();
                    QuabeNix.Game1.screenManager.GraphicsDevice.SetRenderTarget(0, null);
                    QuabeNix.Game1.screenManager.GraphicsDevice.Clear(new Color(0x52, 0x23, 0x54));
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                    spriteBatch.Draw(background,
                    Vector2.Zero, Color.White);
                    spriteBatch.End();
                    spriteBatch.Begin(
                                SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred,
                                SaveStateMode.SaveState);
                    break;
                case 7:
                case 8:
                    spriteBatch.End();
                    QuabeNix.Game1.screenManager.GraphicsDevice.Clear(Color.LightSkyBlue);
                    QuabeNix.Game1.screenManager.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Begin(
                  SpriteBlendMode.None, SpriteSortMode.Deferred,
                  SaveStateMode.SaveState);
                    spriteBatch.End();
                    QuabeNix.Game1.screenManager.GraphicsDevice.SetRenderTarget(0, null);
                    QuabeNix.Game1.screenManager.GraphicsDevice.Clear(new Color(0x0f, 0x3a, 0x4d));
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                    spriteBatch.Draw(background,
                    Vector2.Zero, Color.White);
                    spriteBatch.End();
                    spriteBatch.Begin(
                                SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred,
                                SaveStateMode.SaveState);
                    break;
                case 2:
                case 6:
                    QuabeNix.Game1.screenManager.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.End();
                    QuabeNix.Game1.screenManager.GraphicsDevice.Clear(Color.Red);
                    QuabeNix.Game1.screenManager.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                    spriteBatch.End();
                    QuabeNix.Game1.screenManager.GraphicsDevice.SetRenderTarget(0, null);
                    QuabeNix.Game1.screenManager.GraphicsDevice.Clear(new Color(0x0d, 0x16, 0x66));
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                    spriteBatch.Draw(background, Vector2.Zero, Color.White);
                    break;
            }
        }

        /// <summary>
        /// Draws a 30 by 5 green outline centred on position and a fill 28 * life / total wide that
        /// fades from green to red. With 5 of 10 lives the fill is 14 pixels wide and colored (127,
        /// 127, 0).
        /// </summary>
        public static void drawLifeBar(SpriteBatch sb, int life, int total, Vector2 position)
        {
            float per = life / (float)total;
            Drawing.drawRect(sb,
                (int)position.X - 15,
                (int)position.Y,
                30, 5, Color.Green, false);
            Drawing.drawRect(sb,
                (int)position.X - 14,
                (int)position.Y + 1,
                (int)(28 * per), 3,
                new Color((byte)(255 * (1 - per)), (byte)(255 * per), 0), true);
        }

        /// <summary>
        /// Collects live actors, sorts and draws them, then draws the background, lane markers,
        /// actors, hit marks, boards, HUD, messages, pairs, particles, grids, previews and low-life
        /// overlays in that order, in one AlphaBlend batch.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // This game has a blue background. Why? Because!
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Aggregating and sort all the actors
            foreach (Human h in ActorManager.units)
            {
                if (!h.IsIdle)
                {
                    ActorManager.drawActors.Add(h);
                }
            }
            foreach (Enemy d in ActorManager.enemies)
            {
                if (!d.IsIdle)
                    ActorManager.drawActors.Add(d);
            }
            foreach (Carcass c in ActorManager.carcases)
            {
                if (!c.IsIdle)
                    ActorManager.drawActors.Add(c);
            }
            // Sorting with Actor.Compare before drawing sets the order in which overlapping actors
            // are layered.
            ActorManager.InsertionSort<Actor>(ActorManager.drawActors, Actor.Compare);


            ActorManager.Draw(spriteBatch);

            QuabeNix.Game1.screenManager.GraphicsDevice.Clear(Color.LightSkyBlue);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            drawBackground(spriteBatch);

            // Backgrounds
            if (!PLAY_AS_DINOS || VS)
                spriteBatch.Draw(a_spawnPos.texture, spawnPoint + Vector2.UnitY * (a_spawnPos.getModuleHeight() / 2 - 10),
                        a_spawnPos.getCurrentModuleRect(puyoFrame % a_spawnPos.count), Color.White, 0,
                        new Vector2(a_spawnPos.getModuleWidth() / 2, a_spawnPos.getModuleHeight()), 1f, SpriteEffects.None, 0.1f);
            if (VS || PLAY_AS_DINOS)
                spriteBatch.Draw(a_spawnPos.texture, P2spawnPoint + Vector2.UnitY * (a_spawnPos.getModuleHeight() / 2 - 10),
                        a_spawnPos.getCurrentModuleRect(puyoFrame % a_spawnPos.count), Color.White, 0,
                        new Vector2(a_spawnPos.getModuleWidth() / 2, a_spawnPos.getModuleHeight()), 1f, SpriteEffects.None, 0.1f);

            // Draw the cavemen & dinos
            foreach (Actor a in ActorManager.drawActors)
            {
                if (!a.IsIdle)
                {
                    // Per-class drawing is chosen by the actor's ToString text. Medic flips when
                    // moving left and Beipiosaurus when moving right; the four listed classes draw
                    // themselves, and carcasses are shifted down by their offset.
                    switch (a.ToString())
                    {
                        case "QuabeNix.Medic":
                            spriteBatch.Draw(a.Anim.texture, a.Position,
                            a.Anim.getCurrentModuleRect(a.Frame), a.color, 0,
                            new Vector2(a.Anim.getModuleWidth() / 2, a.Anim.getModuleHeight()),
                            1f, (a.velocity.X < 0) ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 0);
                            break;
                        case "QuabeNix.Beipiosaurus":
                            spriteBatch.Draw(a.Anim.texture, a.Position,
                            a.Anim.getCurrentModuleRect(a.Frame), a.color, 0,
                            new Vector2(a.Anim.getModuleWidth() / 2, a.Anim.getModuleHeight()),
                            1f, (a.velocity.X > 0) ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 0);
                            break;
                        case "QuabeNix.Euoplocephalus":
                        case "QuabeNix.Pterodon":
                        case "QuabeNix.Quetzalcoatlus":
                        case "QuabeNix.Raft":
                            a.Draw(spriteBatch);
                            break;
                        case "QuabeNix.Carcass":
                            {
                                Carcass c = (Carcass)a;
                                spriteBatch.Draw(c.Anim.texture, new Vector2(c.Position.X, c.Position.Y + c.offset),
                                c.getRectangle(a.Frame), c.color, 0,
                                new Vector2(c.Anim.getModuleWidth() / 2, c.Anim.getModuleHeight()), 1f, SpriteEffects.None, 0);
                            }
                            break;
                        default:
                            spriteBatch.Draw(a.Anim.texture, a.Position,
                                a.Anim.getCurrentModuleRect(a.Frame), a.color, 0,
                                new Vector2(a.Anim.getModuleWidth() / 2, a.Anim.getModuleHeight()),
                                1f, SpriteEffects.None, 0);
                            break;
                    }
                    // Life bars are drawn for actors with lives of 0 or more, except types 18 and
                    // 21 and the two projectile classes.
                    if (a.lives >= 0 && (a.type != 18 && a.type != 21 && a.ToString() != "QuabeNix.Projectile" && a.ToString() != "QuabeNix.DinoProjectile"))
                        drawLifeBar(spriteBatch, a.lives, a.totalLives, a.Position);
                }
            }

            foreach (hit h in hitsMarks)
            {
                if (!h.IsIdle)
                {
                    spriteBatch.Draw(dinoHit, h.Position,
                        new Rectangle(0, 0, dinoHit.Width, dinoHit.Height), new Color((byte)255, (byte)255, (byte)255, (byte)h.alpha), h.Rotation,
                        new Vector2(dinoHit.Width / 2, dinoHit.Height / 2), h.size, SpriteEffects.None, 0);
                }
            }

            // drawActors is rebuilt every frame, so it is emptied once the actors and hit marks
            // have been drawn.
            ActorManager.drawActors.Clear();

            // draw boards
            if (!PLAY_AS_DINOS || VS)
                spriteBatch.Draw(board, Board.getBoardPos(), Color.White);
            if (VS || PLAY_AS_DINOS)
                spriteBatch.Draw(board, new Vector2(1315, 100) - new Vector2(70, 70) + P2Board.getBoardOffset(),
                    new Rectangle(0, 0, board.Width, board.Height), Color.White, 0, new Vector2(board.Width, 0), 1f, SpriteEffects.FlipHorizontally, 0);
            spriteBatch.Draw(hudBack, new Vector2(320 - hudBack.Width / 2, 27), Color.White);

            // The energy bars are drawn between hudBack and hud, so the HUD frame sits on top of
            // them.
            drawPlayerLife(spriteBatch);
            drawDinoLife(spriteBatch);

            spriteBatch.Draw(hud, new Vector2(320 - hud.Width / 2, 27), Color.White);

            //Draw the temporary messages
            for (int i = 0; i < ActorManager.messages.Count; i++)
            {
                TempMessage message = ActorManager.messages[i];
                if (!message.isIdle)
                    spriteBatch.DrawString
                        (ScreenManager.Font, message.message, message.position, message.color, 0,
                        ScreenManager.Font.MeasureString(message.message) / 2,
                        message.size, SpriteEffects.None, 0);
            }

            // The live pair is drawn only while this screen has focus, so it is hidden behind
            // overlays such as the in-game menu.
            if (QuabeNix.ScreenManager.focusScreen == this && (!PLAY_AS_DINOS || VS))
            {
                if (!pair.IsIdle)
                {
                    pair.Draw(spriteBatch);
                }
            }
            // The score readout is hidden in versus. The clock below shows minutes and zero-padded
            // seconds from Score.time in milliseconds.
            if (!VS)
                spriteBatch.DrawString(ScreenManager.Font, "" + Score.levelScore, new Vector2(320, 52),
                                                           Color.White, 0,
                                                           ScreenManager.Font.MeasureString("" + Score.levelScore) * 0.85f / 2,
                                                           0.85f, SpriteEffects.None, 0);
            spriteBatch.DrawString(ScreenManager.Font, (int)(Score.time / 60000) + ":" + (Score.time / 1000 % 60 < 10 ? "0" : "") + (Score.time / 1000 % 60), new Vector2(320, 77),
                                                       Color.Yellow, 0,
                                                       ScreenManager.Font.MeasureString((int)(Score.time / 60000) + ":" + (Score.time / 1000 % 60 < 10 ? "0" : "") + (Score.time / 1000 % 60)) * 0.85f / 2,
                                                       0.85f, SpriteEffects.None, 0);
            foreach (Particle p in rockPieces)
            {
                spriteBatch.Draw(p.Anim.texture, p.Position,
                p.Anim.getCurrentModuleRect(p.Frame), p.color, 0,
                new Vector2(p.Anim.getModuleWidth() / 2, p.Anim.getModuleHeight() / 2), 1f, SpriteEffects.None, 0);
            }

            // Only falling gems are drawn from puyoList; landed ones appear through playfield
            // instead.
            foreach (Puyo p in puyoList)
            {
                if (!p.Landed)
                    p.Draw(spriteBatch);
            }
            foreach (Puyo p in P2puyoList)
            {
                p.Draw(spriteBatch, P2puyoOffset);
            }

            //Draw playfield
            for (int j = 0; j < SCREEN.PLAYFIELD_WIDTH; j++)
            {
                for (int k = 0; k < SCREEN.PLAYFIELD_HEIGHT; k++)
                {
                    if (playfield[j, k] != -1)
                    {
                        // Indices within COLORLIST draw the gem sheet tinted by color, at the
                        // cell's pixel position plus puyoOffset and the shaking board position.
                        // Any higher index draws the multi animation.
                        if (playfield[j, k] < COLORS.COLORLIST.Count())
                            spriteBatch.Draw(a_ficha.texture, new Vector2(j * 25 - 14, (11 - k) * 25 - 15) + puyoOffset + Board.getBoardPos(),
                                a_ficha.getCurrentModuleRect(lastFrame[j, k]),
                                COLORS.COLORLIST[playfield[j, k]], 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                        else
                            spriteBatch.Draw(a_multi.texture, new Vector2(j * 25, (11 - k) * 25) + puyoOffset,
                                a_multi.getCurrentModuleRect(lastFrame[j, k]),
                                Color.White, 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                    }
                }
            }

            //Draw the next pair
            if (!PLAY_AS_DINOS || VS)
                if (QuabeNix.ScreenManager.focusScreen == this)
                {
                    // Preview gems within COLORLIST draw tinted; MULTI, FLASH and BOMB each draw
                    // their own animation at the shared puyoFrame.
                    if (nextPairLeft < COLORS.COLORLIST.Count())
                        spriteBatch.Draw(a_ficha.texture, new Vector2(187, 35),
                                    a_ficha.getCurrentModuleRect(puyoFrame % a_ficha.count),
                                    COLORS.COLORLIST[nextPairLeft], 0, Vector2.Zero,
                                    1f, SpriteEffects.None, 0);
                    else
                    {
                        switch (nextPairLeft)
                        {
                            case COLORS.MULTI:
                                spriteBatch.Draw(a_multi.texture, new Vector2(187, 35),
                                a_multi.getCurrentModuleRect(puyoFrame % a_multi.count),
                                Color.White, 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                                break;
                            case COLORS.FLASH:
                                spriteBatch.Draw(a_flash.texture, new Vector2(187, 35),
                                a_flash.getCurrentModuleRect(puyoFrame % a_flash.count),
                                Color.White, 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                                break;
                            case COLORS.BOMB:
                                spriteBatch.Draw(a_bomb.texture, new Vector2(187, 35),
                                a_bomb.getCurrentModuleRect(puyoFrame % a_bomb.count),
                                Color.White, 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                                break;
                        }
                    }
                    if (nextPairRight < COLORS.COLORLIST.Count())
                        spriteBatch.Draw(a_ficha.texture, new Vector2(187, 60),
                                    a_ficha.getCurrentModuleRect(puyoFrame % a_ficha.count),
                                    COLORS.COLORLIST[nextPairRight], 0, Vector2.Zero,
                                    1f, SpriteEffects.None, 0);
                    else
                    {
                        switch (nextPairRight)
                        {
                            case COLORS.MULTI:
                                spriteBatch.Draw(a_multi.texture, new Vector2(187, 60),
                                a_multi.getCurrentModuleRect(puyoFrame % a_multi.count),
                                Color.White, 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                                break;
                            case COLORS.FLASH:
                                spriteBatch.Draw(a_flash.texture, new Vector2(187, 60),
                                a_flash.getCurrentModuleRect(puyoFrame % a_flash.count),
                                Color.White, 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                                break;
                            case COLORS.BOMB:
                                spriteBatch.Draw(a_bomb.texture, new Vector2(187, 60),
                                a_bomb.getCurrentModuleRect(puyoFrame % a_bomb.count),
                                Color.White, 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                                break;
                        }
                    }
                }

            ////////////////////PLAYER2
            if (VS || PLAY_AS_DINOS)
            {
                // The second pair is drawn only while the screen has focus, offset by P2puyoOffset
                // like the rest of that grid.
                if (QuabeNix.ScreenManager.focusScreen == this)
                {
                    if (!P2pair.IsIdle)
                        P2pair.Draw(spriteBatch, P2puyoOffset);
                }

                foreach (Puyo p in P2puyoList)
                {
                    p.Draw(spriteBatch, P2puyoOffset);
                }

                //Draw playfield
                for (int j = 0; j < SCREEN.PLAYFIELD_WIDTH; j++)
                {
                    for (int k = 0; k < SCREEN.PLAYFIELD_HEIGHT; k++)
                    {
                        if (P2playfield[j, k] != -1)
                        {
                            // Second-grid cells are spaced 50 pixels apart and tinted from
                            // DINO_COLORLIST.
                            if (P2playfield[j, k] < COLORS.COLORLIST.Count())
                                spriteBatch.Draw(a_ficha.texture, new Vector2(j * 25 * 2, (11 - k) * 25 * 2) + P2puyoOffset + P2Board.getBoardOffset(),
                                    a_ficha.getCurrentModuleRect(P2lastFrame[j, k]),
                                    COLORS.DINO_COLORLIST[P2playfield[j, k]], 0, Vector2.Zero,
                                    1f, SpriteEffects.None, 0);
                            else
                                spriteBatch.Draw(a_multi.texture, new Vector2(j * 25 * 2, (11 - k) * 25 * 2) + P2puyoOffset + P2Board.getBoardOffset(),
                                    a_multi.getCurrentModuleRect(P2lastFrame[j, k]),
                                    Color.White, 0, Vector2.Zero,
                                    1f, SpriteEffects.None, 0);
                        }
                    }
                }

                //Draw the next P2pair
                if (QuabeNix.ScreenManager.focusScreen == this)
                {
                    // Second previews use DINO_COLORLIST tints. FLASH draws the whole flash
                    // texture rather than an animation frame.
                    if (P2nextPairLeft < COLORS.COLORLIST.Count())
                        spriteBatch.Draw(a_ficha.texture, new Vector2(187 + 20, 35 * 2),
                                    a_ficha.getCurrentModuleRect(puyoFrame % a_ficha.count),
                                    COLORS.DINO_COLORLIST[P2nextPairLeft], 0, Vector2.Zero,
                                    1f, SpriteEffects.None, 0);
                    else
                    {
                        switch (P2nextPairLeft)
                        {
                            case COLORS.MULTI:
                                spriteBatch.Draw(a_multi.texture, new Vector2(187 + 20, 35 * 2),
                                a_multi.getCurrentModuleRect(puyoFrame % a_multi.count),
                                Color.White, 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                                break;
                            case COLORS.FLASH:
                                spriteBatch.Draw(flash, new Vector2(187 + 20, 35 * 2),
                                Color.White);
                                break;
                            case COLORS.BOMB:
                                spriteBatch.Draw(a_bomb.texture, new Vector2(187 + 20, 35 * 2),
                                a_bomb.getCurrentModuleRect(puyoFrame % a_bomb.count),
                                Color.White, 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                                break;
                        }
                    }
                    if (P2nextPairRight < COLORS.COLORLIST.Count())
                        spriteBatch.Draw(a_ficha.texture, new Vector2(187 + 20, 60 * 2),
                                    a_ficha.getCurrentModuleRect(puyoFrame % a_ficha.count),
                                    COLORS.DINO_COLORLIST[P2nextPairRight], 0, Vector2.Zero,
                                    1f, SpriteEffects.None, 0);
                    else
                    {
                        switch (P2nextPairRight)
                        {
                            case COLORS.MULTI:
                                spriteBatch.Draw(a_multi.texture, new Vector2(187 + 20, 60 * 2),
                                a_multi.getCurrentModuleRect(puyoFrame % a_multi.count),
                                Color.White, 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                                break;
                            case COLORS.FLASH:
                                spriteBatch.Draw(flash, new Vector2(187 + 20, 60 * 2),
                                Color.White);
                                break;
                            case COLORS.BOMB:
                                spriteBatch.Draw(a_bomb.texture, new Vector2(187 + 20, 60 * 2),
                                a_bomb.getCurrentModuleRect(puyoFrame % a_bomb.count),
                                Color.White, 0, Vector2.Zero,
                                1f, SpriteEffects.None, 0);
                                break;
                        }
                    }
                }
            }
            // The blood overlay appears below 40 life and grows more opaque as life drops, with
            // alpha 200 minus twice the life: at 30 life the alpha is 140. In versus each side
            // draws half the texture over its own half of the screen, squeezed to half width.
            if (!VS && !PLAY_AS_DINOS && Score.playerLife < 40)
                spriteBatch.Draw(blood, new Vector2(0, 0), new Color((byte)255, (byte)0, (byte)0, (byte)(200 - Score.playerLife * 2)));
            if (!VS && PLAY_AS_DINOS && Score.dinoLife < 40)
                spriteBatch.Draw(blood, new Vector2(0, 0), new Color((byte)255, (byte)0, (byte)0, (byte)(200 - Score.dinoLife * 2)));
            if (VS && Score.dinoLife < 40)
                spriteBatch.Draw(blood, new Vector2(320, 0), new Rectangle(blood.Width / 2, 0, blood.Width / 2, blood.Height), new Color((byte)255, (byte)0, (byte)0, (byte)(200 - Score.dinoLife * 2)),
                    0,
                    new Vector2(0, 0),
                    new Vector2(0.5f, 1.0f),
                SpriteEffects.None, 0);
            if (VS && Score.playerLife < 40)
                spriteBatch.Draw(blood, new Vector2(0, 0), new Rectangle(0, 0, blood.Width / 2, blood.Height), new Color((byte)255, (byte)0, (byte)0, (byte)(200 - Score.playerLife * 2)),
                    0,
                    new Vector2(0, 0),
                    new Vector2(0.5f, 1.0f),
                SpriteEffects.None, 0);
            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws the red energy bar filled to playerLife / PLAYER_LIFE by taking that share of the
        /// texture from its bottom. At half life the source rectangle starts halfway down and is
        /// half the texture tall.
        /// </summary>
        protected void drawPlayerLife(SpriteBatch sb)
        {
            sb.Draw(energy, new Vector2(277, 104 + energy.Height - (int)((float)energy.Height * Score.playerLife / STATS.PLAYER_LIFE)),
                new Rectangle(0, (int)(energy.Height - (float)energy.Height * Score.playerLife / STATS.PLAYER_LIFE), energy.Width, (int)((float)energy.Height * Score.playerLife / STATS.PLAYER_LIFE)),
                Color.Red, 0, new Vector2(energy.Width / 2, energy.Height),
                1f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws the blue bar the same way, using dinoLife out of Score.totalDinoLife.
        /// </summary>
        protected void drawDinoLife(SpriteBatch sb)
        {

            sb.Draw(energy, new Vector2(363, 104 + energy.Height - (int)((float)energy.Height * Score.dinoLife / Score.totalDinoLife)),
                new Rectangle(0, (int)(energy.Height - (float)energy.Height * Score.dinoLife / Score.totalDinoLife), energy.Width, (int)((float)energy.Height * Score.dinoLife / Score.totalDinoLife)),
                Color.Blue, 0, new Vector2(energy.Width / 2, energy.Height),
                1f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Loads walk and attack art for caveman type unit unless it is already loaded. Asset names
        /// are "H" followed by unit + 1, and the frame layout comes from that type's row in the
        /// ANIMATION tables.
        /// </summary>
        public void loadUnit(int unit)
        {
            if (a_hattack[unit] == null)
            {
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                // Types 11 and 12 use their walk sheet for the attack animation as well.
                if (unit != 11 && unit != 12)
                    t_hattack[unit] = content.Load<Texture2D>("H" + (unit + 1) + "attack");
                else
                    t_hattack[unit] = content.Load<Texture2D>("H" + (unit + 1) + "walk");
                a_hattack[unit] = new Animation(ANIMATION.HUMAN_ATTACK_ANIM[unit, 0],
                                            ANIMATION.HUMAN_ATTACK_ANIM[unit, 1],
                                            ANIMATION.HUMAN_ATTACK_ANIM[unit, 2],
                                            ANIMATION.HUMAN_ATTACK_ANIM[unit, 3],
                                            t_hattack[unit]);
                t_hwalk[unit] = content.Load<Texture2D>("H" + (unit + 1) + "walk");
                a_hwalk[unit] = new Animation(ANIMATION.HUMAN_WALK_ANIM[unit, 0],
                                            ANIMATION.HUMAN_WALK_ANIM[unit, 1],
                                            ANIMATION.HUMAN_WALK_ANIM[unit, 2],
                                            ANIMATION.HUMAN_WALK_ANIM[unit, 3],
                                            t_hwalk[unit]);
            }
        }

        /// <summary>
        /// Dino version of loadUnit, which also skips any type index outside the art arrays. Type
        /// 11 reuses its walk sheet for attacking.
        /// </summary>
        public void loadDino(int unit)
        {
            if (unit < a_dattack.Count() && a_dattack[unit] == null)
            {
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                if (unit != 11)
                    t_dattack[unit] = content.Load<Texture2D>("dino" + (unit + 1) + "attack");
                else
                    t_dattack[unit] = content.Load<Texture2D>("dino" + (unit + 1) + "walk");
                a_dattack[unit] = new Animation(ANIMATION.DINO_ATTACK_ANIM[unit, 0],
                                            ANIMATION.DINO_ATTACK_ANIM[unit, 1],
                                            ANIMATION.DINO_ATTACK_ANIM[unit, 2],
                                            ANIMATION.DINO_ATTACK_ANIM[unit, 3],
                                            t_dattack[unit]);
                t_dwalk[unit] = content.Load<Texture2D>("dino" + (unit + 1) + "walk");
                a_dwalk[unit] = new Animation(ANIMATION.DINO_WALK_ANIM[unit, 0],
                                            ANIMATION.DINO_WALK_ANIM[unit, 1],
                                            ANIMATION.DINO_WALK_ANIM[unit, 2],
                                            ANIMATION.DINO_WALK_ANIM[unit, 3],
                                            t_dwalk[unit]);
            }
        }

        /// <summary>
        /// Empties the debris pool and releases art for the first eight types on both sides,
        /// clearing each animation before its texture is disposed, so a later loadUnit or loadDino
        /// reloads it.
        /// </summary>
        public override void UnloadContent()
        {
            rockPieces.Clear();
            for (int i = 0; i < 8; i++)
            {
                if (a_hattack[i] != null)
                {
                    a_hattack[i] = null;
                    t_hattack[i].Dispose();
                }

                if (a_hwalk[i] != null)
                {
                    a_hwalk[i] = null;
                    t_hwalk[i].Dispose();
                }

                if (a_dattack[i] != null)
                {
                    a_dattack[i] = null;
                    t_dattack[i].Dispose();
                }

                if (a_dwalk[i] != null)
                {
                    a_dwalk[i] = null;
                    t_dwalk[i].Dispose();
                }
            }
            base.UnloadContent();
        }
        #endregion
    }
}
