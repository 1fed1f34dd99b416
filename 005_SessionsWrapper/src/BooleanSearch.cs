/*
 * Wraps a native Boolean search over an IStream and turns its native match buffers into managed
 * Location arrays. The constructor creates the native object and a SearchWrapper. It subscribes to
 * that wrapper's SearchStarted, so the native progress, timeout and match callbacks are registered
 * just before the native search runs. Each callback copies the native buffer through
 * PtrToLocationArray, which frees that buffer, adds the results to matches and raises the matching
 * managed event. Dispose, or the finalizer, releases the native object once and zeroes its handle.
 */
using System;
using System.Collections;
using Tarpan.Common;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace SessionsWrapper
{
	/// <summary>
	/// Class representing Boolean search
	/// </summary>
	public class BooleanSearch: INSearch, IDisposable
	{
		#region Wrapping methods

		/// <summary>
		/// Builds the native search from the stream's native handle, the parameters and the
		/// indexation step; the returned handle is kept in nativeSearch until dtor_ISearch releases
		/// it.
		/// </summary>
		[DllImport ("TarpanSessionsNative.dll", EntryPoint="ctor_BooleanSearchExt")]
		static private extern IntPtr ctor_BooleanSearchExt(IntPtr stream, SearchParameters param, Int32 indexation_step);

		/// <summary>
		/// Hands back a pointer to size consecutive Location structures; GetMatches copies them out
		/// and frees the block.
		/// </summary>
		[DllImport ("TarpanSessionsNative.dll", EntryPoint="get_boolean_search_matches")]
		static private extern void get_boolean_search_matches(IntPtr self, ref IntPtr matches, ref Int32 size);

		[DllImport ("TarpanSessionsNative.dll", EntryPoint="set_boolean_search_process_handler")]
		static private extern void set_boolean_search_process_handler(IntPtr self, NSearchProcessHander handler, int callback_percent, int bool_return_result);
		
		[DllImport ("TarpanSessionsNative.dll", EntryPoint="set_boolean_search_results_timeout_handler")]
		static private extern void set_boolean_search_results_timeout_handler(IntPtr self, NMatchFoundedHandler handler, int timeout);
		
		[DllImport ("TarpanSessionsNative.dll", EntryPoint="set_boolean_search_math_founded_handler")]
		static private extern void set_boolean_search_math_founded_handler(IntPtr self, NMatchFoundedHandler handler, int matches_callback_count);

		[DllImport ("TarpanSessionsNative.dll", EntryPoint="dtor_ISearch")]
		static private extern void dtor_ISearch(IntPtr self);

		#endregion

		#region Events

		/// <summary>
		/// Only events that have subscribers when SearchStarted fires get a native callback; a
		/// handler added later is not wired until the next Start.
		/// </summary>
		public event SearchProcessHandler SearchProcess;

		public event MatchFoundedHandler ResultsSendTimeout;

		public event MatchFoundedHandler MatchFounded;

		#endregion

		#region Data Members

		/// <summary>
		/// Wrapper for our search and ISearch class
		/// </summary>
		private SearchWrapper searchWrapper;
		
		/// <summary>
		/// NSearch object
		/// </summary>
		private IntPtr nativeSearch = IntPtr.Zero;

		private IStream stream;
		private int indexation_step;
		
		ArrayList matches = new ArrayList();

		private IntPtr pMatches = IntPtr.Zero;

		private SearchParameters s_params;

		/// <summary>
		/// Sent to native as an int flag; ReturnResultWithProcessCallBack stores 1 or 0 here.
		/// </summary>
		private int return_result = 1;

		private int callback_percent = 10;
		
		private int timeout = 1000;
		
		private int matches_callback_count = 1;

		/// <summary>
		/// Native callbacks are kept here so that they are not collected while in use
		/// </summary>
		private NSearchProcessHander process_handler;
		
		private NMatchFoundedHandler timeout_handler;
		
		private NMatchFoundedHandler handler;
		#endregion

		#region .tor's

		public BooleanSearch()
		{
		}

		public BooleanSearch(IStream stream, SearchParameters param, Int32 indexation_step)
		{
			this.stream = stream;
			this.s_params = param;
			this.indexation_step = indexation_step;
			// With the parameterless constructor this call never runs, so nativeSearch stays
			// IntPtr.Zero and searchWrapper stays null.
			this.nativeSearch = ctor_BooleanSearchExt(stream.NativeStream, param, indexation_step);
			searchWrapper = new SearchWrapper(this);

			// This subscription is what defers callback registration until SearchWrapper.Start
			// raises SearchStarted, just before start_search runs.
			searchWrapper.SearchStarted+=new EventHandler(searchWrapper_SearchStarted);
		}

		#endregion

		#region Runtimeservices Members
		
		/// <summary>
		/// Converts pointer to memory with Matches in Locations;
		/// </summary>
		/// <param name="ptr"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		private Location[] PtrToLocationArray(IntPtr ptr, Int32 size) 
		{
			// Steps through the block one struct at a time; for size 3 it reads at ptr, ptr+s and
			// ptr+2s, where s is Marshal.SizeOf of a Location.
			Location[] locs = new Location[size];

			IntPtr currentPtr = ptr;
			 
			// Copy the unmanaged memory buffer data to the managed array.
			for (int i = 0; i < size; i++)
			{
				locs[i] = (Location)System.Runtime.InteropServices.Marshal.PtrToStructure(currentPtr, typeof(Location));
				currentPtr = new IntPtr(currentPtr.ToInt64() + Marshal.SizeOf(locs[i]));
			}

			// Frees the whole native block with the COM task allocator after copying, so the
			// caller must not use ptr again.
			Marshal.FreeCoTaskMem(ptr);

			return locs;
		}

		/// <summary>
		/// Returns array of matches;
		/// </summary>
		public Location[] GetMatches()
		{			
			IntPtr pMatches    = IntPtr.Zero;
			
			Location[] matches = new Location[0]; 
				
			Int32 size   = 0;

			get_boolean_search_matches(nativeSearch, ref pMatches, ref size);
			
			// On a size of 0 the pointer is not touched and an empty array is returned.
			if(size > 0)
			{
				matches = PtrToLocationArray(pMatches, size);
			}

			return matches;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Returns native ISearch object
		/// </summary>
		public IntPtr NativeSearch
		{
			get
			{
				return nativeSearch;
			}
		}

		/// <summary>
		/// Returns wrapper ISearch object
		/// </summary>
		public ISearch CsSearch
		{
			get
			{
				return searchWrapper;
			}
		}
		
		#endregion

		public void Dispose()
		{
			// The zero check plus resetting the handle makes a second Dispose, or the finalizer
			// after Dispose, skip dtor_ISearch.
			if(nativeSearch!=IntPtr.Zero)	
			{
				dtor_ISearch(nativeSearch);
				nativeSearch = IntPtr.Zero;
			}
			GC.SuppressFinalize(this);		
		}
		
		~BooleanSearch()
		{
			Dispose();	
		}

		public SearchParameters Parameters
		{
			get
			{
				return s_params;
			}
		}

		public Int32 IndexationStep
		{
			get
			{
				return indexation_step;
			}
		}

		/// <summary>
		/// Runs on every Start, so changed CallBackPercent, ResultsSendTimeoutValue or
		/// MatchesCallbackCount values reach native only at the next Start; each delegate is stored
		/// in a field before being passed.
		/// </summary>
		private void searchWrapper_SearchStarted(object sender, EventArgs e)
		{
			if(SearchProcess!=null)
			{
				process_handler = new NSearchProcessHander(OnSearchProcess);
				set_boolean_search_process_handler(nativeSearch, process_handler, callback_percent, return_result);
			}

			if(ResultsSendTimeout!=null)
			{
				timeout_handler = new NMatchFoundedHandler(OnResultsSendTimeout);
				set_boolean_search_results_timeout_handler(nativeSearch, timeout_handler, timeout);
			}

			if(MatchFounded!=null)
			{
				handler = new NMatchFoundedHandler(OnMatchFounded);
				set_boolean_search_math_founded_handler(nativeSearch, handler, matches_callback_count);
			}
		}

		#region CallBackFucntions

		private void OnSearchProcess(int percent, IntPtr pMatches, int size)
		{
			// Every exception from copying the buffer or from subscribers is caught and dropped,
			// so none leaves this callback back to the native caller.
			try
			{
				Location[] res = new Location[0];

				if(size > 0) 
				{
					res = PtrToLocationArray(pMatches, size);
					matches.AddRange(res);
				}

				if( SearchProcess != null )
				{
					SearchProcess(percent, res);
				}
			}
			catch(Exception)
			{
			}
		}

		private void OnResultsSendTimeout(IntPtr pMatches, Int32 size)
		{
			try
			{
				Location[] res = new Location[0];

				if(size > 0) 
				{
					res = PtrToLocationArray(pMatches, size);
					matches.AddRange(res);
				}

				if( ResultsSendTimeout != null )
				{
					ResultsSendTimeout(res);
				}
			}
			catch(Exception)
			{
			}
		}

		private void OnMatchFounded(IntPtr pMatches, Int32 size)
		{
			try
			{
				Location [] res = new Location[0];

				if(size > 0) 
				{
					res = PtrToLocationArray(pMatches, size);
					matches.AddRange(res);
				}

				if( MatchFounded != null )
				{
					MatchFounded(res);
				}
			}
			catch(Exception)
			{
			}
		}
		# endregion

		#region Search callback definitions

		/// <summary>
		/// When results founded;
		/// </summary>
		public delegate void MatchFoundedHandler(ICollection matches);
		protected delegate void NMatchFoundedHandler(IntPtr matches, Int32 size);

		/// <summary>
		/// When search process;
		/// </summary>
		public delegate  void SearchProcessHandler(Int32 percent, ICollection matches);
		protected delegate void NSearchProcessHander(Int32 percent, IntPtr matches, Int32 size);

		#endregion

		#region Callback related properties

		/// <summary>
		/// Any positive stored value reads as true; the setter only ever stores 1 or 0.
		/// </summary>
		public bool ReturnResultWithProcessCallBack
		{
			get
			{
				if(return_result > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			set
			{
				return_result = value ? 1:0;
			}
		}

		public int CallBackPercent
		{
			get
			{
				return callback_percent;
			}

			set
			{
				callback_percent = value;
			}
		}

		public int ResultsSendTimeoutValue
		{
			get
			{
				return timeout;
			}

			set
			{
				timeout = value;
			}
		}

		public int MatchesCallbackCount
		{
			get
			{
				return matches_callback_count;
			}

			set
			{
				matches_callback_count = value;
			}
		}
		#endregion
	}
}
