/*
 * Checks the rules of a level by opening a PuyoScreen over the started game and writing colours
 * straight into its playfield array. Each test then calls the level's combo, win-or-lose and input
 * methods, or runs frames. OpenLevel must come first in each test, since it sets Score.level
 * before constructing the screen and takes the board from it. Clear then empties the board, the
 * pending units and the messages between the cases of one test. Summoned and Shown read the shared
 * ActorManager lists, so each case counts only what it made itself.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using QuabeNix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules that a level rests on, each driven through the level's own code.
    /// </summary>
    public class LevelTests
    {
        /// <summary>
        /// Set by OpenLevel; xUnit makes a new instance of this class for every test, so no level
        /// is carried from one test to the next.
        /// </summary>
        PuyoScreen level;
        /// <summary>
        /// The array the screen itself holds, taken by reflection, so writing here changes the
        /// board the level checks; it is indexed [column, row].
        /// </summary>
        int[,] playfield;

        /// <summary>
        /// A level of the first commit's list, opened over the started game, with an empty board.
        /// </summary>
        void OpenLevel(int number)
        {
            // Start brings the game back to a lone main menu with fresh score state, so every test
            // opens its level from the same progress.
            Harness.Start();
            Score.level = number;
            level = new PuyoScreen(false);
            Game1.screenManager.AddScreen(level, null);
            playfield = Harness.Field<int[,]>(level, "playfield");
        }

        void Clear()
        {
            // The board is 6 columns by 12 rows, and -1 marks an empty cell, as the assertions
            // below read cleared cells.
            for (int x = 0; x < 6; x++)
                for (int y = 0; y < 12; y++)
                    playfield[x, y] = -1;
            // Everything the previous case left is reset: the confirm matrix, the units, the units
            // waiting to be added, the PowerBreak and Cascade messages, and the private cascade
            // count.
            level.resetConfirmMatrix();
            ActorManager.clearAll();
            ActorManager.unitsToAdd.Clear();
            ActorManager.messages.RemoveAll(m => m.message.StartsWith("PowerBreak") || m.message.StartsWith("Cascade"));
            typeof(PuyoScreen).GetField("cascades", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(level, 0);
        }

        /// <summary>
        /// Fills a column from the bottom with the given colours.
        /// </summary>
        void Stack(int column, params int[] colours)
        {
            // Only as many rows are written as colours are given, and rows above keep their
            // values, so a Clear must come first.
            for (int y = 0; y < colours.Length; y++)
                playfield[column, y] = colours[y];
        }

        void Drop(int colour, int column)
        {
            // The stone starts at x = column * 25, so column 4 gives x 100, and at a y of 200.
            Harness.Field<List<Puyo>>(level, "puyoList").Add(new Puyo(false, colour, new Vector2(column * 25, 200), PuyoScreen.a_ficha, true, 0));
            // Frames run until every stone in the list has landed; FramesUntil fails the test if
            // that takes more than 600 frames.
            Harness.FramesUntil(() => Harness.Field<List<Puyo>>(level, "puyoList").All(p => p.Landed));
        }

        /// <summary>
        /// The cavemen on the field: new ones wait in unitsToAdd, idle ones are taken up again.
        /// </summary>
        static IEnumerable<Human> Summoned()
        {
            return ActorManager.units.Concat(ActorManager.unitsToAdd).Where(h => !h.IsIdle);
        }

        static bool Shown(string message)
        {
            // A message counts only while it is not idle, and it must match the whole text.
            return ActorManager.messages.Any(m => !m.isIdle && m.message == message);
        }

        [Fact]
        public void LandCavemanSpawnsOnALandLane()
        {
            // On level 0, two stones of colour 0 make a group. The one caveman it summons is of
            // type 0 and stands at the spawn point that Start sets, (225, 330).
            OpenLevel(0);
            Clear();
            Stack(0, 0, 0);

            Assert.True(level.checkForCombos());

            Human caveman = Assert.Single(Summoned());
            Assert.Equal(0, caveman.type);
            Assert.Equal(new Vector2(225, 330), caveman.Position);
        }

        [Fact]
        public void GroupClearsFromItsBreakPointPlusDifficulty()
        {
            OpenLevel(0);
            Clear();
            Stack(0, 1, 1);
            // At difficulty 0, two stones of colour 1 are not enough and stay on the board. Three
            // clear and summon one caveman with HUMAN_LIFE[1] lives.
            Assert.False(level.checkForCombos());
            Assert.Equal(1, playfield[0, 1]);

            Clear();
            Stack(0, 1, 1, 1);
            Assert.True(level.checkForCombos());
            Assert.Equal(-1, playfield[0, 0]);
            Assert.Equal(STATS.HUMAN_LIFE[1], Assert.Single(Summoned()).lives);
            // A group of exactly three shows no PowerBreak message.
            Assert.False(Shown("PowerBreak x0"));

            Clear();
            // Five stones are two more than the three that break, so PowerBreak x2 is shown and
            // the caveman gets HUMAN_LIFE[1] + 4 lives.
            Stack(0, 1, 1, 1, 1, 1);
            Assert.True(level.checkForCombos());
            Assert.True(Shown("PowerBreak x2"));
            Assert.Equal(STATS.HUMAN_LIFE[1] + 4, Assert.Single(Summoned()).lives);

            // With difficulty 1 the break point rises to 3 + 1 = 4. Three stones no longer clear,
            // and a fourth beside them at column 1, row 0 makes the group.
            Score.difficulty = 1;
            Clear();
            Stack(0, 1, 1, 1);
            Assert.False(level.checkForCombos());
            Stack(1, 1);
            Assert.True(level.checkForCombos());
        }

        [Fact]
        public void ChainOfGroupsGivesItsCascadeMessage()
        {
            OpenLevel(0);
            Harness.Frames(1);
            Clear();
            // Three 1s lie under a 0 in column 0, beside a 0 in column 1. When the 1s clear, the 0
            // comes down next to the other 0 and forms a second group, so the chain is two long.
            Stack(0, 1, 1, 1, 0);
            Stack(1, 0);
            Harness.Field<PuyoPair>(level, "pair").IsIdle = true;
            Harness.FramesUntil(() => Shown("Cascade of 2"));
            Assert.Equal(-1, playfield[1, 0]);
            // The chain is also recorded as the highest cascade count.
            Assert.Equal(2, Score.maxCascades);
        }

        [Fact]
        public void RainbowStoneJoinsAGroupOfAnyColour()
        {
            OpenLevel(0);
            Clear();
            // Two stones of colour 2 and a rainbow clear together, rainbow included, and the
            // caveman they summon is of type 2.
            Stack(0, 2, 2, COLORS.MULTI);
            Assert.True(level.checkForCombos());
            Assert.Equal(-1, playfield[0, 2]);
            Assert.Equal(2, Assert.Single(Summoned()).type);

            Clear();
            // Rainbow stones alone form no group.
            Stack(0, COLORS.MULTI, COLORS.MULTI, COLORS.MULTI);
            Assert.False(level.checkForCombos());
        }

        [Fact]
        public void StonesLandOnTheirColumnAndSpecialStonesClear()
        {
            OpenLevel(0);
            Harness.Frames(1);
            Clear();
            Stack(4, 1, 1);
            // Column 4 holds two stones, so the dropped colour-3 stone rests at row 2 on top of
            // them.
            Drop(3, 4);
            Assert.Equal(3, playfield[4, 2]);

            // The flash stone clears every stone of the colour that it lands on.
            Clear();
            Stack(4, 1, 0);
            Stack(5, 0, 1);
            // The flash lands at row 2, on the 0 at row 1 of column 4. That 0 and the 0 at column
            // 5, row 0 go; the 1s stay, and the flash's own cell is left empty.
            Drop(COLORS.FLASH, 4);
            Assert.Equal(-1, playfield[4, 1]);
            Assert.Equal(-1, playfield[4, 2]);
            Assert.Equal(1, playfield[4, 0]);
            Assert.Equal(new[] { 1, -1 }, new[] { playfield[5, 0], playfield[5, 1] });

            // On an empty column it clears nothing and stays off the board.
            Clear();
            Stack(4, 1);
            Drop(COLORS.FLASH, 5);
            Assert.Equal(-1, playfield[5, 0]);
            Assert.Equal(1, playfield[4, 0]);

            // The bomb clears the 3x3 area around where it lands, cut off by the board's edge.
            Clear();
            Stack(5, 1, 2, 3);
            Stack(4, 2, 3, 1, 0);
            Stack(3, 3, 1, 2, 3);
            // Column 5 holds three stones, so the bomb lands at row 3. The area is columns 4 to 5
            // (column 6 is off the board) and rows 2 to 4. This clears [5,2], [4,2] and [4,3],
            // while [5,0], [5,1] and column 3 are left.
            Drop(COLORS.BOMB, 5);
            Assert.Equal(new[] { 1, 2, -1 }, new[] { playfield[5, 0], playfield[5, 1], playfield[5, 2] });
            Assert.Equal(-1, playfield[4, 3]);
            Assert.Equal(-1, playfield[4, 2]);
            Assert.Equal(3, playfield[3, 3]);
        }

        [Fact]
        public void PairMovesAndTurnsOnlyIntoFreeCells()
        {
            OpenLevel(0);
            Harness.Frames(1);
            Clear();
            PuyoPair pair = Harness.Field<PuyoPair>(level, "pair");
            pair.Reset(0, 1);
            pair.Position = new Vector2(0, 100);
            // Neither A at x 0 nor D at x 100 moves the pair, so these are the edges it may reach;
            // each step is 25.
            level.HandleInput(Harness.Press(Keys.A));
            Assert.Equal(0, pair.Position.X);

            pair.Position = new Vector2(100, 100);
            level.HandleInput(Harness.Press(Keys.D));
            Assert.Equal(100, pair.Position.X);

            pair.Position = new Vector2(50, 100);
            // A stone at column 1, row 6 blocks the move from x 50 to 25, while the move right to
            // 75 is free.
            playfield[1, 6] = 4;
            level.HandleInput(Harness.Press(Keys.A));
            Assert.Equal(50, pair.Position.X);
            level.HandleInput(Harness.Press(Keys.D));
            Assert.Equal(75, pair.Position.X);

            Stack(3, 1, 2, 3, 1, 2, 3);
            Stack(4, 1, 2, 3, 1, 2, 3);
            // Beside the two columns filled six high, W at x 75 leaves the offset at (25, 0).
            // Moved to x 25, W turns the second stone below, (0, 25).
            level.HandleInput(Harness.Press(Keys.W));
            Assert.Equal(new Vector2(25, 0), pair.rightOffset);
            pair.Position = new Vector2(25, 100);
            level.HandleInput(Harness.Press(Keys.W));
            Assert.Equal(new Vector2(0, 25), pair.rightOffset);

            // A pair that has not been given its colours yet draws nothing.
            SpriteBatch batch = Game1.screenManager.SpriteBatch;
            // SpriteBatch.Draw throws outside Begin and End. The finally ends the batch even if
            // the draw fails, so a later Begin does not throw.
            batch.Begin();
            try
            {
                new PuyoPair(false).Draw(batch);
            }
            finally
            {
                batch.End();
            }
        }

        [Fact]
        public void LevelIsWonWhenTheDinosLifeIsSpentAndLostAtTheTopOrWithoutLife()
        {
            OpenLevel(0);
            Clear();
            // The result is 0 while the level goes on and -1 when it is lost: an empty board gives
            // 0, and a column filled to all 12 rows loses.
            Assert.Equal(0, level.checkWinLooseCondition());
            Stack(2, Enumerable.Repeat(1, 12).ToArray());
            Assert.Equal(-1, level.checkWinLooseCondition());

            Clear();
            // Player life below zero loses, zero itself does not, and dino life at zero wins.
            Score.playerLife = -1;
            Assert.Equal(-1, level.checkWinLooseCondition());
            Score.playerLife = 0;
            Assert.Equal(0, level.checkWinLooseCondition());
            Score.dinoLife = 0;
            Assert.Equal(1, level.checkWinLooseCondition());

            // A versus match after a dino campaign is lost by the first player whose life is spent.
            new PuyoScreen(true);
            // The screen built just above is discarded, so only what its constructor sets stays.
            // VS is then turned off, and player life -1 still loses the versus match.
            PuyoScreen versus = new PuyoScreen(PlayerIndex.Two, new List<int> { 0 }, new List<int> { 0 }, 4);
            PuyoScreen.VS = false;
            Score.playerLife = -1;
            Assert.Equal(-1, versus.checkWinLooseCondition());
        }

        [Fact]
        public void SummonCircleMovesBetweenLanesAndEachCavemanKeepsToItsTerrain()
        {
            // Level 8 is of type 5. There the colour-0 caveman may not be summoned at the default
            // spawn point, so no unit is made and the refusal message is shown.
            OpenLevel(8);
            Assert.Equal(5, PuyoScreen.currentLevelType);
            Clear();
            Stack(0, 0, 0);
            Assert.True(level.checkForCombos());
            Assert.Empty(Summoned());
            Assert.True(Shown("That caveman does not go there"));

            // Up moves the spawn point from y 330 to 285, and the caveman summoned next stands
            // there.
            level.HandleInput(Harness.Press(Keys.Up));
            Assert.Equal(285, PuyoScreen.spawnPoint.Y);
            Clear();
            Stack(0, 0, 0);
            level.checkForCombos();
            Assert.Equal(285, Assert.Single(Summoned()).Position.Y);

            Clear();
            // Colour 7 summons nothing on the lane at 285. Once Down takes the point back to 330,
            // it does.
            Stack(0, 7, 7);
            level.checkForCombos();
            Assert.Empty(Summoned());

            level.HandleInput(Harness.Press(Keys.Down));
            Clear();
            Stack(0, 7, 7);
            level.checkForCombos();
            Assert.Equal(330, Assert.Single(Summoned()).Position.Y);

            for (int i = 0; i < 6; i++)
                level.HandleInput(Harness.Press(Keys.Up));
            Assert.Equal(150, PuyoScreen.spawnPoint.Y);
        }
    }
}
