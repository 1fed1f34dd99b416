using System;
using System.Windows.Forms;

namespace StickTools
{
    // ReSharper disable InconsistentNaming
    /// <summary>
	/// This class was created to detect when a Pen Drive
	/// is inserted and removed.
	/// </summary>

	/// <summary>
	/// Here we will register our user control to receive WM_DEVCHANGE
	/// messages. To do this, Define a class PInvoke.UsbNotification.RegisterForDeviceNotifications whose contructor
	/// receives the control (I call it parent) to be registered.
	/// </summary>
	public class DriveDetector : PInvoke.UsbNotification, NativeMethods.IMessageFilter
	{
		// Drive letter property . This is a char such as "E" or "K"
        /// <summary>
        /// Gets the drive letter.
        /// </summary>
        /// <value>The drive letter.</value>
        private string DriveLetter { get; set; }

		/// <summary>
		/// A message filter goes in only when a message loop is allowed, since without one
		/// PreFilterMessage is never called.
		/// </summary>
		public DriveDetector(bool allowMessageLoop)
            : base(allowMessageLoop)
		{
			// The filter added here is never removed in this class, so it stays for the life of
			// the message loop.
			if (allowMessageLoop)
				NativeMethods.AddMessageFilter(this);
		}

		/// <summary>
		/// For a window that passes its messages to WndProc; no message filter goes in.
		/// </summary>
		public DriveDetector(Control control)
			: this(false)
		{
		}

		public event DriveDetectorEventHandler DeviceArrived
		{
			add { DeviceArrivedMethod += value; }
			remove { DeviceArrivedMethod -= value; }
		}

		public event DriveDetectorEventHandler DeviceRemoved
		{
			add { DeviceRemovedMethod += value; }
			remove { DeviceRemovedMethod -= value; }
		}

		private DriveDetectorEventHandler DeviceArrivedMethod = delegate { };
		private DriveDetectorEventHandler DeviceRemovedMethod = delegate { };

		/// <summary>
		/// Takes a message of the window given to the constructor.
		/// </summary>
		public void WndProc(ref Message m)
		{
			WaitForMessage(m);
		}

        /// <summary>
        /// A null list means a drive went away; anything else is a drive arriving.
        /// </summary>
        protected override void OnDrivesChanged(string drivesList)
        {
            // Stored before the events are raised so handlers can read the current letter.
            DriveLetter = drivesList;
            // Both events start with an empty handler, so a change with no subscriber is harmless.
            if (DriveLetter != null)
                DeviceArrivedMethod(this, new DriveDetectorEventArgs(DriveLetter));
            else
                DeviceRemovedMethod(this, new DriveDetectorEventArgs(null));
        }

		#region IMessageFilter Members

        /// <summary>
        /// Filters out a message before it is dispatched.
        /// </summary>
        /// <param name="m">The message to be dispatched. You cannot modify this message.</param>
        /// <returns>
        /// true to filter the message and stop it from being dispatched; false to allow the message to continue to the next filter or control.
        /// </returns>
        /// <PermissionSet>
        /// 	<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode"/>
        /// </PermissionSet>
        public bool PreFilterMessage(ref Message m)
        {
            // Each message is passed to the base class to look for device changes.
            WaitForMessage(m);
            // Always false, so every message still reaches its window.
            return false;
        }
        #endregion
	}
	#region DriveDetector EventArgs Classes
	#region DriveDetectorEventArgs Class
    /// <summary>
    /// Cancel starts false; Drive is null when a drive was removed.
    /// </summary>
    public class DriveDetectorEventArgs : EventArgs
	{
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DriveDetectorEventArgs"/> is cancel.
        /// </summary>
        /// <value><c>true</c> if cancel; otherwise, <c>false</c>.</value>
		public bool Cancel { get; set; }

        /// <summary>
        /// Gets the drive.
        /// </summary>
        /// <value>The drive.</value>
        public string Drive { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DriveDetectorEventArgs"/> class.
        /// </summary>
        /// <param name="Drive">The drive.</param>
		public DriveDetectorEventArgs(string Drive)
		{
			// Set once here; the setter is private.
			this.Drive = Drive;
			this.Cancel = false;
		}
	}
	#endregion
	#endregion
	#region DriveDetector Delegates
	#region DriveDetectorEventHandler Delegate
    /// <summary>
    /// Handler type for drive arrival and removal.
    /// </summary>
    public delegate void DriveDetectorEventHandler(object sender, DriveDetectorEventArgs e);
	#endregion
	#endregion
}
// ReSharper restore InconsistentNaming
