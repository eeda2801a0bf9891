/*
 * Defines Bubble, an Actor that also stores a size given at construction, defaulting to 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    class Bubble : Actor
    {
        float Size=1;

        public Bubble(Vector2 pos, Vector2 speed , Animation anim, Vector2 accel, float size )
            : base(pos,speed, anim, accel)
        {
            Size = size;
        }
    }
}
