/*
 * Represents a falling pair of pieces, a left and a right, each either a palette colour index or a
 * special piece code, and draws both using animations held statically on PuyoScreen. Reset places
 * the pair at its start and assigns the two pieces; update moves it only while it is not idle.
 * Every draw picks the animation frame from the shared PuyoScreen.puyoFrame counter modulo that
 * animation's length, so all pieces on screen animate in step.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuabeNix
{
    public class PuyoPair : Actor
    {
        /// <summary>
        /// Left and Right each hold either a palette index from 0 up to the colour count or one of
        /// the pieces codes; both are set by Reset.
        /// </summary>
        public int Left = -1;
        public int Right = -1;
        /// <summary>
        /// Where the right piece sits relative to Position; Reset restores this to 25 pixels to the
        /// right, discarding any change made to it since.
        /// </summary>
        public Vector2 rightOffset = new Vector2(25, 0);
        /// <summary>
        /// Chooses DINO_COLORLIST over COLORLIST for colour pieces; because the range check uses
        /// COLORLIST's count, the dino palette must have at least as many entries.
        /// </summary>
        bool altColors=false;
        public PuyoPair(bool isDino)
        {
            altColors = isDino;
            // Starts with a straight-down velocity; the pair only moves through base.update, which
            // update skips while IsIdle is set.
            velocity = Vector2.UnitY;
        }
        /// <summary>
        /// Returns the pair to (50, 0) with the right piece beside it and clears IsIdle so it moves
        /// again; the piece values are stored as given, with no range check.
        /// </summary>
        public void Reset(int LeftCol, int RightCol)
        {
            rightOffset = new Vector2(25, 0);
            Position = new Vector2(50, 0);
            IsIdle = false;
            Left = LeftCol;
            Right = RightCol;
        }
        public override void Draw(SpriteBatch sb)
        {
            // Values from 0 to below the colour count index the palette directly; anything else
            // falls to the switch, and a value matching no case, such as -1 before Reset, draws
            // nothing.
            if (Left >= 0 && Left < COLORS.COLORLIST.Count())
                sb.Draw(PuyoScreen.a_ficha.texture, Position + Vector2.One * 35, PuyoScreen.a_ficha.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_ficha.count),
                    altColors ? COLORS.DINO_COLORLIST[Left] : COLORS.COLORLIST[Left]);
            else
            {
                // Special pieces are drawn untinted in white, each from its own animation, at the
                // same 35-pixel inset as colour pieces.
                switch (Left)
                {
                    case (int)pieces.rainbow:
                        // With puyoFrame 13 and a 6-frame animation, frame 13 % 6 = 1 is drawn, so
                        // one shared counter serves animations of any length.
                        sb.Draw(PuyoScreen.a_multi.texture, Position + Vector2.One * 35, PuyoScreen.a_multi.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_multi.count),
                           Color.White);
                        break;
                    case (int)pieces.fire:
                        sb.Draw(PuyoScreen.a_flash.texture, Position + Vector2.One * 35, PuyoScreen.a_flash.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_flash.count),
                           Color.White);
                        break;
                    case (int)pieces.bomb:
                        sb.Draw(PuyoScreen.a_bomb.texture, Position + Vector2.One * 35, PuyoScreen.a_bomb.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_bomb.count),
                          Color.White);
                        break;
                }
            }
            // The right piece follows the same rules as the left, shifted by rightOffset.
            if (Right >= 0 && Right < COLORS.COLORLIST.Count())
                sb.Draw(PuyoScreen.a_ficha.texture, Position + rightOffset + Vector2.One * 35, PuyoScreen.a_ficha.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_ficha.count),
                    altColors ? COLORS.DINO_COLORLIST[Right] : COLORS.COLORLIST[Right]);
            else
            {
                switch (Right)
                {
                    case (int)pieces.rainbow:
                        sb.Draw(PuyoScreen.a_multi.texture, Position + rightOffset + Vector2.One * 35, PuyoScreen.a_multi.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_multi.count),
                           Color.White);
                        break;
                    case (int)pieces.fire:
                        sb.Draw(PuyoScreen.a_flash.texture, Position + rightOffset + Vector2.One * 35, PuyoScreen.a_flash.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_flash.count),
                           Color.White);
                        break;
                    case (int)pieces.bomb:
                        sb.Draw(PuyoScreen.a_bomb.texture, Position + rightOffset + Vector2.One * 35, PuyoScreen.a_bomb.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_bomb.count),
                          Color.White);
                        break;
                }
            }
        }
        /// <summary>
        /// Same piece rules as Draw(SpriteBatch), but puyoOffset replaces the fixed Vector2.One *
        /// 35 inset; passing (35, 35) gives the same result as the other overload.
        /// </summary>
        public void Draw(SpriteBatch sb,Vector2 puyoOffset)
        {
            if (Left >= 0 && Left < COLORS.COLORLIST.Count())
                sb.Draw(PuyoScreen.a_ficha.texture, Position + puyoOffset, PuyoScreen.a_ficha.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_ficha.count),
                    altColors ? COLORS.DINO_COLORLIST[Left] : COLORS.COLORLIST[Left]);
            else
            {
                switch (Left)
                {
                    case (int)pieces.rainbow:
                        sb.Draw(PuyoScreen.a_multi.texture, Position + puyoOffset, PuyoScreen.a_multi.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_multi.count),
                           Color.White);
                        break;
                    case (int)pieces.fire:
                        sb.Draw(PuyoScreen.a_flash.texture, Position + puyoOffset, PuyoScreen.a_flash.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_flash.count),
                           Color.White);
                        break;
                    case (int)pieces.bomb:
                        sb.Draw(PuyoScreen.a_bomb.texture, Position + puyoOffset, PuyoScreen.a_bomb.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_bomb.count),
                          Color.White);
                        break;
                }
            }
            if (Right >= 0 && Right < COLORS.COLORLIST.Count())
                sb.Draw(PuyoScreen.a_ficha.texture, Position + rightOffset + puyoOffset, PuyoScreen.a_ficha.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_ficha.count),
                    altColors ? COLORS.DINO_COLORLIST[Right] : COLORS.COLORLIST[Right]);
            else
            {
                switch (Right)
                {
                    case (int)pieces.rainbow:
                        sb.Draw(PuyoScreen.a_multi.texture, Position + rightOffset + puyoOffset, PuyoScreen.a_multi.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_multi.count),
                           Color.White);
                        break;
                    case (int)pieces.fire:
                        sb.Draw(PuyoScreen.a_flash.texture, Position + rightOffset + puyoOffset, PuyoScreen.a_flash.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_flash.count),
                           Color.White);
                        break;
                    case (int)pieces.bomb:
                        sb.Draw(PuyoScreen.a_bomb.texture, Position + rightOffset + puyoOffset, PuyoScreen.a_bomb.getCurrentModuleRect(PuyoScreen.puyoFrame % PuyoScreen.a_bomb.count),
                          Color.White);
                        break;
                }
            }
        }
        public override void update(int timer)
        {
            if (!IsIdle)
                base.update(timer);
            // Frame advances even while idle, so the pair's own frame count keeps running while it
            // stays still.
            Frame++;
        }
    }
}
