using dorlafen.Interfaces.CaseDB;

namespace P2CModel.Tasks
{
    /// <summary>
    /// Фабричный интерфейс создания задачи
    /// </summary>
    public interface ITaskCreator
    {
        /// <summary>
        /// создать задачу
        /// </summary>
        /// <param name="taskData">Task из базы данных с проинициализированными необходимыми свойствами</param>
        /// <returns>не инициализированное необходимо вызывать setId для Task</returns>
        ITask Create( Task taskData );
    }
}
