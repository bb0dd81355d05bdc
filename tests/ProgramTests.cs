/*
 * Drives the built console program end to end: the constructor starts it under `script`, an output
 * handler collects every printed line, and Expect consumes those lines in order through a shared
 * cursor. Each test passes the banner, types a count, three numbers and a sort answer. It then
 * compares the lines printed between "Sorted Numbers :" and the restart prompt. Dispose kills the
 * whole process tree so the program does not outlive its test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace test_SortNumber_Console.Tests
{
    // Console.ReadKey needs a terminal, so each test runs the built program in a pseudo-terminal made by
    // util-linux `script`, types into it and reads the lines it prints.
    public sealed class ProgramTests : IDisposable
    {
        /// <summary>
        /// Filled on the output thread and read by Expect, so both lock it; seen is the index of
        /// the first line not yet consumed.
        /// </summary>
        private readonly List<string> lines = new List<string>();
        private readonly Process script;
        private int seen;

        public ProgramTests()
        {
            string program = Path.Combine(AppContext.BaseDirectory, "test_SortNumber_Console.dll");
            // The typescript goes to /dev/null, so only the program's terminal output arrives on
            // the redirected stdout.
            script = Process.Start(new ProcessStartInfo("script", "-qec \"dotnet '" + program + "'\" /dev/null")
                { RedirectStandardInput = true, RedirectStandardOutput = true });
            // Data is null at end of stream, and Expect skips nulls; Trim strips the carriage
            // returns the terminal adds.
            script.OutputDataReceived += (sender, e) => { lock (lines) lines.Add(e.Data?.Trim()); };
            script.BeginOutputReadLine();
        }

        // Waits, 20 seconds at most, for a line that holds the text; returns the non-blank lines before it.
        private string[] Expect(string text)
        {
            for (var watch = Stopwatch.StartNew(); watch.Elapsed.TotalSeconds < 20; Thread.Sleep(20))
                lock (lines)
                {
                    int at = lines.FindIndex(seen, line => line != null && line.Contains(text));
                    if (at < 0)
                        continue;
                    // For lines "", "-2", "5", "9" before the restart prompt, this yields {"-2",
                    // "5", "9"}.
                    string[] before = lines.GetRange(seen, at - seen).Where(line => line != "").ToArray();
                    // Moving past the match means a later Expect for the same text needs a newly
                    // printed line.
                    seen = at + 1;
                    return before;
                }
            throw new TimeoutException("Not printed: " + text);
        }

        /// <summary>
        /// No newline is added: a ReadKey prompt takes "x" alone, while line answers must end in
        /// "\n".
        /// </summary>
        private void Type(string keys) => script.StandardInput.Write(keys);

        // Passes the banner with a key; returns the banner.
        private string[] OpenSession()
        {
            string[] banner = Expect("Press any key to start :");
            Type("x");
            Expect("Insert quantity of numbers that you want to insert :");
            return banner;
        }

        private string[] Sort(string answer)
        {
            Type("3\n");
            Expect("After insert each number press 'Enter'.");
            Type("5\n-2\n9\n");
            Expect("Type 'D' for Descending sort :");
            Type(answer + "\n");
            Expect("Sorted Numbers :");
            return Expect("Press any key to restart program :");
        }

        public void Dispose()
        {
            script.Kill(entireProcessTree: true);
            script.WaitForExit();
        }

        [Fact]
        public void Start_ShowsBannerThenOpensSessionOnKey()
        {
            Assert.Contains("Subject : Selection sort", OpenSession());
        }

        [Theory]
        [InlineData("a", new[] { "-2", "5", "9" })]
        [InlineData("D", new[] { "9", "5", "-2" })]
        [InlineData("q", new[] { "-2", "5", "9" })]
        public void Sort_OrdersByAnswer(string answer, string[] expected)
        {
            OpenSession();
            Assert.Equal(expected, Sort(answer));
        }

        [Fact]
        public void BadCount_PrintsErrorAndMessage()
        {
            // The message comes from the same call the program is expected to make, so the test
            // does not depend on the runtime's wording.
            string message = Assert.Throws<FormatException>(() => Convert.ToInt16("abc")).Message;
            OpenSession();
            Type("abc\n");
            Expect("Occured an Error.");
            Assert.Contains(message, Expect("Press any key to restart program."));
        }

        [Fact]
        public void Restart_SecondSessionSortsToo()
        {
            OpenSession();
            Sort("a");
            Type("x");
            Expect("Insert quantity of numbers that you want to insert :");
            Assert.Equal(new[] { "9", "5", "-2" }, Sort("d"));
        }

        [Fact]
        public void Restart_AfterManyBadCountsStillSorts()
        {
            OpenSession();
            // Each "abc\n" fails the count and "x" restarts, 2000 times, all typed before any
            // output is read.
            Type(string.Concat(Enumerable.Repeat("abc\nx", 2000)));
            Assert.Equal(new[] { "9", "5", "-2" }, Sort("d"));
        }
    }
}
