/*
 * One job: its input position, processing duration and earliest start time.
 */
namespace PPSZLab2Solver
{
    class Task
    {
        public int Index { get; set; }
        public int Duration { get; set; }
        public int ReadyTime { get; set; }
    }
}
