/*
 * Plays the game through its screens as a player would: keys go to whichever screen is on top, and
 * frames run the real update loop. The tests follow the flow from menu to tutorial or level, then
 * to debriefing, pause or quit. Level puts a level on screen past its intro with its first pair
 * falling, and the level, pause and quit tests start from it. All tests share the one game that
 * Harness keeps, and parallel test runs are turned off for the assembly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using QuabeNix;
using Xunit;

namespace Tests
{
    public class PlayTests
    {
        /// <summary>
        /// Keys go to the screen on top at the moment of the call, so once a popup is shown it gets
        /// them instead of the level.
        /// </summary>
        static void Press(params Keys[] keys)
        {
            Harness.Top().HandleInput(Harness.Press(keys));
        }

        [Fact]
        public void TutorialStepsThroughTextAndPlayThenGivesWayToALevel()
        {
            Harness.Start();
            // The save file is deleted so that the check at the end proves the tutorial wrote it.
            System.IO.File.Delete(Harness.SaveFile);
            Press(Keys.Space);
            Harness.FramesUntil(() => Harness.Top() is inGameTutorialScreen);
            inGameTutorialScreen tutorial = (inGameTutorialScreen)Harness.Top();
            Press(Keys.Space);
            Press(Keys.Space);
            Press(Keys.Space);
            Assert.Equal(3, Harness.Field<int>(tutorial, "tutorialStep"));

            // A play step hands the keys to the level: A moves the falling pair.
            Harness.FramesUntil(() => !Harness.Field<PuyoPair>(tutorial, "pair").IsIdle);
            PuyoPair pair = Harness.Field<PuyoPair>(tutorial, "pair");
            float x = pair.Position.X;
            Press(Keys.A);
            // One press of A moves the pair one 25-pixel cell left.
            Assert.Equal(x - 25, pair.Position.X);
            // Frames alone keep the tutorial at step 3. Once Score.time is set to 5001, one frame
            // moves it to step 4.
            Harness.Frames(2);
            Assert.Equal(3, Harness.Field<int>(tutorial, "tutorialStep"));
            Score.time = 5001;
            Harness.Frames(1);
            Assert.Equal(4, Harness.Field<int>(tutorial, "tutorialStep"));

            Press(Keys.Space);
            Press(Keys.Space);
            tutorial.spawnDino(7000);
            Harness.Frames(1);
            Press(Keys.Space);
            Score.playerLife = 140;
            Harness.Frames(1);
            Press(Keys.Space);
            Harness.Frames(1);
            Press(Keys.Space);
            Harness.Frames(2);

            GameScreen[] screens = Game1.screenManager.GetScreens();
            Assert.DoesNotContain(tutorial, screens);
            Assert.IsType<PuyoScreen>(screens[1]);
            Assert.IsType<newLevelScreen>(screens[2]);
            Assert.Equal(150, Score.playerLife);
            // The save lands in the folder that Harness points XDG_DATA_HOME at, and it now marks
            // the tutorial as viewed.
            Assert.Contains("<tutorialViewed>true</tutorialViewed>", System.IO.File.ReadAllText(Harness.SaveFile));
        }

        [Fact]
        public void LevelIntroClosesOnSpaceAndAfterThreeSeconds()
        {
            Harness.Start();
            // Within one frame the level's intro comes on top of it, and Space closes the intro at
            // once.
            Game1.screenManager.AddScreen(new PuyoScreen(false), null);
            Harness.Frames(1);
            Assert.IsType<newLevelScreen>(Harness.Top());
            Press(Keys.Space);
            Assert.IsType<PuyoScreen>(Harness.Top());

            Game1.screenManager.AddScreen(new newLevelScreen(), null);
            // A real stopwatch times the intro, which closes by itself after about three seconds;
            // the range of 2800 to 4000 ms leaves room for frame timing.
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            Harness.FramesUntil(() => Harness.Top() is PuyoScreen);
            Assert.InRange(clock.ElapsedMilliseconds, 2800, 4000);
        }

        /// <summary>
        /// A level of the list, open and past its intro, with its first pair falling.
        /// </summary>
        public static PuyoScreen Level(int level)
        {
            Harness.Start();
            Score.level = level;
            PuyoScreen screen = new PuyoScreen(false);
            Game1.screenManager.AddScreen(screen, null);
            Harness.Frames(1);
            Press(Keys.Space);
            // If no pair starts falling within 600 frames, FramesUntil fails the calling test.
            Harness.FramesUntil(() => !Harness.Field<PuyoPair>(screen, "pair").IsIdle);
            return screen;
        }

        [Fact]
        public void LevelPlaysUntilTheDinosLifeIsSpent()
        {
            PuyoScreen level = Level(0);
            // The level's music is playing once the level is open.
            Assert.Equal(SoundState.Playing, MusicManager.musicaInstance.State);
            PuyoPair pair = Harness.Field<PuyoPair>(level, "pair");
            Vector2 start = pair.Position;
            // Three frames move the pair down; a larger Y is lower on the screen.
            Harness.Frames(3);
            Assert.True(pair.Position.Y > start.Y);

            // D moves the pair one cell right, W turns the second stone below it, and S raises its
            // speed to at least 5.
            Press(Keys.D);
            Assert.Equal(start.X + 25, pair.Position.X);
            Press(Keys.W);
            Assert.Equal(new Vector2(0, 25), pair.rightOffset);
            Press(Keys.S);
            Assert.True(pair.speed >= 5);

            // spawnDino puts one active dino on the field, and ten frames later it is left of x
            // 640. A caveman placed 20 pixels before it then makes it lose life.
            level.spawnDino(7000);
            Dino dino = Assert.Single(ActorManager.enemies, d => !d.IsIdle);
            Harness.Frames(10);
            Assert.True(dino.Position.X < 640);
            ActorManager.addUnit(0, dino.Position - new Vector2(20, 0), PuyoScreen.a_hwalk[0], PuyoScreen.a_hattack[0], 0);
            Harness.FramesUntil(() => dino.lives < dino.totalLives);

            // A Patasautolophus hits once as its attack passes frame 21, however many updates
            // that frame lasts.
            Human man = new Human(new Vector2(280, 240), Vector2.UnitX, 0, PuyoScreen.a_hwalk[0], PuyoScreen.a_hattack[0], 0);
            Dino slam = new Patasautolophus(new Vector2(300, 240), -Vector2.UnitX, 1, PuyoScreen.a_dwalk[1], PuyoScreen.a_dattack[1]);
            slam.opponent = man;
            slam.startAttack();
            // Updates of 16 ms run until the frame passes 21, and the man's life then falls by
            // exactly one hit of the dino's damage.
            while (slam.Frame < 22)
                slam.update(16);
            Assert.Equal(man.totalLives - slam.damage, man.lives);

            // A Dilophosaurus likewise spits once as its attack passes frame 10.
            Dino spitter = new Dilophosaurus(new Vector2(300, 240), -Vector2.UnitX, 6, PuyoScreen.a_dwalk[1], PuyoScreen.a_dattack[1]);
            // The man is added to the units so there is a target for the spit. enemiesToAdd is
            // emptied first so that the single entry counted afterwards is the one the spit added,
            // and the man is removed again after.
            ActorManager.units.Add(man);
            ActorManager.enemiesToAdd.Clear();
            while (spitter.Frame < 11)
                spitter.update(16);
            ActorManager.units.Remove(man);
            Assert.Single(ActorManager.enemiesToAdd);

            // Once the dino's life is spent, one frame ends the level: the debriefing is on top
            // and the level is gone.
            Score.dinoLife = 0;
            Harness.Frames(1);
            Assert.IsType<debriefingScreen>(Harness.Top());
            Assert.DoesNotContain(level, Game1.screenManager.GetScreens());
        }

        [Fact]
        public void PauseHoldsTheLevelUntilItIsLeft()
        {
            PuyoScreen level = Level(0);
            // Space on a level with a falling pair pauses it and opens a screen above it.
            Press(Keys.Space);
            Assert.True(level.paused);
            // Frames run until the pause screen has finished coming on and is active.
            Harness.FramesUntil(() => Harness.Top().ScreenState == ScreenState.Active);
            float y = Harness.Field<PuyoPair>(level, "pair").Position.Y;
            long time = Score.time;
            // While paused, three frames move neither the pair nor Score.time.
            Harness.Frames(3);
            Assert.Equal(y, Harness.Field<PuyoPair>(level, "pair").Position.Y);
            Assert.Equal(time, Score.time);

            // Escape leaves the pause, the level is on top again, and time goes on.
            Press(Keys.Escape);
            Harness.FramesUntil(() => Harness.Top() == level);
            Assert.False(level.paused);
            Harness.Frames(2);
            Assert.True(Score.time > time);
        }

        [Fact]
        public void QuittingAsksThenReturnsToTheMenuWithItsMusic()
        {
            PuyoScreen level = Level(0);
            Press(Keys.Space);
            Harness.FramesUntil(() => Harness.Top().ScreenState == ScreenState.Active);
            GameScreen pause = Harness.Top();
            // Down and Space choose the entry that asks for confirmation, and Escape closes only
            // that question.
            Press(Keys.Down);
            Press(Keys.Space);
            Assert.IsType<ConfirmationScreen>(Harness.Top());
            Press(Keys.Escape);
            Assert.Same(pause, Harness.Top());

            Press(Keys.Up);
            Press(Keys.Up);
            Press(Keys.Space);
            // The level's music instance is kept before the confirming Space, so the test can show
            // the menu starts a new one that plays.
            SoundEffectInstance levelMusic = MusicManager.musicaInstance;
            Press(Keys.Space);
            Assert.IsType<mainMenu>(Harness.Top());
            Assert.Single(Game1.screenManager.GetScreens());
            Assert.NotSame(levelMusic, MusicManager.musicaInstance);
            Assert.Equal(SoundState.Playing, MusicManager.musicaInstance.State);
        }
    }
}
