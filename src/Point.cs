/*
 * A mutable pair of grid coordinates; the parameterless constructor leaves both at zero.
 */
namespace ConsoleApplication1
{
    class Point
    {
        public int X;
        public int Y;

        public Point(int X, int Y)
        {
            this.X = X;
            this.Y = Y;
        }
        public Point()
        {
            
        }
    }
}
