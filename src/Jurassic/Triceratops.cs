/*
 * Declares an empty class with only an empty public constructor.
 */
namespace Jurassic
{
    class Triceratops
    {
        public Triceratops() { }
    }
}
