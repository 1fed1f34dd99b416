/*
 * Declares starting, stopping and querying the status of a forced computation.
 */
namespace P2CModel.CounterLogic
{
    public interface ICounterManager
    {
        bool ForceComputingCompleted { get;}

        bool ForceComputingRunning { get; }

        void StartForceCompute();

        void StopForceCompute();
    }
}
