/*
 * Draws the game's 2D primitives through a caller's SpriteBatch: soft-key buttons with labels,
 * text placed by a 3×3 anchor code, and lines, rectangles and lightning made by stretching and
 * rotating a single pixel texture. All state is static and shared by every caller.
 * Game1.LoadContent calls InitTextures and then loadContent, and both must have run before any
 * draw method here. Every draw call has to fall between the caller's Begin and End on the batch.
 */
namespace QuabeNix
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public static class Drawing
    {
        /// <summary>
        /// Stretched and rotated to draw every line and rectangle; set by InitTextures, so the line
        /// and rect methods need that call first.
        /// </summary>
        private static Texture2D pixel;

        private static SpriteBatch graphics;

        private static Texture2D red_button;

        private static Texture2D green_button;

        /// <summary>
        /// Separate from Game1's own ContentManager and created lazily, so repeated loadContent
        /// calls reuse one manager.
        /// </summary>
        private static Microsoft.Xna.Framework.Content.ContentManager content;

        /// <summary>
        /// Needs Game1.screenManager to exist already, since its Game's services back the content
        /// manager.
        /// </summary>
        public static void loadContent()
        {
            if (content == null)
                content = new Microsoft.Xna.Framework.Content.ContentManager(Game1.screenManager.Game.Services, "Content");
            red_button = content.Load<Texture2D>("redbutton");
            green_button = content.Load<Texture2D>("greenbutton");
        }

        /// <summary>
        /// Lays out both soft keys along a baseline at y=333 on the 640-wide screen: the red
        /// button's left edge is at x=96 and the green button's right edge at x=544.
        /// </summary>
        public static void drawSoftKeys(SpriteBatch sb, string B_TEXT, string A_TEXT)
        {
            sb.Draw(red_button, new Vector2(96, 333 - red_button.Height), Color.White);
            // Anchor 6 puts the label's bottom-left at the red button's right edge, so the text
            // runs rightward from it.
            Drawing.drawAnchoredText(sb, Game1.screenManager.Font, B_TEXT, new Vector2(96 + red_button.Width, 333), Color.White, 1f, 6);

            sb.Draw(green_button, new Vector2(544 - green_button.Width, 333 - green_button.Height), Color.White);
            // Anchor 8 puts the label's bottom-right at the green button's left edge, so the text
            // ends where the button begins.
            Drawing.drawAnchoredText(sb, Game1.screenManager.Font, A_TEXT, new Vector2(544 - green_button.Width, 333), Color.White, 1f, 8);
        }

        /// <summary>
        /// Draws one of the two keys from drawSoftKeys, at the same position and with the same
        /// label anchoring.
        /// </summary>
        public static void drawSoftKey(SpriteBatch sb, string TEXT, bool isGreen)
        {
            if (!isGreen)
            {
                sb.Draw(red_button, new Vector2(96, 333 - red_button.Height), Color.White);
                Drawing.drawAnchoredText(sb, Game1.screenManager.Font, TEXT, new Vector2(96 + red_button.Width, 333), Color.White, 1f, 6);
            }
            else
            {
                sb.Draw(green_button, new Vector2(544 - green_button.Width, 333 - green_button.Height), Color.White);
                Drawing.drawAnchoredText(sb, Game1.screenManager.Font, TEXT, new Vector2(544 - green_button.Width, 333), Color.White, 1f, 8);
            }
        }

        /// <summary>
        /// The anchor is a 3×3 grid code: anchor % 3 picks left, centre or right, and anchor / 3
        /// picks top, middle or bottom. The chosen point of the measured text is what lands on
        /// position; for example, 4 with text measuring 80×20 gives an origin of (40,10), which
        /// centres the text.
        /// </summary>
        public static void drawAnchoredText(SpriteBatch sb, SpriteFont font, string text, Vector2 position, Color color, float scale, int anchor = 4)
        {
            Vector2 pos = Vector2.Zero;
            switch (anchor)
            {
                case 0:
                    pos = Vector2.Zero;
                    break;
                case 1:
                    pos = new Vector2(font.MeasureString(text).X / 2, 0);
                    break;
                case 2:
                    pos = new Vector2(font.MeasureString(text).X, 0);
                    break;
                case 3:
                    pos = new Vector2(0, font.MeasureString(text).Y / 2);
                    break;
                case 4:
                    pos = new Vector2(font.MeasureString(text).X / 2, font.MeasureString(text).Y / 2);
                    break;
                case 5:
                    pos = new Vector2(font.MeasureString(text).X, font.MeasureString(text).Y / 2);
                    break;
                case 6:
                    pos = new Vector2(0, font.MeasureString(text).Y);
                    break;
                case 7:
                    pos = new Vector2(font.MeasureString(text).X / 2, font.MeasureString(text).Y);
                    break;
                case 8:
                    pos = new Vector2(font.MeasureString(text).X, font.MeasureString(text).Y);
                    break;
                // Any code outside 0–8 keeps the zero origin and behaves like 0, top-left.
                default:
                    break;
            }
            // The origin is given in unscaled text units, so the anchor still holds when scale is
            // not 1.
            sb.DrawString(font, text, position, color, 0, pos, scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// The batch argument is stored along with the pixel texture, but the draw methods here use
        /// the batch their callers pass in.
        /// </summary>
        public static void InitTextures(SpriteBatch gr, Texture2D tex)
        {
            Drawing.pixel = tex;
            Drawing.graphics = gr;
        }

        /// <summary>
        /// Filled mode stretches the pixel over the whole rectangle. Outline mode draws the top,
        /// right, bottom and left edges as lines one pixel-texture thick; e.g. (10,20,100,50) gives
        /// a top edge from (10,20) to (110,20).
        /// </summary>
        public static void drawRect(SpriteBatch sb, int x1, int y1, int width, int height, Color color, bool filled)
        {
            if (filled)
                sb.Draw(Drawing.pixel, new Rectangle(x1, y1, width, height), color);
            else
            {
                drawLine(sb, x1, y1, x1 + width, y1, color);
                drawLine(sb, x1 + width, y1, x1 + width, y1 + height, color);
                drawLine(sb, x1, y1 + height, x1 + width, y1 + height, color);
                drawLine(sb, x1, y1, x1, y1 + height, color);
            }
        }

        /// <summary>
        /// Rotates a pixel-high strip about its start point; e.g. from (0,0) to (3,4) the length is
        /// 5 and the rotation is atan2(4,3), about 0.93 rad.
        /// </summary>
        public static void drawLine(SpriteBatch sb, int x1, int y1, int x2, int y2, Color color)
        {
            float rotation = (float)System.Math.Atan2(y2 - y1, x2 - x1);
            // The length is truncated to whole pixels, so a line of length 4.9 draws 4 pixels
            // long.
            int length = (int)Vector2.Distance(new Vector2(x1, y1), new Vector2(x2, y2));
            // The origin sits at the middle of the pixel's left edge, so the strip is centred
            // across the start point.
            sb.Draw(Drawing.pixel, new Rectangle(x1, y1, length, Drawing.pixel.Height), new Rectangle(0, 0, Drawing.pixel.Width, Drawing.pixel.Height), color,
                            rotation, new Vector2(0, Drawing.pixel.Height / 2), SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// The midpoint is pushed a random 20–69 pixels in a random whole-degree direction, and any
        /// half longer than 300 is subdivided again by recursion. Each straight half is still drawn
        /// afterwards, so long bolts show both the two halves and their smaller jagged pieces.
        /// </summary>
        public static void drawLightning(SpriteBatch sb, Vector2 origin, Vector2 dest, Color col)
        {
            Vector2 middle = (origin + dest) / 2;
            // NextRandom(50) returns 0–49, so the offset length ranges from 20 to 69;
            // NextRandom(360) gives the angle in degrees, 0–359.
            middle += Vector2.Transform((new Vector2(20 + Game1.NextRandom(50), 0)), Matrix.CreateRotationZ(MathHelper.ToRadians(Game1.NextRandom(360))));
            if (Vector2.Distance(origin, middle) > 300)
                drawLightning(sb, origin, middle, col);
            if (Vector2.Distance(middle, dest) > 300)
                drawLightning(sb, middle, dest, col);
            // Each half is drawn as a 3-wide line in col with a 1-wide white core on top that
            // keeps col's alpha, so fading col also fades the core.
            drawLine(sb, origin, middle, 3, col);
            drawLine(sb, origin, middle, 1, new Color((byte)255, (byte)255, (byte)255, col.A));
            drawLine(sb, middle, dest, 3, col);
            drawLine(sb, middle, dest, 1, new Color((byte)255, (byte)255, (byte)255, col.A));
        }

        /// <summary>
        /// The same as the integer version, except that weight sets the thickness instead of the
        /// pixel texture's height.
        /// </summary>
        public static void drawLine(SpriteBatch sb, Vector2 origin, Vector2 dest, int weight, Color color)
        {
            float rotation = (float)System.Math.Atan2(dest.Y - origin.Y, dest.X - origin.X);
            int length = (int)Vector2.Distance(origin, dest);
            sb.Draw(Drawing.pixel, new Rectangle((int)origin.X, (int)origin.Y, length, weight), new Rectangle(0, 0, Drawing.pixel.Width, Drawing.pixel.Height), color,
                            rotation, new Vector2(0, Drawing.pixel.Height / 2), SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// The polar form: the line starts at origin and is given a length and a rotation in
        /// radians, so no atan2 is needed.
        /// </summary>
        public static void drawLine(SpriteBatch sb, Vector2 origin, int length, float rotation, Color color)
        {
            sb.Draw(Drawing.pixel, new Rectangle((int)origin.X, (int)origin.Y, length, Drawing.pixel.Height), new Rectangle(0, 0, Drawing.pixel.Width, Drawing.pixel.Height), color,
                            rotation, new Vector2(0, Drawing.pixel.Height / 2), SpriteEffects.None, 0.0f);
        }
    }
}
