/*
 * Runs the game loop, one tick every 300 ms: place a food cell if none exists, read a key, move
 * the snake, pass each segment its predecessor's direction, grow on eating, then redraw.
 */
using System;
using System.Collections.Generic;

namespace ConsoleApplication1
{
    class Program
    {
        static Shark Shark = new Shark();
        static List<SharkBit> walls = new List<SharkBit>();
        /// <summary>
        /// The food cell; null means it was just eaten and a new one is placed next tick.
        /// </summary>
        static SharkBit hedgehog;
        public static void ExitGame()
        {
            Console.Clear();
            Console.SetCursorPosition(30, 12);
            Console.Write("GAME OVER. Press ctrl+c");
            // Blocks the thread forever, so the game stops here and only Ctrl+C ends the process.
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
        static void Main(string[] args)
        {   
            Random rnd = new Random();
            //Главный цикл игры
            while (true)
            {
                //Генерация ежа
                if(hedgehog == null) 
                   hedgehog = new SharkBit(rnd.Next(1, Screen.Width - 1), rnd.Next(1, Screen.Height - 1));
                //Обработка ввода пользователя
                Shark.ProcessUserInput();
                //Шаг игры
                Shark.DoStep();
                //Корректировка направлений ячеек змейки
                for(int i=Shark.Bits.Count-1; i>0; i--)
                    Shark.Bits[i].Direction = Shark.Bits[i-1].Direction;
                //Проверка, не нашла ли змейка ежа
                if((Shark.Head.Point.X == hedgehog.Point.X) && (Shark.Head.Point.Y == hedgehog.Point.Y))
                {
                    // Growth runs after the direction shift, so the new tail copies the current
                    // tail's direction.
                    Shark.AddBit();
                    // The next iteration places new food at random in 1..22 on each axis, inside
                    // the walls at 0 and 23.
                    hedgehog = null;
                }
                //Отрисовка нового состояния игрового поля
                Shark.Draw();
                // On the eating tick no food is drawn; the new one appears at the end of the next
                // tick.
                if(hedgehog != null)
                {
                    Console.SetCursorPosition(hedgehog.Point.X, hedgehog.Point.Y);
                    Console.Write('*');
                }
                System.Threading.Thread.Sleep(300); //Пауза
            }
        }
    }
}
