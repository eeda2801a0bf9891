// Stand-in for the XNA-on-Silverlight layer's static mouse members (Mouse.LeftButtonDown,
// Mouse.X, Mouse.Y), read from MonoGame's mouse state.
namespace Microsoft.Xna.Framework.Input
{
    public static class SilverlightMouse
    {
        extension(Mouse)
        {
            public static bool LeftButtonDown => Mouse.GetState().LeftButton == ButtonState.Pressed;

            public static int X => Mouse.GetState().X;

            public static int Y => Mouse.GetState().Y;
        }
    }
}
