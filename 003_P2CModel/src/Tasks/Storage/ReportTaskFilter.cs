namespace P2CModel.Tasks.Storage
{
    /// <summary>
    /// ITaskFilter implementation, that check task for ReportTask type
    /// See also <see cref="P2CModel.Tasks.TaskManager"/>
    /// </summary>
    public class ReportTaskFilter : ITaskFilter
    {
        #region ITaskFilter Members
        /// <summary>
        /// Checking of specified task for type
        /// </summary>
        /// <param name="task">Specified task</param>
        /// <returns>True, if task is ReportTask, False another</returns>
        public bool Validate(ITask task)
        {
            // The report filter also accepts ExtendReportTask, so both report task kinds are
            // grouped together in the task list.
            return (task is ReportTask || task is ExtendReportTask);
        }
        #endregion
    }
}
