/*
 * Wraps a BooleanSearch behind IBooleanSeachManager. Create builds the searcher and hooks its
 * progress event and its CsSearch finish event, so both reach this object's own events. Start and
 * Stop forward to CsSearch, and Delete disposes the searcher. Create must run before Start: Start
 * throws while no searcher exists, and Stop then does nothing.
 */
namespace SessionsWrapper
{
	using System;
	using System.Collections;

	public interface IBooleanSeachManager
	{
		void Create( IStream stream, SearchParameters param, int indexation_step );
		void Delete();
		int Start();
		void Stop();
		event SearchProcessHandler SearchProcess;
		event EventHandler SearchFinished;
	}

	public class BooleanSearchManager : IBooleanSeachManager
	{
		private BooleanSearch searcher;

		public BooleanSearchManager() {
		}

		public event EventHandler SearchFinished;

		public event SearchProcessHandler SearchProcess;

		public void Create( IStream stream, SearchParameters param, int indexation_step ) {
			searcher = new BooleanSearch( stream, param, indexation_step );
			searcher.SearchProcess += new BooleanSearch.SearchProcessHandler( searcher_SearchProcess );
			searcher.CsSearch.SearchFinished += new EventHandler( CsSearch_SearchFinished );
		}

		public int Start() {
			if ( searcher==null ) throw new Exception( "Current instance of search object was deleted" );
			return searcher.CsSearch.Start();
		}

		public void Stop() {
			if ( searcher==null ) return;
			searcher.CsSearch.Stop();
		}

		public void Delete() {
			if ( searcher!=null ) {
				searcher.Dispose();
				searcher = null;
			}
		}

		/// <summary>
		/// Relays the percent and the match collection unchanged, and only when someone has
		/// subscribed to SearchProcess.
		/// </summary>
		private void searcher_SearchProcess(int percent, System.Collections.ICollection matches) {
			if ( SearchProcess != null ) SearchProcess( percent, matches );
		}

		private void CsSearch_SearchFinished( object sender, EventArgs e ) {
			if ( SearchFinished != null ) SearchFinished( sender, e );
		}
	
	}
}
