/*
 * Deals a melee dinosaur's damage to human units beside it in two neighbouring lanes on set
 * animation frames, then hands the rest to the base dinosaur update. Its sprite is drawn anchored
 * at the bottom centre.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    class Euoplocephalus : Dino
    {

        public override void update(int timer)
        {
            foreach (Human u in ActorManager.units)
            {
                // A lower lane hit needs u.Y near Position.Y + 45: a dino at 200 and a unit at 243
                // give 200 - 243 + 45 = 2, which is under 5.
                if (!u.IsIdle && u.type != 19 && u.type != 21 && u.type != 11 && u.type != 18 && u.type != 20) if (Frame == anim.count && Game1.isBetween(u.Position.X, Position.X, Position.X + anim.getModuleWidth() / 2) && Math.Abs(Position.Y - u.Position.Y + 45) < 5)
                    {
                        u.lives -= damage;
                    }

                // An upper lane hit on frame 25 needs u.Y near Position.Y - 45; this check has no
                // idle or type filter.
                if (Frame == 25 && Game1.isBetween(u.Position.X, Position.X, Position.X + anim.getModuleWidth() / 2) && Math.Abs(Position.Y - u.Position.Y - 45) < 5)
                {
                    u.lives -= damage;
                }
            }
            base.update(timer);
        }
        public Euoplocephalus(Vector2 pos, Vector2 vel, int name, Animation animWalk, Animation animAttack) : base(pos, vel, name, animWalk, animAttack)
        {

        }

        public override void Draw(SpriteBatch sb)
        {
            sb.Draw(Anim.texture, this.Position + Vector2.UnitY * anim.getModuleHeight() / 3, Anim.getCurrentModuleRect(Frame), color, 0, new Vector2(Anim.getModuleWidth() / 2, Anim.getModuleHeight()), 1.0f, SpriteEffects.None, 0);
            base.Draw(sb);
        }

    }
}
