/*
 * Runs the main menu: a layered egg scene with flying and walking dinosaur silhouettes behind a
 * foreground, one egg highlight chosen by mouse, and a cracking animation that opens the next
 * screen. LoadContent builds the seven menu neighbour entries, loads the textures and spawns the
 * background actors; Update advances animation frames and the crack, and wraps actors that leave
 * the screen. HandleInput picks the highlighted egg and, on Space or a click, prepares the screen
 * to open and starts the crack; updateRectangle adds that screen once the crack has grown past the
 * texture.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace QuabeNix
{
    class mainMenu : GameScreen
    {
        #region fields and constructor
        PlayerIndex pi;
        /// <summary>
        /// -1 means no crack is running; any other value is a changeOption direction that Update
        /// passes to updateRectangle each frame until the screen opens.
        /// </summary>
        int directionToOpen = -1;
        int eggToCrack = -1;
        /// <summary>
        /// Source rectangle on the selected crack texture and, through its X and Y, the draw
        /// offset; it grows by 10 pixels per update while an egg opens.
        /// </summary>
        Rectangle crackRectangle = new Rectangle(0, 0, 0, 0);
        List<MenuOption> options = new List<MenuOption>();
        GameScreen screenToAdd;
        /// <summary>
        /// Indexes both crack and menuPositions, which each have seven entries.
        /// </summary>
        int curItem = (int)menuStatus.instructions;
        Texture2D[] crack = new Texture2D[7];
        List<Actor> dinos = new List<Actor>();
        int flyingFrame, brontoFrame;
        Texture2D flyingDino, front, back;
        Animation aFlyingDino;
        float rot = 0;
        List<Scroller> scrollers = new List<Scroller>();
        Texture2D bronto;
        Animation brontoAnim;
        int animTimer = 0;
        Vector2[] menuPositions =
            {
                new Vector2(395, 206),
                new Vector2(412, 289),
                new Vector2(458, 234),
                new Vector2(454, 153),
                new Vector2(510, 190),
                new Vector2(505, 280),
                new Vector2(555, 238)
            };

        public mainMenu()
        {
            // Clears the shared scroller list kept by ActorManager; this screen's own scrollers
            // list is separate and filled in LoadContent.
            ActorManager.scrollers.Clear();
        }
        #endregion
        #region methods
        public override void LoadContent()
        {
            // Seven entries are added, matching the seven eggs in count; each pair maps a
            // direction code to the index of another entry, all from 0 to 6.
            options.Add(new MenuOption(
           8, 3,
           1, 2,
           2, 2,
           3, 6
           ));
            options.Add(new MenuOption(
           0, 0,
           8, 2,
           1, 5
           ));
            options.Add(new MenuOption(
            0, 3,
            8, 4,
            7, 5,
            6, 1,
            5, 0
            ));
            options.Add(new MenuOption(
            6, 0,
            2, 2,
            7, 4
            ));
            options.Add(new MenuOption(
            5, 3,
            6, 2,
            7, 6
            ));
            options.Add(new MenuOption(
           3, 1,
           5, 2,
           0, 4,
           8, 6
           ));
            options.Add(new MenuOption(
           5, 4,
           3, 2,
           6, 5,
           1, 0
           ));
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
	    bronto = content.Load<Texture2D>("dino4walk");
            brontoAnim = new Animation(9, 7, 60, 33, bronto);
            // Ten walkers start at random x across the 640-pixel width on y 450, with a velocity
            // of -0.25 in x.
            for (int i = 0; i < 10; i++)
                scrollers.Add(new Scroller(new Vector2(Game1.NextRandom(640), 450), -Vector2.UnitX * 0.25f, brontoAnim));

            front = content.Load<Texture2D>("menu/front");
            back = content.Load<Texture2D>("menu/back");
            for (int i = 0; i < crack.Count(); i++)
            {
                crack[i] = content.Load<Texture2D>("menu/" + i + "sel");
            }
            flyingDino = content.Load<Texture2D>("dino6walk");
            aFlyingDino = new Animation(5, 4, 19, 40, flyingDino);
            // Five flyers start off the right edge, between x 640 and 1280, and move left and
            // slightly up.
            for (int i = 0; i < 5; i++)
                dinos.Add(new Actor(new Vector2(640 + Game1.NextRandom(640), Game1.NextRandom(10, 180)),
                    -Vector2.UnitX / 2 - Vector2.UnitY / 30, aFlyingDino));

            base.LoadContent();
        }
        void initRectangle(int dir)
        {
            // Sets the starting strip for each direction: zero height at the bottom (left), zero
            // height at the top (right), zero width at the left edge (up) or zero width at the
            // right edge (down).
            switch (dir)
            {
                case ((int)changeOption.left):
                    crackRectangle = new Rectangle(0, crack[0].Height, crack[0].Width, 0);
                    break;
                case ((int)changeOption.right):
                    crackRectangle = new Rectangle(0, 0, crack[0].Width, 0);
                    break;
                case ((int)changeOption.up):
                    crackRectangle = new Rectangle(0, 0, 0, crack[0].Height);
                    break;
                case ((int)changeOption.down):
                    crackRectangle = new Rectangle(crack[0].Width, 0, 0, crack[0].Height);
                    break;
            }
        }
        void updateRectangle(int dir)
        {
            // Grows the strip 10 pixels per call; shifting X or Y as it grows keeps the far edge
            // fixed, so the crack spreads toward the opposite side. Once the strip exceeds the
            // texture, the prepared screen is added, the crack stops and the rectangle is emptied.
            switch (dir)
            {
                case ((int)changeOption.left):
                    crackRectangle.Y -= 10;
                    crackRectangle.Height += 10;
                    if (crackRectangle.Height > crack[0].Height)
                    {
                        ScreenManager.AddScreen(screenToAdd, pi);
                        directionToOpen = -1;
                        crackRectangle = new Rectangle(0, 0, 0, 0);
                    }
                    break;
                case ((int)changeOption.right):
                    crackRectangle.Height += 10;
                    if (crackRectangle.Height > crack[0].Height)
                    {
                        ScreenManager.AddScreen(screenToAdd, pi);
                        directionToOpen = -1;
                        crackRectangle = new Rectangle(0, 0, 0, 0);
                    }
                    break;
                case ((int)changeOption.up):
                    crackRectangle.Width += 10;
                    if (crackRectangle.Width > crack[0].Width)
                    {
                        ScreenManager.AddScreen(screenToAdd, pi);
                        directionToOpen = -1;
                        crackRectangle = new Rectangle(0, 0, 0, 0);
                    }
                    break;
                case ((int)changeOption.down):
                    // For a 100-pixel-wide texture: after ten calls X is 0 and Width 100, still
                    // not over; the eleventh makes Width 110 and opens the screen.
                    crackRectangle.X -= 10;
                    crackRectangle.Width += 10;
                    if (crackRectangle.Width > crack[0].Width)
                    {
                        ScreenManager.AddScreen(screenToAdd, pi);
                        directionToOpen = -1;
                        crackRectangle = new Rectangle(0, 0, 0, 0);
                    }
                    break;
            }
        }
        #endregion methods


        #region Update and Draw
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            ScreenManager.GraphicsDevice.Clear(new Color(15, 140, 186));
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            spriteBatch.Draw(back, Vector2.Zero, Color.White);

            foreach (Actor a in dinos)
            {
                // Adding 27 times the flyer's list position to the shared frame counter staggers
                // each flyer's animation phase; all are drawn brown, rotated 0.1 rad and at 0.3
                // scale.
                spriteBatch.Draw(a.Anim.texture, a.Position, a.Anim.getCurrentModuleRect((flyingFrame + dinos.IndexOf(a) * 27) % a.Anim.count),
                    new Color(122, 48, 17),
                    0.1f,
                    Vector2.Zero,
                    0.3f,
                    SpriteEffects.None, 0.0f);
            }

            foreach (Scroller s in scrollers)
            {
                // The origin at the bottom centre of a frame puts Position at the walker's feet;
                // the stagger is 12 frames per walker.
                spriteBatch.Draw(s.Anim.texture, s.Position, s.Anim.getCurrentModuleRect((brontoFrame + scrollers.IndexOf(s) * 12) % brontoAnim.count),
                        new Color(122, 48, 17),
                        0.1f,
                        new Vector2(brontoAnim.getModuleWidth() / 2, brontoAnim.getModuleHeight()),
                        0.5f,
                        SpriteEffects.None, 0.0f);

            }
            spriteBatch.Draw(front, Vector2.Zero, Color.White);
            // crackRectangle serves both as source rectangle and as offset from (325, 100), so
            // only the revealed strip is drawn, in place over the egg.
            spriteBatch.Draw(crack[curItem],
                new Vector2(325 + crackRectangle.X, 100 + crackRectangle.Y),
                  crackRectangle, Color.White);
            spriteBatch.End();

            base.Draw(gameTime);
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (directionToOpen != -1)
            {
                updateRectangle(directionToOpen);
            }
            rot -= 0.0005f;

            ActorManager.updateActors(gameTime.ElapsedGameTime.Milliseconds);

            animTimer += gameTime.ElapsedGameTime.Milliseconds;
            // Any time beyond 33 ms is dropped, so with 16 ms frames the counters advance every
            // third update (16, 32, 48).
            if (animTimer > 33)
            {
                animTimer = 0;
                flyingFrame++;
                brontoFrame++;
            }
            // Both counters wrap at their animation length; the per-actor stagger in Draw wraps
            // again with its own modulo.
            if (!(flyingFrame < aFlyingDino.count))
                flyingFrame = 0;

            if (!(brontoFrame < brontoAnim.count))
                brontoFrame = 0;

            foreach (Actor a in dinos)
            {
                a.update(gameTime.ElapsedGameTime.Milliseconds);
                // A flyer passing x -50 or y -50 respawns at a new random point off the right
                // edge.
                if (a.Position.X < -50)
                    a.Position = new Vector2(640 + Game1.NextRandom(640), Game1.NextRandom(10, 180));
                if (a.Position.Y < -50)
                    a.Position = new Vector2(640 + Game1.NextRandom(640), Game1.NextRandom(10, 180));
            }

            foreach (Scroller s in scrollers)
            {
                s.update(gameTime.ElapsedGameTime.Milliseconds);
                // Walkers respawn off the right edge but keep their row.
                if (s.Position.X < -50)
                    s.Position = new Vector2(640 + Game1.NextRandom(640), s.Position.Y);
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion

        #region Player Input
        public override void HandleInput(InputState input)
        {
            if (Mouse.LeftButtonDown)
            {
                for (int i = 0; i < menuPositions.Length; i++)
                {
                    // A click within about 26.5 pixels (squared distance under 700) selects an
                    // egg: (400, 210) against (395, 206) gives 25 + 16 = 41. The first matching
                    // egg in array order wins.
                    if (Vector2.DistanceSquared(new Vector2(Mouse.X, Mouse.Y), menuPositions[i]) < 700)
                    {
                        curItem = i;
                        break;
                    }
                }
            }
            // While a crack is running, new presses are ignored, so the pending screen cannot be
            // replaced.
            if (directionToOpen == -1)
            {
                if (input.IsNewKeyPress(Keys.Space)
                    || Mouse.LeftButtonDown
                    )
                {

                    eggToCrack = curItem;
                    // Only the instructions entry starts anything; other items set eggToCrack but
                    // leave directionToOpen at -1.
                    switch (curItem)
                    {
                        case ((int)menuStatus.instructions):
                            if (!Score.tutorialViewed)
                                screenToAdd = new inGameTutorialScreen();
                            else
                            {
                                ActorManager.clearAll();
                                // Levels whose LevelManager entry is 9 or 10 get a time of 20000
                                // per level number, e.g. 100000 at level 5; the length check keeps
                                // the lookup in bounds.
                                if (Score.level < LevelManager.level.Length && LevelManager.level[Score.level] == 9
                                    || Score.level < LevelManager.level.Length && LevelManager.level[Score.level] == 10)
                                {
                                    Score.time = 20000L * Score.level;
                                }
                                // From level 33 on no new screen is made, so the egg does not
                                // crack.
                                if (Score.level < 33)
                                {
                                    screenToAdd = new PuyoScreen(false);
                                }
                                else break;
                            }
                            directionToOpen = (int)changeOption.down;
                            initRectangle(directionToOpen);
                            // Runs only once a screen is prepared; the break taken from level 33
                            // skips this reset too.
                            Score.playerLife = STATS.PLAYER_LIFE;
                            break;
                    }
                }
            }
            base.HandleInput(input);
        }
        #endregion
        #region ContentManagers
        public override void UnloadContent()
        {
            // Unloads only this screen's own content manager, if one was ever created.
            if (content != null) content.Unload();
            base.UnloadContent();
        }
        #endregion
    }
}
