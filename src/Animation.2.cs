/*
 * Describes a sprite sheet cut into a grid of countX by countY equal frames and maps a frame index
 * to that frame's source rectangle or its pixels. Frames run left to right along a row, then
 * continue on the next row down.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace QuabeNix {
	public class Animation {

		public int countX;
		public int countY;
		public int count;
		public int speed;
		public Texture2D texture;

		public Animation(int modX, int modY, int total, int sp, Texture2D tex) {
			count = total;
			countX = modX;
			countY = modY;
			speed = sp;
			texture = tex;
		}

		/// <summary>
		/// Integer division, so leftover pixels past countX equal columns are dropped; a null
		/// texture gives 0.
		/// </summary>
		public int getModuleWidth() {
			if (texture != null)
				return texture.Width / countX;
			else
				return 0;
		}

		public int getModuleHeight() {
			if (texture != null)
				return texture.Height / countY;
			else
				return 0;
		}

		public Rectangle getCurrentModuleRect(int frame) {
			// An out-of-range frame is only logged; the rectangle is still computed and can fall
			// outside the sheet.
			if (frame >= count || frame < 0)
				Console.WriteLine("Animation error, frame out of range");
			// With countX 4 and 32 by 32 modules, frame 6 gives x 2*32 = 64 and y 1*32 = 32.
			int xPos = frame % countX * getModuleWidth();
			int yPos = frame / countX * getModuleHeight();

			return new Rectangle(xPos, yPos, getModuleWidth(), getModuleHeight());
		}

		public Color[] getModulePixels(int frame) {
			int height = getModuleHeight();
			int width = getModuleWidth(); 
			Color[] pixels = new Color[width * height];

			int xPos = frame % countX * width;
			int yPos = frame / countX * height;
			// Any exception from GetData, including a null texture, is swallowed and the array
			// comes back unfilled.
			try {
				texture.GetData<Color>(
				0,
				new Rectangle(xPos, yPos, width, height),
				pixels,
				0,
				height * width);
			} catch {
			}
			return pixels;
		}


	}
}
