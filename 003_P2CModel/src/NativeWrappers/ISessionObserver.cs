using System;

namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// Observes an event of native operation progress
    /// </summary>
    public interface ISessionObserver : IDisposable
    {
        /// <summary>
        /// Raised every time progress state changes
        /// </summary>
        event ProgressDelegate Progress;

        /// <summary>
        /// Raised when session is started
        /// </summary>
        event ActionDelegate Started;

        /// <summary>
        /// Raised when session is paused
        /// </summary>
        event ActionDelegate Paused;

        /// <summary>
        /// Raised when session is resumed
        /// </summary>
        event ActionDelegate Resumed;


        /// <summary>
        /// Raised when and whether session is finished
        /// </summary>
        event FinishedDelegate Finished;

        /// <summary>
        /// Selects asynchronous mode for delivering the events.
        /// </summary>
        bool AsyncMod { get; set; }

        /// <summary>
        /// Pointer to the underlying native observer.
        /// </summary>
        IntPtr Self { get; }
    }
}
