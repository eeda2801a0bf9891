/*
 * Two tuning constants for the feed mini game: a negative float speed and an integer height.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class FEED_MINI_GAME
    {
        public const float PTERO_SPEED = -10f; 
        public const int TIPITO_HEIGHT = 200;
    }
}
