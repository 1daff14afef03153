/*
 * The four headings a segment can move, one cell per step.
 */
namespace ConsoleApplication1
{
    public enum Direction
    {
        Left,
        Right,
        Up,
        Down
    }
}
