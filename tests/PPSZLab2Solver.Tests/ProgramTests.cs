using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace PPSZLab2Solver.Tests
{
    public class ProgramTests
    {
        private static readonly MethodInfo EntryPoint = Assembly.Load("PPSZLab2Solver").EntryPoint;

        private static string Run(params string[] args)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                // Main takes one string[] parameter, so args is wrapped in an object array; passed
                // bare, its elements would be taken as separate parameters.
                EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                // Restored in finally so a throwing entry point cannot leave later tests writing
                // into this StringWriter.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        private static string[] Solve(string input)
        {
            // A fresh directory per call keeps output files of concurrent tests apart.
            var directory = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(directory, "in_test.txt"), input);
            Run(Path.Combine(directory, "in_test.txt"));
            // The solver writes out_test.txt beside the input, whatever the input's prefix.
            return File.ReadAllLines(Path.Combine(directory, "out_test.txt"));
        }

        [Fact]
        public void SolvesInstanceIntoOutputFile()
        {
            // Machines: m0 speed 1, m1 speed 2. Tasks by line: 1 (3,0), 2 (1,0), 3 (2,1), "x y" skipped, 5 (4,5), "2 1.5" skipped.
            // t=0: ready 1 and 2, shortest 2 -> m0 ends 1 (m1 would end 2); flow 1.
            // t=0: ready 1 -> m0 ends 1+3=4 (m1 would end 6); flow 4.
            // t=0: none ready, take 3 -> m1 ends max(0,1)+4=5 (m0 would end 6); flow 4.
            // t=4: none ready, take 5 -> m0 waits to 5, ends 9 (m1 would end 13); flow 4.
            // Mean flow (1+4+4+4)/4 = 3.25; m0 runs 2 1 5, m1 runs 3.
            var output = Solve("5\n1 2\n3 0\n1 0\n2 1\nx y\n4 5\n2 1.5\n");

            Assert.Equal(new[] { "3.25", "2 1 5", "3" }, output);
        }

        [Fact]
        public void KeepsInputNamedWithoutPrefix()
        {
            var directory = Directory.CreateTempSubdirectory().FullName;
            var inputPath = Path.Combine(directory, "test.txt");
            File.WriteAllText(inputPath, "1\n1\n2 0\n");
            Run(inputPath);

            // The input file must stay untouched even though the output name is derived from it.
            Assert.Equal("1\n1\n2 0\n", File.ReadAllText(inputPath));
            Assert.Equal(new[] { "2.00", "1" }, File.ReadAllLines(Path.Combine(directory, "out_test.txt")));
        }

        [Fact]
        public void ReportsMissingArguments()
        {
            Assert.Equal("Missing arguments: 0" + Environment.NewLine, Run());
        }

        [Fact]
        public void ReadsSpeedWithComma()
        {
            // One task of duration 2 on a machine of speed 1,5 takes 3.
            Assert.Equal(new[] { "3.00", "1" }, Solve("1\n1,5\n2 0\n"));
        }
    }
}
