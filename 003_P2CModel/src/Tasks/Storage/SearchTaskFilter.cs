/*
 * Accepts only SearchTask instances, the complement of the other task filter.
 */
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Tasks.Storage;

namespace P2CModel.Tasks.Storage
{
public class SearchTaskFilter : ITaskFilter
{
    #region ITaskFilter Members
    public bool Validate(ITask task)
    {
        return task is SearchTask;
    }
    #endregion
}
}
