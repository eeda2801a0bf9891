/*
 * Per-level table that Score.nextLevel indexes by Score.level.
 */
namespace QuabeNix
{
    internal static class LevelManager
    {
        public static int[] level = { 4, 4, 4, 4, 4, 4, 4, 4, 5, 5, 5, 5 };
    }
}
