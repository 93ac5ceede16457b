/*
 * Per-task state: creation ticks and index go in, the task stores its thread id.
 */
namespace MultipleThreadProgram
{
    class CustomData
    {
        public long CreationTime;
        public int Name;
        public int ThreadNum;
    }
}
