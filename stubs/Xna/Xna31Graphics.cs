// Stand-in for the XNA 3.1 graphics and timing members that MonoGame dropped: SpriteBlendMode,
// SaveStateMode, SpriteBatch.Begin with a blend mode, GraphicsDevice.SetRenderTarget with an
// index and GameTime.ElapsedRealTime. Each hands on to MonoGame.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend
    }

    public enum SaveStateMode
    {
        None,
        SaveState
    }

    public static class Xna31SpriteBatch
    {
        /// <summary>
        /// XNA 3.1's AlphaBlend blended colours that were not premultiplied; None drew opaque.
        /// </summary>
        static BlendState ToBlendState(SpriteBlendMode blendMode)
        {
            return blendMode == SpriteBlendMode.AlphaBlend ? BlendState.NonPremultiplied : BlendState.Opaque;
        }

        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, ToBlendState(blendMode));
        }

        /// <summary>
        /// MonoGame sets its device states at every Begin, so there is no state to save.
        /// </summary>
        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            spriteBatch.Begin(sortMode, ToBlendState(blendMode));
        }

        /// <summary>
        /// MonoGame has one render target slot; index 0 names it.
        /// </summary>
        public static void SetRenderTarget(this GraphicsDevice device, int renderTargetIndex, RenderTarget2D renderTarget)
        {
            device.SetRenderTarget(renderTarget);
        }
    }
}

namespace Microsoft.Xna.Framework
{
    public static class Xna31GameTime
    {
        extension(GameTime gameTime)
        {
            /// <summary>
            /// MonoGame keeps one clock, so real time and game time are the same here.
            /// </summary>
            public TimeSpan ElapsedRealTime => gameTime.ElapsedGameTime;
        }
    }
}
