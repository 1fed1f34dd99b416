/*
 * Runs a byte-pattern search through a native search object and turns its callbacks into managed
 * events. The constructor creates the native object and a SearchWrapper. When the wrapper reports
 * that the search started, native callbacks are registered only for the events that have
 * subscribers at that moment, so handlers must be attached before Start. Each callback copies the
 * native match array into HexLocation values, frees the native block, appends the values to the
 * matches list and raises the matching event. Dispose or the finalizer releases the native object.
 */
namespace SessionsWrapper
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using Tarpan.Common;

	public class HexSearch : INSearch
	{
		public delegate void SearchProcessHandler( int percent, ICollection matches );

		protected delegate void NSearchProcessHander( int percent, IntPtr matches, int size );

		public delegate void MatchFoundedHandler( ICollection matches );

		protected delegate void NMatchFoundedHandler( IntPtr matches, int size );

		/// <summary>
		/// Native search handle; Dispose sets it back to zero, which keeps it from being released
		/// twice.
		/// </summary>
		private IntPtr nativeSearch = IntPtr.Zero;
		
		private ArrayList matches = new ArrayList();

		private IntPtr pMatches = IntPtr.Zero;
		
		private IStream stream;
		private int indexation_step;

		private SearchWrapper searchWrapper;
		
		private byte[] search_hex;
		private int hex_size;

		/// <summary>
		/// The native callback delegates are kept in fields so they stay reachable for the garbage
		/// collector while native code may still call them.
		/// </summary>
		private NSearchProcessHander	process_handler = null;
		private NMatchFoundedHandler	timeout_handler	= null;
		private NMatchFoundedHandler	handler			= null;

		/// <summary>
		/// Int form of ReturnResultWithProcessCallBack, passed to native code as
		/// bool_return_result.
		/// </summary>
		private int return_result = 1;
		/// <summary>
		/// These values are read only when the search starts, so changing the properties afterwards
		/// does not affect a running search.
		/// </summary>
		private int callback_percent = 10;
		private int timeout = 1000;
		private int matches_callback_count = 1;

		//public method
		public HexSearch() {
		}

		//public method
		public HexSearch( IStream stream, byte[] search_hex, int max_matches, int indexation_step ) {
			// Null and empty patterns are rejected before any native object is created.
			if ( search_hex==null ) throw new Exception( "Can't search empte hex data" );
			if ( search_hex.Length==0 ) throw new Exception( "Can't search empte hex data" );
			this.stream = stream;
			this.search_hex = search_hex;
			this.hex_size = search_hex.Length;
			nativeSearch = ctor_HexSearch( stream.NativeStream, this.search_hex, hex_size, max_matches, indexation_step );
			// The wrapper is what CsSearch returns; its SearchStarted event is the hook that
			// registers the native callbacks.
			searchWrapper = new SearchWrapper( this );
			searchWrapper.SearchStarted += new EventHandler( searchWrapper_SearchStarted );
		}

		//private method
		private HexLocation[] PtrToHexLocationArray( IntPtr ptr, int size ) {
			IntPtr __ptr = ptr;
			HexLocation[] loc = new HexLocation[size];
			for( int i = 0; i < size; i++ ) {
				loc[i] = (HexLocation)Marshal.PtrToStructure( __ptr, typeof(HexLocation) );
				__ptr = new IntPtr( __ptr.ToInt64() + Marshal.SizeOf( loc[i] ) ); 
			}
			Marshal.FreeCoTaskMem( ptr );
			return loc;
		}



		/// <summary>
		/// When native code reports size 0, nothing is read or freed and an empty array is
		/// returned.
		/// </summary>
		public HexLocation[] GetMatches() {
			IntPtr pMatches = IntPtr.Zero;
			HexLocation[] result = new HexLocation[0];
			int size = 0;

			get_hex_search_matches( nativeSearch, ref pMatches, ref size );
			if ( size>0 ) result = PtrToHexLocationArray( pMatches, size );
			return result;
		}

		public long HexLength {
			get {
				return this.hex_size;
			}
		}

		public int IndexationStep {
			get {
				return indexation_step;
			}
		}

		public IntPtr NativeSearch {
			get {
				return nativeSearch;
			}
		}

		public ISearch CsSearch {
			get {
				return searchWrapper;
			}
		}

		/// <summary>
		/// The handle is zeroed after release, so repeated calls free the native object only once;
		/// SuppressFinalize keeps the finalizer from running after an explicit call.
		/// </summary>
		public void Dispose() {
			if ( nativeSearch != IntPtr.Zero ) {
				dtor_ISearch( this.nativeSearch );
				this.nativeSearch = IntPtr.Zero;
			}
			GC.SuppressFinalize( this );
		}
		
		~HexSearch() {
			Dispose();
		}

		#region DLL imports
		[DllImport("TarpanSessionsNative.dll")]
		private static extern IntPtr  ctor_HexSearch( IntPtr stream, byte[] hex, int hex_size, int max_matches, int indexation_step);

		[DllImport("TarpanSessionsNative.dll")]
		private static extern void get_hex_search_matches( IntPtr self, ref IntPtr matches, ref int size );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern void set_hex_search_process_handler( 
			IntPtr self, NSearchProcessHander handler, 
			int callback_percent, int bool_return_result );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern void set_hex_search_results_timeout_handler(
			IntPtr self, NMatchFoundedHandler handler, int timeout );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern void set_hex_search_math_founded_handler(
			IntPtr self, NMatchFoundedHandler handler, int matches_callback_count );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern void dtor_ISearch( IntPtr self );

		#endregion DLL imports

		/// <summary>
		/// Each native setter is called only when the matching managed event has a subscriber at
		/// start time.
		/// </summary>
		private void searchWrapper_SearchStarted(object sender, EventArgs e) {
			if ( SearchProcess != null ) {
				process_handler = new NSearchProcessHander( OnSearchProcess );
				set_hex_search_process_handler( nativeSearch, process_handler, callback_percent, return_result );
			}

			if ( ResultsSendTimeout != null ) {
				timeout_handler = new NMatchFoundedHandler( OnResultsSendTimeout );
				set_hex_search_results_timeout_handler( nativeSearch, timeout_handler, timeout );
			}

			if ( MatchFounded != null ) {
				handler = new NMatchFoundedHandler( OnMatchFounded );
				set_hex_search_math_founded_handler( nativeSearch, handler, matches_callback_count );
			}
		}

		/// <summary>
		/// Any exception, including one thrown by a subscriber, is caught and dropped, so it never
		/// propagates back to the native caller. With size 0 an empty array is still raised.
		/// </summary>
		private void OnSearchProcess( int percent, IntPtr pMatches, int size ) {
			try {
				HexLocation[] loc = new HexLocation[0]; 
				if ( size>0 ) {
					loc = PtrToHexLocationArray( pMatches, size );
					this.matches.AddRange( loc );
				}
				if ( SearchProcess!=null ) SearchProcess( percent, loc );
			}catch( Exception ) {
			}
		}

		/// <summary>
		/// Same conversion and bookkeeping as OnSearchProcess, for the timeout callback.
		/// </summary>
		private void OnResultsSendTimeout( IntPtr pMatches, int size ) {
			try {
				HexLocation[] loc = new HexLocation[0]; 
				if ( size>0 ) {
					loc = PtrToHexLocationArray( pMatches, size );
					matches.AddRange( loc );
				}
				if ( ResultsSendTimeout!=null ) ResultsSendTimeout( loc );
			}catch( Exception ) {
			}
		}

		/// <summary>
		/// Same conversion and bookkeeping as OnSearchProcess, for the match callback.
		/// </summary>
		private void OnMatchFounded( IntPtr pMatches, int size ) {
			try {
				HexLocation[] loc = new HexLocation[0];
				if ( size>0 ) {
					loc = PtrToHexLocationArray( pMatches, size );
					this.matches.AddRange( loc );
				}
				if ( MatchFounded!=null ) MatchFounded( loc );
			}catch( Exception ) {
			}
		}

		public event SearchProcessHandler SearchProcess;

		public event MatchFoundedHandler ResultsSendTimeout;

		public event MatchFoundedHandler MatchFounded;


		/// <summary>
		/// Any positive stored value reads as true; the setter stores only 1 or 0.
		/// </summary>
		public bool ReturnResultWithProcessCallBack {
			get {
				if ( return_result>0 ) return true;
				return false;
			}
			set {
				return_result = value?1:0;
			}
		}

		public int CallBackPercent {
			get {
				return callback_percent;
			}
			set {
				callback_percent = value;
			}
		}

		public int ResultsSendTimeoutValue {
			get {
				return timeout;
			}
			set {
				timeout = value;
			}
		}

		public int MatchesCallbackCount {
			get {
				return matches_callback_count;
			}
			set {
				matches_callback_count = value;
			}
		}
	}
}
