using System.Collections.Generic;
using dorlafen.Interfaces;

namespace dorlafen.Interfaces.CaseDB
{
    /// <summary>
    /// Stores the result data of tasks, such as search hits, in the case database.
    /// </summary>
    public interface ITasksProvider
    {
        int AddTaskData(int id, byte[] data);
        int GetTaskDataCount(int id);
        void GetTaskData(int id, ResultDataDelegate del);
        void GetTaskData(int id, int last_Id, int maxCount, ResultDataDelegate del);
        void GetCheckedTaskData(ResultDataDelegate del);
        void ClearTaskData(int id);
        // The task records themselves, which 003's TaskPool saves and reads back (TasksDataProvider has them).
        int AddTask(string sessionId, string type, string value);
        void UpdateTaskValue(int id, string value);
        void DeleteTask(int id);
        List<Task> GetTasks();
    }
}
