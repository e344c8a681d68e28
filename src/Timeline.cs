/*
 * Keeps queued tasks sorted by time, highest first.
 */
using System.Collections.Generic;

public class Timeline
{
    public List<Task> tasks = new List<Task>();

    void Sort()
    {
        //初めの速度順に並び替え(降順高速に)
        if (tasks.Count < 2) return;
        tasks.Sort((task1, task2) => task2.time - task1.time);
    }

    public int addTask(Task task)
    {
        tasks.Add(task);
        Sort();
        // Example: with times 15 and 12 queued, adding a task at 13 returns 1.
        return tasks.IndexOf(task);
    }
}
