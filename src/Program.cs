/*
 * Starts ten tasks, each recording its managed thread id in its CustomData state object, and waits
 * for all of them. Then it makes sure the output directory exists and writes one text file per
 * task, named by task id. Each file holds the state's creation ticks, the current time, ten
 * thousand filler lines and the ticks elapsed since creation.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace MultipleThreadProgram
{
    internal class Program
    {
        public static void Main()
        {
            Console.WriteLine("Task Start ===========================================");
            Task[] taskArray = new Task[10];
            for (int i = 0; i < taskArray.Length; i++)
            {
                // Passing CustomData as the task's state keeps it reachable later through
                // task.AsyncState.
                taskArray[i] = Task.Factory.StartNew(obj => {
                    if (!(obj is CustomData data))
                        return;
                    data.ThreadNum = Thread.CurrentThread.ManagedThreadId;
                },
                new CustomData() { Name = i, CreationTime = DateTime.Now.Ticks });
            }
            // All tasks finish before any file is written.
            Task.WaitAll(taskArray);

            string targetPath = @"C:\Temp_Microsoft";
            if (Directory.Exists(targetPath))
            {
                Console.WriteLine("Directory exist");
            }
            else
            {
                Directory.CreateDirectory(targetPath);
                Console.WriteLine("Directory created successfully {0}", targetPath);
            }

            foreach (var task in taskArray)
            {
                Console.WriteLine("Working on Task {0}", task.Id);
                var data = task.AsyncState as CustomData;
                var path = "C:\\Temp_Microsoft\\" + task.Id.ToString() + ".txt";
                string context = "Creation time " + data.CreationTime.ToString() + "\n" + DateTime.Now.ToString() + "\n";
                File.WriteAllText(path, context);
                if (data != null)
                {
                    for (int i = 0; i < 10_000; i++)
                        File.AppendAllText(path, "TTTT \n");
                }

                // This counts from task creation to after this file's filler lines, so it also
                // covers earlier tasks' file writes. One tick is 100 nanoseconds.
                var executionTime = DateTime.Now.Ticks - data.CreationTime;
                string context2 = "\n " + executionTime.ToString() + "\n " + DateTime.Now.ToString();
                File.AppendAllText(path, context2);
            }
        }
    }
}
