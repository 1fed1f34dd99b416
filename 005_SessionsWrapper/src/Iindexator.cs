/*
 * Contract for an indexer that converts between character offsets and byte offsets of a stream, in
 * a given encoding and locale. It has start, stop, pause and resume control, and events that
 * report progress as the indexed offset.
 */
namespace SessionsWrapper
{
	using System;

	/// <summary>
	/// Indexation handler delegate
	/// </summary>
	public delegate void IndexationHandler( object sender, long indexed_offset );

	/// <summary>
	/// Indexator interface, indexator object wrapper
	/// </summary>
	public interface Iindexator
	{
		void Start();
		void Stop();
		void Pause();
		void Resume();

		bool IsStarted { get; }
		bool IsPaused { get; }

		long CharToFirstByte( long charOffset );
		long CharToFirstByte( long charOffset, out long charAdditionalOffset );
		long CharToLastByte( long charOffset );
		long ByteToChar( long byteOffset );

		string Encoding { get; }
		string Locale { get; }
		long Lenght { get; }

		event IndexationHandler IndexationProcess;
		event EventHandler IndexationStarted;
		event EventHandler IndexationFinished;
	}
}
