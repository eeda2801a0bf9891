/*
 * Empty class with only a parameterless constructor and no data.
 */
using Microsoft.Xna.Framework;

namespace QuabeNix
{
    internal class MESSAGES
    {
        public MESSAGES(){}
    }
}
