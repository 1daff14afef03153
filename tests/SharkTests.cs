/*
 * Unit tests for Shark. AddBit is checked against a default shark. DoStep is run on hand-built bit
 * lists with Console redirected, and the tests check both the moves and when the game ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace ConsoleApplication1.Tests
{
    public class AddBitTests
    {
        /// <summary>
        /// The expectations assume the default tail is at (12, 9). The new bit is placed one cell
        /// opposite the tail's direction, for example Left gives (13, 9).
        /// </summary>
        [Theory]
        [InlineData(Direction.Left, 13, 9)]
        [InlineData(Direction.Right, 11, 9)]
        [InlineData(Direction.Up, 12, 10)]
        [InlineData(Direction.Down, 12, 8)]
        public void NewBitStandsBehindTheTail(Direction direction, int x, int y)
        {
            Shark shark = new Shark();
            shark.Tail.Direction = direction;
            shark.AddBit();
            Assert.Equal(3, shark.Bits.Count);
            Assert.Equal((x, y), (shark.Tail.Point.X, shark.Tail.Point.Y));
            Assert.Equal(direction, shark.Tail.Direction);
        }
    }

    /// <summary>
    /// The tests here swap the process-wide Console, so the collection must not run in parallel.
    /// </summary>
    [CollectionDefinition("Console", DisableParallelization = true)]
    public class ConsoleCollection
    {
    }

    [Collection("Console")]
    public class DoStepTests
    {
        static Shark MakeShark(params SharkBit[] bits)
        {
            Shark shark = new Shark();
            // Replaces the default bits so that each test sets the exact positions.
            shark.Bits.Clear();
            shark.Bits.AddRange(bits);
            return shark;
        }

        StringWriter output = new StringWriter();

        //Шаг игры в своем потоке, на вводе - Enter
        Thread Step(Shark shark)
        {
            Console.SetOut(output);
            Console.SetIn(new StringReader("\n"));
            // Background thread, so a step that never returns does not keep the test process
            // alive.
            Thread step = new Thread(shark.DoStep) { IsBackground = true };
            step.Start();
            return step;
        }

        //То, что шаг написал на экран
        string Written()
        {
            // Takes a lock on Console.Out before reading the buffer the step thread writes to.
            lock (Console.Out)
                return output.ToString();
        }

        [Fact]
        public void EachBitMovesOneCellInItsOwnDirection()
        {
            Shark shark = MakeShark(
                new SharkBit(5, 5) { Direction = Direction.Left },
                new SharkBit(10, 10) { Direction = Direction.Right },
                new SharkBit(15, 15) { Direction = Direction.Up },
                new SharkBit(18, 18) { Direction = Direction.Down });
            // Join returns false if the step has not finished within 10 s.
            Assert.True(Step(shark).Join(10000));
            Assert.Equal("", Written());
            // Left and Up subtract 1 from x or y, and Right and Down add 1.
            Assert.Equal(new[] { (4, 5), (11, 10), (15, 14), (18, 19) }, shark.Bits.Select(bit => (bit.Point.X, bit.Point.Y)));
        }

        [Theory]
        [InlineData(12, 1, Direction.Up, 12, 2, Direction.Up)]        //голова в верхней стене
        [InlineData(5, 22, Direction.Down, 5, 21, Direction.Down)]    //в нижней
        [InlineData(1, 5, Direction.Left, 2, 5, Direction.Left)]      //в левой
        [InlineData(22, 5, Direction.Right, 21, 5, Direction.Right)]  //в правой
        [InlineData(3, 5, Direction.Right, 1, 5, Direction.Left)]     //хвост в стене
        [InlineData(5, 5, Direction.Down, 5, 7, Direction.Up)]        //голова на теле
        public void WallOrOwnBodyEndsTheGame(int headX, int headY, Direction headDirection, int tailX, int tailY, Direction tailDirection)
        {
            // In the last case the head (5,5) moving Down and the tail (5,7) moving Up both reach
            // (5,6).
            Shark shark = MakeShark(
                new SharkBit(headX, headY) { Direction = headDirection },
                new SharkBit(tailX, tailY) { Direction = tailDirection });
            Thread step = Step(shark);
            DateTime deadline = DateTime.Now.AddSeconds(10);
            // Polls every 10 ms for up to 10 s.
            while (!Written().Contains("GAME OVER. Press ctrl+c") && DateTime.Now < deadline)
                Thread.Sleep(10);
            Assert.Contains("GAME OVER. Press ctrl+c", Written());
            //Enter не продолжает игру: ждем ctrl+c
            Assert.False(step.Join(300));
        }
    }
}
