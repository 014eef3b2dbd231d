/*
 * Reads machine speeds and tasks from a text file, assigns the tasks to machines greedily and
 * writes the schedule. The constructor fills the lists, Solve assigns the tasks and computes the
 * mean flow time, and WriteSolution prints both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PPSZLab2Solver
{
    class Solver
    {
        private readonly List<Task> tasks;
        private readonly List<Machine> machines;
        private decimal solutionScore;

        /// <summary>
        /// One token that does not parse makes the whole line return null.
        /// </summary>
        private int[] GetIntArray(string[] data)
        {
            var array = new int[data.Length];
            for (var i = 0; i < data.Length; i++)
            {
                if (!int.TryParse(data[i], out array[i]))
                    return null;
            }
            return array;
        }

        private decimal[] GetDecimalArray(string[] data)
        {
            var array = new decimal[data.Length];
            for (var i = 0; i < data.Length; i++)
            {
                // Commas become points, so either decimal separator gives the same value.
                if (!decimal.TryParse(data[i].Replace(',', '.'), out array[i]))
                    return null;
            }
            return array;
        }

        private void ReadTasks(string path)
        {
            // The first line is ignored; the second holds the machine speeds, and each later line
            // holds one task.
            var lines = File.ReadAllLines(path);

            if (lines.Length < 2)
                return;

            var speedValues = GetDecimalArray(lines[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            machines.AddRange(speedValues.Select(value => new Machine(value)));

            for (var i = 2; i < lines.Length; i++)
            {
                var taskData = GetIntArray(lines[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                // Bad or short lines are skipped but still use up an index, because Index is the
                // line position minus one, so the third line is task 1.
                if (taskData == null || taskData.Length < 2)
                    continue;

                tasks.Add(new Task
                {
                    Index = i - 1,
                    Duration = taskData[0],
                    ReadyTime = taskData[1]
                });
            }
        }

        /// <summary>
        /// Returns the shortest task that is ready by the given time, with the earliest in list
        /// order winning ties; if none is ready, it returns the first task, which in Solve has the
        /// earliest ready time.
        /// </summary>
        private Task GetNextTask(List<Task> tasks, decimal time)
        {
            var possibleTasks = tasks.FindAll(task => task.ReadyTime <= time);

            if (possibleTasks.Count == 0)
                return tasks.First();

            var shortestDuration = possibleTasks.Min(task => task.Duration);

            return possibleTasks.Find(task => task.Duration == shortestDuration);
        }

        public Solver(string inputPath)
        {
            tasks = new List<Task>();
            machines = new List<Machine>();

            ReadTasks(inputPath);
        }

        public void Solve()
        {
            var orderedTasks = tasks.OrderBy(task => task.ReadyTime).ToList();
            var time = (decimal)orderedTasks.First().ReadyTime;
            machines.ForEach(machine => machine.Time = time);
            solutionScore = 0;

            while (orderedTasks.Count != 0)
            {
                var task = GetNextTask(orderedTasks, time);
                // Picks the machine that would finish soonest: the task starts at the later of the
                // machine's free time and its ready time, then takes duration times speed.
                var machine = machines.OrderBy(m => Math.Max(m.Time, task.ReadyTime) + task.Duration * m.Speed).First();

                machine.Tasks.Add(task);
                // Example: a machine free at 3 with speed 2 and a task ready at 5 with duration 4
                // runs the task from 5 to 13, adding 8 to the score.
                machine.Time = Math.Max(machine.Time, task.ReadyTime);
                machine.Time += task.Duration * machine.Speed;
                // The clock moves to the earliest moment a machine is free, which decides which
                // tasks count as ready next.
                time = machines.Min(m => m.Time);

                orderedTasks.Remove(task);

                solutionScore += machine.Time - task.ReadyTime;
            }

            solutionScore /= tasks.Count;
        }

        public void WriteSolution(string path)
        {
            // The score comes first, then one line per machine with its task indices in assigned
            // order, left empty if it has no tasks.
            var lines = new List<string> { solutionScore.ToString("F") };
            foreach(var machine in machines)
            {
                lines.Add(string.Join(" ", machine.Tasks.Select(task => task.Index)));
            }

            File.WriteAllLines(path, lines);
        }
    }
}
