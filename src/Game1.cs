using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace QuabeNix
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        private GraphicsDeviceManager graphics;

        private SpriteBatch spriteBatch;

        public static ScreenManager screenManager;

        public VertexDeclaration myVertexDeclaration;

        public HighScoreData highScoreData;

        public const string HighScoresFilename = "highscore.lst";

        public static IAsyncResult result;

        public static object stateobj;

        private static Random rnd = new Random();

        public static HighScoreData data2save;

        public static StorageDevice device;

        public Game1()
        {
            this.graphics = new GraphicsDeviceManager(this);
            this.Content.RootDirectory = "Content";

            this.graphics.PreferredBackBufferWidth = 640;
            this.graphics.PreferredBackBufferHeight = 360;

            Game1.screenManager = new ScreenManager(this);

            this.Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            this.Components.Add(Game1.screenManager);
            ActorManager.screenManager = Game1.screenManager;
            ActorManager.init();
        }

        /// <summary>
        /// The arrays are assigned by reference, so data2save shares them with Score.
        /// </summary>
        public static void SaveHighScores()
        {
            data2save._level = Score.level;
            data2save.Achievement = Score.Achievement;
            data2save.invertedAxis = Score.invertedAxis;
            data2save.maxColors = Score.maxColors;
            data2save.normalLevelCounter = Score.normalLevelCounter;
            data2save.score = Score.score;
            data2save.tutorialViewed = Score.tutorialViewed;
            data2save.unlockedGems = Score.unlockedGems;
            data2save.unlockedMiniGames = Score.unlockedMiniGames;
            data2save._difficulty = Score.difficulty;
            if (device != null && device.IsConnected)
            {
                SaveHighScoresCallback(null);
            }
            else
            {
                // With no connected device, the device selector runs first and saves through the
                // same callback.
                Guide.BeginShowStorageDeviceSelector(SaveHighScoresCallback, null);
            }
        }

        private static void SaveHighScoresCallback(IAsyncResult result)
        {
            if (result != null)
                device = Guide.EndShowStorageDeviceSelector(result);
            using (StorageContainer container = device.OpenContainer("QuabeNix"))
            using (FileStream stream = File.Create(Path.Combine(container.Path, HighScoresFilename)))
            {
                new XmlSerializer(typeof(HighScoreData)).Serialize(stream, data2save);
            }
        }

        /// <summary>
        /// With no saved file the game keeps the defaults that Score starts with.
        /// </summary>
        private void LoadHighScoresCallback(IAsyncResult result)
        {
            device = Guide.EndShowStorageDeviceSelector(result);
            using (StorageContainer container = device.OpenContainer("QuabeNix"))
            {
                string path = Path.Combine(container.Path, HighScoresFilename);
                if (!File.Exists(path))
                    return;
                using (FileStream stream = File.OpenRead(path))
                    highScoreData = (HighScoreData)new XmlSerializer(typeof(HighScoreData)).Deserialize(stream);
            }
            Score.level = highScoreData._level;
            Score.Achievement = highScoreData.Achievement;
            Score.invertedAxis = highScoreData.invertedAxis;
            Score.maxColors = highScoreData.maxColors;
            Score.normalLevelCounter = highScoreData.normalLevelCounter;
            Score.score = highScoreData.score;
            Score.tutorialViewed = highScoreData.tutorialViewed;
            Score.unlockedGems = highScoreData.unlockedGems;
            Score.unlockedMiniGames = highScoreData.unlockedMiniGames;
            Score.difficulty = highScoreData._difficulty;
            // The end of the web demo, queued when the ninth level was left, is queued again for
            // progress saved after it.
            if (Score.normalLevelCounter > 8)
                Game1.screenManager.unlockedThings.Add(new purchaseScreen());
        }

        //Description: returns the smallest angle between two angles

        //Parameters: angle1, 2 - the angles

        //Returns: The smallest distance
        public static float getMinDistance(float angle1, float angle2)
        {
            // The result lies in [-Pi, Pi] only when both angles lie within one turn of each
            // other, e.g. 0.1 and 6.2 give about -0.18.
            float dist = angle2 - angle1;

            if (dist > MathHelper.Pi)
            {
                dist -= MathHelper.TwoPi;
            }
            else if (dist < -MathHelper.Pi)
            {
                dist += MathHelper.TwoPi;
            }

            return dist;
        }

        //Description: This method shifts the specified angle by one full turn toward the range [0, 2PI].

        //Parameters: angle - the angle to be shifted.

        //Returns: Nothing
        public static void adjustAngle(ref float angle)
        {
            // Only one turn is added or removed, so inputs beyond (-2Pi, 4Pi) stay outside the
            // range.
            if (angle > MathHelper.TwoPi)
                angle = angle - MathHelper.TwoPi;
            if (angle < 0)
                angle = angle + MathHelper.TwoPi;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The main menu is queued before base.Initialize, so the screen manager starts with
            // it.
            Game1.screenManager.AddScreen(new mainMenu(), null);
            Guide.BeginShowStorageDeviceSelector(LoadHighScoresCallback, null);
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            this.spriteBatch = new SpriteBatch(GraphicsDevice);

            // The pixel texture has to be set before any rect or line drawing.
            Drawing.InitTextures(this.spriteBatch, this.Content.Load<Texture2D>("pixel"));
            Drawing.loadContent();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            this.Content.Unload();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public static bool isBetween(float num, float start, float end)
        {
            // Strict inequalities: values equal to either end return false. The bounds may be
            // given in either order.
            if (start < num && num < end || end < num && num < start)
                return true;
            return false;
        }

        public static int NextRandom(int val)
        {
            return rnd.Next(val);
        }

        public static double NextRandom()
        {
            return rnd.NextDouble();
        }

        /// <summary>
        /// max is exclusive and the result is an integer returned as a float.
        /// </summary>
        public static float NextRandom(int min, int max)
        {
            return rnd.Next(min, max);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
    }

    [Serializable()]
    public struct HighScoreData
    {
        public bool invertedAxis;

        public bool[] Achievement;

        public int maxColors;

        public bool tutorialViewed;

        public int normalLevelCounter;
        public int _level;

        public int score;

        public bool[] unlockedGems;

        public bool[] unlockedMiniGames;

        public int _difficulty;

        /// <summary>
        /// The parameter is unused. It is there because a struct cannot declare a parameterless
        /// constructor. Defaults match resetGame.
        /// </summary>
        public HighScoreData(int hola)
        {
            Achievement = new bool[TEXT.ACHIEVE_NAMES.Length];
            unlockedGems = new bool[3];
            invertedAxis = false;
            maxColors = 4;
            tutorialViewed = false;
            normalLevelCounter = 0;
            _level = 0;
            score = 0;
            unlockedMiniGames = new bool[12];

            _difficulty = 0;
        }
    }
}
