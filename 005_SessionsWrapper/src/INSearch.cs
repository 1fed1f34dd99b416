namespace SessionsWrapper
{
	using System;
	using System.Collections;

	/// <summary>
	/// Search process handler delegate
	/// </summary>
	public delegate void SearchProcessHandler( int percent, ICollection matches );

	/// <summary>
	/// Interfaces
	/// </summary>
	public interface IStream : IDisposable, ICloneable
	{
		/// <summary>
		/// Managed view of the stream, for callers that read it from .NET.
		/// </summary>
		System.IO.Stream CsStream { get; }

		/// <summary>
		/// Handle passed to native constructors such as ctor_Indexator and ctor_HexSearch.
		/// </summary>
		IntPtr NativeStream { get; }
	}

	/// <summary>
	/// Native search object wrapper
	/// </summary>
	public interface INSearch : IDisposable
	{
		ISearch CsSearch
		{
			get;
		}

		/// <summary>
		/// Handle of the native search object; HexSearch sets it to IntPtr.Zero once disposed.
		/// </summary>
		IntPtr NativeSearch
		{
			get;
		}
	}

	/// <summary>
	/// CS search object wrapper
	/// </summary>
	public interface ISearch
	{
		/// <summary>
		/// Returns the int result of the native start.
		/// </summary>
		int Start();
		void Stop();
		void Pause();
		void Resume();

		bool IsStarted { get; }
		bool IsPaused { get; }

		event EventHandler SearchStarted;
		event EventHandler SearchFinished;
	}


}
