/*
 * Reads a count and that many integers from the console, sorts them in place in ascending or
 * descending order as the user picks, prints them, and repeats forever. Main loops on Restart,
 * which clears the screen and runs one Start session. Start fills the shared static number array
 * before Ascending or Descending sort it through Swap. Input errors are caught inside Start, so
 * the loop keeps going.
 */
using System;

namespace test_SortNumber_Console
{
    #region Program File

    class Program
    {
        static int[] number;
        static int count;

        /// <summary>
        /// Exchanges two elements of the shared number array by index; both indexes must be within
        /// its bounds.
        /// </summary>
        private static void Swap(int arg1, int arg2)
        {
            int temp = number[arg1];

            number[arg1] = number[arg2];
            number[arg2] = temp;
        }

        /// <summary>
        /// Same pass structure as Ascending, but it swaps when the later value is larger, so each
        /// position i ends up holding the largest value that remains.
        /// </summary>
        private static void Descending()
        {
            int swaps = 0;

            for (int i = 0; i < number.Length; i++)
            {
                for (int j = i + 1; j < number.Length; j++)
                {
                    if (number[i] < number[j])
                    {
                        Swap(i, j);
                        swaps++;
                    }
                }
            }
        }

        /// <summary>
        /// For each position i, compares it with every later element and swaps when the later one
        /// is smaller. For [3,1,2]: i=0 swaps 3 and 1 to get [1,3,2]; i=1 swaps 3 and 2 to get
        /// [1,2,3].
        /// </summary>
        private static void Ascending()
        {
            int swaps = 0;

            for (int i = 0; i < number.Length; i++)
            {
                for (int j = i + 1; j < number.Length; j++)
                {
                    if (number[i] > number[j])
                    {
                        Swap(i, j);
                        swaps++;
                    }
                }
            }
        }

        private static void Start()
        {
        try
            {
            Console.WriteLine("\n\nInsert quantity of numbers that you want to insert :");

            // Convert.ToInt16 throws on text that is not a number or lies outside the short range,
            // and a negative count makes the array allocation throw. Each of these goes to the
            // catch block.
            number = new int[Convert.ToInt16(Console.ReadLine())];

            Console.WriteLine("\nAfter insert each number press 'Enter'.");

            for (int i = 0; i < number.Length; ++i)
                number[i] = Convert.ToInt16(Console.ReadLine());

            Console.WriteLine("\nType 'A' for Ascending sort :\nType 'D' for Descending sort :");
            // Lowercasing lets both "A" and "a" select the same case.
            switch (Console.ReadLine().ToLower())
                {
                case "a":
                    Ascending();
                    break;

                case "d":
                    Descending();
                    break;

                // Any answer other than a or d sorts ascending.
                default:
                    Ascending();
                    break;
                }
            Console.WriteLine("\nSorted Numbers :\n");
            foreach (int i in number)
                Console.WriteLine(i.ToString());

            Console.WriteLine("\n\nPress any key to restart program :");
            Console.ReadKey();
            }

        catch (Exception exc)
            {
            // Prints only the exception message. Start then returns, and Main's loop begins a
            // fresh session.
            Console.WriteLine("\nOccured an Error.");
            Console.WriteLine(exc.Message);
            Console.WriteLine("Press any key to restart program.");
            Console.ReadKey();
            }
        }

        /// <summary>
        /// Main calls Restart in a loop and each session returns from Start, so the stack does not
        /// grow from one session to the next.
        /// </summary>
        private static void Restart()
        {
            Console.Clear();
            Console.WriteLine("\n\n======================| JALLEVO.BLOG.IR |======================");
            Start();
        }

        static void Main(string[] args)
        {
            Console.Title = "Programmer : F.WellaRia";
            Console.WriteLine("\n\n======================| JALLEVO.BLOG.IR |======================");
            Console.WriteLine("\n\nSubject : Selection sort");
            Console.WriteLine("\nProgrammer : F.Wellaria");
            Console.WriteLine("\nDate : Autumn 1393\n\nPress any key to start :");
            Console.ReadKey();
            while (true)
                Restart();
        }
    }

    #endregion
}
