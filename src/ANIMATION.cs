/*
 * Holds shared animation data: one integer speed constant and four fixed tables for human and dino
 * walk and attack sequences. Nothing is computed here, and other code reads these static fields
 * directly.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class ANIMATION
    {
        public const int SPEED = 30;

        // animation sequences
        public static int[,] HUMAN_WALK_ANIM = { {8,7,51,40},{8,7,50,40},{8,7,51,40},
                                                        {7,6,37,40},{5,4,18,40},{7,5,34,40},
                                                        {8,7,51,40},{7,6,37,40}};
        /// <summary>
        /// Each table is an 8 by 4 int array, so it is indexed [row, column] with rows 0 to 7 and
        /// columns 0 to 3. The fields are static and not readonly, so a write through one reader
        /// changes the table for every reader.
        /// </summary>
        public static int[,] HUMAN_ATTACK_ANIM = { {5,4,19,40},{8,7,50,40},{5,4,19,40},
                                                        {6,5,26,40},{5,3,14,40},{6,4,22,40},
                                                        {7,6,38,40},{5,4,20,40}};
        public static int[,] DINO_ATTACK_ANIM = { {6,4,21,40},{7,6,38,40},{4,3,11,40},
                                                        {6,4,23,40},{4,2,8,40},{5,3,15,40},
                                                        {6,5,27,40},{6,5,26,40}};
        public static int[,] DINO_WALK_ANIM = { {8,7,51,40},{8,7,51,40},{8,7,51,40},
                                                        {8,7,51,40},{6,5,27,40},{5,4,19,40},
                                                        {7,6,38,40},{8,7,51,40}};



        public ANIMATION(){}
    }

}
