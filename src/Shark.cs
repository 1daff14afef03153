/*
 * Holds the snake as a list of segments, head first, with its movement, collision checks, steering
 * and drawing. The game loop calls ProcessUserInput, DoStep, the tailward direction shift, AddBit
 * when food is eaten, then Draw. Each segment moves by its own direction before the shift, so the
 * body follows the head's path. Any collision calls Program.ExitGame, which never returns.
 */
using System;
using System.Collections.Generic;

namespace ConsoleApplication1
{
    class Shark
    {
        /// <summary>
        /// Index 0 is the head; the last element is the tail.
        /// </summary>
        public List<SharkBit> Bits = new List<SharkBit>();

        public Shark()
        {
            // Starts two cells long, head at (12,8) above the tail at (12,9), both heading Up by
            // default.
            Bits.Add(new SharkBit(12, 8));
            Bits.Add(new SharkBit(12, 9));
        }
        
        public SharkBit Head
        {
            get
            {
                return Bits[0];
            }
        }
        public SharkBit Tail
        {
            get
            {
                return Bits[Bits.Count - 1];
            }
        }

        /// <summary>
        /// Moves every segment one cell along its own direction, then ends the game if head or tail
        /// reaches a wall or the head overlaps another segment. Example: a head at (12,1) heading
        /// Up moves to (12,0), a wall row, so the game ends.
        /// </summary>
        public void DoStep()
        {
            //Корректировка положения всех ячеек змейки
            for (int i = 0; i < Bits.Count; i++)
            {
                switch (Bits[i].Direction)
                {
                    case Direction.Left:
                        Bits[i].Point.X--;
                        break;
                    case Direction.Right:
                        Bits[i].Point.X++;
                        break;
                    case Direction.Up:
                        Bits[i].Point.Y--;
                        break;
                    case Direction.Down:
                        Bits[i].Point.Y++;
                        break;
                }
            }
            //Проверка попадания в ячейки, занятые стенками
            if (Head.Point.X == 0 || Head.Point.Y == 0 || Head.Point.X == Screen.Width - 1 || Head.Point.Y == Screen.Height - 1)
            {
                Program.ExitGame();
            }
            if (Tail.Point.X == 0 || Tail.Point.Y == 0 || Tail.Point.X == Screen.Width - 1 || Tail.Point.Y == Screen.Height - 1)
            {
                Program.ExitGame();
            }
            //Проверка того, не поедает ли змейка саму себя
            for (int i = 1; i < Bits.Count; i++)
            {
                // Starting at index 1 skips comparing the head with itself.
                if ((Head.Point.X == Bits[i].Point.X) && (Head.Point.Y == Bits[i].Point.Y))
                    Program.ExitGame();
            }
        }

        public void ProcessUserInput()
        {
            //Если пользователь нажал клавишу клавиатуры, запоминаем ее код
            if (Console.KeyAvailable)
            {
                // ReadKey without intercept echoes the key, but Draw clears the screen afterwards.
                ConsoleKeyInfo Key = Console.ReadKey();
                switch (Key.Key)
                {
                    case ConsoleKey.LeftArrow:
                        // Turning straight back into the body is refused; only the head turns, and
                        // the loop copies that direction back along the body.
                        if (Head.Direction != Direction.Right) Head.Direction = Direction.Left;
                        break;
                    case ConsoleKey.RightArrow:
                        if (Head.Direction != Direction.Left) Head.Direction = Direction.Right;
                        break;
                    case ConsoleKey.UpArrow:
                        if (Head.Direction != Direction.Down) Head.Direction = Direction.Up;
                        break;
                    case ConsoleKey.DownArrow:
                        if (Head.Direction != Direction.Up) Head.Direction = Direction.Down;
                        break;

                }


            }
        }

        public void Draw()
        {
            Console.Clear();
            //Отрисовка стен
            for (int i = 0; i < Screen.Height; i++)
                for (int j = 0; j < Screen.Width; j++)
                {
                    // Only border cells are written; these '&' cells are the walls DoStep checks.
                    if (i == 0 || i == Screen.Height - 1 || j == 0 || j == Screen.Width - 1)
                    {
                        Console.SetCursorPosition(j, i);
                        Console.Write('&');
                    }
                }
            //Отрисовка головы и хвоста змейки
            for (int i = 0; i < Bits.Count; i++)
            {
                Console.SetCursorPosition(Bits[i].Point.X, Bits[i].Point.Y);
                Console.Write('*');
            }
        }
        /// <summary>
        /// Appends a segment one cell behind the tail, opposite its direction. Example: a tail at
        /// (12,9) heading Up gets a new segment at (12,10).
        /// </summary>
        public void AddBit()
        {
            switch (Tail.Direction)
            {
                case Direction.Left:
                    Bits.Add(new SharkBit(Tail.Point.X + 1, Tail.Point.Y));
                    break;
                case Direction.Right:
                    Bits.Add(new SharkBit(Tail.Point.X - 1, Tail.Point.Y));
                    break;
                case Direction.Up:
                    Bits.Add(new SharkBit(Tail.Point.X, Tail.Point.Y + 1));
                    break;
                case Direction.Down:
                    Bits.Add(new SharkBit(Tail.Point.X, Tail.Point.Y - 1));
                    break;
            }
            // The new segment takes the old tail's direction so both move in step next tick.
            Bits[Bits.Count - 1].Direction = Bits[Bits.Count - 2].Direction;
        }
    }
}
