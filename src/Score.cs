/*
 * Holds the game's global progress and per-level statistics as static fields shared by the
 * screens. Game1.SaveHighScores copies the persistent fields out, and the load callback copies
 * them back in. startLevel and nextLevel reset the per-level counters, while resetGame wipes all
 * progress. nextLevel is the main flow: it grants achievements, adds the level score to the total,
 * moves the level index forward, scales the opposing side's life by 1.02 for each normal level,
 * pushes a new PuyoScreen and saves.
 */
namespace QuabeNix
{
    using System;
    using System.Linq;

    public static class Score
    {
        public static int difficulty = 0;

        public static bool invertedAxis = false;

        public static bool[] Achievement = new bool[TEXT.ACHIEVE_NAMES.Length];

        public static int maxColors = 4;

        public static bool tutorialViewed = false;

        public static int normalLevelCounter = 0;
        /// <summary>
        /// Index into LevelManager.level, readable and writable through the level property.
        /// </summary>
        private static int _level = 0;

        public static int levelScore = 0;

        public static int score = 0;

        public static int maxCascades = 0;

        /// <summary>
        /// One slot per entry in STATS.DINO_ATTACK, so the array's length always matches that
        /// table.
        /// </summary>
        public static int[] dinosKilled = new int[STATS.DINO_ATTACK.Count()];

        public static int[] humanSpawn = new int[STATS.HUMAN_LIFE.Count()];

        public static long time = 0;

        public static int playerLife = STATS.PLAYER_LIFE;

        public static int dinoLife = STATS.DINO_STARTING_LIVES;

        public static int totalDinoLife = STATS.DINO_STARTING_LIVES;

        public static bool[] unlockedGems = new bool[3];

        public static bool[] unlockedMiniGames = new bool[12];

        /// <summary>
        /// Counts levels finished in a row with no life lost, for the CYBIL achievement; it is not
        /// saved and not cleared by resetGame.
        /// </summary>
        private static int subsequentPerfects = 0;
        public static int totalPlayerLife = 0;

        /// <summary>
        /// Reads slot 0 before the loop, so it needs a non-empty array; the sum is a plain int.
        /// </summary>
        public static Int32 getTotalDinoDeath()
        {
            Int32 dn = dinosKilled[0];
            for (int i = 1; i < dinosKilled.Count(); i++)
                dn += dinosKilled[i];
            return dn;
        }

        /// <summary>
        /// Clears every saved progress field except invertedAxis, which is kept as a setting;
        /// levelScore and the perfect streak are left as they are.
        /// </summary>
        public static void resetGame()
        {
            tutorialViewed = false;
            normalLevelCounter = 0;
            maxColors = 4;
            difficulty = 0;
            _level = 0;
            score = 0;
            maxCascades = 0;
            for (int i = 0; i < STATS.DINO_ATTACK.Count(); i++)
                dinosKilled[i] = 0;
            for (int i = 0; i < STATS.HUMAN_LIFE.Count(); i++)
                humanSpawn[i] = 0;
            time = 0;
            playerLife = STATS.PLAYER_LIFE;
            dinoLife = STATS.DINO_STARTING_LIVES;
            totalDinoLife = STATS.DINO_STARTING_LIVES;
            for (int i = 0; i < 3; i++)
                unlockedGems[i] = false;
            for (int i = 0; i < TEXT.ACHIEVE_NAMES.Length; i++)
                Achievement[i] = false;
            for (int i = 0; i < 12; i++)
                unlockedMiniGames[i] = false;
        }

        /// <summary>
        /// Unlike nextLevel, this leaves the player at full base life and scales only the
        /// dinosaurs' life by the normal-level count.
        /// </summary>
        public static void startLevel()
        {
            levelScore = 0;
            for (int i = 0; i < STATS.DINO_ATTACK.Count(); i++)
                dinosKilled[i] = 0;
            for (int i = 0; i < STATS.HUMAN_LIFE.Count(); i++)
                humanSpawn[i] = 0;
            time = 0;
            playerLife = STATS.PLAYER_LIFE;
            // The life grows 2% per normal level and is truncated; e.g. with 100 starting lives at
            // counter 10, 100 × 1.02^10 ≈ 121.9 gives 121.
            dinoLife = (int)(STATS.DINO_STARTING_LIVES * Math.Pow(1.02, normalLevelCounter));
            totalDinoLife = dinoLife;
        }

        public static Int32 getTotalHumansSpawned()
        {
            Int32 dn = humanSpawn[0];
            for (int i = 1; i < humanSpawn.Count(); i++)
                dn += humanSpawn[i];
            return dn;
        }
        public static int level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        public static int getRealLevel()
        {
            return normalLevelCounter;
        }

        /// <summary>
        /// Called from debriefingScreen after a won level. Any screens it queues in unlockedThings
        /// are shown at the next debriefing.
        /// </summary>
        public static void nextLevel()
        {
            // Tested before the counter is incremented below, so the purchase screen is queued
            // when the ninth normal level is finished.
            if (normalLevelCounter == 8)
            {
                QuabeNix.Game1.screenManager.unlockedThings.Add(new purchaseScreen());
            }

            MusicManager.regulatePitch();
            // A level counts as perfect when the side being played still has its full base life:
            // playerLife when playing humans, dinoLife when playing dinosaurs.
            if (playerLife == STATS.PLAYER_LIFE && !PuyoScreen.PLAY_AS_DINOS || dinoLife == STATS.DINO_STARTING_LIVES && PuyoScreen.PLAY_AS_DINOS)
                subsequentPerfects++;
            else
                subsequentPerfects = 0;
            // The achievement flag stops it from being queued again once the streak goes past 3.
            if (subsequentPerfects >= 3 && !Achievement[ACHIEVEMENTS.CYBIL])
            {
                Achievement[ACHIEVEMENTS.CYBIL] = true;
                QuabeNix.Game1.screenManager.unlockedThings.Add(new newAchievementScreen(ACHIEVEMENTS.CYBIL));
            }
            for (int i = 0; i < dinosKilled.Count(); i++)
            {
                dinosKilled[i] = 0;
            }
            for (int i = 0; i < humanSpawn.Count(); i++)
            {
                humanSpawn[i] = 0;
            }
            time = 0;
            if (PuyoScreen.PLAY_AS_DINOS)
                dinoLife = STATS.DINO_STARTING_LIVES;
            else
                playerLife = STATS.PLAYER_LIFE;
            // The increment comes before the table checks below, so they test the level about to
            // be played.
            _level++;

            score += levelScore;
            if (!Achievement[ACHIEVEMENTS.GAMEGEEK] && score > 10000)
            {
                Achievement[ACHIEVEMENTS.GAMEGEEK] = true;
                QuabeNix.Game1.screenManager.unlockedThings.Add(new newAchievementScreen(ACHIEVEMENTS.GAMEGEEK));
            }
            levelScore = 0;

            // A level beyond the table, or whose entry is not 11–16, counts as normal and raises
            // the opposing side's life. With the table's entries of only 4 and 5, every advance
            // counts.
            if (_level >= LevelManager.level.Length || (LevelManager.level[_level] != 11 && LevelManager.level[_level] != 15 && LevelManager.level[_level] != 13 && LevelManager.level[_level] != 16
                && LevelManager.level[_level] != 12 && LevelManager.level[_level] != 14))
            {
                normalLevelCounter++;
                if (PuyoScreen.PLAY_AS_DINOS)
                {
                    playerLife = (int)(STATS.PLAYER_LIFE * Math.Pow(1.02, normalLevelCounter));
                    totalPlayerLife = playerLife;
                }
                else
                {
                    dinoLife = (int)(STATS.DINO_STARTING_LIVES * Math.Pow(1.02, normalLevelCounter));
                    totalDinoLife = dinoLife;
                }
            }
            // Levels whose entry is 9 or 10 start with time already set.
            if (level < LevelManager.level.Length && LevelManager.level[level] == 9 || level < LevelManager.level.Length && LevelManager.level[level] == 10)
            {
                // time is in milliseconds, as debriefingScreen divides it by 1000; e.g. level 3
                // starts at 60000, which shows as 1:00.
                time = 20000 * level;
            }
            // The new game screen is pushed before the level-31 switch below sets PLAY_AS_DINOS.
            QuabeNix.Game1.screenManager.AddScreen(new PuyoScreen(false), null);

            // After the 31st normal level, play switches to the dinosaur side and grants the
            // PROTOTYPE achievement once.
            if (getRealLevel() == 31)
            {
                maxColors = 4;
                PuyoScreen.PLAY_AS_DINOS = true;
                if (!Achievement[ACHIEVEMENTS.PROTOTYPE])
                {
                    QuabeNix.Game1.screenManager.unlockedThings.Add(new newAchievementScreen(4));
                    Achievement[ACHIEVEMENTS.PROTOTYPE] = true;
                }
            }
            // Saving happens last, so the increased level, score and any achievements are all
            // stored.
            Game1.SaveHighScores();
        }
    }
}
