/*
 * Holds one machine's speed factor, its assigned tasks in order, and when it becomes free.
 */
using System.Collections.Generic;

namespace PPSZLab2Solver
{
    class Machine
    {
        public decimal Speed { get; }
        public List<Task> Tasks { get; }
        public decimal Time { get; set; }

        public Machine(decimal speed)
        {
            Speed = speed;
            Tasks = new List<Task>();
        }
    }
}
