/*
 * Drives a native indexer that maps character offsets to byte offsets of a stream in a given
 * encoding and locale. Start raises IndexationStarted. It then, under the sync lock, registers the
 * step callback, calls the native start, and raises IndexationFinished when that call returns. The
 * offset conversions lock on the instance and return 0 until the native side reports it is ready.
 * Dispose takes the same sync lock, so it waits for a running StartIndexationProcess before
 * destroying the native object.
 */
namespace SessionsWrapper
{
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

	public class UnicodeIndexator : Iindexator, IDisposable
	{
		/// <summary>
		/// Native indexer handle. Start, Stop, Pause and Resume do nothing once it is zero.
		/// </summary>
		private IntPtr  self	 = IntPtr.Zero;
		private IStream stream	 = null;
		private string  encoding = String.Empty;
		private string  locale	 = String.Empty;
		
		private int	indexation_step;

		/// <summary>
		/// Guards the native start and Dispose. The conversions lock on this instead, so they do
		/// not wait on this lock during indexation.
		/// </summary>
		private object sync = new Object();

		/// <summary>
		/// Kept in a field so the delegate handed to native code stays reachable for the lifetime
		/// of the object.
		/// </summary>
		private ProcessHandler indexation_handler;

		public UnicodeIndexator( IStream stream, string encoding, string locale, int indexation_step )
		{
			// The native object is created first; if that call throws, no other field is set.
			self = ctor_Indexator( stream.NativeStream, encoding, locale, indexation_step );
			this.stream = stream;
			this.encoding = encoding;
			this.locale = locale;
			this.indexation_step = indexation_step;
			this.indexation_handler = new ProcessHandler( OnIndexationStep );
		}

		/// <summary>
		/// IndexationFinished is raised on the calling thread right after start_Indexation returns,
		/// whatever its int result.
		/// </summary>
		private void StartIndexationProcess() {
			lock ( this.sync ) {
				SetIndexationEventHandler( this.indexation_handler );
				start_Indexation( this.self );
				OnIndexationFinished( this, EventArgs.Empty );
			}
		}

		protected virtual void OnIndexationStep( long indexed_offset ) {
			if ( IndexationProcess != null ) IndexationProcess( this, indexed_offset );
		}

		protected virtual void OnIndexationStarted( object sender, EventArgs e ) {
			if ( this.IndexationStarted != null ) this.IndexationStarted( sender, e );
		}

		protected virtual void OnIndexationFinished( object sender, EventArgs e ) {
			if ( this.IndexationFinished != null ) this.IndexationFinished( sender, e );
		}

		private void ResumeIndexationProcess() {
			if ( this.self == IntPtr.Zero ) return;
			resume_Indexation( this.self );
		}

		/// <summary>
		/// Start calls this with indexation_handler, so a handler set beforehand through this
		/// method is replaced.
		/// </summary>
		public void SetIndexationEventHandler( ProcessHandler handler ) {
			set_indexation_event_handler( this.self, handler );
		}

		/// <summary>
		/// Hands both native handles, this indexer's and pSearcher, to native swap_check_points.
		/// </summary>
		public void SwapCheckPoints( IntPtr pSearcher ) {
			swap_check_points( this.self, pSearcher );
		}
		
		public delegate void ProcessHandler( long indexed_offset );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern IntPtr ctor_Indexator( IntPtr native_stream, string enconding, string locale, int indexation_step );
		
		[DllImport("TarpanSessionsNative.dll")]
		private static extern void	 dtor_Indexator( IntPtr self );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern int	start_Indexation( IntPtr	self );
	
		[DllImport("TarpanSessionsNative.dll")]
		private static extern void	stop_Indexation( IntPtr self );
		
		[DllImport("TarpanSessionsNative.dll")]
		private static extern int	is_Indexation_Started( IntPtr self );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern int	is_Indexation_Paused( IntPtr self );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern int	is_Indexation_Ready( IntPtr self );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern int	resume_Indexation( IntPtr self );
		
		[DllImport("TarpanSessionsNative.dll")]
		private static extern int	pause_Indexation( IntPtr self );
		
		[DllImport("TarpanSessionsNative.dll")]
		private static extern int	set_indexation_event_handler( IntPtr self, ProcessHandler handler );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern long	char_to_first_byte( IntPtr self, long offset );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern long	char_to_first_byte_add( IntPtr self, long offset, ref long charAdditionalOffset );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern long	char_to_last_byte( IntPtr self, long offset );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern long	byte_to_char( IntPtr self, long offset );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern long	get_length_in_chars( IntPtr self );

		[DllImport("TarpanSessionsNative.dll")]
		private static extern long swap_check_points( IntPtr indexator, IntPtr searcher );

		
		/// <summary>
		/// Raises IndexationStarted before the native start, then runs StartIndexationProcess on
		/// the caller's thread.
		/// </summary>
		public void Start() {
			if ( this.self == IntPtr.Zero ) return;
				OnIndexationStarted( this, EventArgs.Empty );
			StartIndexationProcess();
		}

		public void Stop() {
			if ( this.self == IntPtr.Zero ) return;
			stop_Indexation( this.self );
		}

		public void Resume() {
			if ( this.self == IntPtr.Zero ) return;
			ResumeIndexationProcess();
		}

		public void Pause() {
			if ( this.self == IntPtr.Zero ) return;
			pause_Indexation( this.self );
		}

		public bool IsReady {
			get {
				return is_Indexation_Ready( this.self ) > 0;
			}
		}

		public bool IsStarted {
			get {
				return is_Indexation_Started( this.self ) > 0;
			}
		}

		public bool IsPaused {
			get {
				return is_Indexation_Paused( this.self ) > 0;
			}
		}

		/// <summary>
		/// Returns 0 while IsReady is false, which looks the same as a real offset of 0.
		/// </summary>
		public long CharToFirstByte( long charOffset ) {
			lock ( this ) {
				if ( IsReady ) return char_to_first_byte( this.self, charOffset );
				return 0;
			}
		}

		/// <summary>
		/// charAdditionalOffset is 0 when not ready; otherwise it is zeroed and then filled by
		/// native code.
		/// </summary>
		public long CharToFirstByte( long charOffset, out long charAdditionalOffset ) {
			lock ( this ) {
				if ( IsReady ) {
					charAdditionalOffset = 0;
					long byteOffs = char_to_first_byte_add( this.self, charOffset, ref charAdditionalOffset );
					return byteOffs;
				}
				charAdditionalOffset = 0;
				return 0;
			}
		}

		public long CharToLastByte( long charOffset ) {
			lock ( this ) {
				if ( IsReady ) { 
					return char_to_last_byte( this.self, charOffset );
				}
				return 0;
			}
		}

		public long ByteToChar( long byteOffset ) {
			lock ( this ) {
				if ( IsReady ) {
					return byte_to_char( this.self, byteOffset );
				}
				return 0;
			}
		}

		public string Encoding {
			get {
				return encoding;
			}
		}

		public string Locale {
			get {
				return locale;
			}
		}

		/// <summary>
		/// Queries native code on each read, without checking IsReady or taking a lock.
		/// </summary>
		public long Lenght {
			get {
				return get_length_in_chars( this.self );
			}
		}

		public IStream Stream {
			get {
				return this.stream;
				
			}
		}

		public int IndexationStep {
			get {
				return indexation_step;
			}
		}

		public event EventHandler IndexationStarted;

		public event EventHandler IndexationFinished;

		public event IndexationHandler IndexationProcess;

		/// <summary>
		/// Under the sync lock the native object is destroyed at most once. The finalizer also
		/// calls this, and SuppressFinalize prevents a second run after an explicit call.
		/// </summary>
		public void Dispose() {
			
			lock ( this.sync ) {
			
				if ( this.self != IntPtr.Zero ) {
					dtor_Indexator( self );
					this.self = IntPtr.Zero;
				}
			}
			GC.SuppressFinalize( this );
		}
		
		~UnicodeIndexator() {
			Dispose();
		}
	}
}
