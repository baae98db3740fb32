/*
 * End-to-end tests that start the built loader as its own dotnet process in a throwaway folder and
 * check its console output. Run builds that folder, pipes in the typed input and returns all
 * printed text. The tests cover the count line, the numbered menu, skipping an abstract plug-in
 * type and choices that match no menu entry.
 */
using System;
using System.Diagnostics;
using System.IO;
using Synthetic.MicroApps.Framework;
using Xunit;

namespace Synthetic.MicroApps.Tests
{
    // A plug-in type that can't be created; the tests copy this assembly into plugins/ beside the example.
    public abstract class AbstractPlugin : IMAFramework
    {
        public abstract string Name { get; }
        public abstract void Action();
    }

    public class LoaderTests
    {
        // Runs the built loader with dotnet from a new folder whose plugins/ holds the example copied
        // under the given number of file names (-1: no plugins/ folder) and the given extra files,
        // types the input, returns the output.
        private static string Run(int copies, string input, params string[] extra)
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            // Copies every Synthetic.MicroApps.* file from the test output, so the loader dll
            // started below is present in the new folder.
            foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "Synthetic.MicroApps.*"))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            // A copies value of -1 leaves out plugins/ entirely, while 0 creates it empty, giving
            // the two different messages tested below.
            if (copies >= 0)
            {
                Directory.CreateDirectory(Path.Combine(dir, "plugins"));
            }
            for (var i = 0; i < copies; i++)
            {
                File.Copy(Path.Combine(AppContext.BaseDirectory, "HelloPlugin.dll"), Path.Combine(dir, "plugins", "Hello" + i + ".dll"));
            }
            foreach (var file in extra)
            {
                // Extra files land in plugins/, so they need copies of 0 or more.
                File.Copy(file, Path.Combine(dir, "plugins", Path.GetFileName(file)));
            }

            var start = new ProcessStartInfo("dotnet", "Synthetic.MicroApps.Loader.dll")
            {
                WorkingDirectory = dir,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                process.StandardInput.Write(input);
                // Closing input marks its end, so an empty string gives the loader no choice at
                // all.
                process.StandardInput.Close();
                // Reading all output before WaitForExit keeps a full output pipe from stalling the
                // child.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Directory.Delete(dir, true);
                return output;
            }
        }

        [Theory]
        [InlineData(1, "Hello Plugin\n\nSelect an option: ")]
        [InlineData(2, "Loader: 2 plugin(s) were found.")]
        [InlineData(0, "Loader: No plugins were found!")]
        [InlineData(-1, "Oh Noes, A wild error appeared!")]
        public void StartPrintsTheCountLineAndMenu(int copies, string expected)
        {
            Assert.Contains(expected, Run(copies, ""));
        }

        [Fact]
        public void TypingOneRunsTheFirstPlugin()
        {
            var output = Run(1, "1\n");
            Assert.Contains("\t1. Hello Plugin", output);
            Assert.Contains("Select an option: Hello from a plug-in!", output);
        }

        [Fact]
        public void AnAbstractPluginTypeIsSkipped()
        {
            // The test assembly itself holds AbstractPlugin; the menu must still end right after
            // the one Hello Plugin entry.
            var output = Run(1, "", typeof(AbstractPlugin).Assembly.Location);
            Assert.Contains("\t1. Hello Plugin\n\nSelect an option: ", output);
        }

        /// <summary>
        /// With one plug-in, 0 and 2 fall outside the menu, and a word or an empty line is no
        /// number.
        /// </summary>
        [Theory]
        [InlineData("0\n")]
        [InlineData("2\n")]
        [InlineData("one\n")]
        [InlineData("\n")]
        public void AChoiceNotOnTheMenuRunsNoPlugin(string input)
        {
            var output = Run(1, input);
            Assert.Contains("Select an option: A wild error appeared!", output);
            Assert.DoesNotContain("Hello from a plug-in!", output);
        }
    }
}
