using System;
using System.Linq;
using dorlafen.Interfaces.CaseDB;
using System.Runtime.Serialization.Formatters.Binary;
using dorlafen.Interfaces;
using P2CModel.Nodes;

namespace P2CModel.Tasks
{
    /// <summary>
    /// Factory of objects which implements ITask interface.
    /// </summary>
    public class BaseCreator<T> : ITaskCreator
        where T : ITaskCreator, new()
    {
        /// <summary>
        /// The wrapped creator builds the task; this class then copies Rank and Id from the stored
        /// data.
        /// </summary>
        private T decoratedCreator = new T();

        /// <summary>
        /// Creates new ITask object with defined properties from the ITask object.
        /// </summary>
        /// <param name="taskData">Reference to the serialized class with task data.</param>
        /// <returns>New ITask object.</returns>
        public ITask Create(Task taskData)
        {
            ITask result = null;
            try
            {
                // If the wrapped creator throws InvalidOperationException, null is returned.
                // Callers must handle a null task.
                result = decoratedCreator.Create(taskData);
                result.Rank = taskData.Rank;
                result.SetId(taskData.Id);
            }
            catch (InvalidOperationException)
            {
                //nothing to do
            }
            return result;
        }
    }
}
