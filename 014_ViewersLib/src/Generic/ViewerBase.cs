using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.Runtime.CompilerServices;

namespace ViewersLib.Generic
{
	/// <summary>
	/// Defines interface for input data viewer
	/// </summary>
	public interface IViewer : IDisposable
	{
		/// <summary>
		/// Event. Raised when LoadFile has started.
		/// </summary>
		event IViewerLoadFileStartedDelegate LoadFileStarted;

		/// <summary>
		/// Event. Raised when LoadFile has completed successfully.
		/// </summary>
		event IViewerLoadFileCompletedDelegate LoadFileCompleted;

		/// <summary>
		/// Event. Raised when error occured while processing input.
		/// </summary>
		event IViewerLoadFileErrorDelegate LoadFileError;

		/// <summary>
		/// Event. Raised when viewer control has some
		/// interesting properties to be displayed in client property window
		/// </summary>
		event IViewerLoadFilePropertiesDelegate LoadFileProperties;

		/// <summary>
		/// This methods loads the input from file
		/// </summary>
		/// <param name="input">Input data stream</param>
		/// <remarks>Input stream will be closed automatically after this method invoked</remarks>

		void LoadFile (Stream input);
		/// <summary>
		/// Closes open file and frees resources. Called when tree node changes
		/// </summary>
		void CloseFile();
		void LoadFile (Stream input,Object callerContext);
		void AbortReadingAsync();
		IRichBoxManager GetRichBoxManager();
	}

	/// <summary>
	/// Base class for viewer controls
	/// </summary>
	public abstract class ViewerBase :UserControl, IViewer,IDisposable
	{
		#region Private members
		/// <summary>
		/// One backing delegate per event. Each stays null until its first subscriber, and the
		/// Raise methods check for that.
		/// </summary>
		private IViewerLoadFileStartedDelegate _OnLoadFileStarted=null;
		private IViewerLoadFileCompletedDelegate _OnLoadFileCompleted=null;
		private IViewerLoadFileErrorDelegate _OnLoadFileError=null;
		private IViewerLoadFilePropertiesDelegate _OnLoadFileProperties=null;
		/// <summary>
		/// Asyncronous thread if it is used.
		/// </summary>
		protected Thread parsingThread=null;
		private object callerContext;
		#endregion

		#region IViewer implementation
		#region Events
		/// <summary>
		/// Event. Raised when <see cref="LoadFile(Stream)"/> started.
		/// </summary>
		public event IViewerLoadFileStartedDelegate LoadFileStarted
		{
			// Synchronized locks on this instance for every add and remove, as in the other three
			// events.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this._OnLoadFileStarted += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this._OnLoadFileStarted -= value;
			}
		}

		/// <summary>
		/// Event. Raised when <see cref="LoadFile(Stream)"/> has completed successfully.
		/// </summary>
		public event IViewerLoadFileCompletedDelegate LoadFileCompleted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this._OnLoadFileCompleted += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this._OnLoadFileCompleted -= value;
			}
		}

		/// <summary>
		/// Event. Raised when <see cref="LoadFile(Stream)"/> occurs an error.
		/// </summary>
		public event IViewerLoadFileErrorDelegate LoadFileError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this._OnLoadFileError += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this._OnLoadFileError -= value;
			}
		}
		/// <summary>
		/// Event. Raised when it has some properties to be displayed in client UI.
		/// </summary>
		public event IViewerLoadFilePropertiesDelegate LoadFileProperties
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this._OnLoadFileProperties += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this._OnLoadFileProperties -= value;
			}
		}
		#endregion

		/// <summary>
		/// This method performs the actual actions for the <see cref="LoadFile(Stream)"/> method
		/// </summary>
		/// <param name="input">Input data stream</param>
		public abstract void LoadFile (Stream input);

		/// <summary>
		/// Closes the file and closes all streams associated with this class
		/// instance
		/// </summary>
		public abstract void CloseFile();

		#region Calling delegates
		/// <summary>
		/// Protected member. Calls <see cref="IViewerLoadFilePropertiesDelegate"/> delegate.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="fileProperties">File properties</param>
		/// <param name="propertiesName">Properties name</param>
		protected void RaiseLoadFileProperties(IViewer sender,ICustomTypeDescriptor fileProperties,string propertiesName) 
		{
			// Carries the callerContext stored by LoadFile(Stream, object). After a completion or
			// error has been raised with a subscriber, the context is null.
			if(_OnLoadFileProperties!=null)
				_OnLoadFileProperties(sender,new FilePropertiesEventArgs(this.callerContext,fileProperties,propertiesName));	
		}
		/// <summary>
		/// Protected member. Calls <see cref="IViewerLoadFileStartedDelegate"/> delegate.
		/// </summary>
		/// <param name="sender">Event sender</param>
		protected void RaiseLoadFileStarted(IViewer sender) 
		{
			if(_OnLoadFileStarted!=null)
				_OnLoadFileStarted(sender);
		}

		/// <summary>
		/// Protected member. Calls <see cref="IViewerLoadFileCompletedDelegate"/> delegate.
		/// </summary>
		/// <param name="sender">Event sender</param>
		protected void RaiseLoadFileCompleted(IViewer sender)
		{
			// FreeLocalRes runs only when there is a subscriber and its handler returns normally.
			// Otherwise callerContext keeps its value.
			if(_OnLoadFileCompleted!=null)
			{
				_OnLoadFileCompleted(sender);
				this.FreeLocalRes();
			}
		}
		/// <summary>
		/// Protected member. Calls <see cref="IViewerLoadFileErrorDelegate"/> delegate.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Occurred exception.</param>
		protected void RaiseLoadFileError(IViewer sender,Exception e) 
		{
			if(_OnLoadFileError!=null)
			{
				// The event source is always this control, whatever sender is passed in. The
				// context is cleared only after the handlers have run.
				_OnLoadFileError(this,e);
				this.FreeLocalRes();
			}
		}
		/// <summary>
		/// Public member. Calls <see cref="IViewerLoadFileErrorDelegate"/> delegate.
		/// </summary>
		/// <param name="e">Occurred exception</param>
		public void OnRaiseLoadFileError(Exception e)
		{
			// Public entry point, so child controls such as ModRichTextBox can report errors
			// through their owning viewer.
			this.RaiseLoadFileError(this,e);
		}
		#endregion
		#endregion

		#region Implementation
		/// <summary>
		/// This method used to pass caller context to viewer instance.
		/// </summary>
		/// <param name="input">Input stream</param>
		/// <param name="callerContext">Caller context</param>
		public virtual void LoadFile (Stream input,Object callerContext) 
		{
			// The context is stored before LoadFile(Stream) runs, so events raised during loading
			// carry it.
			this.callerContext=callerContext;
			this.LoadFile (input);
		}
		/// <summary>
		/// Method used to abort asyncronous markup parsing if it is used
		/// </summary>
		public virtual void AbortReadingAsync()
		{
		}
		/// <summary>
		/// If we have a parsing thread alive then wait until it finishes.
		/// </summary>
		protected void WaitParsingThread()
		{
			// Join blocks the calling thread until parsing ends. On the UI thread, the UI does not
			// respond meanwhile.
			if ( parsingThread!=null && parsingThread.IsAlive )
				parsingThread.Join();
		}
		/// <summary>
		/// If we have a parsing thread alive then abort it.
		/// </summary>
		protected void AbortWaitParsingThread()
		{
			if ( parsingThread!=null && parsingThread.IsAlive )
			{
				// Abort throws ThreadAbortException inside the thread. Join then waits for its
				// finally blocks to complete.
				parsingThread.Abort();
				parsingThread.Join();
			}
		}
		private void FreeLocalRes()
		{
			callerContext=null;
		}
		#endregion
		
		#region RichBox manager
		/// <summary>
		/// This function should be overriden if outer code requires
		/// RichTextBox manager to perform copyng or selecting all text
		/// from richtextbox
		/// </summary>
		/// <returns>Null (for non-RichTextbox viewers)</returns>
		public virtual IRichBoxManager GetRichBoxManager()
		{
			// Viewers without a rich text box return null, so callers must check the result.
			return null;
		}
		#endregion
	}
}
