namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Content of document in document container
    /// </summary>
    public interface IDocumentContent
    {
        /// <summary>
        /// Closes the document.
        /// </summary>
        void CloseDocument();

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is disposed; otherwise, <c>false</c>.
        /// </value>
        bool IsDisposed { get; }

		/// <summary>
		/// Gets a value indicating whether this instance is handle created.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is handle created; otherwise, <c>false</c>.
		/// </value>
		bool IsHandleCreated { get; }
    }
}
