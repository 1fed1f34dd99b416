namespace P2CModel.Tasks.Storage
{
    /// <summary>
    /// ITaskFilter implementation, that check task for IndexTask type
    /// See also <see cref="P2CModel.Tasks.TaskManager"/>
    /// </summary>
    public class IndexTaskFilter : ITaskFilter
    {
        #region ITaskFilter Members
        /// <summary>
        /// Checking of specified task for type
        /// </summary>
        /// <param name="task">Specified task</param>
        /// <returns>True, if task is IndexTask, False another</returns>
        public bool Validate(ITask task)
        {
            // The index filter also accepts IndexLinkingTask and ClearIndexTask, so all three task
            // kinds are grouped together in the task list.
            return (task is IndexTask || task is IndexLinkingTask || task is ClearIndexTask);
        }
        #endregion
    }
}
