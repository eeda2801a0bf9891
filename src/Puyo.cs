/*
 * A falling game piece. While it has not landed, each update adds 0.5 to its downward speed up to
 * a cap, then runs the base actor update and its animation. Drawing takes one of two paths by
 * color_type. Ordinary colors draw the piece's own animation frame tinted from a palette. The
 * special MULTI, FLASH and BOMB values draw shared animations untinted, stepped by the screen-wide
 * PuyoScreen.puyoFrame so that every special piece shows the same frame. The two Draw methods
 * differ only in their offset.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    public class Puyo : Actor
    {
        public bool Landed = false;
        public int color_type;
        /// <summary>
        /// Selects DINO_COLORLIST instead of COLORLIST for tinting; both are indexed by color_type,
        /// which is bounded by the count of COLORLIST.
        /// </summary>
        bool altColors = false;
        public Puyo(bool isDinos, int col, Animation anim)
        {
            altColors = isDinos;
            this.color_type = col;
            this.Anim = anim;
            velocity.Y = 0;
        }
        public Puyo(bool isDinos, int col, Vector2 pos, Animation anim, bool keepSpeed, int fram)
        {
            altColors = isDinos;
            Frame = fram;
            this.color_type = col;
            Position = pos;
            this.Anim = anim;
            // keepSpeed starts the fall at 10 instead of 0, so the cap is reached after 20 updates
            // rather than 40.
            if (!keepSpeed)
                velocity.Y = 0;
            else
                velocity.Y = 10;
        }

        public override void update(int timer)
        {
            // Once Landed is set, nothing moves or animates here, including the animation frame.
            if (!Landed)
            {
                // Speed rises by 0.5 while under 20, so from either start it settles at exactly
                // 20.
                if (velocity.Y < 20)
                    velocity.Y += 0.5f;

                base.update(timer);
                if(anim != null) updateAnim(timer);
            }
        }


        public override void Draw(SpriteBatch sb)
        {
            if (color_type < COLORS.COLORLIST.Count())
                sb.Draw(anim.texture, this.Position + Vector2.One * 35, anim.getCurrentModuleRect(Frame), altColors ? COLORS.DINO_COLORLIST[color_type] : COLORS.COLORLIST[color_type], 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);

            else
            {
                // Values at or above the count of COLORLIST that match none of the three cases
                // draw nothing.
                switch (color_type)
                {
                    case COLORS.MULTI:
                        // The frame index wraps with modulo, so the shared counter can grow past
                        // the animation length.
                        sb.Draw(PuyoScreen.a_multi.texture, this.Position + Vector2.One * 35, PuyoScreen.a_multi.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_multi.count), Color.White, 0, Vector2.Zero, 1f,SpriteEffects.None, 0f);
                        break;
                    case COLORS.FLASH:
                        sb.Draw(PuyoScreen.a_flash.texture, this.Position + Vector2.One * 35, PuyoScreen.a_flash.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_flash.count), Color.White, 0, Vector2.Zero, 1f,SpriteEffects.None, 0f);
                        break;
                    case COLORS.BOMB:
                        sb.Draw(PuyoScreen.a_bomb.texture, this.Position + Vector2.One * 35, PuyoScreen.a_bomb.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_bomb.count), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                        break;
                }
            }
        }
        /// <summary>
        /// Same as Draw(SpriteBatch), but with the caller's offset in place of 35 pixels on both
        /// axes.
        /// </summary>
        public void Draw(SpriteBatch sb, Vector2 puyoOffset)
        {
            if (color_type < COLORS.COLORLIST.Count())
                sb.Draw(anim.texture, this.Position + puyoOffset, anim.getCurrentModuleRect(Frame), altColors ? COLORS.DINO_COLORLIST[color_type] : COLORS.COLORLIST[color_type], 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            else
            {
                switch (color_type)
                {
                    case COLORS.MULTI:
                        sb.Draw(PuyoScreen.a_multi.texture, this.Position + puyoOffset, PuyoScreen.a_multi.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_multi.count), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                        break;
                    case COLORS.FLASH:
                        sb.Draw(PuyoScreen.a_flash.texture, this.Position + puyoOffset, PuyoScreen.a_flash.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_flash.count), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                        break;
                    case COLORS.BOMB:
                        sb.Draw(PuyoScreen.a_bomb.texture, this.Position + puyoOffset, PuyoScreen.a_bomb.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_bomb.count), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                        break;
                }
            }
        }
    }
}
