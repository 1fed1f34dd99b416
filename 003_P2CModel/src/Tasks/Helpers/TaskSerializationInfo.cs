/*
 * Serializable holder that keeps only a task's Info, copied from the task when it is constructed.
 */
using System;

namespace P2CModel.Tasks.Helpers
{
    [Serializable]
    public class TaskSerializationInfo
    {
        public TaskInfo Info;

        public TaskSerializationInfo()
        {
        }

        public TaskSerializationInfo(ITask task)
        {
            Info = task.Info;
        }
    }
}
