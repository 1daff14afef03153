/*
 * Runs the built game in a detached tmux session and checks it end to end by reading the pane as
 * text. Each WaitFor call polls a tmux capture into the shared screen lines until a condition
 * holds. Star and Walls read those lines, and Star also skips the food cell once the test has
 * found it. The test then steps through a set order: board and snake appear, Down, Left, GAME
 * OVER, Ctrl+C, session gone.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xunit;

namespace ConsoleApplication1.Tests
{
    public class GameTests
    {
        /// <summary>
        /// The session name is shared by every tmux call here, and each one also passes "-L
        /// snake-tests", so they all reach the same separate server.
        /// </summary>
        const string Session = "snake";
        string[] screen = new string[0];
        /// <summary>
        /// Stays at -1 until the first board is scanned, so until then Star excludes no cell.
        /// </summary>
        int foodX = -1;
        int foodY = -1;

        //Команда tmux на своем сервере; null, если не удалась
        static string Tmux(params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("tmux") { RedirectStandardOutput = true };
            start.ArgumentList.Add("-L");
            start.ArgumentList.Add("snake-tests");
            foreach (string arg in args)
                start.ArgumentList.Add(arg);
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode == 0 ? output : null;
            }
        }

        //'*' в клетке, кроме клетки ежа с первого экрана
        bool Star(int x, int y)
        {
            // The bounds checks matter because a capture can have fewer or shorter lines than the
            // board, for example a single empty line when the capture fails.
            return y < screen.Length && x < screen[y].Length && screen[y][x] == '*' && !(x == foodX && y == foodY);
        }

        bool Walls()
        {
            string wall = new string('&', 24);
            // Needs at least 25 captured lines. Rows 0 and 23 must begin with 24 '&', and rows
            // 1..22 must have '&' at columns 0 and 23.
            return screen.Length > 24 && screen[0].StartsWith(wall) && screen[23].StartsWith(wall)
                && screen.Skip(1).Take(22).All(line => line.Length >= 24 && line[0] == '&' && line[23] == '&');
        }

        void WaitFor(string what, Func<bool> seen)
        {
            // Polls every 50 ms for up to 20 s. Each pass replaces screen, so on a timeout the
            // failure message shows the last capture.
            DateTime deadline = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < deadline)
            {
                screen = (Tmux("capture-pane", "-p", "-t", Session) ?? "").Split('\n');
                if (seen())
                    return;
                Thread.Sleep(50);
            }
            Assert.Fail("не дождались: " + what + "\n" + string.Join("\n", screen));
        }

        [Fact]
        public void StartSteerAndGameOver()
        {
            Tmux("new-session", "-d", "-s", Session, "-x", "80", "-y", "25", "-c", AppContext.BaseDirectory, "dotnet ConsoleApplication1.dll");
            try
            {
                int head = 0;
                WaitFor("поле, змейка и еж", () =>
                {
                    // Finds the first row y in 1..21 with stars at (12, y) and (12, y+1).
                    // FirstOrDefault gives 0 when there is none, which the check below treats as
                    // not found.
                    head = Enumerable.Range(1, 21).FirstOrDefault(y => Star(12, y) && Star(12, y + 1));
                    return Walls() && head > 0 && screen.Take(24).Sum(line => line.Count(c => c == '*')) >= 3;
                });
                //Еж - звездочка первого экрана вне двух ячеек змейки
                for (int y = 1; y < 23; y++)
                    for (int x = 1; x < 23; x++)
                        if (Star(x, y) && !(x == 12 && (y == head || y == head + 1)))
                        {
                            // If several cells match, the last one in row order wins. If none
                            // match, the food stays at (-1, -1).
                            foodX = x;
                            foodY = y;
                        }

                Tmux("send-keys", "-t", Session, "Down");
                // With head = 12 this checks rows 1..10 of column 12.
                WaitFor("вниз не разворачивает", () => Enumerable.Range(1, head - 2).Any(y => Star(12, y)));

                Tmux("send-keys", "-t", Session, "Left");
                WaitFor("поворот влево", () =>
                    Enumerable.Range(1, 22).Any(y => Enumerable.Range(1, 10).Any(x => Star(x, y) && Star(x + 1, y))));

                WaitFor("GAME OVER", () => screen.Any(line => line.Contains("GAME OVER. Press ctrl+c")));
                Tmux("send-keys", "-t", Session, "C-c");
                // Waits until has-session exits nonzero, which Tmux reports as null.
                WaitFor("выход по Ctrl+C", () => Tmux("has-session", "-t", Session) == null);
            }
            finally
            {
                // Runs even when a wait fails, so the session is never left behind.
                Tmux("kill-session", "-t", Session);
            }
        }
    }
}
