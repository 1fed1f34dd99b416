/*
 * Gives a managed ISearch front over any INSearch by forwarding Start, Stop, Pause and Resume to
 * native functions on its NativeSearch handle. Each of these throws when the handle is
 * IntPtr.Zero. Start is synchronous: it raises SearchStarted, blocks in start_search, raises
 * SearchFinished and returns the native result. The IsStarted and IsPaused flags are set by Stop,
 * Pause and Resume, while Start leaves them unchanged.
 */
using System;
using System.Runtime.InteropServices;

using Tarpan.Common;

namespace SessionsWrapper
{
	/// <summary>
	/// Summary description for SearchWrapper.
	/// </summary>
	public class SearchWrapper:ISearch
	{
		# region Wrapping methods
	
		[DllImport ("TarpanSessionsNative.dll", EntryPoint="start_search")]
		private static extern Int32 start_search(IntPtr self);

		[DllImport ("TarpanSessionsNative.dll", EntryPoint="stop_search")]
		private static extern void stop_search(IntPtr self);

		[DllImport ("TarpanSessionsNative.dll", EntryPoint="pause_search")]
		private static extern void pause_search(IntPtr self);
		
		[DllImport ("TarpanSessionsNative.dll", EntryPoint="resume_search")]
		private static extern Int32 resume_search(IntPtr self);

		# endregion

		#region Data members

		protected INSearch search;
		private bool isStarted = false;
		private bool isPaused = false;
		
		# endregion

		# region .ctors
		
		public SearchWrapper(INSearch search)
		{
			this.search = search;
		}
		
		# endregion
		
		#region Events

		/// <summary>
		/// Raises when search is Started
		/// </summary>
		public event EventHandler SearchStarted;

		/// <summary>
		/// Raises when search is Finished;
		/// </summary>
		public event EventHandler SearchFinished;

		# endregion
		
		#region ISearch Members

		/// <summary>
		/// Start search process
		/// </summary>
		/// <returns>
		/// Result returned by the native search;
		/// </returns>
		public Int32 Start()
		{
			Int32 res = -1;

			if(search.NativeSearch == IntPtr.Zero)
			{
				throw new Exception("Search instance didn't created");
			}

			// Raised before the native search begins, so subscribers such as BooleanSearch can
			// register native callbacks first.
			OnSearchStarted(this, EventArgs.Empty);
			res = StartSearch();
			// Reached only after start_search returns; if that call throws, SearchFinished is not
			// raised.
			OnSearchFinished(this, EventArgs.Empty);

			return res;
		}

		private int StartSearch()
		{
			return start_search(search.NativeSearch);
		}

		public void Stop()
		{
			if(search.NativeSearch == IntPtr.Zero)
			{
				throw new Exception("Search instance didn't created");
			}

			// Flags are updated before the native call, so they already change even if stop_search
			// fails.
			isStarted = false;
			isPaused=  false;

			stop_search(search.NativeSearch);
		}

		public void Pause()
		{
			if(search.NativeSearch == IntPtr.Zero)
			{
				throw new Exception("Search instance didn't created");
			}

			isStarted = false;
			isPaused = true;

			pause_search(search.NativeSearch);
		}

		/// <summary>
		/// Resumes the search
		/// </summary>
		public void Resume()
		{
			if(search.NativeSearch == IntPtr.Zero)
			{
				throw new Exception("Search instance didn't created");
			}

			// Resume is the only method that sets isStarted to true.
			isStarted = true;
			isPaused = false;

			resume_search(search.NativeSearch);
		}

		public bool IsStarted
		{
			get
			{
				return isStarted;
			}
		}

		public bool IsPaused
		{
			get
			{
				return isPaused;
			}
		}

		# endregion

		# region Helpers

		/// <summary>
		/// Raises when search is started;
		/// </summary>
		protected virtual void OnSearchStarted(object sender, EventArgs e)
		{
			if( SearchStarted != null)
			{
				SearchStarted(sender, e);
			}
		}
		/// <summary>
		/// Raises when search is finished;
		/// </summary>
		protected virtual void OnSearchFinished(object sender, EventArgs e)
		{
			if( SearchFinished != null)
			{
				SearchFinished(sender, e);
			}
		}
		#endregion
	}
}
