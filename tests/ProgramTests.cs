/*
 * Tests Program.Main by capturing its console output and checking both that text and the task
 * files under C:\Temp_Microsoft. Main runs twice from a fresh temporary working directory, and the
 * second run expects the folder already made by the first.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace MultipleThreadProgram.Tests
{
    public class ProgramTests
    {
        // Runs Main once and checks its output and the ten files it names; returns the output.
        private static string RunAndCheck()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            Program.Main();
            string text = output.ToString();

            // Ids are the digits after each "Working on Task"; ten distinct ones are required, but
            // every matched id, repeated or not, has its file checked.
            var ids = Regex.Matches(text, @"Working on Task (\d+)").Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(10, ids.Distinct().Count());
            foreach (var id in ids)
            {
                string[] lines = File.ReadAllLines("C:\\Temp_Microsoft\\" + id + ".txt");
                Assert.Matches(@"^Creation time \d+$", lines[0]);
                Assert.True(DateTime.TryParse(lines[1], out _));
                // The trailing space is part of the match; the last two lines are trimmed before
                // parsing.
                Assert.Equal(10_000, lines.Count(l => l == "TTTT "));
                Assert.True(long.Parse(lines[^2].Trim()) >= 0);
                Assert.True(DateTime.TryParse(lines[^1].Trim(), out _));
            }
            return text;
        }

        [Fact]
        public void MainCreatesFolderThenWritesOneFilePerTask()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string oldFolder = Directory.GetCurrentDirectory();
            TextWriter oldOut = Console.Out;
            Directory.SetCurrentDirectory(folder);
            try
            {
                string first = RunAndCheck();
                Assert.StartsWith("Task Start ", first);
                Assert.Contains("Directory created successfully C:\\Temp_Microsoft", first);

                Assert.Contains("Directory exist", RunAndCheck());
            }
            finally
            {
                // The working directory is switched back before deleting the temporary folder that
                // was current.
                Console.SetOut(oldOut);
                Directory.SetCurrentDirectory(oldFolder);
                Directory.Delete(folder, true);
            }
        }
    }
}
