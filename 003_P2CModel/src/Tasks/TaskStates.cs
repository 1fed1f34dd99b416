using System;
using System.Collections.Generic;
using System.Linq;
using P2CModel.Tasks.Helpers;
using P2CModel.Model;
using P2CModel.Nodes;

namespace P2CModel.Tasks
{
    /// <summary>
    /// Groups task states into larger groups.
    /// </summary>
    public class TaskStates
    {
        /// <summary>
        /// The three groups do not overlap; a state that is in none of them makes all three checks
        /// return false.
        /// </summary>
        private static readonly List<TaskState> notStartedStates = new List<TaskState>() 
        { 
            TaskState.tsNotInitialized, TaskState.tsReady, TaskState.tsSuspended, TaskState.tsQueuedToRun
        };

        /// <summary>
        /// Paused counts as running because the thread still exists and can continue.
        /// </summary>
        private static readonly List<TaskState> runningStates = new List<TaskState>()
        { 
            TaskState.tsRunning, TaskState.tsPaused
        };

        private static readonly List<TaskState> finishedStates = new List<TaskState>()
        { 
            TaskState.tsStopped, TaskState.tsFinished, TaskState.tsError
        };

        /// <summary>
        /// Check that the task wasn't started.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        static public bool IsNotStarted(TaskState state)
        {
            return notStartedStates.Contains(state);
        }

        /// <summary>
        /// Checks that the task is running or paused.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        static public bool IsRunning(TaskState state)
        {
            return runningStates.Contains(state);
        }

        /// <summary>
        /// Checks that the task state is Finished, Stopped or Error.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        static public bool IsFinished(TaskState state)
        {
            return finishedStates.Contains(state);
        }

        static public string ToString(TaskState state)
        {
            // Uses the enum name as the resource key, so renaming a TaskState member needs a
            // matching resource entry.
            return Model.Model.MainModel.ResourceManager.GetHeader(state.ToString());
        }
    }
}
