using System;

namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// Returned when the storage requires an agent, but there is none.
    /// </summary>
    public class AgentIsMissingException : System.Exception
    {
        public AgentIsMissingException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying failure available as InnerException.
        /// </summary>
        public AgentIsMissingException(string message, System.Exception inner) :
            base(message, inner)
        {
        }

    }
}
