/*
 * Wraps a HexSearch behind IHexSeachManager, in the same way as the boolean manager but for a byte
 * pattern with a match limit. Create builds the searcher and relays its progress and its CsSearch
 * finish event through this object's own events. Start and Stop forward to CsSearch, and Delete
 * disposes the searcher and clears the field. Start throws before Create or after Delete, while
 * Stop then simply returns.
 */
namespace SessionsWrapper
{
	using System;
	using System.Collections;

	public interface IHexSeachManager
	{
		void Create( IStream stream, byte[] expression, int max_matches, int indexation_step );
		void Delete();
		int Start();
		void Stop();
		event SearchProcessHandler SearchProcess;
		event EventHandler SearchFinished;
	}

	public class HexSearchManager : IHexSeachManager
	{
		private HexSearch searcher;

		public HexSearchManager() {
		}

		public void Create( IStream stream, byte[] expression, int max_matches, int indexation_step ) {
			// HexSearch throws here for a null or empty expression, leaving searcher unchanged.
			searcher = new HexSearch( stream, expression, max_matches, indexation_step );
			searcher.SearchProcess += new HexSearch.SearchProcessHandler( searcher_SearchProcess );
			searcher.CsSearch.SearchFinished += new EventHandler( CsSearch_SearchFinished );
		}

		public int Start() {
			if ( searcher==null ) throw new Exception( "Current instance of search object was deleted" );
			return searcher.CsSearch.Start();
		}

		public void Delete() {
			if ( searcher!=null ) {
				searcher.Dispose();
				searcher = null;
			}
		}

		public void Stop() {
			if ( searcher==null ) return;
			searcher.CsSearch.Stop();
		}

		public event SearchProcessHandler SearchProcess;

		public event EventHandler SearchFinished;

		/// <summary>
		/// Passes percent and matches through unchanged, and only when SearchProcess has
		/// subscribers.
		/// </summary>
		private void searcher_SearchProcess(int percent, System.Collections.ICollection matches) {
			if ( SearchProcess != null ) SearchProcess( percent, matches );
		}

		private void CsSearch_SearchFinished( object sender, EventArgs e ) {
			if ( SearchFinished != null ) SearchFinished( sender, e );
		}
	}
}
