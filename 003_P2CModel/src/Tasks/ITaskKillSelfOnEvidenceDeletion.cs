/*
 * IsKillSelf takes the mpURL string and returns a bool decision for the task.
 */
namespace P2CModel.Tasks
{
    public interface ITaskKillSelfOnEvidenceDeletion
    {
        bool IsKillSelf( string mpURL );
    }
}
