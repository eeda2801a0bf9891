using Microsoft.Xna.Framework;
using QuabeNix;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        /// <summary>
        /// A level of the first commit's list, opened over the started game, with its board.
        /// </summary>
        static PuyoScreen OpenLevel(int level, out int[,] playfield)
        {
            Harness.Start();
            Score.level = level;
            PuyoScreen screen = new PuyoScreen(false);
            Game1.screenManager.AddScreen(screen, null);
            ActorManager.clearAll();
            ActorManager.unitsToAdd.Clear();
            playfield = Harness.Field<int[,]>(screen, "playfield");
            return screen;
        }

        [Fact]
        public void LandCavemanSpawnsOnALandLane()
        {
            int[,] playfield;
            PuyoScreen level = OpenLevel(0, out playfield);
            PuyoScreen.spawnPoint = new Vector2(225, 330);
            playfield[0, 0] = 0;
            playfield[0, 1] = 0;

            Assert.True(level.checkForCombos());

            Human caveman = Assert.Single(ActorManager.unitsToAdd);
            Assert.Equal(0, caveman.type);
            Assert.Equal(new Vector2(225, 330), caveman.Position);
        }
    }
}
