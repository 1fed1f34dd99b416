using System.Runtime.Serialization.Formatters.Binary;
using P2CModel.Tasks.Storage;

namespace P2CModel.Tasks
{
    public class ComputingTaskFilter : ITaskFilter
    {
        /// <summary>
        /// Checks if the task is ComputingTask.
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public bool Validate(ITask task)
        {
            // Accepts ComputingTask and any class derived from it.
            return task is ComputingTask;
        }
    }
}
