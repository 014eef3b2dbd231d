/*
 * Runs the solver on the input file named by the first argument and writes the schedule to an
 * output file in the same directory.
 */
using System;
using System.Globalization;
using System.IO;

namespace PPSZLab2Solver
{
    class PPSZLab2Solver
    {
        private static void Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;

            if (args.Length < 1)
            {
                Console.WriteLine($"Missing arguments: {args.Length}");
                return;
            }

            var inputPath = args[0];
            var directory = Path.GetDirectoryName(inputPath);
            // For example "in_7.txt" becomes "out_7.txt"; a name without "in_" comes back
            // unchanged, so "data.txt" gets the prefix instead and becomes "out_data.txt".
            var outputName = Path.GetFileName(inputPath).Replace("in_", "out_");
            if (outputName == Path.GetFileName(inputPath))
                outputName = "out_" + outputName;
            var outputPath = Path.Combine(directory ?? string.Empty, outputName);

            var solver = new Solver(inputPath);
            solver.Solve();
            solver.WriteSolution(outputPath);
        }
    }
}
