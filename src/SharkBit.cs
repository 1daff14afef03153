/*
 * One snake cell: a position plus the heading it moves next.
 */
namespace ConsoleApplication1
{
    class SharkBit
    {
        public Point Point;
        public Direction Direction = Direction.Up;
        public SharkBit(int X, int Y)
        {
            Point = new Point(X, Y);
        }
    }
}
