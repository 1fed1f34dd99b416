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
    }
}
