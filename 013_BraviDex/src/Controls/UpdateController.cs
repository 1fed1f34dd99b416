using System;
using System.Collections;
using System.Windows.Forms;

namespace BraviDex.Controls
{
	///<summary>
	/// Implements update queue to restrict form unresponsiveness during event burst
	///</summary>
	public class UpdateController {
		/// <summary>
		/// Handlers receive batches of at most maxCountToAdd items, in the order they were added.
		/// </summary>
		public delegate void UpdateHandler(ArrayList items);
		public event UpdateHandler Update;

		private ArrayList toAdd = new ArrayList();
		private int maxCountToAdd = 10;
		private Timer timer;
		private bool stoped = true;
		private object syncStoped = new object();
		private Control parent;

		public UpdateController(int maxCountToAdd, int updateInterval, Control parent){
			this.maxCountToAdd = maxCountToAdd;
			this.parent = parent;

			timer = new Timer();
			timer.Interval = updateInterval;
			timer.Enabled = false;
			timer.Tick += new EventHandler(timer_Tick);

			// The parent's handle must already exist, because Start marshals onto the parent's
			// thread.
			Start ();
        }

		///<summary>
		/// Add item to the queued
		///</summary>
		public void AddItem(object item){
			try{
				Start ();
				lock (toAdd){
					toAdd.Add (item);
				}
			}catch (Exception ex){
				Common.ControlManager.ErrorObserver.onError (this, ex);
			}
		}
		
		///<summary>
		/// Start update timer
		///</summary>
		public void Start (){
			try{
				lock (syncStoped){
					//notify it not from background thread
					if (!stoped){return;}
					// Reading Handle forces the handle to be created before Invoke.
					IntPtr ptr = parent.Handle;//got hang if control is not created !!!
				}
				// The timer is a Windows Forms timer, so it is started on the UI thread. The lock
				// is not held across Invoke, since a tick waiting for it there would block Invoke.
				parent.Invoke(new System.Threading.ThreadStart (this.SyncStart));
			}catch (Exception ex){
				Common.ControlManager.ErrorObserver.onError (this, ex);
			}
		}

		private void SyncStart (){
			try{
				stoped = false;
				timer.Start ();
			}catch (Exception ex){
				Common.ControlManager.ErrorObserver.onError (this, ex);
			}
		}

		///<summary>
		/// Stop update timer and clear queue
		///</summary>
		public void Stop (){
			try{
				lock (syncStoped){
					//notify it not from background thread
					IntPtr ptr = parent.Handle;//got hang if control is not created !!!
				}
				// Invoke runs SyncStop synchronously, so once it returns the timer is stopped and
				// stoped is true. As in Start, the lock is not held across Invoke.
				parent.Invoke(new System.Threading.ThreadStart (this.SyncStop));
				lock (toAdd){
					toAdd.Clear ();
				}
			}catch (Exception ex){
				Common.ControlManager.ErrorObserver.onError (this, ex);
			}
		}
		
		private void SyncStop(){
			try{
				stoped = true;
				timer.Stop ();
			}catch (Exception ex){
				Common.ControlManager.ErrorObserver.onError (this, ex);
			}
		}

		//Take items from queued and notify them to subscribers
		private void timer_Tick(object sender, EventArgs e){
			try{
				ArrayList items = null;
				lock (syncStoped){
					if (stoped){
						return;
					}else{
						// The timer is paused while a batch is handed out, so a slow handler
						// cannot cause ticks to overlap.
						timer.Enabled = false;
					}
				}
				lock (toAdd){
					if (toAdd.Count > 0){
						// For example, 25 queued items with a maximum of 10 go out as 10, 10 and 5
						// over three ticks.
						int length = Math.Min (toAdd.Count, maxCountToAdd);
						//extract {length} items from toAdd
						items = new ArrayList ();
						for (int i = 0; i < length; i++){
							items.Add (toAdd[i]);
						}
						toAdd.RemoveRange (0, length);
					}
				}
				if (items != null){
					lock (syncStoped){
						// Stop may have run during extraction. In that case the batch is dropped.
						if (stoped){return;}
					}
					OnUpdate(items);
				}
			}catch (Exception ex){
				Common.ControlManager.ErrorObserver.onError (this, ex);
			}finally{
				// The timer restarts after every tick, including after errors, unless Stop was
				// called.
				lock (syncStoped){
					if (!stoped){
						timer.Start ();
					}
				}
			}
		}

		private void OnUpdate(ArrayList items){
			if (Update != null)
				Update (items);
		}
	}
}
