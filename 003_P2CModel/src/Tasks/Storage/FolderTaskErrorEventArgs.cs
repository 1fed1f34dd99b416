using System;

namespace P2CModel.Tasks.Storage
{
    /// <summary>
    /// EventArguments for Errors on a Folder task
    /// </summary>
    public class FolderTaskErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor and has no setter, so the message stays fixed while the
        /// event is passed to several handlers.
        /// </summary>
        private string message;

        /// <summary>
        /// Constructor.
        /// Stores the message in a private variable.
        /// </summary>
        /// <param name="message">Error message</param>
        public FolderTaskErrorEventArgs(string message)
        {
            // A null message is stored as given and later returned as null.
            this.message = message;
        }

        /// <summary>
        /// Returns the message contained in the class.
        /// </summary>
        public string Message
        {
            get
            {
                return message;
            }
        }
    }
}
