/*
 * Describes one menu entry's neighbours as two parallel lists: the direction code at index i of
 * posibleDirections leads to the entry index at index i of posibleTargets. Each constructor takes
 * two to five direction/target pairs and appends them in argument order, so both lists always end
 * with the same length.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    #region pausemenu

    class MenuOption
    {
        /// <summary>
        /// Kept in step with posibleTargets; a direction repeated in the arguments is stored twice,
        /// not merged.
        /// </summary>
        public List<int> posibleDirections = new List<int>();
        public List<int> posibleTargets = new List<int>();
        /// <summary>
        /// With two pairs, for example (8, 3, 1, 2), the lists become [8, 1] and [3, 2].
        /// </summary>
        public MenuOption(int dir1, int target1, int dir2, int target2)
        {
            posibleDirections.Add(dir1);
            posibleTargets.Add(target1);
            posibleDirections.Add(dir2);
            posibleTargets.Add(target2);
        }
        public MenuOption(int dir1, int target1, int dir2, int target2, int dir3, int target3)
        {
            posibleDirections.Add(dir1);
            posibleTargets.Add(target1);
            posibleDirections.Add(dir2);
            posibleTargets.Add(target2);
            posibleDirections.Add(dir3);
            posibleTargets.Add(target3);
        }
        public MenuOption(int dir1, int target1, int dir2, int target2, int dir3, int target3, int dir4, int target4)
        {
            posibleDirections.Add(dir1);
            posibleTargets.Add(target1);
            posibleDirections.Add(dir2);
            posibleTargets.Add(target2);
            posibleDirections.Add(dir3);
            posibleTargets.Add(target3);
            posibleDirections.Add(dir4);
            posibleTargets.Add(target4);
        }
        public MenuOption(int dir1, int target1, int dir2, int target2, int dir3, int target3, int dir4, int target4, int dir5, int target5)
        {
            posibleDirections.Add(dir1);
            posibleTargets.Add(target1);
            posibleDirections.Add(dir2);
            posibleTargets.Add(target2);
            posibleDirections.Add(dir3);
            posibleTargets.Add(target3);
            posibleDirections.Add(dir4);
            posibleTargets.Add(target4);
            posibleDirections.Add(dir5);
            posibleTargets.Add(target5);
        }
    }
    #endregion
}
