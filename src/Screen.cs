namespace ConsoleApplication1
{
    class Screen
    {
        public Screen()
        {

        }
        /// <summary>
        /// Index 0 and Width - 1, and likewise 0 and Height - 1, are wall cells.
        /// </summary>
        public static int Width = 24;

        public static int Height = 24;
    }
}
