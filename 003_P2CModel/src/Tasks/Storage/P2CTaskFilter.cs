/*
 * Accepts every task except a SearchTask, so search tasks are filtered out.
 */
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Tasks.Storage;

namespace P2CModel.Tasks.Storage
{
public class P2CTaskFilter : ITaskFilter
{
    #region ITaskFilter Members
    public bool Validate(ITask task)
    {
        return !(task is SearchTask);
    }
    #endregion
}
}
