/*
 * Runs the program's entry point in a new temporary directory with the console redirected. An
 * Application.Idle handler reads what the open Form1 lists, then ends the message loop so that
 * Main returns. One test supplies a key file and a page-view file and checks the printed rows; the
 * other leaves the directory empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Daldelix.Tests
{
    public class ProgramTests
    {
        // Runs Main in a new working directory with empty standard input; returns what it printed, and in
        // shown the lines that the open Form1 listed.
        private static string RunMain(Action<string> prepare, out List<string> shown)
        {
            string directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            prepare(directory);
            List<string> listed = null;
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                // Idle fires again each time the message queue empties, so the handler removes
                // itself first and reads the form only once.
                Application.Idle -= idle;
                listed = Application.OpenForms.OfType<Form1>().Single().Controls.OfType<ListBox>().Single().Items.Cast<string>().ToList();
                Application.Exit();
            };
            Application.Idle += idle;
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(""));
            Console.SetOut(output);
            Environment.CurrentDirectory = directory;
            typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
            shown = listed;
            return output.ToString();
        }

        [Fact]
        public void MainPrintsPageViewsPerDayAndForm1ListsThem()
        {
            List<string> shown;
            string[] lines = RunMain(directory =>
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "YOUR_SERVICE_ACCOUNT_KEY.json"),
                    Path.Combine(directory, "YOUR_SERVICE_ACCOUNT_KEY.json"));
                List<string> views = new List<string> { "2019-12-24", "2019-12-24" };
                for (DateTime day = new DateTime(2017, 6, 30); day <= new DateTime(2020, 8, 1); day = day.AddDays(1))
                    views.Add(day.ToString("yyyy-MM-dd"));
                File.WriteAllLines(Path.Combine(directory, "YOUR_VIEW_ID.txt"), views);
            }, out shown).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // 1127 is every day from 2017-07-01 through 2020-07-31 (184 + 365 + 365 + 213), so
            // neither of the file's outer days is printed.
            Assert.Equal(1127, lines.Length);
            Assert.Equal("20170701   1", lines[0]);
            // Three counts the loop's own 2019-12-24 line plus the two added ahead of it.
            Assert.Contains("20191224   3", lines);
            Assert.DoesNotContain(lines, line => line.StartsWith("20170630") || line.StartsWith("20200801"));
            Assert.Equal(lines.OrderBy(line => line, StringComparer.Ordinal), lines);
            Assert.Equal(lines, shown);
        }

        [Fact]
        public void MainPrintsAMissingKeyFileAndStillOpensTheWindow()
        {
            List<string> shown;
            // Nothing is copied into the directory, so the key file is absent.
            Assert.Contains("System.IO.FileNotFoundException", RunMain(directory => { }, out shown));
            Assert.Empty(shown);
        }
    }
}
